/*
 * A Windows Forms picking screen that walks a user through one load-list package position by
 * position and posts each pick to the sales service. A package is chosen with a search dialog, and
 * its positions are loaded, sorted by storage location and grouped into classifications that fill
 * a filter combo box. The combo's change handler copies the full array into a filtered array, and
 * a cursor (iPosIndexReaded) points at the current position (oLadelistePosition). For each
 * position the user scans article, serial number if the article needs one, and storage location,
 * then confirms a quantity. Buchen posts the pick, updates the local counts and moves on, and
 * Ausliefern checks for differences and closes the package. Most steps also write a log entry
 * through BenutzerProxy.
 */
namespace PocketCalnorix
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;

    using Pocket.ACS.Radix;
    using Pocket.ACS.Radix.BenutzerNS;
    using Pocket.ACS.Radix.StammdatenNS;
    using Pocket.ACS.Radix.VerkaufNS;

    /// <summary>The fk kommissionierung.</summary>
    public class fKommissionierung: Form
    {
        /// <summary>The components.</summary>
        private System.ComponentModel.IContainer components;

        /// <summary>The li ladelistepositionen all.</summary>
        private VkLadelistePosition[] liLadelistePositionenALL;
        /// <summary>The li ladelistepositionen.</summary>
        private VkLadelistePosition[] liLadelistePositionen;
        /// <summary>The o ladelistepaketnr.</summary>
        private VkLadelistepaketnr oLadelistepaketnr;
        /// <summary>The o ladelisteposition.</summary>
        private VkLadelistePosition oLadelistePosition;
        /// <summary>The li artikelklassifizierungen.</summary>
        private List<Artikelklassifizierungen> liArtikelklassifizierungen;
        /// <summary>The o artikel helper.</summary>
        private ArtikelHelper oArtikelHelper;
        /// <summary>The o seriennummer helper.</summary>
        private SeriennummerHelper oSeriennummerHelper;
        /// <summary>The o stellplatz helper.</summary>
        private StellplatzHelper oStellplatzHelper;
        /// <summary>The s error message.</summary>
        private string sErrorMessage;

        /// <summary>The i pos index readed.</summary>
        private int iPosIndexReaded;

        /// <summary>The o user context benutzer.</summary>
        private static Pocket.ACS.Radix.BenutzerNS.UserContext oUserContextBenutzer;

        /// <summary>The dispose.</summary>
        /// <param name="disposing">The disposing.</param>
        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on an explicit Dispose call; when disposing is
            // false this step is skipped.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            // The base Form releases its window handle and the controls in its Controls
            // collection.
            base.Dispose(disposing);
        }

        /// <summary>The initialize component.</summary>
        private void InitializeComponent()
        {
            this.btAbbrechen = new Button();
            this.btBuchen = new Button();
            this.edArtikel = new TextBox();
            this.label1 = new Label();
            this.laInfo = new TextBox();
            this.label2 = new Label();
            this.edStellplatz = new TextBox();
            this.label3 = new Label();
            this.edMenge = new TextBox();
            this.label4 = new Label();
            this.edStellplatzToScan = new TextBox();
            this.edVKMasseinheit = new TextBox();
            this.label5 = new Label();
            this.edPaket = new TextBox();
            this.btnLesenPaketNrListe = new Button();
            this.edArtikelToScan = new TextBox();
            this.edArtikelbeschreibung = new TextBox();
            this.edSeriennummer = new TextBox();
            this.edMengeVS = new TextBox();
            this.btNext = new Button();
            this.btAusliefern = new Button();
            this.label6 = new Label();
            this.cbKlassifizierung = new ComboBox();
            this.SuspendLayout();
            //
            // btAbbrechen
            //
            this.btAbbrechen.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btAbbrechen.Location = new Point(524, 244);
            this.btAbbrechen.Name = "btAbbrechen";
            this.btAbbrechen.Size = new Size(111, 23);
            this.btAbbrechen.TabIndex = 38;
            this.btAbbrechen.Text = "Ende";
            this.btAbbrechen.Click += this.btAbbrechen_Click;
            //
            // btBuchen
            //
            this.btBuchen.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.btBuchen.Location = new Point(3, 200);
            this.btBuchen.Name = "btBuchen";
            this.btBuchen.Size = new Size(515, 23);
            this.btBuchen.TabIndex = 37;
            this.btBuchen.Text = "Buchen";
            this.btBuchen.Click += this.btBuchen_Click;
            //
            // edArtikel
            //
            this.edArtikel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.edArtikel.Location = new Point(62, 78);
            this.edArtikel.Name = "edArtikel";
            this.edArtikel.Size = new Size(572, 23);
            this.edArtikel.TabIndex = 0;
            this.edArtikel.GotFocus += this.edTextbox_GotFocus;
            this.edArtikel.KeyPress += this.edArtikel_KeyPress;
            //
            // label1
            //
            this.label1.Location = new Point(3, 58);
            this.label1.Name = "label1";
            this.label1.Size = new Size(47, 16);
            this.label1.Text = "Artikel";
            //
            // laInfo
            //
            this.laInfo.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.laInfo.BackColor = SystemColors.Info;
            this.laInfo.Font = new Font("Tahoma", 8F, FontStyle.Regular);
            this.laInfo.ForeColor = Color.FromArgb(192, 0, 0);
            this.laInfo.Location = new Point(3, 224);
            this.laInfo.Name = "laInfo";
            this.laInfo.ReadOnly = true;
            this.laInfo.Size = new Size(632, 19);
            this.laInfo.TabIndex = 75;
            this.laInfo.TabStop = false;
            //
            // label2
            //
            this.label2.Location = new Point(3, 129);
            this.label2.Name = "label2";
            this.label2.Size = new Size(63, 16);
            this.label2.Text = "Seriennr.";
            //
            // edStellplatz
            //
            this.edStellplatz.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.edStellplatz.Location = new Point(150, 150);
            this.edStellplatz.Name = "edStellplatz";
            this.edStellplatz.Size = new Size(484, 23);
            this.edStellplatz.TabIndex = 2;
            this.edStellplatz.GotFocus += this.edTextbox_GotFocus;
            this.edStellplatz.KeyPress += this.edStellplatz_KeyPress;
            //
            // label3
            //
            this.label3.Location = new Point(3, 153);
            this.label3.Name = "label3";
            this.label3.Size = new Size(63, 16);
            this.label3.Text = "Stellplatz";
            //
            // edMenge
            //
            this.edMenge.Location = new Point(124, 175);
            this.edMenge.Name = "edMenge";
            this.edMenge.Size = new Size(66, 23);
            this.edMenge.TabIndex = 3;
            this.edMenge.GotFocus += this.edTextbox_GotFocus;
            this.edMenge.KeyPress += this.edMenge_KeyPress;
            //
            // label4
            //
            this.label4.Location = new Point(3, 178);
            this.label4.Name = "label4";
            this.label4.Size = new Size(63, 16);
            this.label4.Text = "Menge";
            //
            // edStellplatzToScan
            //
            this.edStellplatzToScan.AcceptsReturn = true;
            this.edStellplatzToScan.BackColor = SystemColors.InactiveBorder;
            this.edStellplatzToScan.Location = new Point(62, 150);
            this.edStellplatzToScan.Name = "edStellplatzToScan";
            this.edStellplatzToScan.ReadOnly = true;
            this.edStellplatzToScan.Size = new Size(85, 23);
            this.edStellplatzToScan.TabIndex = 77;
            this.edStellplatzToScan.TabStop = false;
            //
            // edVKMasseinheit
            //
            this.edVKMasseinheit.AcceptsReturn = true;
            this.edVKMasseinheit.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.edVKMasseinheit.BackColor = SystemColors.InactiveBorder;
            this.edVKMasseinheit.Location = new Point(196, 175);
            this.edVKMasseinheit.Name = "edVKMasseinheit";
            this.edVKMasseinheit.ReadOnly = true;
            this.edVKMasseinheit.Size = new Size(439, 23);
            this.edVKMasseinheit.TabIndex = 82;
            this.edVKMasseinheit.TabStop = false;
            //
            // label5
            //
            this.label5.Location = new Point(3, 7);
            this.label5.Name = "label5";
            this.label5.Size = new Size(56, 16);
            this.label5.Text = "PaketNr.";
            //
            // edPaket
            //
            this.edPaket.Location = new Point(62, 4);
            this.edPaket.Name = "edPaket";
            this.edPaket.ReadOnly = true;
            this.edPaket.Size = new Size(77, 23);
            this.edPaket.TabIndex = 89;
            //
            // btnLesenPaketNrListe
            //
            this.btnLesenPaketNrListe.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.btnLesenPaketNrListe.Location = new Point(150, 4);
            this.btnLesenPaketNrListe.Name = "btnLesenPaketNrListe";
            this.btnLesenPaketNrListe.Size = new Size(485, 23);
            this.btnLesenPaketNrListe.TabIndex = 90;
            this.btnLesenPaketNrListe.Text = "Auswahl";
            this.btnLesenPaketNrListe.Click += this.btnLesenPaketNrListe_Click;
            //
            // edArtikelToScan
            //
            this.edArtikelToScan.AcceptsReturn = true;
            this.edArtikelToScan.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.edArtikelToScan.BackColor = SystemColors.InactiveBorder;
            this.edArtikelToScan.Location = new Point(62, 55);
            this.edArtikelToScan.Name = "edArtikelToScan";
            this.edArtikelToScan.ReadOnly = true;
            this.edArtikelToScan.Size = new Size(572, 23);
            this.edArtikelToScan.TabIndex = 96;
            this.edArtikelToScan.TabStop = false;
            //
            // edArtikelbeschreibung
            //
            this.edArtikelbeschreibung.AcceptsReturn = true;
            this.edArtikelbeschreibung.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.edArtikelbeschreibung.BackColor = SystemColors.InactiveBorder;
            this.edArtikelbeschreibung.Location = new Point(62, 102);
            this.edArtikelbeschreibung.Name = "edArtikelbeschreibung";
            this.edArtikelbeschreibung.ReadOnly = true;
            this.edArtikelbeschreibung.Size = new Size(572, 23);
            this.edArtikelbeschreibung.TabIndex = 98;
            this.edArtikelbeschreibung.TabStop = false;
            //
            // edSeriennummer
            //
            this.edSeriennummer.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.edSeriennummer.Location = new Point(62, 126);
            this.edSeriennummer.Name = "edSeriennummer";
            this.edSeriennummer.Size = new Size(572, 23);
            this.edSeriennummer.TabIndex = 99;
            this.edSeriennummer.KeyPress += this.edSeriennummer_KeyPress;
            //
            // edMengeVS
            //
            this.edMengeVS.AcceptsReturn = true;
            this.edMengeVS.BackColor = SystemColors.InactiveBorder;
            this.edMengeVS.Location = new Point(62, 175);
            this.edMengeVS.Name = "edMengeVS";
            this.edMengeVS.ReadOnly = true;
            this.edMengeVS.Size = new Size(58, 23);
            this.edMengeVS.TabIndex = 100;
            this.edMengeVS.TabStop = false;
            //
            // btNext
            //
            this.btNext.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btNext.Location = new Point(524, 200);
            this.btNext.Name = "btNext";
            this.btNext.Size = new Size(111, 23);
            this.btNext.TabIndex = 101;
            this.btNext.Text = "Überspr.";
            this.btNext.Click += this.btNext_Click;
            //
            // btAusliefern
            //
            this.btAusliefern.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.btAusliefern.Location = new Point(3, 244);
            this.btAusliefern.Name = "btAusliefern";
            this.btAusliefern.Size = new Size(515, 23);
            this.btAusliefern.TabIndex = 102;
            this.btAusliefern.Text = "Ausliefern";
            this.btAusliefern.Click += this.btAusliefern_Click;
            //
            // label6
            //
            this.label6.Location = new Point(3, 29);
            this.label6.Name = "label6";
            this.label6.Size = new Size(56, 26);
            this.label6.Text = "Gruppe";
            //
            // cbKlassifizierung
            //
            this.cbKlassifizierung.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.cbKlassifizierung.Location = new Point(62, 29);
            this.cbKlassifizierung.Name = "cbKlassifizierung";
            this.cbKlassifizierung.Size = new Size(572, 23);
            this.cbKlassifizierung.TabIndex = 110;
            this.cbKlassifizierung.SelectedIndexChanged += this.cbKlassifizierung_SelectedIndexChanged;
            //
            // fKommissionierung
            //
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new Size(638, 455);
            this.ControlBox = false;
            this.Controls.Add(this.cbKlassifizierung);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.btAusliefern);
            this.Controls.Add(this.btNext);
            this.Controls.Add(this.edMengeVS);
            this.Controls.Add(this.edSeriennummer);
            this.Controls.Add(this.edArtikelbeschreibung);
            this.Controls.Add(this.edArtikelToScan);
            this.Controls.Add(this.btnLesenPaketNrListe);
            this.Controls.Add(this.edPaket);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.edVKMasseinheit);
            this.Controls.Add(this.edStellplatzToScan);
            this.Controls.Add(this.edMenge);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.edStellplatz);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.laInfo);
            this.Controls.Add(this.btAbbrechen);
            this.Controls.Add(this.btBuchen);
            this.Controls.Add(this.edArtikel);
            this.Controls.Add(this.label1);
            this.Name = "fKommissionierung";
            this.Text = "Kommissionierung Ladeliste";
            this.WindowState = FormWindowState.Maximized;
            this.Load += this.fKommissionierung_Load;
            this.ResumeLayout(false);
        }
            
        #region Constructors and Destructors

        /// <summary>Initializes a new instance of the <see cref="fKommissionierung"/> class.</summary>
        public fKommissionierung()
        {
            // The controls must exist before the helpers below are built, because each helper
            // receives references to them.
            this.InitializeComponent();

            // No package is selected yet; the Load handler resets this again before the first
            // InitForm.
            this.oLadelistepaketnr = null;

            // Each helper is bound to its edit box and to the shared laInfo status box, with
            // language "DE". After Execute it holds the entity it looked up (oStellplatz,
            // oArtikel, oSeriennummer), and SetButtonState, CheckDataSetFocus and Buchen read
            // those fields.
            this.oStellplatzHelper = new StellplatzHelper(this.edStellplatz, this.laInfo, "DE");
            // The article helper reads EAN text from edArtikel and writes the description and the
            // suggested unit into the two read-only boxes.
            this.oArtikelHelper = new ArtikelHelper(this.edArtikel, ArtikelHelper.ArtikelEditTextart.EAN, this.edArtikelbeschreibung, this.edVKMasseinheit, ArtikelHelper.Masseinheitart.Vorschlagmasseinheit, "DE", this.laInfo);
            this.oSeriennummerHelper = new SeriennummerHelper(this.edSeriennummer, this.laInfo, "DE");

            // The static field is overwritten by every new instance; it holds the global user
            // context converted to the user-service type that all log calls use.
            oUserContextBenutzer = Pocket.ACS.Radix.Common.ConvertUserContext<Pocket.ACS.Radix.BenutzerNS.UserContext>(PocketCalnorixTechnik.Settings.oUserContext);
        }

        #endregion

        #region Methods

        /// <summary>The f kommissionierung_ load.</summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        private void fKommissionierung_Load(object sender, EventArgs e)
        {
            // Scales the controls for the device before the form is filled.
            uCalnorix.scaleControls(this, Controls);

            // Clearing the package here makes every opening of the form start at the package
            // selection prompt.
            this.oLadelistepaketnr = null;
            this.InitForm();
        }

        /// <summary>The init form.</summary>
        private void InitForm()
        {
            // A full garbage collection is forced before the previous package's arrays are
            // dropped, and again after the reset.
            GC.Collect();
            this.edPaket.Text = "";
            this.edArtikelToScan.Text = "";
            this.oArtikelHelper.Clear();
            this.oSeriennummerHelper.Clear();
            this.oStellplatzHelper.Clear();
            this.edStellplatzToScan.Text = "";
            this.edMengeVS.Text = "";
            this.edMenge.Text = "";
            this.edVKMasseinheit.Text = "";
            // Setting both position arrays to null and the cursor to 0 makes the next InitBewegung
            // take its loading branch instead of its walking branch.
            this.liLadelistePositionen = null;
            this.liLadelistePositionenALL = null;
            this.oLadelistePosition = null;
            this.iPosIndexReaded = 0;
            this.liArtikelklassifizierungen = null;
            // The combo is emptied here; it is filled again only after a package has loaded
            // successfully.
            this.cbKlassifizierung.Items.Clear();
            
            // With a selected package the positions are loaded at once; without one the user is
            // asked to pick a package with the Auswahl button.
            if (this.oLadelistepaketnr != null)
            {
                this.edPaket.Text = this.oLadelistepaketnr.Paketnr.ToString();
                this.InitBewegung();
            }
            else
            {
                this.edPaket.Focus();
                this.laInfo.Text = "Paket Nr. auswählen";
            }

            GC.Collect();

            // After a reset the filtered list is null, so Next and Ausliefern are disabled and
            // Buchen stays disabled until article and location have been scanned.
            this.SetButtonState();
        }

        /// <summary>The init bewegung.</summary>
        private void InitBewegung()
        {
            // Per-position input is cleared so each position starts from empty scans; the quantity
            // box shows 0.ToString("g"), which is "0".
            this.oLadelistePosition = null;
            this.edArtikelToScan.Text = "";
            this.oArtikelHelper.Clear();
            this.oSeriennummerHelper.Clear();
            this.oStellplatzHelper.Clear();
            this.edStellplatzToScan.Text = "";
            this.edMengeVS.Text = "";
            this.edMenge.Text = 0.ToString("g");
            
            // A null filtered list means the package has not been loaded yet; otherwise the cursor
            // walks the already loaded list.
            if (this.liLadelistePositionen == null)
            {
                BenutzerProxy.Try(q => q.CreateProtokollEintrag(oUserContextBenutzer, "PDAKommissionierung", "InitBewegung", uCalnorix.GetProtokollZusatztext($"GetLadelisteBewegungenGroupedByPaketnr")));
                this.iPosIndexReaded = 0;
                Cursor.Current = Cursors.WaitCursor;
                // Loads the package's positions into liLadelistePositionenALL through the out
                // parameter, with a wait cursor while the service call runs.
                var oRetResult = VerkaufProxy.Try(q => q.GetLadelisteBewegungenGroupedByPaketnr(this.oLadelistepaketnr.Paketnr, true, "DE ", 1, true, out this.liLadelistePositionenALL));
                Cursor.Current = Cursors.Default;
                
                // On failure the error is shown and control falls through to the end of the
                // method, which drops the package and resets the form.
                if (!oRetResult.ResultOK)
                {
                    MessageBox.Show(Pocket.ACS.Radix.Common.GetErrorFromServiceResult(oRetResult, "DE"));
                }
                else
                {
                    if (this.liLadelistePositionenALL != null)
                    {
                        // A sales-service user context is needed for the state change call,
                        // separate from the static user-service context used for logging.
                        var UserContext = Common.ConvertUserContext<Pocket.ACS.Radix.VerkaufNS.UserContext>(PocketCalnorixTechnik.Settings.oUserContext);
                        BenutzerProxy.Try(q => q.CreateProtokollEintrag(oUserContextBenutzer, "PDAKommissionierung", "InitBewegung", uCalnorix.GetProtokollZusatztext($"SetLadelistDokzustandKommissionierungByPaketnr")));                                
                        Cursor.Current = Cursors.WaitCursor;
                        // Marks the package's picking state as KomZustand1 on the server; the
                        // result of this call is not checked.
                        VerkaufProxy.Try(q => q.SetLadelistDokzustandKommissionierungByPaketnr(this.oLadelistepaketnr.Paketnr, true, Pocket.ACS.Radix.VerkaufNS.Kommissionierzustand.KomZustand1, true, UserContext));                                
                        Cursor.Current = Cursors.Default;                        
                        
                        BenutzerProxy.Try(q => q.CreateProtokollEintrag(oUserContextBenutzer, "PDAKommissionierung", "InitBewegung", uCalnorix.GetProtokollZusatztext($"Sortierung anpassen")));                                                        
                        // Builds a sort key from the location code: the first three characters,
                        // plus the sixth character when the code has at least six. For example
                        // "A01-02-03" gives "A01" plus index 5, which is '2', so the key is
                        // "A012". Codes of four or five characters keep only three, and codes of
                        // three or fewer, or empty ones, keep the whole code.
                        foreach (var Pos in this.liLadelistePositionenALL)
                        {
                            Pos.Sortkey = Pos.Stplkode;
                            if (!string.IsNullOrEmpty(Pos.Stplkode))
                            {
                                if (Pos.Stplkode.Length > 3)
                                {
                                    Pos.Sortkey = Pos.Stplkode.Substring(0, 3);
                                }
                                if (Pos.Stplkode.Length >= 6)
                                {
                                    Pos.Sortkey = Pos.Sortkey + Pos.Stplkode.Substring(5, 1);
                                }
                            }
                        }
                        
                        // Positions are ordered by sort key, then full location code, then article
                        // code, which sets the order in which the cursor visits them.
                        this.liLadelistePositionenALL = this.liLadelistePositionenALL.OrderBy(q => q.Sortkey).ThenBy(q => q.Stplkode).ThenBy(q => q.ArtKode).ToArray();
                        // The first entry "alle" has an empty Klaid and means no filter.
                        this.liArtikelklassifizierungen = new List<Artikelklassifizierungen> {new Artikelklassifizierungen() { Klaid = "", Klakode = "alle" }};
                        // Only positions that are still open (Menge above MengeErfasst) and have a
                        // classification add groups to the combo.
                        var List = this.liLadelistePositionenALL.Where(q => (q.Artikelklassifizierung != null) && (q.Menge > q.MengeErfasst)).ToList();
                        // Duplicates are removed by Klaid, and the first Klakode seen for each
                        // Klaid is kept.
                        this.liArtikelklassifizierungen = this.liArtikelklassifizierungen.Concat(List.Select(q => new Artikelklassifizierungen() { Klaid = q.Artikelklassifizierung.Klaid, Klakode = q.Artikelklassifizierung.Klakode }).GroupBy(g => g.Klaid).Select(s => s.First()).ToList()).ToList();
                        // OrderBy on Klaid != "" puts false first, so "alle" stays at index 0 and
                        // the rest follow alphabetically by Klakode. The combo index must match
                        // the list index, because the filter handler looks the Klaid up by
                        // SelectedIndex.
                        this.liArtikelklassifizierungen = this.liArtikelklassifizierungen.OrderBy(q => q.Klaid != "").ThenBy(q => q.Klakode).ToList();
                        
                        this.cbKlassifizierung.Items.Clear();
                        if (this.liArtikelklassifizierungen != null)
                        {
                            foreach (var Artkl in this.liArtikelklassifizierungen)
                            {
                                this.cbKlassifizierung.Items.Add(Artkl.Klakode.Trim());
                            }
                        }
                        // Moving the selection from -1 to 0 fires
                        // cbKlassifizierung_SelectedIndexChanged. That handler builds the filtered
                        // list and calls InitBewegung again, now in the walking branch, to show
                        // the first open position. The return keeps control from reaching the
                        // reset at the end.
                        this.cbKlassifizierung.SelectedIndex = 0;
                        return;
                    }
                }
            }
            else
            {
                // The walk runs only for a non-empty list with the cursor in range; otherwise it
                // goes straight to the "no open positions" check.
                if (this.liLadelistePositionen.Count() > 0 && this.iPosIndexReaded < this.liLadelistePositionen.Count() && this.iPosIndexReaded >= 0)
                {
                    BenutzerProxy.Try(q => q.CreateProtokollEintrag(oUserContextBenutzer, "PDAKommissionierung", "InitBewegung", uCalnorix.GetProtokollZusatztext($"NächsteBewegung")));
                    // Scans forward from the cursor to the first position with Menge above
                    // MengeErfasst. Null and fully picked positions are passed over by advancing
                    // the cursor, and the cursor is left on the position that is shown, so Buchen
                    // and btNext step past it.
                    while (this.iPosIndexReaded < this.liLadelistePositionen.Count())
                    {
                        this.oLadelistePosition = this.liLadelistePositionen[this.iPosIndexReaded];
                        if (this.oLadelistePosition != null)
                        {
                            if (this.oLadelistePosition.Menge > this.oLadelistePosition.MengeErfasst)
                            {
                                // The main article's code is preferred over the position's own
                                // code. The display text then adds the first non-empty description
                                // from main description, main name, description and name, in that
                                // order.
                                string sArtkode = !string.IsNullOrEmpty(this.oLadelistePosition.ArtKode_Hauptartikel) ? this.oLadelistePosition.ArtKode_Hauptartikel.Trim() : this.oLadelistePosition.ArtKode.Trim();
                                this.edArtikelToScan.Text = sArtkode;
                                if (!string.IsNullOrEmpty(this.oLadelistePosition.ArtBeschreibung_Hauptartikel))
                                {
                                    this.edArtikelToScan.Text = this.edArtikelToScan.Text + @" - " + this.oLadelistePosition.ArtBeschreibung_Hauptartikel.Trim();                                    
                                }
                                else if (!string.IsNullOrEmpty(this.oLadelistePosition.ArtBez_Hauptartikel))
                                {
                                    this.edArtikelToScan.Text = this.edArtikelToScan.Text + @" - " + this.oLadelistePosition.ArtBez_Hauptartikel.Trim();                                    
                                }
                                else if (!string.IsNullOrEmpty(this.oLadelistePosition.ArtBeschreibung))
                                {
                                    this.edArtikelToScan.Text = this.edArtikelToScan.Text + @" - " + this.oLadelistePosition.ArtBeschreibung.Trim();
                                }
                                else if (!string.IsNullOrEmpty(this.oLadelistePosition.ArtBez))
                                {
                                    this.edArtikelToScan.Text = this.edArtikelToScan.Text + @" - " + this.oLadelistePosition.ArtBez.Trim();
                                }
                                // The target location code goes into edStellplatzToScan, and
                                // edStellplatz_KeyPress compares the scanned code with it. When
                                // the code is empty the box stays cleared.
                                if (!string.IsNullOrEmpty(this.oLadelistePosition.Stplkode))
                                {
                                    this.edStellplatzToScan.Text = this.oLadelistePosition.Stplkode.Trim();
                                }
                                this.edVKMasseinheit.Text = this.oLadelistePosition.Masseinheit;
                                // Shows picked over ordered quantity, for example MengeErfasst 2
                                // and Menge 5 give "2/5"; Menge is formatted with at most three
                                // decimals.
                                this.edMengeVS.Text = $@"{this.oLadelistePosition.MengeErfasst}/{this.oLadelistePosition.Menge:0.###}";
                                // Proposes the remaining quantity, for example 5 - 2 = 3, which
                                // Buchen will accept as the maximum.
                                this.edMenge.Text = (this.oLadelistePosition.Menge - this.oLadelistePosition.MengeErfasst).ToString();
                                this.laInfo.Text = "Scan Artikel";
                                // For one specific user code the expected article code is appended
                                // to the prompt.
                                if (PocketCalnorixTechnik.Settings.oUserContext != null)
                                {
                                    if (PocketCalnorixTechnik.Settings.oUserContext.UserCode.Trim().ToUpper() == "#acsservices".ToUpper())
                                    {
                                        this.laInfo.Text = this.laInfo.Text + @" :" + this.oLadelistePosition.ArtKode.Trim();
                                    }
                                }
                                this.edArtikel.Focus();
                                BenutzerProxy.Try(q => q.CreateProtokollEintrag(oUserContextBenutzer, "PDAKommissionierung", "InitBewegung", uCalnorix.GetProtokollZusatztext($"Bewegung abarbeiten - Artid:{this.oLadelistePosition.ArtID}-{sArtkode} - Stplid:{this.oLadelistePosition.Stplid}-{edStellplatzToScan.Text} - Menge(KM/LM):{edMengeVS.Text}")));
                                // Returning keeps oLadelistePosition set to the shown position,
                                // which Buchen and the scan handlers then check against.
                                return;
                            }
                            else
                            {
                                // Cleared so that, if the loop runs out, the check below sees that
                                // no open position was found.
                                this.oLadelistePosition = null;
                            }
                        }
                        this.iPosIndexReaded++;
                    }
                }
                // With no open position left in the current filter, the package stays loaded, so
                // the user can change the group or deliver.
                if (this.oLadelistePosition == null)
                {
                    BenutzerProxy.Try(q => q.CreateProtokollEintrag(oUserContextBenutzer, "PDAKommissionierung", "InitBewegung", uCalnorix.GetProtokollZusatztext($"Keine offene Bewegungen")));                    
                    this.laInfo.Text = "Keine offene Bewegungen!";
                    return;
                }
            }

            // Reached only when loading failed or returned no array: the package is dropped and
            // the form resets to the selection prompt. InitForm does not call back here when the
            // package is null.
            this.oLadelistepaketnr = null;
            this.InitForm();
        }

        /// <summary>The set button state.</summary>
        private void SetButtonState()
        {
            // All states start from defaults and are then narrowed by the checks below.
            this.edSeriennummer.Enabled = true;

            this.btBuchen.Enabled = false;
            this.btNext.Enabled = false;
            this.btAusliefern.Enabled = false;

            // Skipping and delivering need a filtered list with at least one position.
            if ((this.liLadelistePositionen != null) && (this.liLadelistePositionen.Count() > 0))
            {
                this.btNext.Enabled = true;
                this.btAusliefern.Enabled = true;
            }

            // Buchen needs a found article, and the serial box is enabled only for articles with
            // Artseriennummer 1.
            if (this.oArtikelHelper.oArtikel != null)
            {
                this.btBuchen.Enabled = true;

                this.edSeriennummer.Enabled = this.oArtikelHelper.oArtikel.Artseriennummer == 1;

                // In effect, Buchen stays enabled when a serial was found, or when the article
                // does not need one (Artseriennummer 0).
                if (this.oSeriennummerHelper.oSeriennummer != null)
                {
                    this.btBuchen.Enabled = this.btBuchen.Enabled && ((this.oSeriennummerHelper.oSeriennummer != null) || (this.oArtikelHelper.oArtikel.Artseriennummer == 0));
                }
                else
                {
                    this.btBuchen.Enabled = this.btBuchen.Enabled && this.oArtikelHelper.oArtikel.Artseriennummer == 0;
                }

                // The grey background makes the disabled serial box visible on the handheld
                // screen.
                if (this.edSeriennummer.Enabled)
                {
                    this.edSeriennummer.BackColor = Color.White;
                }
                else
                {
                    this.edSeriennummer.BackColor = Color.LightGray;
                }
            }

            // A scanned storage location is required before booking, whatever the article state.
            if (this.oStellplatzHelper.oStellplatz == null)
            {
                this.btBuchen.Enabled = false;
            }
        }

        /// <summary>The check data set focus.</summary>
        private void CheckDataSetFocus()
        {
            // A pending error is shown in place of a prompt. The checks below go through the
            // inputs in the order article, serial when needed, location, then quantity, and focus
            // the first one missing.
            this.laInfo.Text = this.sErrorMessage;

            this.SetButtonState();

            // With no article, the article and serial inputs are cleared so scanning starts over
            // at the article box.
            if (this.oArtikelHelper.oArtikel == null)
            {
                if (string.IsNullOrEmpty(this.sErrorMessage))
                {
                    this.laInfo.Text = "Artikel scannen";
                }
                this.oSeriennummerHelper.Clear();

                this.oArtikelHelper.Clear();
                this.oSeriennummerHelper.Clear();
                this.edArtikel.Focus();

                return;
            }

            // A serial-tracked article without a found serial sends focus to the serial box.
            if ((this.oArtikelHelper.oArtikel.Artseriennummer == 1) && (this.oSeriennummerHelper.oSeriennummer == null))
            {
                if (string.IsNullOrEmpty(this.sErrorMessage))
                {
                    this.laInfo.Text = "Seriennummer scannen";
                }
                this.oSeriennummerHelper.Clear();

                this.edSeriennummer.Focus();

                return;
            }

            // A missing location clears the location box and focuses it.
            if (this.oStellplatzHelper.oStellplatz == null)
            {
                if (string.IsNullOrEmpty(this.sErrorMessage))
                {
                    this.laInfo.Text = "Stellplatz scannen";
                }
                this.oStellplatzHelper.Clear();
                this.edStellplatz.Focus();

                return;
            }

            // All inputs are present, so only the quantity is left to confirm; Enter there books
            // the pick.
            if (string.IsNullOrEmpty(this.sErrorMessage))
            {
                this.laInfo.Text = "Menge bestätigen";
            }
            this.edMenge.Focus();
        }

        /// <summary>The bt abbrechen_ click.</summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        private void btAbbrechen_Click(object sender, EventArgs e)
        {
            // Forces a collection before the form closes with Cancel.
            GC.Collect();

            // The caller sees Cancel whenever the form is left with the Ende button.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>The ed artikel_ key press.</summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        private void edArtikel_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter (character 13), sent by the scanner or the keyboard, starts the article
            // lookup.
            if (e.KeyChar == 13)
            {
                BenutzerProxy.Try(q => q.CreateProtokollEintrag(oUserContextBenutzer, "PDAKommissionierung", "edArtikel_KeyPress", uCalnorix.GetProtokollZusatztext($"Lesen")));                            
                this.laInfo.Text = "";
                this.sErrorMessage = "";

                EAN128Barcode oBarcode;

                // When the text decodes as a barcode, the box is replaced with its Kodex part,
                // because the helper reads edArtikel. The decoded serial stays in oBarcode for the
                // step below.
                oBarcode = uCalnorix.DecodeBarcodeCalnorix(this.edArtikel.Text);
                if (oBarcode != null)
                {
                    this.edArtikel.Text = oBarcode.Kodex;
                }

                // A failed lookup reports the helper's own error message.
                if (!this.oArtikelHelper.Execute())
                {
                    this.sErrorMessage = oArtikelHelper.sLastError;
                }
                else if (this.oLadelistePosition == null || this.oArtikelHelper.oArtikel.Artid != this.oLadelistePosition.ArtID)
                {
                    // The scanned article must match the current position's ArtID. A mismatch, or
                    // having no current position, clears the article and is logged with the
                    // expected and the scanned id.
                    this.sErrorMessage = "Falscher Artikel";
                    BenutzerProxy.Try(q => q.CreateProtokollEintrag(oUserContextBenutzer, "PDAKommissionierung", "edArtikel_KeyPress", uCalnorix.GetProtokollZusatztext($"Falsche Artikel - gesucht:{this.oLadelistePosition?.ArtID} gescannt:{this.oArtikelHelper.oArtikel.Artid}")));                    
                    this.oArtikelHelper.Clear();
                }
                else if ((this.oArtikelHelper.oArtikel.Artseriennummer == 1) && (oBarcode != null) && !string.IsNullOrEmpty(oBarcode.Snnummer))
                {
                    // For a serial-tracked article whose barcode also carried a serial, the serial
                    // box is filled and checked against the article, so no second scan is needed.
                    this.oSeriennummerHelper.Clear();
                    this.edSeriennummer.Text = oBarcode.Snnummer;
                    if (!this.oSeriennummerHelper.Execute(this.oArtikelHelper.oArtikel.Artid))
                    {
                        this.sErrorMessage = oSeriennummerHelper.sLastError;
                    }
                }
                BenutzerProxy.Try(q => q.CreateProtokollEintrag(oUserContextBenutzer, "PDAKommissionierung", "edArtikel_KeyPress", uCalnorix.GetProtokollZusatztext($"Ende")));                            
                // Moves focus to the next missing input and refreshes the buttons.
                this.CheckDataSetFocus();
                this.SetButtonState();
            }            
        }

        /// <summary>The ed seriennummer_ key press.</summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        private void edSeriennummer_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 13)
            {
                BenutzerProxy.Try(q => q.CreateProtokollEintrag(oUserContextBenutzer, "PDAKommissionierung", "edSeriennummer_KeyPress", uCalnorix.GetProtokollZusatztext($"Lesen")));                            
                this.laInfo.Text = "";
                this.sErrorMessage = "";

                // The serial is looked up against the current article id, or against "" when no
                // article has been scanned yet.
                string sArtID;
                if (this.oArtikelHelper.oArtikel != null)
                {
                    sArtID = this.oArtikelHelper.oArtikel.Artid;
                }
                else
                {
                    sArtID = "";
                }

                if (!this.oSeriennummerHelper.Execute(sArtID))
                {
                    this.sErrorMessage = oSeriennummerHelper.sLastError;
                }
                else if (this.oArtikelHelper.oArtikel == null)
                {
                    // When the serial was scanned first, the article is taken from the serial's
                    // article code and looked up, then checked against the current position like a
                    // direct article scan.
                    this.edArtikel.Text = this.oSeriennummerHelper.oSeriennummer.Artikel.Artkode.Trim();
                    this.oArtikelHelper.Execute();
                    if ((this.oArtikelHelper.oArtikel != null) && (this.oLadelistePosition == null || this.oArtikelHelper.oArtikel.Artid != this.oLadelistePosition.ArtID))
                    {
                        this.sErrorMessage = "Falscher Artikel";
                        this.oArtikelHelper.Clear();
                    }
                }
                BenutzerProxy.Try(q => q.CreateProtokollEintrag(oUserContextBenutzer, "PDAKommissionierung", "edSeriennummer_KeyPress", uCalnorix.GetProtokollZusatztext($"Ende")));                            

                this.CheckDataSetFocus();
                this.SetButtonState();
            }
        }

        /// <summary>The ed stellplatz_ key press.</summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        private void edStellplatz_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 13)
            {
                this.laInfo.Text = "";
                this.sErrorMessage = "";
                BenutzerProxy.Try(q => q.CreateProtokollEintrag(oUserContextBenutzer, "PDAKommissionierung", "edStellplatz_KeyPress", uCalnorix.GetProtokollZusatztext($"Lesen")));                            
                // The location is looked up in the position's depot, or in the default depot from
                // the settings when the position has none.
                var sDepotStellplatz = (this.oLadelistePosition != null ? this.oLadelistePosition.Depotid : "");
                if (string.IsNullOrEmpty(sDepotStellplatz))
                {
                    sDepotStellplatz = PocketCalnorixTechnik.Settings.DepotIDStandard;
                }
                if (!this.oStellplatzHelper.Execute(sDepotStellplatz))
                {
                    this.sErrorMessage = oStellplatzHelper.sLastError;
                }
                else
                {
                    // A location that differs from the target asks for confirmation. No clears the
                    // scan and prompts again, and Yes keeps the other location, which Buchen then
                    // sends as the actual location next to the target.
                    if (oStellplatzHelper.oStellplatz.Stplkode.Trim() != this.edStellplatzToScan.Text)
                    {
                        if (MessageBox.Show("Stellplatz stimmt nicht überein. Weiter?", "Kommissionierung", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                        {
                            this.oStellplatzHelper.Clear();
                            this.sErrorMessage = "Scan Stellplatz";
                            this.CheckDataSetFocus();
                            this.SetButtonState();
                            // This early-return path also writes the closing log entry before
                            // leaving.
                            BenutzerProxy.Try(q => q.CreateProtokollEintrag(oUserContextBenutzer, "PDAKommissionierung", "edStellplatz_KeyPress", uCalnorix.GetProtokollZusatztext($"Ende")));
                            return;
                        }
                    }
                    this.CheckDataSetFocus();
                    this.SetButtonState();
                }
                // Closing log entry for the lookup, whether or not it succeeded.
                BenutzerProxy.Try(q => q.CreateProtokollEintrag(oUserContextBenutzer, "PDAKommissionierung", "edStellplatz_KeyPress", uCalnorix.GetProtokollZusatztext($"Ende")));                            
            }
        }

        /// <summary>The bt buchen_ click.</summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        private void btBuchen_Click(object sender, EventArgs e)
        {
            this.Buchen();
        }

        /// <summary>The buchen.</summary>
        private void Buchen()
        {
            BenutzerProxy.Try(q => q.CreateProtokollEintrag(oUserContextBenutzer, "PDAKommissionierung", "Buchen", uCalnorix.GetProtokollZusatztext($"Start")));
            this.sErrorMessage = "";

            // Article and location are required; otherwise focus goes to the first missing one.
            if ((this.oArtikelHelper.oArtikel == null) || (this.oStellplatzHelper.oStellplatz == null))
            {
                this.sErrorMessage = "Alle Pflichtfelder eingeben";
                this.CheckDataSetFocus();
                return;
            }

            string sSnseriennummerID = "";
            if (this.oArtikelHelper.oArtikel != null)
            {
                // A serial-tracked article cannot be booked without a found serial, whose Snid is
                // then sent.
                if ((this.oArtikelHelper.oArtikel.Artseriennummer == 1) && (this.oSeriennummerHelper.oSeriennummer == null))
                {
                    this.sErrorMessage = "Seriennummer muss eingegeben werden";
                    this.CheckDataSetFocus();
                    return;
                }

                if (this.oArtikelHelper.oArtikel.Artseriennummer == 1)
                {
                    sSnseriennummerID = this.oSeriennummerHelper.oSeriennummer.Snid;
                }
            }

            double eMenge = 0;
            if (!string.IsNullOrEmpty(this.edMenge.Text.Trim()))
            {
                eMenge = Math.Round(Convert.ToDouble(this.edMenge.Text), 2);
            }
            // Zero, or an empty box, is rejected before any service call.
            if (eMenge == 0)
            {
                this.sErrorMessage = "Menge 0 ist nicht gültig";
                this.CheckDataSetFocus();
                return;                
            }
            // The amount cannot exceed what is still open. For example, with Menge 5 and
            // MengeErfasst 2 at most 3 is allowed, and entering 4 shows the message and returns
            // focus to the quantity box.
            if (eMenge > (this.oLadelistePosition.Menge - this.oLadelistePosition.MengeErfasst))
            {
                this.laInfo.Text = "Menge größer als Menge auf Ladeliste";
                this.edMenge.Focus();
                return;
            }

            var UserContext = Common.ConvertUserContext<Pocket.ACS.Radix.VerkaufNS.UserContext>(PocketCalnorixTechnik.Settings.oUserContext);
            Kommissionierungsinfo[] outKommissionierungsinfolist = null;
            // Sends both the scanned location and the position's target location, an empty serial
            // id for untracked articles, and the Specified flags that mark the value-type fields
            // as set.
            var parameter = new LadelistebewSaveParameters {
                inVklfsbewID = "",
                inVklfsstuid = "",
                inVklfsladelistenpaketnr = this.oLadelistepaketnr.Paketnr,
                inVklfsladelistenpaketnrSpecified = true,
                inStellplatzID = this.oStellplatzHelper.oStellplatz.Stplid,
                inStellplatzIDSoll = this.oLadelistePosition.Stplid,
                inArtikelID = this.oArtikelHelper.oArtikel.Artid,
                inSeriennummerID = sSnseriennummerID,
                inMenge = Convert.ToDecimal(eMenge),
                inMengeSpecified = true,
                inUseKollonummern = Pocket.ACS.Radix.VerkaufNS.YesNo.Yes,
                inUseKollonummernSpecified = true,
                inKollonummerToUse = "",
                inWertBewnumoption1 = 0,
                inWertBewnumoption1Specified = true,
                inBemerkung = ""
            };

            BenutzerProxy.Try(q => q.CreateProtokollEintrag(oUserContextBenutzer, "PDAKommissionierung", "Buchen", uCalnorix.GetProtokollZusatztext($"SetLadelistebewMengeStellplatzSeriennummerByPaketnrAndStplidsoll - Artid:{this.oArtikelHelper.oArtikel.Artid} - Snid:{sSnseriennummerID} - Stplid:{this.oStellplatzHelper.oStellplatz.Stplid} - Menge:{eMenge.ToString()}")));
            // Posts the pick; the service returns a list of picking info entries.
            var oRetResult = VerkaufProxy.Try(q => q.SetLadelistebew(parameter, UserContext, out outKommissionierungsinfolist));

            if (!oRetResult.ResultOK)
            {
                // On failure the error is shown and the position and inputs stay as they are, so
                // the user can retry.
                this.laInfo.Text = Pocket.ACS.Radix.Common.GetErrorFromServiceResult(oRetResult, "DE");
            }
            else
            {
                if (outKommissionierungsinfolist != null)
                {
                    // Quantities returned for the scanned article are added to the local
                    // MengeErfasst, which keeps the list current without reloading it from the
                    // server.
                    foreach (var Komm in outKommissionierungsinfolist)
                    {
                        if (Komm.Artid == this.oArtikelHelper.oArtikel.Artid)
                        {
                            this.oLadelistePosition.MengeErfasst += Komm.Menge;
                        }
                    }
                    // The sales-unit quantity is recomputed only when the conversion factor is
                    // non-zero after rounding, for example 6 / 2 = 3.
                    if (Math.Round(this.oLadelistePosition.Vkumrechnung, 2) != 0)
                    {
                        this.oLadelistePosition.VkMengeErfasst = Math.Round(this.oLadelistePosition.MengeErfasst / this.oLadelistePosition.Vkumrechnung, 2);
                    }
                }
                // A fully picked position moves the cursor on. A partial pick keeps it, so the
                // same position comes back with the rest as the proposed quantity.
                if (this.oLadelistePosition.Menge <= this.oLadelistePosition.MengeErfasst)
                {
                    this.iPosIndexReaded++;
                }

                BenutzerProxy.Try(q => q.CreateProtokollEintrag(oUserContextBenutzer, "PDAKommissionierung", "Buchen", uCalnorix.GetProtokollZusatztext($"Ende")));
                // The list is non-null here, so InitBewegung walks on to the next open position.
                this.InitBewegung();
            }
        }

        /// <summary>The ed textbox_ got focus.</summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        private void edTextbox_GotFocus(object sender, EventArgs e)
        {
            (sender as TextBox)?.SelectAll();
        }

        /// <summary>The ed menge_ key press.</summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        private void edMenge_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Keys other than Enter go to the shared numeric key filter; Enter books exactly as
            // the Buchen button does.
            if (e.KeyChar != 13)
            {
                Pocket.ACS.Radix.Common.HandleNumKeyPress(sender, e);
            }
            else
            {
                this.Buchen();
            }
        }

        /// <summary>The btn lesen paket nr liste_ click.</summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        private void btnLesenPaketNrListe_Click(object sender, EventArgs e)
        {
            BenutzerProxy.Try(q => q.CreateProtokollEintrag(oUserContextBenutzer, "PDAKommissionierung", "LesenPaketNrListe", uCalnorix.GetProtokollZusatztext($"Anzeigen starten")));            
            // Opens the package search dialog. Its result, including null, goes to InitForm, which
            // either loads the package or prompts again.
            this.oLadelistepaketnr = fSearchLadelistePaketNr.OpenLadelistepaketnrSearch();
            BenutzerProxy.Try(q => q.CreateProtokollEintrag(oUserContextBenutzer, "PDAKommissionierung", "LesenPaketNrListe", uCalnorix.GetProtokollZusatztext($"Laden starten")));
            this.InitForm();
        }

        /// <summary>The bt next_ click.</summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        private void btNext_Click(object sender, EventArgs e)
        {
            // Moves the cursor past the current position; InitBewegung then searches forward from
            // there. Skipped positions come back only when a group change resets the cursor to 0.
            this.iPosIndexReaded++;
            BenutzerProxy.Try(q => q.CreateProtokollEintrag(oUserContextBenutzer, "PDAKommissionierung", "Next", uCalnorix.GetProtokollZusatztext($"Übersprungen")));
            this.InitBewegung();
        }

        /// <summary>The bt ausliefern_ click.</summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        private void btAusliefern_Click(object sender, EventArgs e)
        {
            BenutzerProxy.Try(q => q.CreateProtokollEintrag(oUserContextBenutzer, "PDAKommissionierung", "Ausliefern", uCalnorix.GetProtokollZusatztext($"CheckLadeListeDifferenzen")));
            VkLadelistePosition[] liLadelistebewDifferenzen = null;
            // Asks the server for differences in this package at picking state KomZustand1 before
            // delivery.
            var oRetResult = VerkaufProxy.TryGeneric<Pocket.ACS.Radix.VerkaufNS.ServiceResult>(query => query.CheckLadeListeDifferenzen("", this.oLadelistepaketnr.Paketnr, true, Pocket.ACS.Radix.VerkaufNS.Kommissionierzustand.KomZustand1, true, out liLadelistebewDifferenzen));

            // A service exception message is preferred over the generic error text when one is
            // set.
            if (!oRetResult.ResultOK)
            {
                string sError = "";
                if (!string.IsNullOrEmpty(oRetResult.Exceptionmessage))
                {
                    sError = oRetResult.Exceptionmessage;
                }
                else
                {
                    sError = Common.GetErrorFromServiceResult(oRetResult, "DE");
                }
                using fError oError = new fError(sError, sError, @"Fehler");
                oError.ShowDialog();
            }
            else
            {
                var bAusliefern = true;
                // When differences exist, the difference dialog decides: OK continues, and the
                // override is logged.
                if ((liLadelistebewDifferenzen != null) && (liLadelistebewDifferenzen.Length > 0))
                {
                    using var frm = new fLadelisteDifferenzen(liLadelistebewDifferenzen);
                    bAusliefern = frm.ShowDialog() == DialogResult.OK;

                    if (bAusliefern)
                    {
                        BenutzerProxy.Try(q => q.CreateProtokollEintrag(oUserContextBenutzer, "PDAKommissionierung", "Ausliefern", uCalnorix.GetProtokollZusatztext($"Auslieferung von Benutzer trotz Differenzen")));
                    }
                }
                if (bAusliefern)
                {
                    // A final Yes/No confirmation comes before the package is closed.
                    if (MessageBox.Show("Ladelistenpaket abschließen?", "Kommissionierung", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        VkLadelistePosition[] liVkLadelistePosition = null;
                        var UserContext = Common.ConvertUserContext<Pocket.ACS.Radix.VerkaufNS.UserContext>(PocketCalnorixTechnik.Settings.oUserContext);
                        BenutzerProxy.Try(q => q.CreateProtokollEintrag(oUserContextBenutzer, "PDAKommissionierung", "Ausliefern", uCalnorix.GetProtokollZusatztext($"AusliefernLadelisteByPaketnr")));
                        // Delivers the package, passing the rebooking-on-delivery setting from the
                        // global settings.
                        var oResult = VerkaufProxy.Try(query => query.AusliefernLadelisteByPaketnr(this.oLadelistepaketnr.Paketnr, true, PocketCalnorixTechnik.Settings.UmbuchungBeiAuslieferung, true, Pocket.ACS.Radix.VerkaufNS.Kommissionierzustand.KomZustand1, true, UserContext, out liVkLadelistePosition));

                        if (oResult.ResultOK)
                        {
                            BenutzerProxy.Try(q => q.CreateProtokollEintrag(oUserContextBenutzer, "PDAKommissionierung", "Ausliefern", uCalnorix.GetProtokollZusatztext($"Ausgeliefert")));
                            this.laInfo.Text = "Ausgeliefert";                                
                            // On success the form closes with no explicit DialogResult set.
                            this.Close();
                        }
                        else
                        {
                            // An exception message is shown in the status box, while a service
                            // error opens the error dialog.
                            if (!string.IsNullOrEmpty(oResult.Exceptionmessage))
                            {
                                BenutzerProxy.Try(q => q.CreateProtokollEintrag(oUserContextBenutzer, "PDAKommissionierung", "Ausliefern", uCalnorix.GetProtokollZusatztext($"Exception: {oResult.Exceptionmessage}")));
                                this.laInfo.Text = oResult.Exceptionmessage;
                            }
                            else
                            {
                                BenutzerProxy.Try(q => q.CreateProtokollEintrag(oUserContextBenutzer, "PDAKommissionierung", "Ausliefern", uCalnorix.GetProtokollZusatztext($"Fehler: {Pocket.ACS.Radix.Common.GetErrorFromServiceResult(oResult, "DE")}")));
                                using fError oError = new fError(Pocket.ACS.Radix.Common.GetErrorFromServiceResult(oResult, "DE"), Pocket.ACS.Radix.Common.GetErrorFromServiceResult(oResult, "DE"), "Information");
                                oError.ShowDialog();
                            }
                        }
                    }
                    else
                    {
                        // Declining the confirmation only writes a log entry; the package stays
                        // loaded.
                        BenutzerProxy.Try(q => q.CreateProtokollEintrag(oUserContextBenutzer, "PDAKommissionierung", "Ausliefern", uCalnorix.GetProtokollZusatztext($"Abbruch durch Benutzer")));
                    }
                }
            }
        }

        /// <summary>The cb klassifizierung_ selected index changed.</summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        private void cbKlassifizierung_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The cursor restarts at 0, and the filtered list is rebuilt as a copy of the full
            // sorted array.
            this.iPosIndexReaded = 0;
            this.liLadelistePositionen = this.liLadelistePositionenALL.ToArray();
            // Index 0 is "alle" and applies no filter. Any other index selects positions whose
            // classification Klaid equals the list entry at the same index, so positions without a
            // classification appear only under "alle". Fully picked positions stay in the list,
            // and InitBewegung passes over them.
            if (this.cbKlassifizierung.SelectedIndex > 0)
            {
                this.liLadelistePositionen = this.liLadelistePositionen.Where(q => q.Artikelklassifizierung?.Klaid == this.liArtikelklassifizierungen.ElementAt(this.cbKlassifizierung.SelectedIndex).Klaid).ToArray();                
            }
            // Shows the first open position of the new filter, or "Keine offene Bewegungen!" when
            // there is none.
            this.InitBewegung();
            this.SetButtonState();
        }

        #endregion

        /// <summary>
        /// Designer-created controls, built and wired up in InitializeComponent.
        /// </summary>
        private Button btAbbrechen;
        private Button btBuchen;
        private TextBox edArtikel;
        private Label label1;
        /// <summary>
        /// A read-only text box used as the status line; the three helpers write their messages
        /// into it too.
        /// </summary>
        private TextBox laInfo;
        private Label label2;
        private TextBox edStellplatz;
        private Label label3;
        private TextBox edMenge;
        private Label label4;
        /// <summary>
        /// Holds the target location code that scanned locations are compared against.
        /// </summary>
        private TextBox edStellplatzToScan;
        private TextBox edVKMasseinheit;
        private Label label5;
        private TextBox edPaket;
        private Button btnLesenPaketNrListe;
        private TextBox edArtikelToScan;
        private TextBox edArtikelbeschreibung;
        private TextBox edSeriennummer;
        /// <summary>
        /// Shows picked over ordered quantity for the current position.
        /// </summary>
        private TextBox edMengeVS;
        private Button btNext;
        private Button btAusliefern;
        private Label label6;
        /// <summary>
        /// Its item indexes match liArtikelklassifizierungen one to one.
        /// </summary>
        private ComboBox cbKlassifizierung;
    }
}
