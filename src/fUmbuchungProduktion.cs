/*
 * Books a quantity of a production order's article out of the bin the service returns for the key
 * "PRODUKTION" and into a bin the user scans. Load fetches that source bin once. The user then
 * picks an order and scans the article, a serial number if needed, the target bin and the
 * quantity. Each Enter handler runs its helper, stores any failure in sErrorMessage and calls
 * CheckDataSetFocus, which prompts for the next missing input and updates the buttons.
 * btBuchen_Click checks the inputs again, fetches the storage template and calls
 * CreateLagerbuchung; on success InitForm resets the form for the next booking.
 */
using static PocketCalnorix.PocketCalnorixTechnik;
using Pocket.ACS.Radix;
using Pocket.ACS.Radix.LagerNS;
using Pocket.ACS.Radix.ProduktionNS;
using Pocket.ACS.Radix.StammdatenNS;
using ServiceResult = Pocket.ACS.Radix.LagerNS.ServiceResult;
using System;
using System.Windows.Forms;

namespace PocketCalnorix
{
	/// <summary>
	/// Umbuchung Produktion: books a production order's article from the bin configured as
	/// "PRODUKTION" into a bin of the standard depot. Laid out and flowing like fWareneingang.
	/// </summary>
	public class fUmbuchungProduktion : System.Windows.Forms.Form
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
		private System.Windows.Forms.Button btnAuswahl;
		private System.Windows.Forms.TextBox edProduktion;
		private System.Windows.Forms.TextBox edArtikelToScan;
		private System.Windows.Forms.TextBox edArtikel;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox laInfo;
		private System.Windows.Forms.TextBox edSeriennummer;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox edStellplatz;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox edMenge;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.TextBox edMasseinheit;
		private System.Windows.Forms.TextBox edArtikelbeschreibung;

