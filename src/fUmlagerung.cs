/*
 * Books a stock transfer of one article from a source depot, and optionally a storage location, to
 * a target depot and location. On load both depot combo boxes are filled from the depot list, and
 * the configured standard depot is preselected. The user then scans the source location, the
 * article (plain code or decoded label), the serial number, the target location and the quantity,
 * confirming each with Enter. Each handler resolves its input through LagerProxy or
 * StammdatenProxy, stores the object in a form field and calls CheckDataSetFocus, which prompts
 * for and focuses the first entry still missing. btBuchen_Click checks everything again, creates
 * the booking and clears the entries through InitForm.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

using Pocket.ACS.Radix;
using Pocket.ACS.Radix.StammdatenNS;
using Pocket.ACS.Radix.LagerNS;

namespace PocketCalnorix
{
    public class fUmlagerung : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Button btAbbrechen;
        private Button btBuchen;
        private TextBox edArtikel;
        private Label label1;
        private TextBox laInfo;
        private TextBox edSeriennummer;
        private Label label2;
        private TextBox edStellplatzZiel;
        private Label label3;
        private TextBox edMenge;
        private Label label4;
        private TextBox edStellplatzQuell;
        private Label label5;
        private TextBox edVKMasseinheitVerfuegbarkeit;
        private Label label6;
        private Label label7;
        private ComboBox edDepotQuell;
        private ComboBox edDepotZiel;
        private TextBox edStellplatzToScan;

        /// <summary>
        /// Label decoded from the last article scan, or null when the scan was not a decodable
        /// label; its Snnummer preselects the serial and its Packdatum is written to the target
        /// location after booking.
        /// </summary>
        EAN128Barcode             oEtikette = null;
        /// <summary>
        /// Null until an article scan or a serial scan resolves an article; SetButtonState and
        /// CheckDataSetFocus gate on it.
        /// </summary>
        Artikel                   oArtikel = null;
        Seriennummer              oSeriennummer = null;
        /// <summary>
        /// Filled in the Load handler; SetDepot looks up the selected combo text in it by trimmed
        /// Depotkode.
        /// </summary>
        Depot[]                   liDepots = null;
        /// <summary>
        /// Depot and location objects; null means not chosen or not scanned. setDepotFields clears
        /// the location of a side whenever that side's depot changes.
        /// </summary>
        Depot                     oDepotZiel = null;
        Depot                     oDepotQuell = null;
        Stellplatz                oStellplatzZiel = null;
        Stellplatz                oStellplatzQuell = null;

        /// <summary>
        /// Last error text. CheckDataSetFocus shows it in laInfo and suppresses its own scan
        /// prompts while it is non-empty; each Enter handler clears it first.
        /// </summary>
        string sErrorMessage;

        /// <summary>
        /// Only builds the controls; depots and defaults are loaded in fUmlagerung_Load.
        /// </summary>
        public fUmlagerung()
        {
            InitializeComponent();
        }


        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }


        /// <summary>
        /// Tab order runs source location (0), article (1), serial (2), quantity (3), target
        /// location (4). Both depot combos share one SelectedIndexChanged handler that tells them
        /// apart by sender. edStellplatzToScan is read-only and only shows a suggested target
        /// location.
        /// </summary>
        private void InitializeComponent()
        {
            btAbbrechen = new Button();
            btBuchen = new Button();
            edArtikel = new TextBox();
            label1 = new Label();
            laInfo = new TextBox();
            edSeriennummer = new TextBox();
            label2 = new Label();
            edStellplatzZiel = new TextBox();
            label3 = new Label();
            edMenge = new TextBox();
            label4 = new Label();
            edStellplatzQuell = new TextBox();
            label5 = new Label();
            edVKMasseinheitVerfuegbarkeit = new TextBox();
            label6 = new Label();
            label7 = new Label();
            edDepotQuell = new ComboBox();
            edDepotZiel = new ComboBox();
            edStellplatzToScan = new TextBox();
            SuspendLayout();
            // 
            // btAbbrechen
            // 
            btAbbrechen.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btAbbrechen.Location = new Point(539, 199);
            btAbbrechen.Name = "btAbbrechen";
            btAbbrechen.Size = new Size(96, 25);
            btAbbrechen.TabIndex = 38;
            btAbbrechen.Text = "Ende";
            btAbbrechen.Click += new EventHandler(btAbbrechen_Click);
            // 
            // btBuchen
            // 
            btBuchen.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            btBuchen.Location = new Point(3, 199);
            btBuchen.Name = "btBuchen";
            btBuchen.Size = new Size(530, 25);
            btBuchen.TabIndex = 37;
            btBuchen.Text = "Buchen";
            btBuchen.Click += new EventHandler(btBuchen_Click);
            // 
            // edArtikel
            // 
            edArtikel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            edArtikel.Location = new Point(75, 60);
            edArtikel.Name = "edArtikel";
            edArtikel.Size = new Size(560, 23);
            edArtikel.TabIndex = 1;
            edArtikel.GotFocus += new EventHandler(edTextbox_GotFocus);
            edArtikel.KeyPress += new KeyPressEventHandler(edArtikel_KeyPress);
            // 
            // label1
            // 
            label1.Font = new Font("Tahoma", 8F, FontStyle.Regular);
            label1.Location = new Point(3, 62);
            label1.Name = "label1";
            label1.Size = new Size(47, 16);
            label1.Text = "Artikel";
            // 
            // laInfo
            // 
            laInfo.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            laInfo.BackColor = SystemColors.Info;
            laInfo.ForeColor = Color.FromArgb(192, 0, 0);
            laInfo.Location = new Point(3, 230);
            laInfo.Name = "laInfo";
            laInfo.ReadOnly = true;
            laInfo.Size = new Size(632, 23);
            laInfo.TabIndex = 75;
            laInfo.TabStop = false;
            // 
            // edSeriennummer
            // 
            edSeriennummer.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            edSeriennummer.Location = new Point(75, 87);
            edSeriennummer.Name = "edSeriennummer";
            edSeriennummer.Size = new Size(560, 23);
            edSeriennummer.TabIndex = 2;
            edSeriennummer.GotFocus += new EventHandler(edTextbox_GotFocus);
            edSeriennummer.KeyPress += new KeyPressEventHandler(edSeriennummer_KeyPress);
            // 
            // label2
            // 
            label2.Font = new Font("Tahoma", 8F, FontStyle.Regular);
            label2.Location = new Point(3, 89);
            label2.Name = "label2";
            label2.Size = new Size(63, 16);
            label2.Text = "Seriennr.";
            // 
            // edStellplatzZiel
            // 
            edStellplatzZiel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            edStellplatzZiel.Location = new Point(158, 143);
            edStellplatzZiel.Name = "edStellplatzZiel";
            edStellplatzZiel.Size = new Size(477, 23);
            edStellplatzZiel.TabIndex = 4;
            edStellplatzZiel.GotFocus += new EventHandler(edTextbox_GotFocus);
            edStellplatzZiel.KeyPress += new KeyPressEventHandler(edStellplatz_KeyPress);
            // 
            // label3
            // 
            label3.Font = new Font("Tahoma", 8F, FontStyle.Regular);
            label3.Location = new Point(3, 145);
            label3.Name = "label3";
            label3.Size = new Size(72, 16);
            label3.Text = "Nach Stellpl.";
            // 
            // edMenge
            // 
            edMenge.Location = new Point(75, 170);
            edMenge.Name = "edMenge";
            edMenge.Size = new Size(54, 23);
            edMenge.TabIndex = 3;
            edMenge.GotFocus += new EventHandler(edTextbox_GotFocus);
            edMenge.KeyPress += new KeyPressEventHandler(edMenge_KeyPress);
            // 
            // label4
            // 
            label4.Font = new Font("Tahoma", 8F, FontStyle.Regular);
            label4.Location = new Point(3, 172);
            label4.Name = "label4";
            label4.Size = new Size(63, 16);
            label4.Text = "Menge";
            // 
            // edStellplatzQuell
            // 
            edStellplatzQuell.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            edStellplatzQuell.Location = new Point(75, 33);
            edStellplatzQuell.Name = "edStellplatzQuell";
            edStellplatzQuell.Size = new Size(560, 23);
            edStellplatzQuell.TabIndex = 0;
            edStellplatzQuell.GotFocus += new EventHandler(edTextbox_GotFocus);
            edStellplatzQuell.KeyPress += new KeyPressEventHandler(edStellplatzQuell_KeyPress);
            // 
            // label5
            // 
            label5.Font = new Font("Tahoma", 8F, FontStyle.Regular);
            label5.Location = new Point(3, 35);
            label5.Name = "label5";
            label5.Size = new Size(69, 16);
            label5.Text = "Von Stellpl.";
            // 
            // edVKMasseinheitVerfuegbarkeit
            // 
            edVKMasseinheitVerfuegbarkeit.AcceptsReturn = true;
            edVKMasseinheitVerfuegbarkeit.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            edVKMasseinheitVerfuegbarkeit.BackColor = Color.FromArgb(224, 224, 224);
            edVKMasseinheitVerfuegbarkeit.Location = new Point(135, 170);
            edVKMasseinheitVerfuegbarkeit.Name = "edVKMasseinheitVerfuegbarkeit";
            edVKMasseinheitVerfuegbarkeit.ReadOnly = true;
            edVKMasseinheitVerfuegbarkeit.Size = new Size(500, 23);
            edVKMasseinheitVerfuegbarkeit.TabIndex = 83;
            edVKMasseinheitVerfuegbarkeit.TabStop = false;
            // 
            // label6
            // 
            label6.Font = new Font("Tahoma", 8F, FontStyle.Regular);
            label6.Location = new Point(3, 8);
            label6.Name = "label6";
            label6.Size = new Size(69, 16);
            label6.Text = "Von Depot";
            // 
            // label7
            // 
            label7.Font = new Font("Tahoma", 8F, FontStyle.Regular);
            label7.Location = new Point(3, 118);
            label7.Name = "label7";
            label7.Size = new Size(69, 16);
            label7.Text = "Nach Depot";
            // 
            // edDepotQuell
            // 
            edDepotQuell.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            edDepotQuell.Location = new Point(75, 4);
            edDepotQuell.Name = "edDepotQuell";
            edDepotQuell.Size = new Size(560, 23);
            edDepotQuell.TabIndex = 108;
            edDepotQuell.SelectedIndexChanged += new EventHandler(edDepotQuell_SelectedIndexChanged);
            // 
            // edDepotZiel
            // 
            edDepotZiel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            edDepotZiel.Location = new Point(75, 114);
            edDepotZiel.Name = "edDepotZiel";
            edDepotZiel.Size = new Size(560, 23);
            edDepotZiel.TabIndex = 109;
            edDepotZiel.SelectedIndexChanged += new EventHandler(edDepotQuell_SelectedIndexChanged);
            // 
            // edStellplatzToScan
            // 
            edStellplatzToScan.AcceptsReturn = true;
            edStellplatzToScan.BackColor = SystemColors.InactiveBorder;
            edStellplatzToScan.Location = new Point(75, 143);
            edStellplatzToScan.Name = "edStellplatzToScan";
            edStellplatzToScan.ReadOnly = true;
            edStellplatzToScan.Size = new Size(77, 23);
            edStellplatzToScan.TabIndex = 117;
            edStellplatzToScan.TabStop = false;
            // 
            // fUmlagerung
            // 
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            AutoScroll = true;
            ClientSize = new Size(638, 455);
            ControlBox = false;
            Controls.Add(edStellplatzToScan);
            Controls.Add(edDepotZiel);
            Controls.Add(edDepotQuell);
            Controls.Add(label7);
            Controls.Add(label6);
            Controls.Add(edVKMasseinheitVerfuegbarkeit);
            Controls.Add(edStellplatzQuell);
            Controls.Add(label5);
            Controls.Add(edMenge);
            Controls.Add(label4);
            Controls.Add(edStellplatzZiel);
            Controls.Add(label3);
            Controls.Add(edSeriennummer);
            Controls.Add(label2);
            Controls.Add(laInfo);
            Controls.Add(btAbbrechen);
            Controls.Add(btBuchen);
            Controls.Add(edArtikel);
            Controls.Add(label1);
            KeyPreview = true;
            Name = "fUmlagerung";
            Text = "Umlagerung";
            WindowState = FormWindowState.Maximized;
            Load += new EventHandler(fUmlagerung_Load);
            ResumeLayout(false);
        }


        /// <summary>
        /// Setting a combo's SelectedIndex here fires SelectedIndexChanged and so SetDepot. The
        /// depot fields therefore change both through those events and through the explicit calls
        /// below.
        /// </summary>
        private void fUmlagerung_Load(object sender, EventArgs e)
        {
            uCalnorix.scaleControls(this, Controls);
            // Reset before the by-ref call so a failed list load leaves it null rather than
            // holding an old list.
            liDepots = null;
            edDepotQuell.Items.Clear();
            edDepotZiel.Items.Clear();
            // When the result is not OK the combos stay empty and no index is set.
            Pocket.ACS.Radix.LagerNS.ServiceResult res = LagerProxy.Try(q => q.GetDepotList(false, true, ref liDepots));
            if (res.ResultOK)
            {
                foreach (Depot oDepot in liDepots)
                {
                    edDepotQuell.Items.Add(oDepot.Depotkode.Trim());
                    edDepotZiel.Items.Add(oDepot.Depotkode.Trim());
                }
                // Selecting the source runs SetDepot, which also copies the index to the target
                // combo.
                edDepotQuell.SelectedIndex = 0;
                edDepotZiel.SelectedIndex = 0;
            }
            // Configured standard depot; null when none is configured.
            Depot oDepotStandard = LagerProxy.TryGeneric<Depot>(q => q.GetDepotAusKonfig("STANDARD"));
            // The depot fields are reset here. setDepotFields sets them again below from the
            // standard depot, or SetDepot from the first-entry default when there is none.
            oDepotQuell = null;
            oDepotZiel = null;
            if (oDepotStandard != null)
            {
                // IndexOf gives -1 when the standard depot's code is not in the list, which
                // deselects the combo. The explicit setDepotFields call still assigns the standard
                // depot object. A null nextField means focus is not moved.
                edDepotQuell.SelectedIndex = edDepotQuell.Items.IndexOf(oDepotStandard.Depotkode.Trim());
                setDepotFields(oDepotStandard, edDepotQuell, edStellplatzQuell, null);
                edDepotZiel.SelectedIndex = edDepotZiel.Items.IndexOf(oDepotStandard.Depotkode.Trim());
                setDepotFields(oDepotStandard, edDepotZiel, edStellplatzZiel, null);
            }
            else
                SetDepot(edDepotQuell);
            // Clears all scan state and moves focus to the first missing entry.
            InitForm();
        }

        /// <summary>
        /// Resolves the selected depot code from liDepots. With no selection (index -1) the depot
        /// becomes null, so that side is cleared. A change of the source depot also resets the
        /// target depot to the same entry.
        /// </summary>
        private void SetDepot( Object sender)
        {
            Depot oDepotSelected = null;
            if ((sender as ComboBox).SelectedIndex > -1)
            {
                string sDepotkodeSelected = (sender as ComboBox).Text.Trim();
                oDepotSelected = liDepots.Where(q => q.Depotkode.Trim() == sDepotkodeSelected).FirstOrDefault();
                if (oDepotSelected == null)
                {
                    // Setting the index to -1 fires this handler again and clears the fields. This
                    // call then goes on and also applies a null depot.
                    laInfo.Text = "Depot nicht gefunden!";
                    (sender as ComboBox).SelectedIndex = -1;
                    (sender as ComboBox).Focus();
                }
            }
            // For the target, focus goes to the target location box, or to the quantity box when
            // the depot has no locations.
            if (sender == edDepotZiel)
                setDepotFields(oDepotSelected, edDepotZiel, edStellplatzZiel, edMenge);
            else
            {
                setDepotFields(oDepotSelected, edDepotQuell, edStellplatzQuell, edArtikel);
                // This assignment fires SetDepot for the target only if the index actually
                // changes. The following explicit call sets the target fields either way, without
                // moving focus.
                edDepotZiel.SelectedIndex = edDepotQuell.SelectedIndex;
                setDepotFields(oDepotSelected, edDepotZiel, edStellplatzZiel, null);
            }
            SetButtonState();
            CheckDataSetFocus();
        }

        /// <summary>
        /// Chooses source or target by which combo is passed, stores the depot and clears that
        /// side's location. The location box is enabled only when Depotsummejestellplatz == 1. A
        /// non-null nextField asks for a focus move: to the location box when enabled, else to
        /// nextField. For the target it also shows the article's suggested location.
        /// </summary>
        private void setDepotFields( Depot oDepot, ComboBox depotTextbox, TextBox stellplatzTextbox, object nextField)
        {
            if (depotTextbox == edDepotQuell)
            {
                oDepotQuell = oDepot;
                oStellplatzQuell = null;
            }
            else
            {
                oDepotZiel = oDepot;
                oStellplatzZiel = null;
            }
            // Runs on every depot change, so a location scanned in another depot cannot stay
            // selected.
            stellplatzTextbox.Text = "";
            stellplatzTextbox.Enabled = false;
            stellplatzTextbox.BackColor = SystemColors.InactiveBorder;
            if (oDepot != null)
            {
                stellplatzTextbox.Enabled = (oDepot.Depotsummejestellplatz == 1);
                if (stellplatzTextbox.Enabled)
                {
                    stellplatzTextbox.BackColor = SystemColors.Window;
                    if (nextField != null)
                        stellplatzTextbox.Focus();
                }
                else
                {
                    stellplatzTextbox.BackColor = SystemColors.InactiveBorder;
                    if (nextField != null)
                        (nextField as TextBox).Focus();
                }

                if (depotTextbox == edDepotZiel)
                {
                    edStellplatzToScan.Text = "";
                    // Needs both a target depot and an article. Before the article scan nothing is
                    // shown; edArtikel_KeyPress does the same lookup once the article is known.
                    if ((oDepotZiel != null) && (oArtikel != null))
                    {
                        Stellplatz oStellplatzFromArtikeldepot = null;
                        Pocket.ACS.Radix.LagerNS.ServiceResult res = LagerProxy.Try(q => q.GetStellplatzVonArtikelDepot(oArtikel.Artid, oDepotZiel.Depotid, ref oStellplatzFromArtikeldepot));
                        if ((res.ResultOK) && (oStellplatzFromArtikeldepot != null))
                            edStellplatzToScan.Text = oStellplatzFromArtikeldepot.Stplkode.Trim();
                    }
                }
            }
        }


        /// <summary>
        /// Clears article, label, serial, both locations and quantity, but keeps both depots. Runs
        /// after loading and after each successful booking.
        /// </summary>
        private void InitForm()
        {
            oEtikette = null;
            oArtikel = null;
            edArtikel.Text = "";
            edVKMasseinheitVerfuegbarkeit.Text = "";
            oSeriennummer = null;
            edSeriennummer.Text = "";
            // Because the source location is cleared too, a depot with locations needs a new
            // source location scan for every booking.
            oStellplatzQuell = null;
            edStellplatzQuell.Text = "";
            oStellplatzZiel = null;
            edStellplatzZiel.Text = "";
            edStellplatzToScan.Text = "";
            edMenge.Text = "";
            SetButtonState();
            CheckDataSetFocus();
        }


        /// <summary>
        /// The serial box is enabled only for articles with Artseriennummer == 1. Booking needs a
        /// target depot, an article, and either Artseriennummer == 0 or a resolved serial. Example:
        /// Artseriennummer 1 with oSeriennummer null leaves the button disabled.
        /// </summary>
        private void SetButtonState()
        {
            edSeriennummer.Enabled = ((oArtikel != null) && (oArtikel.Artseriennummer == 1));
            btBuchen.Enabled = ((oDepotZiel != null) && (oArtikel != null) && ((oArtikel.Artseriennummer == 0) || (oSeriennummer != null)));
        }


        /// <summary>
        /// Checks the entries in a fixed order: source location, article, serial, target location,
        /// quantity. It stops at the first missing one, focuses it and shows its prompt unless an
        /// error is pending. When everything is present, focus ends on the quantity box.
        /// </summary>
        private void CheckDataSetFocus()
        {
            laInfo.Text = sErrorMessage;
            SetButtonState();
            // A location is required only for a set depot with Depotsummejestellplatz == 1; a null
            // depot skips this step.
            if ((oStellplatzQuell == null) && (oDepotQuell!=null) && (oDepotQuell.Depotsummejestellplatz == 1))
            {
                if (string.IsNullOrEmpty(sErrorMessage))
                    laInfo.Text = "Quellstellplatz scannen";
                edStellplatzQuell.Text = "";
                edStellplatzQuell.Focus();
                return;
            }
            if (oArtikel == null)
            {
                if (string.IsNullOrEmpty(sErrorMessage))
                    laInfo.Text = "Artikel scannen";
                // Without an article, the serial and the suggested location are cleared too, since
                // both depend on the article.
                oSeriennummer = null;
                edSeriennummer.Text = "";
                edStellplatzToScan.Text = "";
                edArtikel.Text = "";
                edVKMasseinheitVerfuegbarkeit.Text = "";
                edArtikel.Focus();
                return;
            }
            if ((oArtikel.Artseriennummer == 1) && (oSeriennummer == null))
            {
                if (string.IsNullOrEmpty(sErrorMessage))
                    laInfo.Text = "Seriennummer scannen";
                edSeriennummer.Text = "";
                edSeriennummer.Focus();
                return;
            }
            if ((oStellplatzZiel == null) && (oDepotZiel != null) && (oDepotZiel.Depotsummejestellplatz == 1))
            {
                if (string.IsNullOrEmpty(sErrorMessage))
                    laInfo.Text = "Zielstellplatz scannen";
                edStellplatzZiel.Text = "";
                edStellplatzZiel.Focus();
                return;
            }
            decimal decMenge;
            // Empty or whitespace-only text counts as 0. Any converted value of 0 also triggers
            // the quantity prompt.
            if (!string.IsNullOrEmpty(edMenge.Text.Trim()))
                decMenge = Convert.ToDecimal(Pocket.ACS.Radix.Common.ConvertTo(edMenge.Text, 2));
            else
                decMenge = 0;
            if (decMenge == 0)
            {
                if (string.IsNullOrEmpty(sErrorMessage))
                    laInfo.Text = "Menge eingeben";
                edMenge.Focus();
                return;
            }
            edMenge.Focus();
        }


        /// <summary>
        /// Closes the form with DialogResult.Cancel.
        /// </summary>
        private void btAbbrechen_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }


        /// <summary>
        /// Runs on Enter (char 13). The text is first decoded as a label; on success the field is
        /// replaced by the label's Kodex before the article lookup. On failure, article and label
        /// are cleared and the service error goes into sErrorMessage.
        /// </summary>
        private void edArtikel_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 13)
            {
                laInfo.Text = "";
                sErrorMessage = "";
                edStellplatzToScan.Text = "";
                oEtikette = uCalnorix.DecodeBarcodeCalnorix(edArtikel.Text);
                if (oEtikette != null)
                    edArtikel.Text = oEtikette.Kodex;
                Pocket.ACS.Radix.StammdatenNS.ServiceResult res = StammdatenProxy.Try(q => q.GetArtikelFromScan(edArtikel.Text, ref oArtikel));
                if (!res.ResultOK)
                {
                    sErrorMessage = Pocket.ACS.Radix.Common.GetErrorFromServiceResult(res, "DE");
                    edArtikel.Text = "";
                    edVKMasseinheitVerfuegbarkeit.Text = "";
                    oArtikel = null;
                    oEtikette = null;
                }
                else
                {
                    // Shows the main article code when it is set, otherwise the article's own
                    // code.
                    string artkode = "";
                    if ( !string.IsNullOrEmpty(oArtikel.Artkode_Hauptartikel) )
                        artkode = oArtikel.Artkode_Hauptartikel;
                    else
                        artkode = oArtikel.Artkode;
                    // Uses the first text with Sprid "DE"; it stays empty when the article has no
                    // texts or no German text.
                    string artbezeichnungnohtml = "";
                    if (oArtikel.Artikeltexte != null)
                    { 
                        foreach (Artikeltexte a in oArtikel.Artikeltexte)
                        {
                            if (a.Sprid.Trim() == "DE")
                            {
                                artbezeichnungnohtml = a.Artbezeichnungnohtml.Trim();
                                break;
                            }
                        }
                    }

                    // Example: code "A1 " with German text "Box" shows "A1 - Box".
                    edArtikel.Text = String.Format("{0} - {1}", artkode.Trim(), artbezeichnungnohtml);
                    edVKMasseinheitVerfuegbarkeit.Text = oArtikel.Masskode.Trim();
                    oSeriennummer = null;
                    edSeriennummer.Text = "";
                    // The serial is taken from the label only. If that lookup fails the serial box
                    // stays empty, and CheckDataSetFocus asks for the serial when the article
                    // needs one.
                    if ((oEtikette != null) && (!string.IsNullOrEmpty(oEtikette.Snnummer)))
                    { 
                        res = StammdatenProxy.Try(q => q.GetSeriennummer(oEtikette.Snnummer, oArtikel.Artid, ref oSeriennummer));
                        if (res.ResultOK)
                            edSeriennummer.Text = oSeriennummer.Snseriennummer;
                    }

                    Pocket.ACS.Radix.LagerNS.ServiceResult resLager;
                    // Appends the stock in the source depot, narrowed to the source location when
                    // one is scanned, rounded to three decimals. Example: unit "STK" and stock
                    // 12.5 show "STK (12.5)".
                    if (oDepotQuell != null)
                    {
                        Artikellagermenge oArtikellagermenge = null;
                        Pocket.ACS.Radix.Common.ConvertUserContext<Pocket.ACS.Radix.LagerNS.UserContext>(PocketCalnorixTechnik.Settings.oUserContext);
                        string sStellplatzID = "";
                        if (oStellplatzQuell != null)
                            sStellplatzID = oStellplatzQuell.Stplid;
                        resLager = LagerProxy.Try(q => q.GetArtikelLagermenge(oArtikel.Artid, oDepotQuell.Depotid, sStellplatzID, ref oArtikellagermenge));
                        if (resLager.ResultOK)
                        {
                            edVKMasseinheitVerfuegbarkeit.Text = string.Format("{0} ({1})", edVKMasseinheitVerfuegbarkeit.Text, Math.Round(oArtikellagermenge.Menge, 3).ToString("0.###"));
                        }
                    }
                    // Shows the article's location in the target depot as the suggestion to scan.
                    if (oDepotZiel != null)
                    {
                        Stellplatz oStellplatzFromArtikeldepot = null;
                        resLager = LagerProxy.Try(q => q.GetStellplatzVonArtikelDepot(oArtikel.Artid, oDepotZiel.Depotid, ref oStellplatzFromArtikeldepot));
                        if ((resLager.ResultOK) && (oStellplatzFromArtikeldepot != null))
                            edStellplatzToScan.Text = oStellplatzFromArtikeldepot.Stplkode.Trim();
                    }

                    SetButtonState();
                }
                CheckDataSetFocus();
                SetButtonState();
            }
        }


        /// <summary>
        /// Runs on Enter. The text is uppercased and the serial is looked up for the current
        /// article, or with an empty article ID when none is set. In that case the article is taken
        /// from the serial, so the serial may be scanned before the article.
        /// </summary>
        private void edSeriennummer_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 13)
            {
                laInfo.Text = "";
                sErrorMessage = "";
                edSeriennummer.Text = edSeriennummer.Text.ToUpper();
                Pocket.ACS.Radix.StammdatenNS.ServiceResult res;
                if (oArtikel != null)
                    res = StammdatenProxy.Try(q => q.GetSeriennummer(edSeriennummer.Text, oArtikel.Artid, ref oSeriennummer));
                else
                    res = StammdatenProxy.Try(q => q.GetSeriennummer(edSeriennummer.Text, "", ref oSeriennummer));
                if (res.ResultOK)
                {
                    edSeriennummer.Text = oSeriennummer.Snseriennummer;
                    if (oArtikel == null)
                    {
                        if (oSeriennummer.Artikel != null)
                        {
                            oArtikel = oSeriennummer.Artikel;
                            string artkode;
                            if (!string.IsNullOrEmpty(oArtikel.Artkode_Hauptartikel))
                                artkode = oArtikel.Artkode_Hauptartikel;
                            else
                                artkode = oArtikel.Artkode;
                            string artbezeichnungnohtml = "";
                            if (oArtikel.Artikeltexte != null)
                            {
                                foreach (Artikeltexte a in oArtikel.Artikeltexte)
                                {
                                    if (a.Sprid.Trim() == "DE")
                                    {
                                        artbezeichnungnohtml = a.Artbezeichnungnohtml.Trim();
                                        break;
                                    }
                                }
                            }
                            edArtikel.Text = String.Format("{0} - {1}", artkode.Trim(), artbezeichnungnohtml);
                            // Unlike the article scan, this shows Vkmasskode and adds no stock
                            // quantity.
                            edVKMasseinheitVerfuegbarkeit.Text = oArtikel.Vkmasskode;
                        }
                    }
                }
                else
                {
                    // On failure the serial is cleared and the service error is kept for
                    // CheckDataSetFocus to show.
                    sErrorMessage = Pocket.ACS.Radix.Common.GetErrorFromServiceResult(res, "DE");
                    edSeriennummer.Text = "";
                    oSeriennummer = null;
                }
                CheckDataSetFocus();
                SetButtonState();
            }
        }


        /// <summary>
        /// Wired only to the target location box and resolves the code inside the target depot. The
        /// box is enabled only when setDepotFields set a target depot with Depotsummejestellplatz
        /// == 1.
        /// </summary>
        private void edStellplatz_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 13)
            {
                laInfo.Text = "";
                sErrorMessage = "";
                Pocket.ACS.Radix.LagerNS.ServiceResult res = LagerProxy.Try(q => q.GetStellplatz(edStellplatzZiel.Text, oDepotZiel.Depotid, ref oStellplatzZiel));
                if (!res.ResultOK)
                {
                    sErrorMessage = Pocket.ACS.Radix.Common.GetErrorFromServiceResult(res, "DE");
                    edStellplatzZiel.Text = "";
                    oStellplatzZiel = null;
                }
                else
                    edStellplatzZiel.Text = oStellplatzZiel.Stplkode;
                CheckDataSetFocus();
                SetButtonState();
            }
        }


        /// <summary>
        /// Checks source depot, source location, target depot, target location, article, serial and
        /// quantity in that order. The first failure sets sErrorMessage, and CheckDataSetFocus
        /// shows it and focuses the matching entry.
        /// </summary>
        private void btBuchen_Click(object sender, EventArgs e)
        {
            sErrorMessage = "";
            if (oDepotQuell == null)
            {
                sErrorMessage = "Quelldepot eingeben";
                CheckDataSetFocus();
                return;
            }
            if ((oStellplatzQuell == null) && (oDepotQuell.Depotsummejestellplatz == 1))
            {
                sErrorMessage = "Quellstellplatz eingeben";
                CheckDataSetFocus();
                return;
            }
            if (oDepotZiel == null)
            {
                sErrorMessage = "Zieldepot eingeben";
                CheckDataSetFocus();
                return;
            }
            if ((oStellplatzZiel == null) && (oDepotZiel.Depotsummejestellplatz == 1))
            {
                sErrorMessage = "Zielstellplatz eingeben";
                CheckDataSetFocus();
                return;
            }
            if (oArtikel == null)
            {
                sErrorMessage = "Artikel eingeben";
                CheckDataSetFocus();
                return;
            }
            if ((oArtikel != null) && (oArtikel.Artseriennummer == 1) && (oSeriennummer == null))
            {
                sErrorMessage = "Seriennummer eingeben";
                CheckDataSetFocus();
                return;
            }
            double eMenge = 0;
            if (!string.IsNullOrEmpty(edMenge.Text.Trim()))
                eMenge = Pocket.ACS.Radix.Common.ConvertTo(edMenge.Text, 2);
            if (eMenge == 0)
            {
                sErrorMessage = ("Menge 0 ist nicht gültig");
                CheckDataSetFocus();
                return;
            }

            Pocket.ACS.Radix.LagerNS.UserContext oUserContext = Pocket.ACS.Radix.Common.ConvertUserContext<Pocket.ACS.Radix.LagerNS.UserContext>(PocketCalnorixTechnik.Settings.oUserContext);
            Lagerschablone oLagerschablone = null;
            // Loads the booking template configured under "UMBUCHUNG". If it is missing, the
            // message goes straight to laInfo and all entries are kept.
            Pocket.ACS.Radix.LagerNS.ServiceResult res = LagerProxy.Try(q => q.GetLagerschabloneAusKonfig("UMBUCHUNG", ref oLagerschablone));
            if (!res.ResultOK)
            {
                laInfo.Text = "Lagerschablone für Umlagerung nicht gefunden";
                return;
            }

            Lagerbewegung oLagerbuchung = null;
            // Depots without locations pass an empty location ID.
            string sStplIDQuell;
            if (oStellplatzQuell != null)
                sStplIDQuell = oStellplatzQuell.Stplid;
            else
                sStplIDQuell = "";
            string sStplIDZiel;
            if (oStellplatzZiel != null)
                sStplIDZiel = oStellplatzZiel.Stplid;
            else
                sStplIDZiel = "";
            string sSNID;
            // A serial ID is passed only for serial-tracked articles, otherwise an empty string.
            if ((oSeriennummer != null) && (oArtikel.Artseriennummer == 1))
                sSNID = oSeriennummer.Snid;
            else
                sSNID = "";

            res = LagerProxy.Try(q => q.CreateLagerbuchung(oArtikel.Artid, "", sSNID, Convert.ToDecimal(eMenge), true, oDepotQuell.Depotid, sStplIDQuell, oDepotZiel.Depotid, sStplIDZiel, oLagerschablone.Lagerschabid,
                                              "", "", Pocket.ACS.Radix.LagerNS.KontrolleVerfuegbarkeit.OnlyControlWhenNotOk,
                                              true, oUserContext, ref oLagerbuchung));
            if (res.ResultOK)
            {
                // Only a label with a pack date later than DateTime.MinValue and a target location
                // qualify. The target location's entry date for this article is then set to that
                // pack date; the result of this call is not checked.
                if ((oEtikette !=null) && (!string.IsNullOrEmpty(sStplIDZiel)) && (oEtikette.Packdatum > DateTime.MinValue))
                {
                    Cursor.Current = Cursors.WaitCursor;
                    LagerProxy.Try(q => q.SetStellplatzSummeneEingangsdatum(sStplIDZiel, oArtikel.Artid, oEtikette.Packdatum, true, oUserContext));
                    Cursor.Current = Cursors.Default;
                }

                // Clears the entries but keeps both depots for the next transfer.
                InitForm();
                SetButtonState();
            }
            else
                laInfo.Text = Pocket.ACS.Radix.Common.GetErrorFromServiceResult(res, "DE");
        }


        /// <summary>
        /// Runs on Enter and resolves the code inside the source depot. The source location box is
        /// enabled only when setDepotFields set a source depot with Depotsummejestellplatz == 1.
        /// </summary>
        private void edStellplatzQuell_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 13)
            {
                laInfo.Text = "";
                sErrorMessage = "";
                Pocket.ACS.Radix.LagerNS.ServiceResult res = LagerProxy.Try(q => q.GetStellplatz(edStellplatzQuell.Text, oDepotQuell.Depotid, ref oStellplatzQuell));
                if (!res.ResultOK)
                {
                    sErrorMessage = Pocket.ACS.Radix.Common.GetErrorFromServiceResult(res, "DE");
                    edStellplatzQuell.Text = "";
                    oStellplatzQuell = null;
                }
                else
                    edStellplatzQuell.Text = oStellplatzQuell.Stplkode;
                CheckDataSetFocus();
                SetButtonState();
            }
        }


        /// <summary>
        /// Selecting all text lets the next scan overwrite the field.
        /// </summary>
        private void edTextbox_GotFocus(object sender, EventArgs e)
        {
            (sender as TextBox).SelectAll();
        }


        /// <summary>
        /// Enter here only re-runs CheckDataSetFocus; the booking itself needs the Buchen button.
        /// </summary>
        private void edMenge_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 13)
            {
                sErrorMessage = "";
                CheckDataSetFocus();
            }
        }


        /// <summary>
        /// Shared by both depot combos; SetDepot uses sender to tell source from target.
        /// </summary>
        private void edDepotQuell_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetDepot(sender);
        }

    }
}
