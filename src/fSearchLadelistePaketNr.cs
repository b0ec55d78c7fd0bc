using System.Linq;
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;

namespace PocketCalnorix
{
	/// <summary>
	/// Summary description for fSearchLadelistePaketNr.
	/// </summary>
	public class fSearchLadelistePaketNr : System.Windows.Forms.Form
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.Button btClose;
        private System.Windows.Forms.Button btWeiter;
        private System.Windows.Forms.DataGrid Grid;
        private System.Data.DataTable taBew;
        private System.Data.DataColumn dcID;
        private System.Data.DataColumn dcArtikel;
        private System.Data.DataColumn dcMengeOri;
        private System.Data.DataColumn dcMenge;

        private Pocket.ACS.Radix.VerkaufNS.VkLadelistepaketnr[] liVkLadelistepaketnr;
        private Pocket.ACS.Radix.VerkaufNS.VkLadelistepaketnr oVkLadelistepaketnr;

        private System.Windows.Forms.DataGridTableStyle dataGridTableStyle1;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn1;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn2;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn3;
        private System.Windows.Forms.Panel panel1;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
                if (components != null)
                {
                    components.Dispose();
                }
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.btClose = new System.Windows.Forms.Button();
            this.btWeiter = new System.Windows.Forms.Button();
            this.Grid = new System.Windows.Forms.DataGrid();
            this.dataGridTableStyle1 = new System.Windows.Forms.DataGridTableStyle();
            this.dataGridTextBoxColumn3 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn1 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn2 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.taBew = new System.Data.DataTable();
            this.dcID = new System.Data.DataColumn();
            this.dcArtikel = new System.Data.DataColumn();
            this.dcMengeOri = new System.Data.DataColumn();
            this.dcMenge = new System.Data.DataColumn();
            this.panel1 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.taBew)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btClose
            // 
            this.btClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btClose.Location = new System.Drawing.Point(524, 7);
            this.btClose.Name = "btClose";
            this.btClose.Size = new System.Drawing.Size(111, 25);
            this.btClose.TabIndex = 1;
            this.btClose.Text = "Zurück";
            this.btClose.Click += new System.EventHandler(this.btClose_Click);
            // 
            // btWeiter
            // 
            this.btWeiter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.btWeiter.Location = new System.Drawing.Point(3, 7);
            this.btWeiter.Name = "btWeiter";
            this.btWeiter.Size = new System.Drawing.Size(515, 25);
            this.btWeiter.TabIndex = 18;
            this.btWeiter.Text = "Auswahl";
            this.btWeiter.Click += new System.EventHandler(this.btWeiter_Click);
            // 
            // Grid
            // 
            this.Grid.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.Grid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Grid.Location = new System.Drawing.Point(0, 0);
            this.Grid.Name = "Grid";
            this.Grid.RowHeadersVisible = false;
            this.Grid.Size = new System.Drawing.Size(638, 417);
            this.Grid.TabIndex = 19;
            this.Grid.TableStyles.Add(this.dataGridTableStyle1);
            this.Grid.DoubleClick += new System.EventHandler(this.Grid_DoubleClick);
            // 
            // dataGridTableStyle1
            // 
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn3);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn1);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn2);
            // 
            // dataGridTextBoxColumn3
            // 
            this.dataGridTextBoxColumn3.Format = "";
            this.dataGridTextBoxColumn3.FormatInfo = null;
            this.dataGridTextBoxColumn3.HeaderText = "F.Schabl.";
            this.dataGridTextBoxColumn3.MappingName = "Fakturierschablone";
            // 
            // dataGridTextBoxColumn1
            // 
            this.dataGridTextBoxColumn1.Format = "";
            this.dataGridTextBoxColumn1.FormatInfo = null;
            this.dataGridTextBoxColumn1.HeaderText = "Paket Nr.";
            this.dataGridTextBoxColumn1.MappingName = "Paketnr";
            this.dataGridTextBoxColumn1.Width = 60;
            // 
            // dataGridTextBoxColumn2
            // 
            this.dataGridTextBoxColumn2.Format = "";
            this.dataGridTextBoxColumn2.FormatInfo = null;
            this.dataGridTextBoxColumn2.HeaderText = "Anzahl";
            this.dataGridTextBoxColumn2.MappingName = "Anzahlladelisten";
            // 
            // taBew
            // 
            this.taBew.Columns.AddRange(new System.Data.DataColumn[] {
            this.dcID,
            this.dcArtikel,
            this.dcMengeOri,
            this.dcMenge});
            this.taBew.DisplayExpression = "";
            this.taBew.Prefix = "";
            this.taBew.TableName = "Ladelistebew";
            // 
            // dcID
            // 
            this.dcID.ColumnMapping = System.Data.MappingType.Attribute;
            this.dcID.ColumnName = "ID";
            this.dcID.DataType = typeof(string);
            this.dcID.DateTimeMode = System.Data.DataSetDateTime.UnspecifiedLocal;
            this.dcID.Expression = "";
            this.dcID.Prefix = "";
            // 
            // dcArtikel
            // 
            this.dcArtikel.ColumnMapping = System.Data.MappingType.Attribute;
            this.dcArtikel.ColumnName = "Artikel";
            this.dcArtikel.DataType = typeof(string);
            this.dcArtikel.DateTimeMode = System.Data.DataSetDateTime.UnspecifiedLocal;
            this.dcArtikel.Expression = "";
            this.dcArtikel.Prefix = "";
            // 
            // dcMengeOri
            // 
            this.dcMengeOri.ColumnMapping = System.Data.MappingType.Attribute;
            this.dcMengeOri.ColumnName = "Menge";
            this.dcMengeOri.DataType = typeof(string);
            this.dcMengeOri.DateTimeMode = System.Data.DataSetDateTime.UnspecifiedLocal;
            this.dcMengeOri.Expression = "";
            this.dcMengeOri.Prefix = "";
            // 
            // dcMenge
            // 
            this.dcMenge.ColumnMapping = System.Data.MappingType.Attribute;
            this.dcMenge.ColumnName = "Mengekommission";
            this.dcMenge.DataType = typeof(string);
            this.dcMenge.DateTimeMode = System.Data.DataSetDateTime.UnspecifiedLocal;
            this.dcMenge.Expression = "";
            this.dcMenge.Prefix = "";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btWeiter);
            this.panel1.Controls.Add(this.btClose);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 417);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(638, 38);
            // 
            // fSearchLadelistePaketNr
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(638, 455);
            this.ControlBox = false;
            this.Controls.Add(this.Grid);
            this.Controls.Add(this.panel1);
            this.ForeColor = System.Drawing.SystemColors.WindowText;
            this.Name = "fSearchLadelistePaketNr";
            this.Text = "Übersicht Ladelistenpakete";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.fSearchLadelistePaketNr_Load);
            ((System.ComponentModel.ISupportInitialize)(this.taBew)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Returns the chosen package, or null when the user goes back or nothing could be
		/// selected. The value is read before the using block disposes the form.
		/// </summary>
		public static Pocket.ACS.Radix.VerkaufNS.VkLadelistepaketnr OpenLadelistepaketnrSearch()
		{
            using (fSearchLadelistePaketNr f = new fSearchLadelistePaketNr())
			{
				f.ShowDialog();
				return f.oVkLadelistepaketnr;
			}
		}

		#region Constructor
        public fSearchLadelistePaketNr()
		{
			InitializeComponent();

            liVkLadelistepaketnr = null;

            // The service is called in the constructor, so the wait cursor and any error box
            // appear before the form is shown.
            Cursor.Current = Cursors.WaitCursor;

            Pocket.ACS.Radix.VerkaufNS.ServiceResult srGetVkLadelistepaketnr = Pocket.ACS.Radix.VerkaufProxy.Try
            (
                (lxSR) =>
                {
                    return lxSR.GetLadelistenpaketnrListe(true, true, ref liVkLadelistepaketnr);
                }
            );

            Cursor.Current = Cursors.Default;

            if (!srGetVkLadelistepaketnr.ResultOK)
            {
                MessageBox.Show(Pocket.ACS.Radix.Common.GetErrorFromServiceResult(srGetVkLadelistepaketnr, "DE"));
            }
            else
            {
                // Newest first: sorted descending by Paketnr as a double. The sorted array
                // replaces the field, so the grid and the selection use the same order.
                this.liVkLadelistepaketnr = liVkLadelistepaketnr.OrderByDescending(y => (double)y.Paketnr).ToArray();
                // Must equal the array's type name or the styled columns are not used.
                Grid.TableStyles[0].MappingName = liVkLadelistepaketnr.GetType().Name;
            }
            // Bound in both branches. On failure the style's MappingName was never set, so the
            // grid shows no styled columns.
            Grid.DataSource = liVkLadelistepaketnr;
		}
		#endregion

		#region Events
        private void btClose_Click(object sender, System.EventArgs e)
		{
            // Clearing the choice makes OpenLadelistepaketnrSearch return null.
            oVkLadelistepaketnr = null;
			this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		}

        private void btWeiter_Click(object sender, System.EventArgs e)
		{
            // CurrentRowIndex indexes the array directly. This holds because the grid is bound to
            // this same sorted array.
            if(liVkLadelistepaketnr != null && liVkLadelistepaketnr.ToList().Count > 0)
            {
                oVkLadelistepaketnr = liVkLadelistepaketnr[Grid.CurrentRowIndex];
            }
            else
            {
                oVkLadelistepaketnr = null;
            }

            // The dialog closes only with a selection. With an empty or missing list the click
            // does nothing.
            if (oVkLadelistepaketnr != null)
            {
                DialogResult = DialogResult.OK;
            }
		}


        private void Grid_DoubleClick(object sender, EventArgs e)
        {

            // Same selection rule as btWeiter_Click, so a double-click on a row acts like Auswahl.
            if (liVkLadelistepaketnr != null && liVkLadelistepaketnr.ToList().Count > 0)
            {
                oVkLadelistepaketnr = liVkLadelistepaketnr[Grid.CurrentRowIndex];
            }
            else
            {
                oVkLadelistepaketnr = null;
            }

            if (oVkLadelistepaketnr != null)
            {
                DialogResult = DialogResult.OK;
            }

        }
		#endregion

        private void fSearchLadelistePaketNr_Load(object sender, EventArgs e)
        {
            // Skaliert die Controls im Fenster anhand PPI ZIELGERÄTS
            uCalnorix.scaleControls(this, this.Controls);
        }
	}
}