		private void InitializeComponent()
		{
			this.btAbbrechen = new System.Windows.Forms.Button();
			this.btBuchen = new System.Windows.Forms.Button();
			this.btnAuswahl = new System.Windows.Forms.Button();
			this.edProduktion = new System.Windows.Forms.TextBox();
			this.edArtikelToScan = new System.Windows.Forms.TextBox();
			this.edArtikel = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.laInfo = new System.Windows.Forms.TextBox();
			this.edSeriennummer = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.edStellplatz = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.edMenge = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.edMasseinheit = new System.Windows.Forms.TextBox();
			this.edArtikelbeschreibung = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(3, 11);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(57, 16);
			this.label5.Text = "Prod.Nr.";
			// 
			// edProduktion
			// 
			this.edProduktion.BackColor = System.Drawing.SystemColors.InactiveBorder;
			this.edProduktion.Location = new System.Drawing.Point(60, 8);
			this.edProduktion.Name = "edProduktion";
			this.edProduktion.ReadOnly = true;
			this.edProduktion.Size = new System.Drawing.Size(130, 23);
			this.edProduktion.TabIndex = 90;
			this.edProduktion.TabStop = false;
			// 
			// btnAuswahl
			// 
			this.btnAuswahl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.btnAuswahl.Location = new System.Drawing.Point(196, 7);
			this.btnAuswahl.Name = "btnAuswahl";
			this.btnAuswahl.Size = new System.Drawing.Size(437, 25);
			this.btnAuswahl.TabIndex = 0;
			this.btnAuswahl.Text = "Auswahl";
			this.btnAuswahl.Click += new System.EventHandler(this.btnAuswahl_Click);
			// 
			// edArtikelToScan
			// 
			this.edArtikelToScan.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.edArtikelToScan.BackColor = System.Drawing.SystemColors.InactiveBorder;
			this.edArtikelToScan.Location = new System.Drawing.Point(60, 35);
			this.edArtikelToScan.Name = "edArtikelToScan";
			this.edArtikelToScan.ReadOnly = true;
			this.edArtikelToScan.Size = new System.Drawing.Size(573, 23);
			this.edArtikelToScan.TabIndex = 91;
			this.edArtikelToScan.TabStop = false;
			// 
			// edArtikel
			// 
			this.edArtikel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.edArtikel.Location = new System.Drawing.Point(60, 62);
			this.edArtikel.Name = "edArtikel";
			this.edArtikel.Size = new System.Drawing.Size(573, 23);
			this.edArtikel.TabIndex = 1;
			this.edArtikel.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.edArtikel_KeyPress);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(3, 65);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(47, 16);
			this.label1.Text = "Artikel";
			// 
			// edArtikelbeschreibung
			// 
			this.edArtikelbeschreibung.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.edArtikelbeschreibung.BackColor = System.Drawing.SystemColors.InactiveBorder;
			this.edArtikelbeschreibung.Location = new System.Drawing.Point(60, 86);
			this.edArtikelbeschreibung.Name = "edArtikelbeschreibung";
			this.edArtikelbeschreibung.ReadOnly = true;
			this.edArtikelbeschreibung.Size = new System.Drawing.Size(573, 23);
			this.edArtikelbeschreibung.TabIndex = 148;
			this.edArtikelbeschreibung.TabStop = false;
			// 
			// edSeriennummer
			// 
			this.edSeriennummer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.edSeriennummer.Location = new System.Drawing.Point(60, 112);
			this.edSeriennummer.Name = "edSeriennummer";
			this.edSeriennummer.Size = new System.Drawing.Size(573, 23);
			this.edSeriennummer.TabIndex = 2;
			this.edSeriennummer.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.edSeriennummer_KeyPress);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(3, 115);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(63, 16);
			this.label2.Text = "Seriennr.";
			// 
			// edStellplatz
			// 
			this.edStellplatz.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.edStellplatz.Location = new System.Drawing.Point(60, 139);
			this.edStellplatz.Name = "edStellplatz";
			this.edStellplatz.Size = new System.Drawing.Size(573, 23);
			this.edStellplatz.TabIndex = 3;
			this.edStellplatz.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.edStellplatz_KeyPress);
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(3, 142);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(63, 16);
			this.label3.Text = "Stellplatz";
			// 
			// edMenge
			// 
			this.edMenge.Location = new System.Drawing.Point(60, 166);
			this.edMenge.Name = "edMenge";
			this.edMenge.Size = new System.Drawing.Size(69, 23);
			this.edMenge.TabIndex = 4;
			this.edMenge.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.edMenge_KeyPress);
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(3, 169);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(63, 16);
			this.label4.Text = "Menge";
			// 
			// edMasseinheit
			// 
			this.edMasseinheit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.edMasseinheit.BackColor = System.Drawing.SystemColors.InactiveBorder;
			this.edMasseinheit.Location = new System.Drawing.Point(135, 166);
			this.edMasseinheit.Name = "edMasseinheit";
			this.edMasseinheit.ReadOnly = true;
			this.edMasseinheit.Size = new System.Drawing.Size(498, 23);
			this.edMasseinheit.TabIndex = 82;
			this.edMasseinheit.TabStop = false;
			// 
			// btBuchen
			// 
			this.btBuchen.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.btBuchen.Location = new System.Drawing.Point(3, 195);
			this.btBuchen.Name = "btBuchen";
			this.btBuchen.Size = new System.Drawing.Size(630, 25);
			this.btBuchen.TabIndex = 37;
			this.btBuchen.Text = "Buchen";
			this.btBuchen.Click += new System.EventHandler(this.btBuchen_Click);
			// 
			// laInfo
			// 
			this.laInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.laInfo.BackColor = System.Drawing.SystemColors.Info;
			this.laInfo.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.laInfo.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
			this.laInfo.Location = new System.Drawing.Point(3, 226);
			this.laInfo.Name = "laInfo";
			this.laInfo.ReadOnly = true;
			this.laInfo.Size = new System.Drawing.Size(630, 19);
			this.laInfo.TabIndex = 75;
			this.laInfo.TabStop = false;
			// 
			// btAbbrechen
			// 
			this.btAbbrechen.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.btAbbrechen.Location = new System.Drawing.Point(3, 251);
			this.btAbbrechen.Name = "btAbbrechen";
			this.btAbbrechen.Size = new System.Drawing.Size(630, 25);
			this.btAbbrechen.TabIndex = 38;
			this.btAbbrechen.Text = "Abbrechen";
			this.btAbbrechen.Click += new System.EventHandler(this.btAbbrechen_Click);
			// 
			// fUmbuchungProduktion
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(638, 455);
			this.ControlBox = false;
			this.Controls.Add(this.edArtikelbeschreibung);
			this.Controls.Add(this.edMasseinheit);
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
			this.Controls.Add(this.edArtikelToScan);
			this.Controls.Add(this.btnAuswahl);
			this.Controls.Add(this.edProduktion);
			this.Controls.Add(this.label5);
			this.Name = "fUmbuchungProduktion";
			this.Text = "Umbuchung Produktion";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Load += new System.EventHandler(this.fUmbuchungProduktion_Load);
			this.ResumeLayout(false);
		}

		#endregion

		public fUmbuchungProduktion()
		{
			InitializeComponent();

			// Each helper is bound to its text box and to laInfo. Their oStellplatz, oArtikel and
			// oSeriennummer results are what the rest of the form reads as the current inputs.
			oStellplatzHelper = new StellplatzHelper(edStellplatz, laInfo, "DE");
			oArtikelHelper = new ArtikelHelper(edArtikel,
				ArtikelHelper.ArtikelEditTextart.Artikelnummer, edArtikelbeschreibung,
				edMasseinheit, ArtikelHelper.Masseinheitart.Grundeinheit, "DE", laInfo);
			oSeriennummerHelper = new SeriennummerHelper(edSeriennummer, laInfo, "DE");
		}

		private ArtikelHelper oArtikelHelper;
		private SeriennummerHelper oSeriennummerHelper;
		private StellplatzHelper oStellplatzHelper;
		/// <summary>
		/// This is the source bin for every booking. It is fetched once in Load and stays null if
		/// that lookup failed, which btBuchen_Click then reports.
		/// </summary>
		private Stellplatz oStellplatzProduktion;
		/// <summary>
		/// Set only by btnAuswahl_Click and cleared by InitForm. It gates both the article check
		/// and the Buchen button.
		/// </summary>
		private Produktion oProduktion;
		/// <summary>
		/// Every input handler resets this to empty before it runs, so a message lasts only until
		/// the next Enter or click.
		/// </summary>
		private String sErrorMessage;

		private void fUmbuchungProduktion_Load(object sender, System.EventArgs e)
		{
			uCalnorix.scaleControls(this, this.Controls);

			// Reset before the lookup so that a failed lookup leaves null behind for the check in
			// btBuchen_Click.
			oStellplatzProduktion = null;
			ServiceResult oServiceResult = LagerProxy.Try((q) => q.GetStellplatzAusKonfig("PRODUKTION",
				ref oStellplatzProduktion));

			InitForm();

			// Set after InitForm, because InitForm would otherwise overwrite this message with the
			// order prompt.
			if (!oServiceResult.ResultOK)
				laInfo.Text = "Stellplatz für Produktion nicht gefunden";
		}

		/// <summary>
		/// Clears all three helpers and the order, so every input must be entered again. It runs on
		/// Load, on a new order selection and after a successful booking.
		/// </summary>
		private void InitForm()
		{
			this.oArtikelHelper.Clear();
			this.oSeriennummerHelper.Clear();
			this.oStellplatzHelper.Clear();

			oProduktion = null;
			edProduktion.Text = "";
			edArtikelToScan.Text = "";
			edMenge.Text = "";

			laInfo.Text = "Produktionsauftrag auswählen";

			btnAuswahl.Focus();

			SetButtonState();
		}

		private void SetButtonState()
		{
			// The serial field is enabled only for articles with Artseriennummer 1. Buchen needs
			// an order, an article, a target bin and, for such articles, a serial number. The
			// quantity is not checked here, so btBuchen_Click tests it.
			edSeriennummer.Enabled = (oArtikelHelper.oArtikel != null) && (oArtikelHelper.oArtikel.Artseriennummer == 1);
			btBuchen.Enabled = (oProduktion != null) && (oArtikelHelper.oArtikel != null) &&
				((oArtikelHelper.oArtikel.Artseriennummer == 0) || (oSeriennummerHelper.oSeriennummer != null)) &&
				(oStellplatzHelper.oStellplatz != null);
		}

		/// <summary>
		/// Moves focus to the first missing input in the order order, article, serial, location,
		/// quantity. sErrorMessage takes priority over the step prompt in laInfo.
		/// </summary>
		private void CheckDataSetFocus()
		{
			laInfo.Text = sErrorMessage;

			SetButtonState();

			// Example: an order is chosen and an article with Artseriennummer 0 is accepted, but
			// no bin is scanned yet. The serial step is skipped, and focus goes to edStellplatz
			// with "Stellplatz scannen" unless an error is pending.
			if (oProduktion == null)
			{
				if (String.IsNullOrEmpty(sErrorMessage))
					laInfo.Text = "Produktionsauftrag auswählen";

				btnAuswahl.Focus();
				return;
			}

			if (oArtikelHelper.oArtikel == null)
			{
				if (String.IsNullOrEmpty(sErrorMessage))
					laInfo.Text = "Artikel scannen";

				oSeriennummerHelper.Clear();
				oArtikelHelper.Clear();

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

		private void btnAuswahl_Click(object sender, System.EventArgs e)
		{
			sErrorMessage = "";

			Produktion oAuswahl = fSearchProduktionsauftrag.OpenProduktionsauftraegeSearch();
			if (oAuswahl != null)
			{
				// InitForm must run before the assignment, since it sets oProduktion to null; a
				// null result keeps the current order and inputs.
				InitForm();

				oProduktion = oAuswahl;
				edProduktion.Text = oProduktion.Prodkey;
				// Shows the article code of the order so the user knows which article to scan.
				edArtikelToScan.Text = oProduktion.Artkode;
			}

			CheckDataSetFocus();
		}

		private void edArtikel_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar == '\r')
			{
				laInfo.Text = "";
				sErrorMessage = "";

				// When the text decodes as a barcode, the box is replaced by its Kodex before the
				// lookup, and the same barcode can later supply the serial number and the
				// quantity.
				EAN128Barcode oBarcode = uCalnorix.DecodeBarcodeCalnorix(edArtikel.Text);
				if (oBarcode != null)
					edArtikel.Text = oBarcode.Kodex;

				if (!oArtikelHelper.Execute())
				{
					sErrorMessage = oArtikelHelper.sLastError;
				}
				else if (oProduktion == null)
				{
					// An article scanned before an order is chosen is discarded without an error.
					oArtikelHelper.Clear();
				}
				else if (oArtikelHelper.oArtikel.Artid != oProduktion.Artid)
				{
					// The scanned Artid must match the order's article; otherwise the article is
					// cleared and the user is asked to scan again.
					sErrorMessage = "Falscher Artikel";
					oArtikelHelper.Clear();
				}
				else if ((oArtikelHelper.oArtikel.Artseriennummer == 1) && (oBarcode != null) &&
					(!String.IsNullOrEmpty(oBarcode.Snnummer)))
				{
					// For serial-numbered articles, the barcode's Snnummer fills edSeriennummer
					// and is validated at once, so no separate serial scan is needed.
					oSeriennummerHelper.Clear();

					this.edSeriennummer.Text = oBarcode.Snnummer;

					if (!oSeriennummerHelper.Execute(oArtikelHelper.oArtikel.Artid))
					{
						sErrorMessage = oSeriennummerHelper.sLastError;
					}
				}

				// This runs even when an earlier branch failed. For example, a barcode Menge of 5
				// fills edMenge with "5", while 0 or less leaves the field as typed.
				if ((oBarcode != null) && (oBarcode.Menge > 0))
					edMenge.Text = oBarcode.Menge.ToString();

				CheckDataSetFocus();
			}
		}

		private void edSeriennummer_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Ignored until an article is known, because the serial lookup needs its Artid.
			if ((e.KeyChar == '\r') && (oArtikelHelper.oArtikel != null))
			{
				laInfo.Text = "";
				sErrorMessage = "";

				if (!oSeriennummerHelper.Execute(oArtikelHelper.oArtikel.Artid))
				{
					sErrorMessage = oSeriennummerHelper.sLastError;
				}

				CheckDataSetFocus();
			}
		}

		private void edStellplatz_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if (e.KeyChar == '\r')
			{
				laInfo.Text = "";
				sErrorMessage = "";

				// The scanned bin is checked against the standard depot from Settings.
				if (!oStellplatzHelper.Execute(Settings.DepotIDStandard))
				{
					sErrorMessage = oStellplatzHelper.sLastError;
				}

				CheckDataSetFocus();
			}
		}

		private void btBuchen_Click(object sender, System.EventArgs e)
		{
			sErrorMessage = "";

			// Checks run in the same order as CheckDataSetFocus. Each one sets sErrorMessage and
			// lets CheckDataSetFocus show it and move focus to the missing input.
			if ((oProduktion == null) || (oArtikelHelper.oArtikel == null) ||
				(oStellplatzHelper.oStellplatz == null))
			{
				sErrorMessage = "Alle Pflichtfelder eingeben";
				CheckDataSetFocus();
				return;
			}

			if ((oArtikelHelper.oArtikel.Artseriennummer == 1) &&
				(oSeriennummerHelper.oSeriennummer == null))
			{
				sErrorMessage = "Seriennummer muss eingegeben werden";
				CheckDataSetFocus();
				return;
			}

			Double eMenge = Common.ConvertTo(edMenge.Text, 3);
			// Only exactly 0 is rejected here. With all other inputs present, CheckDataSetFocus
			// then puts focus on edMenge.
			if (eMenge == 0)
			{
				sErrorMessage = "Menge 0 ist nicht gültig";
				CheckDataSetFocus();
				return;
			}

			Lagerschablone oLagerschablone = null;
			// The template is fetched again for every booking, unlike the source bin, which comes
			// from Load.
			ServiceResult oServiceResult = LagerProxy.Try((q) => q.GetLagerschabloneAusKonfig("PRODUKTION",
				ref oLagerschablone));
			if (!oServiceResult.ResultOK)
			{
				// These two failures write to laInfo directly and keep all inputs, so the user can
				// press Buchen again without rescanning.
				laInfo.Text = "Lagerschablone für Produktion nicht gefunden";
				return;
			}

			if (oStellplatzProduktion == null)
			{
				laInfo.Text = "Stellplatz für Produktion nicht gefunden";
				return;
			}

			// The settings' user context is converted to the LagerNS type that CreateLagerbuchung
			// takes.
			var oUserContext = Common.ConvertUserContext<Pocket.ACS.Radix.LagerNS.UserContext>(Settings.oUserContext);

			// The serial id stays empty unless the article uses serial numbers and one was
			// validated.
			string sSNID = "";
			if ((oSeriennummerHelper.oSeriennummer != null) &&
				(oArtikelHelper.oArtikel.Artseriennummer == 1))
				sSNID = oSeriennummerHelper.oSeriennummer.Snid;

			Lagerbewegung oLagerbuchung = null;

			// The booking moves stock out of the production bin into the scanned bin; the order's
			// id goes with it as otherID.
			ServiceResult oServiceResult2 = LagerProxy.Try((q) => q.CreateLagerbuchung(oArtikelHelper.oArtikel.Artid,
				"", sSNID, Convert.ToDecimal(eMenge), true,
				oStellplatzProduktion.Depotid, oStellplatzProduktion.Stplid,
				oStellplatzHelper.oStellplatz.Depotid, oStellplatzHelper.oStellplatz.Stplid, oLagerschablone.Lagerschabid,
				"", oProduktion.Prodid, KontrolleVerfuegbarkeit.Bestand, true, oUserContext, ref oLagerbuchung));

			// Success resets the whole form, including the order, for the next booking. On failure
			// the inputs stay and the service's error text is shown.
			if (oServiceResult2.ResultOK)
			{
				InitForm();
			}
			else
			{
				laInfo.Text = Common.GetErrorFromServiceResult(oServiceResult2, "DE");
			}
		}

		private void edMenge_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Enter passes through without filtering and does not start a booking; every other key
			// goes to Common.HandleNumKeyPress.
			if (e.KeyChar != '\r')
				Common.HandleNumKeyPress(sender, e);
		}
	}
}
