/*
 * Records stock counts for one inventory run: the user scans an inventory code, then an optional
 * storage location, an article and an optional serial number, enters a quantity, and posts one
 * movement to the inventory service. Scan results are held in oLagerinventar, oStellplatz and
 * oArtikel, and the two "ohne" flags decide whether the location and serial fields are active.
 * Each Enter handler fills one of these and then calls SetButtonState, which enables saving only
 * when the set is complete. The inventory must be loaded first, because the location lookup, the
 * posting and InitNewArtikel all read it. After a successful posting InitNewArtikel clears the
 * location and article but keeps the inventory, so the next item can be scanned at once.
 */
using Pocket.ACS.Radix;
using Pocket.ACS.Radix.InventurNS;
using Pocket.ACS.Radix.LagerNS;
using Pocket.ACS.Radix.StammdatenNS;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PocketCalnorix
{
    public class fInventur : Form
    {
        private IContainer components;
        private Label label6;
        private TextBox edMengeRest;
        private DateTimePicker edDatum;
        private Label label4;
        private TextBox edInventarkode;
        private Label label2;
        private TextBox edMengeSoll;
        private TextBox edStellplatz;
        private TextBox laInfo;
        private Button btSpeichern;
        private TextBox edMenge;
        private Label label5;
        private Label label3;
        private TextBox edArtikel;
        private Label label1;
        private Button btBeenden;
        private Label label7;
        private TextBox edSeriennummer;
        private Label label8;
        private TextBox edTotale;
        private TextBox edMasseinheit;
        private Button btnStellplatzleeren;
        /// <summary>
        /// Inventory run loaded by edInventarkode_KeyPress; null until a code has been accepted and
        /// reset to null when the service reports an error.
        /// </summary>
        private IvLagerinventar oLagerinventar;
        private Artikel oArtikel;
        private Stellplatz oStellplatz;
        /// <summary>
        /// True when postings go without a location, derived from the inventory's depot; while true
        /// the location field is read-only and oStellplatz is cleared.
        /// </summary>
        private bool bOhneStellplatz;
        /// <summary>
        /// True unless the current article has Artseriennummer equal to 1; controls whether the
        /// serial field is editable.
        /// </summary>
        private bool bOhneSeriennummer;
        /// <summary>
        /// Counts successful postings; reset to 0 whenever an article scan succeeds and shown in
        /// edTotale.
        /// </summary>
        private int TotaleSeriennummern;
        /// <summary>
        /// Never read in this form.
        /// </summary>
        private bool bMengeBestand;
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Builds and lays out the controls and wires the Enter handlers of the scan fields;
        /// edMengeSoll is created hidden, and the form starts maximized without a control box, so
        /// the Ende button is the way to close it.
        /// </summary>
        private void InitializeComponent()
        {
            this.label6 = new Label();
            this.edMengeRest = new TextBox();
            this.edDatum = new DateTimePicker();
            this.label4 = new Label();
            this.edInventarkode = new TextBox();
            this.label2 = new Label();
            this.edMengeSoll = new TextBox();
            this.edStellplatz = new TextBox();
            this.laInfo = new TextBox();
            this.btSpeichern = new Button();
            this.edMenge = new TextBox();
            this.label5 = new Label();
            this.label3 = new Label();
            this.edArtikel = new TextBox();
            this.label1 = new Label();
            this.btBeenden = new Button();
            this.label7 = new Label();
            this.edSeriennummer = new TextBox();
            this.label8 = new Label();
            this.edTotale = new TextBox();
            this.edMasseinheit = new TextBox();
            this.btnStellplatzleeren = new Button();
            this.SuspendLayout();
            this.label6.Location = new Point(3, 160);
            this.label6.Name = "label6";
            this.label6.Size = new Size(120, 18);
            this.label6.Text = "Restmenge";
            this.edMengeRest.BackColor = Color.FromArgb(224, 224, 224);
            this.edMengeRest.Location = new Point(129, 159);
            this.edMengeRest.Name = "edMengeRest";
            this.edMengeRest.ReadOnly = true;
            this.edMengeRest.Size = new Size(71, 23);
            this.edMengeRest.TabIndex = 28;
            this.edMengeRest.TabStop = false;
            this.edDatum.Format = DateTimePickerFormat.Short;
            this.edDatum.Location = new Point(75, 28);
            this.edDatum.Name = "edDatum";
            this.edDatum.Size = new Size(108, 24);
            this.edDatum.TabIndex = 20;
            this.label4.Location = new Point(3, 31);
            this.label4.Name = "label4";
            this.label4.Size = new Size(76, 18);
            this.label4.Text = "Datum";
            this.edInventarkode.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.edInventarkode.Location = new Point(75, 3);
            this.edInventarkode.Name = "edInventarkode";
            this.edInventarkode.Size = new Size(560, 23);
            this.edInventarkode.TabIndex = 18;
            this.edInventarkode.KeyPress += new KeyPressEventHandler(this.edInventarkode_KeyPress);
            this.label2.Location = new Point(3, 6);
            this.label2.Name = "label2";
            this.label2.Size = new Size(70, 18);
            this.label2.Text = "Inv.Kode";
            this.edMengeSoll.BackColor = Color.FromArgb(224, 224, 224);
            this.edMengeSoll.Location = new Point(75, 132);
            this.edMengeSoll.Name = "edMengeSoll";
            this.edMengeSoll.ReadOnly = true;
            this.edMengeSoll.Size = new Size(48, 23);
            this.edMengeSoll.TabIndex = 26;
            this.edMengeSoll.TabStop = false;
            this.edMengeSoll.Visible = false;
            this.edStellplatz.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            this.edStellplatz.Location = new Point(75, 54);
            this.edStellplatz.Name = "edStellplatz";
            this.edStellplatz.Size = new Size(523, 23);
            this.edStellplatz.TabIndex = 22;
            this.edStellplatz.KeyPress += new KeyPressEventHandler(this.edStellplatz_KeyPress);
            this.laInfo.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            this.laInfo.BackColor = SystemColors.Info;
            this.laInfo.ForeColor = Color.FromArgb(192, 0, 0);
            this.laInfo.Location = new Point(3, 244);
            this.laInfo.Name = "laInfo";
            this.laInfo.ReadOnly = true;
            this.laInfo.Size = new Size(632, 23);
            this.laInfo.TabIndex = 27;
            this.laInfo.TabStop = false;
            this.btSpeichern.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            this.btSpeichern.Location = new Point(3, 215);
            this.btSpeichern.Name = "btSpeichern";
            this.btSpeichern.Size = new Size(503, 25);
            this.btSpeichern.TabIndex = 24;
            this.btSpeichern.Text = "Speichern";
            this.btSpeichern.Click += new EventHandler(this.btSpeichern_Click);
            this.edMenge.Location = new Point(129, 132);
            this.edMenge.Name = "edMenge";
            this.edMenge.Size = new Size(71, 23);
            this.edMenge.TabIndex = 23;
            this.edMenge.KeyPress += new KeyPressEventHandler(this.edMenge_KeyPress);
            this.label5.Location = new Point(2, 133);
            this.label5.Name = "label5";
            this.label5.Size = new Size(60, 18);
            this.label5.Text = "Menge";
            this.label3.Location = new Point(2, 57);
            this.label3.Name = "label3";
            this.label3.Size = new Size(76, 18);
            this.label3.Text = "Stellplatz";
            this.edArtikel.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            this.edArtikel.Location = new Point(75, 80);
            this.edArtikel.Name = "edArtikel";
            this.edArtikel.Size = new Size(560, 23);
            this.edArtikel.TabIndex = 21;
            this.edArtikel.KeyPress += new KeyPressEventHandler(this.edArtikel_KeyPress);
            this.label1.Location = new Point(2, 84);
            this.label1.Name = "label1";
            this.label1.Size = new Size(76, 18);
            this.label1.Text = "Artikel";
            this.btBeenden.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
            this.btBeenden.Location = new Point(512, 215);
            this.btBeenden.Name = "btBeenden";
            this.btBeenden.Size = new Size(123, 25);
            this.btBeenden.TabIndex = 25;
            this.btBeenden.Text = "Ende";
            this.btBeenden.Click += new EventHandler(this.btBeenden_Click);
            this.label7.Location = new Point(3, 109);
            this.label7.Name = "label7";
            this.label7.Size = new Size(76, 18);
            this.label7.Text = "Seriennr.";
            this.edSeriennummer.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            this.edSeriennummer.Location = new Point(75, 106);
            this.edSeriennummer.MaxLength = 30;
            this.edSeriennummer.Name = "edSeriennummer";
            this.edSeriennummer.Size = new Size(560, 23);
            this.edSeriennummer.TabIndex = 36;
            this.edSeriennummer.KeyPress += new KeyPressEventHandler(this.edSeriennummer_KeyPress);
            this.label8.Location = new Point(3, 187);
            this.label8.Name = "label8";
            this.label8.Size = new Size(117, 18);
            this.label8.Text = "Anzahl Seriennr.";
            this.edTotale.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            this.edTotale.ForeColor = Color.Black;
            this.edTotale.Location = new Point(129, 186);
            this.edTotale.Name = "edTotale";
            this.edTotale.ReadOnly = true;
            this.edTotale.Size = new Size(506, 23);
            this.edTotale.TabIndex = 46;
            this.edTotale.TabStop = false;
            this.edMasseinheit.AcceptsReturn = true;
            this.edMasseinheit.BackColor = Color.FromArgb(224, 224, 224);
            this.edMasseinheit.Location = new Point(206, 132);
            this.edMasseinheit.Name = "edMasseinheit";
            this.edMasseinheit.ReadOnly = true;
            this.edMasseinheit.Size = new Size(31, 23);
            this.edMasseinheit.TabIndex = 87;
            this.edMasseinheit.TabStop = false;
            this.btnStellplatzleeren.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnStellplatzleeren.Location = new Point(604, 52);
            this.btnStellplatzleeren.Name = "btnStellplatzleeren";
            this.btnStellplatzleeren.Size = new Size(31, 25);
            this.btnStellplatzleeren.TabIndex = 96;
            this.btnStellplatzleeren.Text = "X";
            this.btnStellplatzleeren.Click += new EventHandler(this.btnStellplatzleeren_Click);
            this.AutoScaleDimensions = new SizeF(96f, 96f);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new Size(638, 455);
            this.ControlBox = false;
            this.Controls.Add(this.btnStellplatzleeren);
            this.Controls.Add(this.edMasseinheit);
            this.Controls.Add(this.edTotale);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.edSeriennummer);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.edMengeRest);
            this.Controls.Add(this.edDatum);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.edInventarkode);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.edMengeSoll);
            this.Controls.Add(this.edStellplatz);
            this.Controls.Add(this.laInfo);
            this.Controls.Add(this.btSpeichern);
            this.Controls.Add(this.edMenge);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.edArtikel);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btBeenden);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "fInventur";
            this.Text = "Inventar";
            this.WindowState = FormWindowState.Maximized;
            this.Load += new EventHandler(this.fInventur_Load);
            this.ResumeLayout(false);
        }
        public fInventur()
        {
            this.InitializeComponent();
        }
        private void btBeenden_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        private void fInventur_Load(object sender, EventArgs e)
        {
            // Controls are scaled before InitForm runs, so the focus set in InitForm lands on the
            // already scaled field.
            uCalnorix.scaleControls(this, this.Controls);
            this.InitForm();
            this.SetButtonState();
        }
        /// <summary>
        /// Puts the form back to its empty start state and asks for an inventory code; both flags
        /// start true so the location and serial fields stay read-only until an inventory and an
        /// article enable them.
        /// </summary>
        private void InitForm()
        {
            this.oLagerinventar = null;
            this.oArtikel = null;
            this.oStellplatz = null;
            this.edStellplatz.Text = "";
            this.edTotale.Text = "";
            this.edDatum.Text = DateTime.Today.ToShortDateString();
            this.edArtikel.Text = "";
            this.edMasseinheit.Text = "";
            this.edSeriennummer.Text = "";
            this.edMengeSoll.Text = 0.ToString("g");
            this.edMenge.Text = string.Empty;
            this.edMengeRest.Text = 0.ToString("g");
            // Set before SetButtonState runs in the Load handler, so both optional fields start
            // out locked.
            this.bOhneStellplatz = true;
            this.bOhneSeriennummer = true;
            this.laInfo.Text = "Inventarkode eingeben.";
            this.edInventarkode.Text = "";
            this.edInventarkode.Focus();
        }
        /// <summary>
        /// Derives the editable state from the current objects and flags; it is called at the end
        /// of every scan handler so the Save button follows the latest lookup.
        /// </summary>
        private void SetButtonState()
        {
            // This is the same condition Buchen checks, so pressing Enter in the quantity field is
            // gated the same way as the button.
            this.btSpeichern.Enabled = (this.oArtikel != null && this.oLagerinventar != null && (this.oStellplatz != null || this.bOhneStellplatz));
            this.edSeriennummer.ReadOnly = this.bOhneSeriennummer;
            if (this.edSeriennummer.ReadOnly)
            {
                this.edSeriennummer.Text = "";
            }
            // Locking the location field also drops oStellplatz, so a location from an earlier
            // depot cannot be posted in location-free mode.
            this.edStellplatz.ReadOnly = this.bOhneStellplatz;
            if (this.edStellplatz.ReadOnly)
            {
                this.edStellplatz.Text = "";
                this.oStellplatz = null;
            }
        }
        /// <summary>
        /// On Enter, resolves the scanned article, fills unit and serial number, and moves focus to
        /// the next field that needs input.
        /// </summary>
        private void edArtikel_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                // If the scan decodes as a structured barcode, only its Kodex part is used for the
                // article lookup and its Snnummer may supply the serial number.
                EAN128Barcode oBarcode = uCalnorix.DecodeBarcodeCalnorix(this.edArtikel.Text);
                if (oBarcode != null)
                {
                    this.edArtikel.Text = oBarcode.Kodex;
                }
                // The service fills oArtikel through the ref argument; on failure every
                // article-dependent field is reset and oArtikel is set back to null.
                Pocket.ACS.Radix.StammdatenNS.ServiceResult sr = Pocket.ACS.Radix.StammdatenProxy.Try((StammdatenService q) => q.GetArtikelFromScan(this.edArtikel.Text, ref this.oArtikel));
                if (!sr.ResultOK)
                {
                    this.laInfo.Text = Common.GetErrorFromServiceResult(sr, "DE");
                    this.edArtikel.Text = "";
                    this.edMasseinheit.Text = "";
                    this.edMengeSoll.Text = "0";
                    this.edMengeRest.Text = "0";
                    this.oArtikel = null;
                }
                else
                {
                    this.edArtikel.Text = string.Format("{0} - {1}", this.oArtikel.Artkode, this.oArtikel.Artsuchtext);
                    this.edMasseinheit.Text = this.oArtikel.Masskode;
                    // Artseriennummer equal to 1 means a serial number is required, which unlocks
                    // the serial field in SetButtonState.
                    this.bOhneSeriennummer = (this.oArtikel.Artseriennummer != 1);
                    this.edSeriennummer.Text = "";
                    // The serial from the barcode is taken only for serial-tracked articles, so a
                    // scan that carries a serial for another article leaves the field empty.
                    if (this.oArtikel.Artseriennummer == 1 && oBarcode != null && !string.IsNullOrEmpty(oBarcode.Snnummer))
                    {
                        this.edSeriennummer.Text = oBarcode.Snnummer;
                    }
                    this.TotaleSeriennummern = 0;
                    this.edTotale.Text = this.TotaleSeriennummern.ToString();
                    // Focus goes to the serial field only if a serial is required and the barcode
                    // did not supply one; otherwise it goes straight to the quantity.
                    if (!this.bOhneSeriennummer && string.IsNullOrEmpty(this.edSeriennummer.Text))
                    {
                        this.laInfo.Text = "Seriennummer eingeben";
                        this.edSeriennummer.Focus();
                    }
                    else
                    {
                        this.laInfo.Text = "Menge eingeben";
                        this.edMenge.Text = string.Empty;
                        this.edMenge.Focus();
                    }
                }
                this.SetMengeSoll();
                this.SetButtonState();
            }
        }
        /// <summary>
        /// On Enter, looks up the typed location in the depot of the loaded inventory; without a
        /// loaded inventory it sends the user back to the code field.
        /// </summary>
        private void edStellplatz_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                if (this.oLagerinventar == null)
                {
                    this.laInfo.Text = "Inv.Kode fehlt";
                    this.edInventarkode.Focus();
                }
                else
                {
                    // The input is upper-cased before the lookup, and the result is written to
                    // oStellplatz through the ref argument.
                    Pocket.ACS.Radix.LagerNS.ServiceResult sr = Pocket.ACS.Radix.LagerProxy.Try((LagerService q) => q.GetStellplatz(this.edStellplatz.Text.ToUpper(), this.oLagerinventar.Depot.Depotid, ref this.oStellplatz));
                    if (!sr.ResultOK)
                    {
                        this.laInfo.Text = Common.GetErrorFromServiceResult(sr, "DE");
                        this.edStellplatz.Text = "";
                        this.oStellplatz = null;
                        this.SetMengeSoll();
                    }
                    else
                    {
                        this.laInfo.Text = "Scan Artikel";
                        this.edArtikel.Focus();
                    }
                    this.SetMengeSoll();
                    this.SetButtonState();
                }
            }
        }
        /// <summary>
        /// Writes zero into the hidden target-quantity field.
        /// </summary>
        private void SetMengeSoll()
        {
            Double mengesoll = 0;
            this.edMengeSoll.Text = mengesoll.ToString("g");
        }
        /// <summary>
        /// On Enter, loads the inventory run for the upper-cased code, decides whether locations
        /// are needed, and starts the first item.
        /// </summary>
        private void edInventarkode_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                // TryGeneric may return null; in that case nothing is shown and oLagerinventar
                // stays null, so saving stays disabled.
                this.oLagerinventar = Pocket.ACS.Radix.InventurProxy.TryGeneric<IvLagerinventar>((Inventur q) => q.GetLagerinventarFromScan(this.edInventarkode.Text.ToUpper()));
                if (this.oLagerinventar != null)
                {
                    // A non-empty Error on the returned object marks the lookup as failed even
                    // though an object came back.
                    if (!string.IsNullOrEmpty(this.oLagerinventar.Error))
                    {
                        this.laInfo.Text = this.oLagerinventar.Error;
                        this.edInventarkode.Text = "";
                        this.oLagerinventar = null;
                    }
                    else
                    {
                        this.edInventarkode.Text = string.Format("{0} {1}", this.oLagerinventar.Lagerinvkode, this.oLagerinventar.Lagerinvbezeichnung1);
                        if (this.oLagerinventar.Depot != null)
                        {
                            // A depot whose Depotsummejestellplatz is 0, or a missing depot, means
                            // postings are made without a location.
                            this.bOhneStellplatz = (this.oLagerinventar.Depot.Depotsummejestellplatz == 0);
                        }
                        else
                        {
                            this.bOhneStellplatz = true;
                        }
                        // The booking date defaults to the start of the inventory period, which
                        // Buchen later checks against Lagerinvdatumvon and Lagerinvdatumbis.
                        this.edDatum.Text = this.oLagerinventar.Lagerinvdatumvon.ToShortDateString();
                        this.InitNewArtikel();
                    }
                }
                this.SetMengeSoll();
                this.SetButtonState();
            }
        }
        /// <summary>
        /// Enter posts the entry; every other key is passed to HandleNumKeyPress.
        /// </summary>
        private void edMenge_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar != '\r')
            {
                Pocket.ACS.Radix.Common.HandleNumKeyPress(sender, e);
            }
            else if (e.KeyChar == '\r')
            {
                this.Buchen();
            }
        }
        private void btSpeichern_Click(object sender, EventArgs e)
        {
            this.Buchen();
        }
        /// <summary>
        /// Validates the entry and posts one inventory movement; it returns silently when the
        /// preconditions for saving are not met or the quantity is empty.
        /// </summary>
        private void Buchen()
        {
            if (this.oArtikel != null && this.oLagerinventar != null && (this.oStellplatz != null || this.bOhneStellplatz))
            {
                if (string.IsNullOrEmpty(this.edMenge.Text))
                {
                    return;
                }
                // Both bounds are inclusive; the date text is parsed with the current culture, as
                // it was written by ToShortDateString.
                if (Convert.ToDateTime(this.edDatum.Text) < this.oLagerinventar.Lagerinvdatumvon || Convert.ToDateTime(this.edDatum.Text) > this.oLagerinventar.Lagerinvdatumbis)
                {
                    this.laInfo.Text = "Datum nicht innerhalb gültigen Zeitraum";
                    this.edDatum.Focus();
                }
                else
                {
                    double eMenge;
                    if (!string.IsNullOrEmpty(this.edMenge.Text.Trim()))
                    {
                        // The quantity is rounded to two decimals before posting, for example
                        // 1.238 becomes 1.24.
                        eMenge = Math.Round(Convert.ToDouble(this.edMenge.Text), 2);
                    }
                    else
                    {
                        eMenge = 0.0;
                    }
                    string sSeriennummer = "";
                    if (this.oArtikel.Artseriennummer == 1)
                    {
                        sSeriennummer = this.edSeriennummer.Text;
                    }
                    // The flag is derived again from the depot here, so the posting path matches
                    // the inventory's current depot setting.
                    if (this.oLagerinventar.Depot != null)
                    {
                        this.bOhneStellplatz = (this.oLagerinventar.Depot.Depotsummejestellplatz == 0);
                    }
                    else
                    {
                        this.bOhneStellplatz = true;
                    }
                    string eCheck = "";
                    bool resume = true;
                    if (resume)
                    {
                        // The service returns an empty string when the location is acceptable for
                        // this article; any text is a warning the user must confirm.
                        if (!this.bOhneStellplatz && this.oLagerinventar.Depot != null)
                        {
                            eCheck = Pocket.ACS.Radix.InventurProxy.TryGeneric<string>((Inventur q) => q.CheckStellplatzOkForInventar(this.oLagerinventar.Depot.Depotid, this.oStellplatz.Stplid, oArtikel.Artid));
                            if (!string.IsNullOrEmpty(eCheck))
                            {
                                resume = false;
                                // Yes continues with the posting; No discards the item through
                                // InitNewArtikel, and nothing is posted.
                                if (MessageBox.Show(eCheck, "Inventar", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                                {
                                    resume = true;
                                }
                                else
                                {
                                    // Also clears the location, so the user starts again from the
                                    // location scan.
                                    this.InitNewArtikel();
                                }
                            }
                        }
                        if (resume)
                        {
                            Pocket.ACS.Radix.InventurNS.ServiceResult sr;
                            // In location-free mode no location id is sent; otherwise oStellplatz
                            // is non-null here, because the guard at the top of Buchen required
                            // it.
                            if (this.bOhneStellplatz)
                            {
                                sr = Pocket.ACS.Radix.InventurProxy.Try((Inventur q) => q.CreateLagerinventarbewegung(this.oLagerinventar.Lagerinvid, Convert.ToDateTime(this.edDatum.Text), true, this.oArtikel.Artid, sSeriennummer, null, Convert.ToDecimal(eMenge), true));
                            }
                            else
                            {
                                sr = Pocket.ACS.Radix.InventurProxy.Try((Inventur q) => q.CreateLagerinventarbewegung(this.oLagerinventar.Lagerinvid, Convert.ToDateTime(this.edDatum.Text), true, this.oArtikel.Artid, sSeriennummer, this.oStellplatz.Stplid, Convert.ToDecimal(eMenge), true));
                            }
                            if (sr.ResultOK)
                            {
                                eCheck = "Speichern OK";
                                // The counter is incremented only after the service confirms the
                                // posting.
                                this.TotaleSeriennummern++;
                                this.edTotale.Text = this.TotaleSeriennummern.ToString();
                                this.InitNewArtikel();
                                this.laInfo.Text = eCheck;
                            }
                            else
                            {
                                // On failure the service's message is shown. The serial field
                                // is emptied so a rescan can follow.
                                this.edSeriennummer.Text = "";
                                this.edSeriennummer.Focus();
                                this.laInfo.Text = Common.GetErrorFromServiceResult(sr, "DE");
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Clears the location and article fields for the next item while keeping the loaded
        /// inventory, and focuses the location or article field depending on the depot; callers
        /// must have a non-null oLagerinventar.
        /// </summary>
        private void InitNewArtikel()
        {
            this.oStellplatz = null;
            this.edStellplatz.Text = "";
            this.oArtikel = null;
            this.edArtikel.Text = "";
            this.edMasseinheit.Text = "";
            this.edSeriennummer.Text = "";
            this.edMengeSoll.Text = 0.ToString("g");
            this.edMenge.Text = string.Empty;
            this.edMengeRest.Text = 0.ToString("g");
            // Depot is null-checked, but oLagerinventar itself is dereferenced here without a
            // check.
            if (this.oLagerinventar.Depot != null)
            {
                this.bOhneStellplatz = (this.oLagerinventar.Depot.Depotsummejestellplatz == 0);
            }
            else
            {
                this.bOhneStellplatz = true;
            }
            // The status text is set after the field values so the prompt matches the field that
            // receives focus.
            if (this.bOhneStellplatz)
            {
                this.laInfo.Text = "Scan Artikel";
                this.edArtikel.Focus();
            }
            else
            {
                this.laInfo.Text = "Scan Stellplatz";
                this.edStellplatz.Focus();
            }
            this.SetButtonState();
        }
        /// <summary>
        /// On Enter with an empty serial, the user is asked for it again; otherwise focus moves on
        /// to the quantity.
        /// </summary>
        private void edSeriennummer_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                if (string.IsNullOrEmpty(this.edSeriennummer.Text))
                {
                    this.laInfo.Text = "Seriennummer eingeben";
                    this.edSeriennummer.Text = "";
                }
                else
                {
                    this.laInfo.Text = "Menge eingeben";
                    this.edMenge.Text = string.Empty;
                    this.edMenge.Focus();
                }
                this.SetButtonState();
            }
        }
        /// <summary>
        /// Clears only the location; the Save button is not recalculated here, but Buchen checks
        /// oStellplatz again before posting.
        /// </summary>
        private void btnStellplatzleeren_Click(object sender, EventArgs e)
        {
            this.oStellplatz = null;
            this.edStellplatz.Text = "";
            this.edStellplatz.Focus();
        }
    }
}
