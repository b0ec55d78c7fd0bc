/*
 * Shows the open production orders in a modal grid dialog and returns the row the user picks. The
 * constructor fetches the list from the production service once (only open orders, with the
 * extra-field check) and binds the resulting array straight to the grid. A button click or a
 * double-click stores the current row's order in oProduktionsauftrag and sets DialogResult OK,
 * which closes the dialog. OpenProduktionsauftraegeSearch then reads that field, so it returns
 * null on cancel or when nothing was selected.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Pocket.ACS.Radix;
using Pocket.ACS.Radix.ProduktionNS;
using static PocketCalnorix.PocketCalnorixTechnik;

// ReSharper disable once CheckNamespace
namespace PocketCalnorix
{
	public class fSearchProduktionsauftrag : System.Windows.Forms.Form
	{
		#region Fields

		private System.ComponentModel.Container components = null;
		private Button btClose;
		private Button btWeiter;
		private DataGrid Grid;
		/// <summary>
		/// Filled by reference by the service call in the constructor and bound directly as the
		/// grid's data source.
		/// </summary>
		private Produktion[] liProduktionsauftrag;
		private DataTable taBew;
		private DataColumn dcID;
		private DataColumn dcArtikel;
		private DataColumn dcMengeOri;
		private DataColumn dcMenge;
		private DataGridTableStyle dataGridTableStyle1;
		private DataGridTextBoxColumn dataGridTextBoxColumn1;
		private Panel panel1;
		/// <summary>
		/// The selection handed back to OpenProduktionsauftraegeSearch; it stays null unless a row
		/// was confirmed.
		/// </summary>
		private Produktion oProduktionsauftrag;

		#endregion

		#region Rapid Application Development

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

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
			this.dataGridTextBoxColumn1 = new System.Windows.Forms.DataGridTextBoxColumn();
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
			this.btClose.Location = new System.Drawing.Point(524, 4);
			this.btClose.Name = "btClose";
			this.btClose.Size = new System.Drawing.Size(111, 25);
			this.btClose.TabIndex = 1;
			this.btClose.Text = "Zurück";
			this.btClose.Click += new System.EventHandler(this.btClose_Click);
			// 
			// btWeiter
			// 
			this.btWeiter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.btWeiter.Location = new System.Drawing.Point(3, 4);
			this.btWeiter.Name = "btWeiter";
			this.btWeiter.Size = new System.Drawing.Size(515, 25);
			this.btWeiter.TabIndex = 18;
			this.btWeiter.Text = "Auswahl";
			this.btWeiter.Click += new System.EventHandler(this.btWeiter_Click);
			// 
			// Grid
			// 
			this.Grid.BackgroundColor = System.Drawing.Color.FromArgb(128, 128, 128);
			this.Grid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.Grid.Location = new System.Drawing.Point(0, 0);
			this.Grid.Name = "Grid";
			this.Grid.RowHeadersVisible = false;
			this.Grid.Size = new System.Drawing.Size(638, 420);
			this.Grid.TabIndex = 19;
			this.Grid.TableStyles.Add(this.dataGridTableStyle1);
			this.Grid.DoubleClick += new System.EventHandler(this.Grid_DoubleClick);
			// 
			// dataGridTableStyle1
			// 
			this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn1);
			// 
			// dataGridTextBoxColumn1
			// 
			this.dataGridTextBoxColumn1.Format = "";
			this.dataGridTextBoxColumn1.FormatInfo = null;
			this.dataGridTextBoxColumn1.HeaderText = "Prod.Nr.";
			this.dataGridTextBoxColumn1.MappingName = "Prodkey";
			this.dataGridTextBoxColumn1.Width = 200;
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
			this.panel1.Controls.Add(this.btClose);
			this.panel1.Controls.Add(this.btWeiter);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel1.Location = new System.Drawing.Point(0, 420);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(638, 35);
			// 
			// fSearchProduktionsauftrag
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(638, 455);
			this.ControlBox = false;
			this.Controls.Add(this.Grid);
			this.Controls.Add(this.panel1);
			this.ForeColor = System.Drawing.SystemColors.WindowText;
			this.Name = "fSearchProduktionsauftrag";
			this.Text = "Übersicht Produktionsaufträge";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Load += new System.EventHandler(this.fSearchProduktionsauftrag_Load);
			((System.ComponentModel.ISupportInitialize)(this.taBew)).EndInit();
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		#region Properties

		public static Produktion OpenProduktionsauftraegeSearch()
		{
			using (fSearchProduktionsauftrag f = new fSearchProduktionsauftrag())
			{
				f.ShowDialog();
				// The result is read after ShowDialog returns but before the using block disposes
				// the form.
				return f.oProduktionsauftrag;
			}
		}

		#endregion

		#region Constructors & Destructors

		public fSearchProduktionsauftrag()
		{
			//Required for Windows Form Designer support
			InitializeComponent();

			this.liProduktionsauftrag = null;

			Cursor.Current = Cursors.WaitCursor;
			// The array is passed by ref so the service call can fill it; if the call fails, it
			// may stay null.
			Pocket.ACS.Radix.ProduktionNS.ServiceResult res = ProduktionProxy.Try(q => q.GetProduktionenList(new ProduktionFilter()
			{
				inNurOffene = true,
				inNurOffeneSpecified = true,
				inCheckZusatzfeld = true,
				inCheckZusatzfeldSpecified = true

			}, Common.ConvertUserContext<Pocket.ACS.Radix.ProduktionNS.UserContext>(Settings.oUserContext), ref this.liProduktionsauftrag));
			Cursor.Current = Cursors.Default;
			// Failures are reported with the German error text, and the form still opens with an
			// empty grid.
			if (!res.ResultOK)
				MessageBox.Show(Common.GetErrorFromServiceResult(res, "DE"));

			this.Grid.DataSource = null;
			if (liProduktionsauftrag != null)
			{
				// The DataGrid applies a table style only when its MappingName equals the bound
				// list's type name, for example "Produktion[]"; without this, the "Prodkey" column
				// style would not be used.
				this.Grid.TableStyles[0].MappingName = liProduktionsauftrag.GetType().Name;
				this.Grid.DataSource = liProduktionsauftrag;
			}
		}

		#endregion

		#region Methods

		#region Rapid Application Development

		private void btClose_Click(object sender, System.EventArgs e)
		{
			this.oProduktionsauftrag = null;
			this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		}

		private void btWeiter_Click(object sender, System.EventArgs e)
		{
			if (liProduktionsauftrag != null && liProduktionsauftrag.ToList().Count > 0)
			{
				// The grid is bound directly to the array, so the current row index is used as the
				// array index.
				this.oProduktionsauftrag = liProduktionsauftrag[this.Grid.CurrentRowIndex];
			}
			else
			{
				this.oProduktionsauftrag = null;
			}

			if (this.oProduktionsauftrag != null)
			{
				// Setting DialogResult on a modal form closes it; without a selection the dialog
				// stays open.
				this.DialogResult = System.Windows.Forms.DialogResult.OK;
			}
		}

		private void Grid_DoubleClick(object sender, System.EventArgs e)
		{
			if (liProduktionsauftrag != null && liProduktionsauftrag.ToList().Count > 0)
			{
				this.oProduktionsauftrag = liProduktionsauftrag[this.Grid.CurrentRowIndex];
			}
			else
			{
				this.oProduktionsauftrag = null;
			}

			if (this.oProduktionsauftrag != null)
			{
				this.DialogResult = System.Windows.Forms.DialogResult.OK;
			}
		}

		private void fSearchProduktionsauftrag_Load(object sender, System.EventArgs e)
		{
			uCalnorix.scaleControls(this, this.Controls);
		}

		#endregion

		#endregion
	}
}
