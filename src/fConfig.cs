/*
 * Edits three values of PocketCalnorixTechnik.Settings in a dialog. Load copies the current values
 * into the fields, OK validates the scale factor and then writes all three back and saves them,
 * and Abbrechen leaves the settings unchanged. The outcome reaches the caller only through
 * DialogResult, which closes the form when it was opened with ShowDialog.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PocketCalnorix
{
	/// <summary>
	/// Einstellungen: service address, scale factor and the rebooking on delivery, saved to the
	/// ini file with OK.
	/// </summary>
	public class fConfig : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox edWebService;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox edScaleFaktor;
		private System.Windows.Forms.CheckBox cbUmbuchungBeiAuslieferung;
		private System.Windows.Forms.Button btOK;
		private System.Windows.Forms.Button btAbbrechen;
		private System.Windows.Forms.TextBox laInfo;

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
			this.label1 = new System.Windows.Forms.Label();
			this.edWebService = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.edScaleFaktor = new System.Windows.Forms.TextBox();
			this.cbUmbuchungBeiAuslieferung = new System.Windows.Forms.CheckBox();
			this.btOK = new System.Windows.Forms.Button();
			this.btAbbrechen = new System.Windows.Forms.Button();
			this.laInfo = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(3, 11);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(90, 16);
			this.label1.Text = "Webservice";
			// 
			// edWebService
			// 
			this.edWebService.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.edWebService.Location = new System.Drawing.Point(100, 8);
			this.edWebService.Name = "edWebService";
			this.edWebService.Size = new System.Drawing.Size(533, 23);
			this.edWebService.TabIndex = 0;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(3, 40);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(90, 16);
			this.label2.Text = "ScaleFaktor";
			// 
			// edScaleFaktor
			// 
			this.edScaleFaktor.Location = new System.Drawing.Point(100, 37);
			this.edScaleFaktor.Name = "edScaleFaktor";
			this.edScaleFaktor.Size = new System.Drawing.Size(54, 23);
			this.edScaleFaktor.TabIndex = 1;
			// 
			// cbUmbuchungBeiAuslieferung
			// 
			this.cbUmbuchungBeiAuslieferung.Location = new System.Drawing.Point(100, 66);
			this.cbUmbuchungBeiAuslieferung.Name = "cbUmbuchungBeiAuslieferung";
			this.cbUmbuchungBeiAuslieferung.Size = new System.Drawing.Size(300, 20);
			this.cbUmbuchungBeiAuslieferung.TabIndex = 2;
			this.cbUmbuchungBeiAuslieferung.Text = "Umbuchung bei Auslieferung";
			// 
			// btOK
			// 
			this.btOK.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.btOK.Location = new System.Drawing.Point(3, 92);
			this.btOK.Name = "btOK";
			this.btOK.Size = new System.Drawing.Size(528, 25);
			this.btOK.TabIndex = 3;
			this.btOK.Text = "OK";
			this.btOK.Click += new System.EventHandler(this.btOK_Click);
			// 
			// btAbbrechen
			// 
			this.btAbbrechen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btAbbrechen.Location = new System.Drawing.Point(537, 92);
			this.btAbbrechen.Name = "btAbbrechen";
			this.btAbbrechen.Size = new System.Drawing.Size(96, 25);
			this.btAbbrechen.TabIndex = 4;
			this.btAbbrechen.Text = "Abbrechen";
			this.btAbbrechen.Click += new System.EventHandler(this.btAbbrechen_Click);
			// 
			// laInfo
			// 
			this.laInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.laInfo.BackColor = System.Drawing.SystemColors.Info;
			this.laInfo.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
			this.laInfo.Location = new System.Drawing.Point(3, 123);
			this.laInfo.Name = "laInfo";
			this.laInfo.ReadOnly = true;
			this.laInfo.Size = new System.Drawing.Size(630, 23);
			this.laInfo.TabIndex = 75;
			this.laInfo.TabStop = false;
			// 
			// fConfig
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(638, 455);
			this.ControlBox = false;
			this.Controls.Add(this.laInfo);
			this.Controls.Add(this.btAbbrechen);
			this.Controls.Add(this.btOK);
			this.Controls.Add(this.cbUmbuchungBeiAuslieferung);
			this.Controls.Add(this.edScaleFaktor);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.edWebService);
			this.Controls.Add(this.label1);
			this.Name = "fConfig";
			this.Text = "Einstellungen";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Load += new System.EventHandler(this.fConfig_Load);
			this.ResumeLayout(false);
		}

		public fConfig()
		{
			InitializeComponent();
		}

		private void fConfig_Load(object sender, System.EventArgs e)
		{
			// Controls are passed to uCalnorix.scaleControls on every load, before the current
			// settings are copied into them.
			uCalnorix.scaleControls(this, this.Controls);

			edWebService.Text = PocketCalnorixTechnik.Settings.WebService;
			edScaleFaktor.Text = PocketCalnorixTechnik.Settings.ScaleFaktor.ToString();
			cbUmbuchungBeiAuslieferung.Checked = PocketCalnorixTechnik.Settings.UmbuchungBeiAuslieferung;
			laInfo.Text = "Einstellungen prüfen";
			edWebService.Focus();
		}

		private void btOK_Click(object sender, System.EventArgs e)
		{
			int iScaleFaktor;
			// Trims the text and requires a whole number of at least 1. "0", "-2", "1.5" or an
			// empty field all fail, and the form stays open with the message.
			if (!int.TryParse(edScaleFaktor.Text.Trim(), out iScaleFaktor) || (iScaleFaktor < 1))
			{
				laInfo.Text = "ScaleFaktor muss eine ganze Zahl ab 1 sein";
				edScaleFaktor.Focus();
				return;
			}

			// Settings are assigned only after validation passes, so a rejected scale factor
			// leaves all three values untouched and nothing is saved.
			PocketCalnorixTechnik.Settings.WebService = edWebService.Text.Trim();
			PocketCalnorixTechnik.Settings.ScaleFaktor = iScaleFaktor;
			PocketCalnorixTechnik.Settings.UmbuchungBeiAuslieferung = cbUmbuchungBeiAuslieferung.Checked;
			PocketCalnorixTechnik.Settings.SaveSettings();

			DialogResult = System.Windows.Forms.DialogResult.OK;
		}

		private void btAbbrechen_Click(object sender, System.EventArgs e)
		{
			DialogResult = System.Windows.Forms.DialogResult.Cancel;
		}
	}
}
