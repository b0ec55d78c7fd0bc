/*
 * A goods-receipt screen that books scanned stock from the storage place configured as the
 * goods-receipt place to a storage place the user scans. The user works through the fields in this
 * order: article, then serial number if the article needs one, then storage place, then quantity.
 * Each field has a helper object that looks up the entered text and holds the result. Each
 * Enter-key handler runs its helper and stores any error in sErrorMessage, then calls
 * CheckDataSetFocus to pick the next field and prompt, and SetButtonState to decide whether
 * booking is allowed. The form's Load event must fetch oStellplatzWE before a booking can go
 * through.
 */
using static PocketCalnorix.PocketCalnorixTechnik;
using Pocket.ACS.Radix;
using Pocket.ACS.Radix.LagerNS;
using Pocket.ACS.Radix.StammdatenNS;
using ServiceResult = Pocket.ACS.Radix.LagerNS.ServiceResult;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PocketCalnorix
{
	public class fWareneingang : System.Windows.Forms.Form
	{

		#region Designer
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private System.Windows.Forms.Button btAbbrechen;
		private System.Windows.Forms.Button btBuchen;
		private System.Windows.Forms.TextBox edArtikel;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox laInfo;
		private System.Windows.Forms.TextBox edSeriennummer;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox edStellplatz;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox edMenge;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox edStellplatzToScan;
		private System.Windows.Forms.TextBox edEKMasseinheit;
		private System.Windows.Forms.TextBox edMengeWE;
		private System.Windows.Forms.TextBox edArtikelbeschreibung;

		private void InitializeComponent()
		{
			this.btAbbrechen = new System.Windows.Forms.Button();
			this.btBuchen = new System.Windows.Forms.Button();
			this.edArtikel = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.laInfo = new System.Windows.Forms.TextBox();
			this.edSeriennummer = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.edStellplatz = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.edMenge = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.edStellplatzToScan = new System.Windows.Forms.TextBox();
			this.edEKMasseinheit = new System.Windows.Forms.TextBox();
			this.edMengeWE = new System.Windows.Forms.TextBox();
			this.edArtikelbeschreibung = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// btAbbrechen
			// 
			this.btAbbrechen.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.btAbbrechen.Location = new System.Drawing.Point(3, 198);
			this.btAbbrechen.Name = "btAbbrechen";
			this.btAbbrechen.Size = new System.Drawing.Size(630, 25);
			this.btAbbrechen.TabIndex = 38;
			this.btAbbrechen.Text = "Abbrechen";
			this.btAbbrechen.Click += new System.EventHandler(this.btAbbrechen_Click);
			// 
			// btBuchen
			// 
			this.btBuchen.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.btBuchen.Location = new System.Drawing.Point(3, 142);
			this.btBuchen.Name = "btBuchen";
			this.btBuchen.Size = new System.Drawing.Size(630, 25);
			this.btBuchen.TabIndex = 37;
			this.btBuchen.Text = "Buchen";
			this.btBuchen.Click += new System.EventHandler(this.btBuchen_Click);
			// 
			// edArtikel
			// 
			this.edArtikel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.edArtikel.Location = new System.Drawing.Point(60, 8);
			this.edArtikel.Name = "edArtikel";
			this.edArtikel.Size = new System.Drawing.Size(573, 23);
			this.edArtikel.TabIndex = 0;
			this.edArtikel.GotFocus += new System.EventHandler(this.edTextbox_GotFocus);
			this.edArtikel.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.edArtikel_KeyPress);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(3, 11);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(47, 16);
			this.label1.Text = "Artikel";
			// 
			// laInfo
			// 
			this.laInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.laInfo.BackColor = System.Drawing.SystemColors.Info;
			this.laInfo.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.laInfo.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
			this.laInfo.Location = new System.Drawing.Point(3, 173);
			this.laInfo.Name = "laInfo";
			this.laInfo.ReadOnly = true;
			this.laInfo.Size = new System.Drawing.Size(630, 19);
			this.laInfo.TabIndex = 75;
			this.laInfo.TabStop = false;
			// 
			// edSeriennummer
			// 
			this.edSeriennummer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.edSeriennummer.Location = new System.Drawing.Point(60, 58);
			this.edSeriennummer.Name = "edSeriennummer";
			this.edSeriennummer.Size = new System.Drawing.Size(573, 23);
			this.edSeriennummer.TabIndex = 1;
			this.edSeriennummer.GotFocus += new System.EventHandler(this.edTextbox_GotFocus);
			this.edSeriennummer.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.edSeriennummer_KeyPress);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(3, 61);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(63, 16);
			this.label2.Text = "Seriennr.";
			// 
			// edStellplatz
			// 
			this.edStellplatz.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.edStellplatz.Location = new System.Drawing.Point(135, 86);
			this.edStellplatz.Name = "edStellplatz";
			this.edStellplatz.Size = new System.Drawing.Size(498, 23);
			this.edStellplatz.TabIndex = 2;
			this.edStellplatz.GotFocus += new System.EventHandler(this.edTextbox_GotFocus);
			this.edStellplatz.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.edStellplatz_KeyPress);
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(3, 88);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(63, 16);
			this.label3.Text = "Stellplatz";
			// 
			// edMenge
			// 
			this.edMenge.Location = new System.Drawing.Point(105, 113);
			this.edMenge.Name = "edMenge";
			this.edMenge.Size = new System.Drawing.Size(69, 23);
			this.edMenge.TabIndex = 3;
			this.edMenge.GotFocus += new System.EventHandler(this.edTextbox_GotFocus);
			this.edMenge.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.edMenge_KeyPress);
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(3, 115);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(63, 16);
			this.label4.Text = "Menge";
			// 
			// edStellplatzToScan
			// 
			this.edStellplatzToScan.AcceptsReturn = true;
			this.edStellplatzToScan.BackColor = System.Drawing.SystemColors.InactiveBorder;
			this.edStellplatzToScan.Location = new System.Drawing.Point(60, 85);
			this.edStellplatzToScan.Name = "edStellplatzToScan";
			this.edStellplatzToScan.ReadOnly = true;
			this.edStellplatzToScan.Size = new System.Drawing.Size(69, 23);
			this.edStellplatzToScan.TabIndex = 77;
			this.edStellplatzToScan.TabStop = false;
			// 
			// edEKMasseinheit
			// 
			this.edEKMasseinheit.AcceptsReturn = true;
			this.edEKMasseinheit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.edEKMasseinheit.BackColor = System.Drawing.SystemColors.InactiveBorder;
			this.edEKMasseinheit.Location = new System.Drawing.Point(180, 113);
			this.edEKMasseinheit.Name = "edEKMasseinheit";
			this.edEKMasseinheit.ReadOnly = true;
			this.edEKMasseinheit.Size = new System.Drawing.Size(453, 23);
			this.edEKMasseinheit.TabIndex = 82;
			this.edEKMasseinheit.TabStop = false;
			// 
			// edMengeWE
			// 
			this.edMengeWE.AcceptsReturn = true;
			this.edMengeWE.BackColor = System.Drawing.SystemColors.InactiveBorder;
			this.edMengeWE.Location = new System.Drawing.Point(60, 113);
			this.edMengeWE.Name = "edMengeWE";
			this.edMengeWE.ReadOnly = true;
			this.edMengeWE.Size = new System.Drawing.Size(41, 23);
			this.edMengeWE.TabIndex = 87;
			this.edMengeWE.TabStop = false;
			// 
			// edArtikelbeschreibung
			// 
			this.edArtikelbeschreibung.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.edArtikelbeschreibung.BackColor = System.Drawing.SystemColors.InactiveBorder;
			this.edArtikelbeschreibung.Location = new System.Drawing.Point(60, 32);
			this.edArtikelbeschreibung.Name = "edArtikelbeschreibung";
			this.edArtikelbeschreibung.ReadOnly = true;
			this.edArtikelbeschreibung.Size = new System.Drawing.Size(573, 23);
			this.edArtikelbeschreibung.TabIndex = 148;
			// 
			// fWareneingang
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(638, 455);
			this.ControlBox = false;
			this.Controls.Add(this.edArtikelbeschreibung);
			this.Controls.Add(this.edMengeWE);
			this.Controls.Add(this.edEKMasseinheit);
			this.Controls.Add(this.edStellplatzToScan);
			this.Controls.Add(this.edMenge);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.edStellplatz);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.edSeriennummer);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.laInfo);
			this.Controls.Add(this.btAbbrechen);
			this.Controls.Add(this.btBuchen);
			this.Controls.Add(this.edArtikel);
			this.Controls.Add(this.label1);
			this.Name = "fWareneingang";
			this.Text = "Wareneingang";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Load += new System.EventHandler(this.fWareneingang_Load);
			this.ResumeLayout(false);
		}

		#endregion

		/// <summary>
		/// Builds the designer controls first, because the helpers are given those text boxes and
		/// write their messages to laInfo.
		/// </summary>
		public fWareneingang()
		{
			InitializeComponent();

			oStellplatzHelper = new StellplatzHelper(edStellplatz, laInfo, "DE");
			oArtikelHelper = new ArtikelHelper(edArtikel,
				ArtikelHelper.ArtikelEditTextart.Artikelnummer, edArtikelbeschreibung,
				edEKMasseinheit, ArtikelHelper.Masseinheitart.EkMasseinheit, "DE", laInfo);
			oSeriennummerHelper = new SeriennummerHelper(edSeriennummer, laInfo, "DE");
		}

		private ArtikelHelper oArtikelHelper;
		private SeriennummerHelper oSeriennummerHelper;
		private StellplatzHelper oStellplatzHelper;
		/// <summary>
		/// Goods-receipt storage place from the configuration key "WARENEINGANG", fetched on Load.
		/// If the lookup fails it stays null: InitForm then shows a message and btBuchen_Click
		/// stops before booking.
		/// </summary>
		private Stellplatz oStellplatzWE;

		private void fWareneingang_Load(object sender, System.EventArgs e)
		{
			uCalnorix.scaleControls(this, this.Controls);

			//LAGER
			oStellplatzWE = null;
			ServiceResult oServiceResult = LagerProxy.Try((q) => q.GetStellplatzAusKonfig("WARENEINGANG",
				ref oStellplatzWE));

			if (!oServiceResult.ResultOK)
				laInfo.Text = "Stellplatz für Wareneingang nicht gefunden";

			// Runs after the lookup so its null check on oStellplatzWE sees the result.
			InitForm();
		}

		/// <summary>
		/// Resets all helpers and inputs and focuses the article field. The "Scan Artikel" prompt
		/// is replaced when no goods-receipt place was found.
		/// </summary>
		private void InitForm()
		{
			this.oArtikelHelper.Clear();
			this.oSeriennummerHelper.Clear();
			this.oStellplatzHelper.Clear();

			edStellplatzToScan.Text = "";
			edMenge.Text = "";
			edMengeWE.Text = "";

			laInfo.Text = "Scan Artikel";

			edArtikel.Focus();

			SetButtonState();

			if (oStellplatzWE == null)
				laInfo.Text = "Stellplatz für Wareneingang nicht gefunden";
		}

		/// <summary>
		/// Booking is enabled only when an article is found, a serial number is found if the
		/// article has Artseriennummer == 1, and a storage place is found. Example: an article with
		/// Artseriennummer 0 and a scanned place enables Buchen, while Artseriennummer 1 with no
		/// serial leaves it disabled. The serial field stays enabled while no article is known.
		/// </summary>
		private void SetButtonState()
		{
			edSeriennummer.Enabled = true;
			btBuchen.Enabled = false;

			if (oArtikelHelper.oArtikel != null)
			{
				btBuchen.Enabled = true;
				edSeriennummer.Enabled = oArtikelHelper.oArtikel.Artseriennummer == 1;
				if (oSeriennummerHelper.oSeriennummer != null)
					btBuchen.Enabled = btBuchen.Enabled && ((oSeriennummerHelper.oSeriennummer != null) ||
						(oArtikelHelper.oArtikel.Artseriennummer == 0));
				else
					btBuchen.Enabled = btBuchen.Enabled && (oArtikelHelper.oArtikel.Artseriennummer == 0);
				if (edSeriennummer.Enabled)
					edSeriennummer.BackColor = System.Drawing.Color.White;
				else
					edSeriennummer.BackColor = System.Drawing.Color.LightGray;
			}

			if (oStellplatzHelper.oStellplatz == null)
				btBuchen.Enabled = false;
		}

		/// <summary>
		/// Error text set by a handler before it calls CheckDataSetFocus. When it is empty the step
		/// prompt is shown instead. Each Enter handler and btBuchen_Click clear it first.
		/// </summary>
		private String sErrorMessage;

		/// <summary>
		/// Checks the steps in fixed order and focuses the first field still missing: article,
		/// serial (only for Artseriennummer == 1), storage place, then quantity.
		/// </summary>
		private void CheckDataSetFocus()
		{
			laInfo.Text = sErrorMessage;

			SetButtonState();

			if (oArtikelHelper.oArtikel == null)
			{
				if (String.IsNullOrEmpty(sErrorMessage))
					laInfo.Text = "Artikel scannen";

				oSeriennummerHelper.Clear();
				oArtikelHelper.Clear();
				oSeriennummerHelper.Clear();

				edArtikel.Focus();
				return;
			}

			if ((oArtikelHelper.oArtikel.Artseriennummer == 1) &&
				(oSeriennummerHelper.oSeriennummer == null))
			{
				if (String.IsNullOrEmpty(sErrorMessage))
					laInfo.Text = "Seriennummer scannen";

				edSeriennummer.Focus();
				return;
			}

			if (oStellplatzHelper.oStellplatz == null)
			{
				if (String.IsNullOrEmpty(sErrorMessage))
					laInfo.Text = "Stellplatz scannen";

				oStellplatzHelper.Clear();

				edStellplatz.Focus();
				return;
			}

			if (String.IsNullOrEmpty(sErrorMessage))
				laInfo.Text = "Menge eingeben";

			edMenge.Focus();
		}

		private void btAbbrechen_Click(object sender, System.EventArgs e)
		{
			DialogResult = System.Windows.Forms.DialogResult.Cancel;
			Close();
		}

		/// <summary>
		/// On Enter, looks up the article and derives the remaining fields from the scan: a serial
		/// from the barcode, a suggested place, a quantity and the current stock at the
		/// goods-receipt place.
		/// </summary>
		private void edArtikel_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar == '\r')
			{
				laInfo.Text = "";
				sErrorMessage = "";

				// If the text decodes as a barcode, only its Kodex part is used as the article
				// number.
				EAN128Barcode oBarcode = uCalnorix.DecodeBarcodeCalnorix(edArtikel.Text);
				if (oBarcode != null)
					edArtikel.Text = oBarcode.Kodex;

				if (!oArtikelHelper.Execute())
				{
					sErrorMessage = oArtikelHelper.sLastError;
				}
				else
				{
					// A serial number of an earlier scan does not carry over to this article.
					oSeriennummerHelper.Clear();
					// A serial number in the barcode is applied only when the article requires
					// one. A lookup failure becomes the error message.
					if ((oArtikelHelper.oArtikel.Artseriennummer == 1) && (oBarcode != null) &&
						(!String.IsNullOrEmpty(oBarcode.Snnummer)))
					{
						oSeriennummerHelper.Clear();

						this.edSeriennummer.Text = oBarcode.Snnummer;

						if (!oSeriennummerHelper.Execute(oArtikelHelper.oArtikel.Artid))
						{
							sErrorMessage = oSeriennummerHelper.sLastError;
						}
					}

					edStellplatzToScan.Text = "";
					// A suggested place is looked up only when a standard depot is configured;
					// otherwise edStellplatzToScan stays empty.
					if (!String.IsNullOrEmpty(Settings.DepotIDStandard))
					{
						Stellplatz oStellplatzVS = null;

						ServiceResult oServiceResult = LagerProxy.Try((q) => q.GetStellplatzVonArtikelDepot(oArtikelHelper.oArtikel.Artid,
							Settings.DepotIDStandard, ref oStellplatzVS));
						if (oServiceResult.ResultOK)
							edStellplatzToScan.Text = oStellplatzVS.Stplkode;
					}

					if ((oBarcode != null) && (oBarcode.Menge > 0))
						edMenge.Text = oBarcode.Menge.ToString();

					edMengeWE.Text = "";
					string sSnID = "";
					if (oSeriennummerHelper.oSeriennummer != null)
						sSnID = oSeriennummerHelper.oSeriennummer.Snid;

					Stellplatzsumme oStellplatzSumme = null;
					// With no serial, an empty serial id is passed, so the sum covers the article
					// at the goods-receipt place.
					ServiceResult oServiceResult2 = LagerProxy.Try((q) => q.GetStellplatzsumme(oStellplatzWE.Stplid,
						oArtikelHelper.oArtikel.Artid, sSnID, ref oStellplatzSumme));
					if ((oServiceResult2.ResultOK) && (oStellplatzSumme != null))
						edMengeWE.Text = oStellplatzSumme.Menge.ToString("0.###");
				}

				CheckDataSetFocus();
				SetButtonState();
			}
		}

		/// <summary>
		/// On Enter, looks up the serial, restricted to the current article if there is one. If no
		/// article is known yet, the serial's article code is put into the article field and looked
		/// up, so scanning a serial first also sets the article.
		/// </summary>
		private void edSeriennummer_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if (e.KeyChar == '\r')
			{
				laInfo.Text = "";
				sErrorMessage = "";

				string sArtId;
				if (oArtikelHelper.oArtikel != null)
					sArtId = oArtikelHelper.oArtikel.Artid;
				else
					sArtId = "";

				if (!oSeriennummerHelper.Execute(sArtId))
				{
					sErrorMessage = oSeriennummerHelper.sLastError;
				}
				else if (oArtikelHelper.oArtikel == null)
				{
					edArtikel.Text = oSeriennummerHelper.oSeriennummer.Artikel.Artkode.Trim();
					oArtikelHelper.Execute();
				}

				edMengeWE.Text = "";

				if (oArtikelHelper.oArtikel != null)
				{
					string sSnID = "";
					if (oSeriennummerHelper.oSeriennummer != null)
						sSnID = oSeriennummerHelper.oSeriennummer.Snid;

					Stellplatzsumme oStellplatzSumme = null;
					ServiceResult oServiceResult = LagerProxy.Try((q) => q.GetStellplatzsumme(oStellplatzWE.Stplid,
						oArtikelHelper.oArtikel.Artid, sSnID, ref oStellplatzSumme));
					if ((oServiceResult.ResultOK) && (oStellplatzSumme != null))
						edMengeWE.Text = oStellplatzSumme.Menge.ToString();
				}

				CheckDataSetFocus();
				SetButtonState();
			}
		}

		/// <summary>
		/// On Enter, looks up the place in the standard depot and compares its code with the
		/// suggested place. When no suggestion exists, any found place differs, so the question is
		/// always asked.
		/// </summary>
		private void edStellplatz_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if (e.KeyChar == '\r')
			{
				laInfo.Text = "";
				sErrorMessage = "";

				if (!oStellplatzHelper.Execute(Settings.DepotIDStandard))
				{
					sErrorMessage = oStellplatzHelper.sLastError;
					return;
				}

				if ((oStellplatzHelper.oStellplatz.Stplkode != edStellplatzToScan.Text) &&
					(MessageBox.Show("Stellplatz stimmt nicht überein. Weiter?", "Wareneingang",
					MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == System.Windows.Forms.DialogResult.No))
				{
					// Answering No discards the scanned place and asks for a new scan.
					oStellplatzHelper.Clear();
					sErrorMessage = "Scan Stellplatz";
					CheckDataSetFocus();
					SetButtonState();
					return;
				}

				CheckDataSetFocus();
				SetButtonState();
			}
		}

		/// <summary>
		/// Checks the inputs in order: article and place, serial if required, then a non-zero
		/// quantity. It then loads the booking template and books.
		/// </summary>
		private void btBuchen_Click(object sender, System.EventArgs e)
		{
			sErrorMessage = "";

			if ((oArtikelHelper.oArtikel == null) ||
				(oStellplatzHelper.oStellplatz == null))
			{
				sErrorMessage = "Alle Pflichtfelder eingeben";
				CheckDataSetFocus();
				return;
			}

			if ((oArtikelHelper.oArtikel != null) && (oArtikelHelper.oArtikel.Artseriennummer == 1) &&
				(oSeriennummerHelper.oSeriennummer == null))
			{
				sErrorMessage = "Seriennummer muss eingegeben werden";
				CheckDataSetFocus();
				return;
			}

			// The quantity is parsed with three decimals.
			Double eMenge = Common.ConvertTo(edMenge.Text, 3);
			if (eMenge == 0)
			{
				sErrorMessage = "Menge 0 ist nicht gültig";
				CheckDataSetFocus();
				return;
			}

			// A factor that rounds to a non-zero value converts the quantity, e.g. 4 with
			// Ekumrechnung 12 becomes 48. A factor such as 0.004 rounds to 0, and the entered
			// quantity is used unchanged.
			if (Math.Round(oArtikelHelper.oArtikel.Ekumrechnung, 2) != 0)
				eMenge = Math.Round(eMenge * oArtikelHelper.oArtikel.Ekumrechnung, 2);

			//LAGER
			Lagerschablone oLagerschablone = null;

			ServiceResult oServiceResult = LagerProxy.Try((q) => q.GetLagerschabloneAusKonfig("WARENEINGANG",
				ref oLagerschablone));
			if (!oServiceResult.ResultOK)
			{
				laInfo.Text = "Lagerschablone für Wareneingang nicht gefunden";
				return;
			}

			if (oStellplatzWE == null)
			{
				laInfo.Text = "Stellplatz für Wareneingang nicht gefunden";
				return;
			}

			#region Lagerbuchung

			// The shared user context is converted into the type the storage service expects.
			var oUserContext = Common.ConvertUserContext<Pocket.ACS.Radix.LagerNS.UserContext>(PocketCalnorixTechnik.Settings.oUserContext);

			string sSNID = "";
			// A serial id is sent only for articles with Artseriennummer == 1.
			if ((oSeriennummerHelper.oSeriennummer != null) &&
				(oArtikelHelper.oArtikel.Artseriennummer == 1))
				sSNID = oSeriennummerHelper.oSeriennummer.Snid;

			Lagerbewegung oLagerbuchung = null;

			// Source is the goods-receipt place's depot and place, target is the scanned place's
			// depot and place, and the template comes from the "WARENEINGANG" configuration.
			ServiceResult oServiceResult2 = LagerProxy.Try((q) => q.CreateLagerbuchung(oArtikelHelper.oArtikel.Artid,
				"", sSNID, Convert.ToDecimal(eMenge), true,
				oStellplatzWE.Depotid, oStellplatzWE.Stplid,
				oStellplatzHelper.oStellplatz.Depotid, oStellplatzHelper.oStellplatz.Stplid, oLagerschablone.Lagerschabid,
				"", "", KontrolleVerfuegbarkeit.Bestand, true, oUserContext, ref oLagerbuchung));

			#endregion

			// On success the form is reset for the next article. On failure the inputs are kept
			// and the service error is shown.
			if (oServiceResult2.ResultOK)
			{
				InitForm();
				SetButtonState();
				return;
			}
			else
			{
				laInfo.Text = Common.GetErrorFromServiceResult(oServiceResult2, "DE");
				return;
			}
		}

		private void edTextbox_GotFocus(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Keys other than Enter go to HandleNumKeyPress. Enter itself triggers nothing here, so
		/// booking is done with the button.
		/// </summary>
		private void edMenge_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if (e.KeyChar != '\r')
				Common.HandleNumKeyPress(sender, e);
		}

	}
}
