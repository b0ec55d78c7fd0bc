/*
 * Shows the loading-list positions passed to the constructor in a read-only grid and returns the
 * user's choice as DialogResult. The array is bound directly as the DataSource. Each of the four
 * columns finds its value through its MappingName, so ArtKode, Stplkode, Menge and MengeErfasst
 * must exist on VkLadelistePosition.
 */
using System;
using System.Windows.Forms;
using Pocket.ACS.Radix.VerkaufNS;

namespace PocketCalnorix
{
	/// <summary>
	/// Lists the positions whose picked quantity differs from the loading list; Ausliefern goes on
	/// with the delivery, Zurück does not.
	/// </summary>
	public class fLadelisteDifferenzen : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Button btClose;
		private System.Windows.Forms.Button btAusliefern;
		private System.Windows.Forms.DataGrid Grid;
		private System.Windows.Forms.DataGridTableStyle dataGridTableStyle1;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn1;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn2;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn3;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn4;
		private System.Windows.Forms.Panel panel1;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.btClose = new System.Windows.Forms.Button();
			this.btAusliefern = new System.Windows.Forms.Button();
			this.Grid = new System.Windows.Forms.DataGrid();
			this.dataGridTableStyle1 = new System.Windows.Forms.DataGridTableStyle();
			this.dataGridTextBoxColumn1 = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dataGridTextBoxColumn2 = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dataGridTextBoxColumn3 = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dataGridTextBoxColumn4 = new System.Windows.Forms.DataGridTextBoxColumn();
			this.panel1 = new System.Windows.Forms.Panel();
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
			// btAusliefern
			// 
			this.btAusliefern.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.btAusliefern.Location = new System.Drawing.Point(3, 4);
			this.btAusliefern.Name = "btAusliefern";
			this.btAusliefern.Size = new System.Drawing.Size(515, 25);
			this.btAusliefern.TabIndex = 0;
			this.btAusliefern.Text = "Ausliefern";
			this.btAusliefern.Click += new System.EventHandler(this.btAusliefern_Click);
			// 
			// Grid
			// 
			this.Grid.BackgroundColor = System.Drawing.Color.FromArgb(128, 128, 128);
			this.Grid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.Grid.Location = new System.Drawing.Point(0, 0);
			this.Grid.Name = "Grid";
			this.Grid.ReadOnly = true;
			this.Grid.RowHeadersVisible = false;
			this.Grid.Size = new System.Drawing.Size(638, 420);
			this.Grid.TabIndex = 19;
			this.Grid.TableStyles.Add(this.dataGridTableStyle1);
			// 
			// dataGridTableStyle1
			// 
			this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn1);
			this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn2);
			this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn3);
			this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn4);
			// 
			// dataGridTextBoxColumn1
			// 
			this.dataGridTextBoxColumn1.HeaderText = "Artikel";
			this.dataGridTextBoxColumn1.MappingName = "ArtKode";
			this.dataGridTextBoxColumn1.Width = 200;
			// 
			// dataGridTextBoxColumn2
			// 
			this.dataGridTextBoxColumn2.HeaderText = "Stellplatz";
			this.dataGridTextBoxColumn2.MappingName = "Stplkode";
			this.dataGridTextBoxColumn2.Width = 150;
			// 
			// dataGridTextBoxColumn3
			// 
			this.dataGridTextBoxColumn3.HeaderText = "Menge";
			this.dataGridTextBoxColumn3.MappingName = "Menge";
			// 
			// dataGridTextBoxColumn4
			// 
			this.dataGridTextBoxColumn4.HeaderText = "Erfasst";
			this.dataGridTextBoxColumn4.MappingName = "MengeErfasst";
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.btClose);
			this.panel1.Controls.Add(this.btAusliefern);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel1.Location = new System.Drawing.Point(0, 420);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(638, 35);
			// 
			// fLadelisteDifferenzen
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(638, 455);
			this.ControlBox = false;
			this.Controls.Add(this.Grid);
			this.Controls.Add(this.panel1);
			this.Name = "fLadelisteDifferenzen";
			this.Text = "Differenzen Ladeliste";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Load += new System.EventHandler(this.fLadelisteDifferenzen_Load);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		public fLadelisteDifferenzen(VkLadelistePosition[] liLadelistebewDifferenzen)
		{
			InitializeComponent();

			// DataGrid applies a table style only when its MappingName equals the list name, which
			// for an array is the type name, for example "VkLadelistePosition[]". A null array
			// throws here.
			this.Grid.TableStyles[0].MappingName = liLadelistebewDifferenzen.GetType().Name;
			this.Grid.DataSource = liLadelistebewDifferenzen;
		}

		private void fLadelisteDifferenzen_Load(object sender, System.EventArgs e)
		{
			uCalnorix.scaleControls(this, this.Controls);
		}

		private void btAusliefern_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = System.Windows.Forms.DialogResult.OK;
		}

		private void btClose_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		}
	}
}
