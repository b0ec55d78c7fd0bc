/*
 * Runs a handheld transfer of returned goods. Labels are scanned one at a time, and each one
 * resolves an article, an optional serial number and a quantity, which are collected into a grid.
 * The whole list is then booked from a source depot to one confirmed storage place in a counter
 * depot. Both depots come from a storage template loaded in InitForm, and SetButtonState enables
 * booking only when both passed its checks. sErrorMessage carries a message from the key and
 * button handlers into CheckDataSetFocus, which shows it and moves focus to the next missing
 * input. Rows that fail to book stay in the grid for another attempt.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Pocket.ACS.Radix;
using Pocket.ACS.Radix.LagerNS;

namespace PocketCalnorix
{
    public class fUmlagerungRetouren : Form
    {
        public fUmlagerungRetouren()
        {
            InitializeComponent();
        }
        /// <summary>
        /// One grid row and one booking line. AddToList keeps one row per pair of Artid and Snid,
        /// with Snid empty when no serial number was resolved, and adds further quantities of the
        /// same pair to that row; an Eingangsdatum of DateTime.MinValue means the label gave no
        /// date, and btBuchen then sets none.
        /// </summary>
        class ArtikelSNMenge
        {
            public string Artid { get; set; }
            public string Artkode { get; set; }
            public string Snseriennummer { get; set; }
            public string Snid { get; set; }
            /// <summary>
            /// Summed over every add of the same pair, for example 2 then 3 gives 5; it is
            /// converted to decimal when booked.
            /// </summary>
            public double Menge { get; set; }
            /// <summary>
            ///  Artikeleingangsdatum in Etikette
            /// </summary>
            public DateTime Eingangsdatum { get; set; }
        }
        /// <summary>
        /// Label decoded from the last scan; its Packdatum becomes a new row's entry date, and it
        /// is reset to null after each add and in InitForm.
        /// </summary>
        Pocket.ACS.Radix.StammdatenNS.EAN128Barcode oEtikette;
        ArtikelHelper oArtikelHelper;
        SeriennummerHelper oSeriennummerHelper;
        /// <summary>
        /// Booking requires its oStellplatz to be non-null; Clear is called on every label scan and
        /// in btnWeiter, so a target place must be confirmed after those.
        /// </summary>
        StellplatzHelper oStellplatzHelperZiel;
        Depot oDepotQuelle;
        Depot oDepotZiel;
        Lagerschablone oLagerschablone;
        List<ArtikelSNMenge> liArtikelSNMenge;
        /// <summary>
        /// Set by a handler before it calls CheckDataSetFocus; an empty value lets
        /// CheckDataSetFocus show its own prompt instead.
        /// </summary>
        string sErrorMessage;

        /// <summary>
        /// The helpers are built around their text boxes before InitForm runs, because InitForm
        /// calls Clear on each of them.
        /// </summary>
        private void fUmlagerungRetouren_Load(object sender, EventArgs e)
        {
            uCalnorix.scaleControls(this, this.Controls);
            oStellplatzHelperZiel = new StellplatzHelper(edStellplatzZiel, laInfo, "DE");

            oArtikelHelper = new ArtikelHelper(edArtikel, ArtikelHelper.ArtikelEditTextart.Artkode_Hauptartikel, null, edVKMasseinheit, ArtikelHelper.Masseinheitart.VK, "DE", laInfo);
            oSeriennummerHelper = new SeriennummerHelper(edSeriennummer, laInfo, "DE");
            liArtikelSNMenge = new List<ArtikelSNMenge>();
            InitForm();
        }
        /// <summary>
        /// Resets every input and the list, then reloads the storage template and checks its
        /// depots; it runs on load and again after a fully successful booking.
        /// </summary>
        private void InitForm()
        {
            this.oArtikelHelper.Clear();
            this.oStellplatzHelperZiel.Clear();
            this.oSeriennummerHelper.Clear();
            this.liArtikelSNMenge.Clear();
            this.Grid.DataSource = null;
            // DataGrid applies a table style only when its MappingName equals the bound list's
            // type name, so it is taken from the list type; the column styles then map to
            // ArtikelSNMenge property names.
            this.Grid.TableStyles[0].MappingName = liArtikelSNMenge.GetType().Name;
            this.Grid.DataSource = liArtikelSNMenge;

            oEtikette = null;
            edEtikette.Focus();
            edEtikette.Text = "";
            edMenge.Text = "";
            edMengeDepot.Text = "";
            laInfo.Text = "Scan Etikette";
            oLagerschablone = null;
            oDepotQuelle = null;
            oDepotZiel = null;
            // The source and counter depot come from the storage template configured under this
            // key. A failed check below leaves the rejected depot unset, so SetButtonState keeps
            // the booking button disabled.
            ServiceResult sr = LagerProxy.Try(es => es.GetLagerschabloneAusKonfig("UMBUCHUNGRETOUREN", ref oLagerschablone));
            if (!sr.ResultOK)
            {
                laInfo.Text = "Lagerschablone für Umlagerung nicht gefunden";
                return;
            }
            if (oLagerschablone != null)
            {
                oDepotQuelle = oLagerschablone.Depot;
                oDepotZiel = oLagerschablone.Gegendepot;
            }
            if (oDepotQuelle == null)
            {
                laInfo.Text = "Kein Depot in Lagerschablone hinterlegt";
                return;
            }
            // The source depot must have Depotsummejestellplatz 0 and the counter depot must have
            // 1; the booking names a storage place only on the target side.
            if (oDepotQuelle.Depotsummejestellplatz != 0)
            {
                laInfo.Text = "Depot darf nicht Stellplatz geführt sein!";
                oDepotQuelle = null;
                return;
            }
            if (oDepotZiel == null)
            {
                laInfo.Text = "Kein Gegendepot in Lagerschablone hinterlegt";
                return;
            }
            if (oDepotZiel.Depotsummejestellplatz != 1)
            {
                laInfo.Text = "Gegendepot muss Stellplatz geführt sein!";
                oDepotZiel = null;
                return;
            }
            SetButtonState();
        }
        /// <summary>
        /// Hängt den Status der Buttons von den vorhandenen Daten ab
        /// </summary>
        void SetButtonState()
        {
            // Enabled only when both depots passed InitForm's checks, at least one row is listed
            // and a target storage place is confirmed; each later check can only switch it off.
            this.btBuchen.Enabled = oDepotQuelle != null && oDepotZiel != null ;
            if (this.liArtikelSNMenge.Count == 0)
            {
                this.btBuchen.Enabled = false;
            }
            if (this.oStellplatzHelperZiel.oStellplatz == null)
            {
                this.btBuchen.Enabled = false;
            }
        }
        /// <summary>
        /// Shows the pending message and refreshes the button. It then moves focus to the first
        /// missing step: the label field while the list is empty, otherwise the storage place field
        /// while none is confirmed. With both present, focus stays where it is.
        /// </summary>
        void CheckDataSetFocus()
        {
            laInfo.Text = this.sErrorMessage;
            //Fokus auf weitere Eingabefelder setzen (ohne Fehlermeldung)
            SetButtonState();
            if (this.liArtikelSNMenge.Count == 0)
            {
                // A pending error keeps priority over the prompt text.
                if (string.IsNullOrEmpty(this.sErrorMessage))
                {
                    laInfo.Text = "Scan Etikette";
                }
                oArtikelHelper.Clear();
                edEtikette.Focus();
                return;
            }
            if (this.oStellplatzHelperZiel.oStellplatz == null)
            {
                if (string.IsNullOrEmpty(this.sErrorMessage))
                {
                    laInfo.Text = "Zielstellplatz scannen";
                }
                edStellplatzZiel.Focus();
                return;
            }
        }
        private void btAbbrechen_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            Close();
        }
        /// <summary>
        /// Checks the list and target place, then books each row in turn into one booking record;
        /// rows whose call fails are kept and their errors are shown together.
        /// </summary>
        private void btBuchen_Click(object sender, EventArgs e)
        {
            //Pflichfelder prüfen
            sErrorMessage = "";
            if (liArtikelSNMenge.Count == 0)
            {
                sErrorMessage = "Artikel eingeben";
                CheckDataSetFocus();
                return;
            }

            if (oStellplatzHelperZiel.oStellplatz == null)
            {
                //Bestätigung des Stellplatzes hat Prioriät (falls es ihn gibt)
                if (!string.IsNullOrEmpty(edStellplatzZiel.Text))
                {
                    sErrorMessage = "Stellplatz bestätigen";
                }
                else
                {
                    sErrorMessage = "Stellplatz eingeben";
                }
                CheckDataSetFocus();
                return;
            }

            UserContext oUserContext = Common.ConvertUserContext<UserContext>(PocketCalnorixTechnik.Settings.oUserContext);
            Lagerbewegung oLagerbuchung = null;
            List<ArtikelSNMenge> liErrorList = new List<ArtikelSNMenge>();
            string sErrorText = "";
            string sLagerid = "";
            foreach (ArtikelSNMenge oItem in liArtikelSNMenge)
            {
                // The first call runs with an empty Lagerid and returns the booking by ref, and
                // each later row passes that booking's Lagerid. For rows A, B and C, A creates the
                // booking and B and C add movements to it; while no booking has come back, the
                // next row still passes an empty id.
                if (oLagerbuchung != null)
                {
                    sLagerid = oLagerbuchung.Lagerid;
                }

                Cursor.Current = Cursors.WaitCursor;
                // Moves the row's quantity from the source depot to the confirmed target depot and
                // storage place under the template's Lagerschabid, with
                // KontrolleVerfuegbarkeit.Ja.
                ServiceResult sr = LagerProxy.Try(es => es.CreateLagerbuchungOrAddLagerbewegung(
                    sLagerid,
                    oItem.Artid,
                    "", //Tabtext
                    oItem.Snid,
                    Convert.ToDecimal(oItem.Menge),
                    true,
                    oDepotQuelle.Depotid,
                    "",
                    this.oStellplatzHelperZiel.oStellplatz.Depotid,
                    this.oStellplatzHelperZiel.oStellplatz.Stplid,
                    oLagerschablone.Lagerschabid,
                    "",
                    "",
                    KontrolleVerfuegbarkeit.Ja,
                    true,
                    oUserContext,
                    ref oLagerbuchung));
                Cursor.Current = Cursors.Default;
                // A failed row is collected and its error appended on its own line, so two
                // failures give two lines in the message box.
                if (!sr.ResultOK)
                {
                    liErrorList.Add(oItem);
                    if (!string.IsNullOrEmpty(sErrorText))
                    {
                        sErrorText += System.Environment.NewLine;
                    }
                    sErrorText += Common.GetErrorFromServiceResult(sr, "DE");
                }
                else if (oItem.Eingangsdatum > DateTime.MinValue)
                {
                    //Eingangsdatum auf Stellplatz setzen
                    Cursor.Current = Cursors.WaitCursor;
                    // Only for rows carrying a label date: a successful booking is followed by
                    // SetStellplatzSummeneEingangsdatum for the target storage place and article.
                    sr = LagerProxy.Try(es => es.SetStellplatzSummeneEingangsdatum(
                            this.oStellplatzHelperZiel.oStellplatz.Stplid, oItem.Artid, oItem.Eingangsdatum, true, oUserContext));
                    Cursor.Current = Cursors.Default;
                }
            }
            // After a full success, InitForm resets the form and reloads the template; otherwise
            // the list keeps only the failed rows, so a retry books just those.
            if (liErrorList.Count == 0)
            {
                InitForm();
                SetButtonState();
                return;
            }
            else
            {
                liArtikelSNMenge.Clear();
                liArtikelSNMenge.AddRange(liErrorList);
            }
            // Rebinding shows the reduced list before the error box appears.
            this.Grid.TableStyles[0].MappingName = liArtikelSNMenge.GetType().Name;
            this.Grid.DataSource = liArtikelSNMenge;
            MessageBox.Show(sErrorText);
        }
        /// <summary>
        /// Selecting the whole text on focus lets the next scan or keystroke replace the old value.
        /// </summary>
        private void edTextbox_GotFocus(object sender, EventArgs e)
        {
            (sender as TextBox).SelectAll();
        }

        /// <summary>
        /// Character 13 is Enter, which adds the entered quantity; any other key goes to
        /// Common.HandleNumKeyPress.
        /// </summary>
        private void edMenge_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar != (char)13)
            {
                Common.HandleNumKeyPress(sender, e);
            }
            else if (e.KeyChar == (char)13)
            {
                sErrorMessage = "";
                this.AddToList();
            }
        }
        /// <summary>
        /// Requires a resolved article and, when Artseriennummer is 1, a resolved serial number. A
        /// quantity that converts to zero adds nothing and shows no message.
        /// </summary>
        private void AddToList()
        {
            if (oArtikelHelper.oArtikel == null)
            {
                laInfo.Text = "Artikel muss gescannt werden!";
                edArtikel.Focus();
                return;
            }
            if (oArtikelHelper.oArtikel.Artseriennummer == 1 && oSeriennummerHelper.oSeriennummer == null)
            {
                laInfo.Text = "SN für diesen Artikel eingeben!";
                edSeriennummer.Focus();
                return;
            }
            double dMenge = Common.ConvertTo(edMenge.Text, 3);
            if (dMenge != 0)
            {
                bool bExistierendeMengeErhoeht = false;
                string sSnid = "";
                string sSnnummer = "";
                if (oSeriennummerHelper.oSeriennummer != null)
                {
                    sSnid = oSeriennummerHelper.oSeriennummer.Snid;
                    sSnnummer = oSeriennummerHelper.oSeriennummer.Snseriennummer.Trim();
                }
                // Matches on Artid and Snid; a merged row keeps its first entry date and article
                // text.
                foreach (ArtikelSNMenge oItem in liArtikelSNMenge)
                {
                    if (oItem.Artid == oArtikelHelper.oArtikel.Artid && oItem.Snid == sSnid)
                    {
                        oItem.Menge += dMenge;
                        bExistierendeMengeErhoeht = true;
                    }
                }
                if (!bExistierendeMengeErhoeht)
                {
                    this.liArtikelSNMenge.Add(new ArtikelSNMenge()
                    {
                        Artid = this.oArtikelHelper.oArtikel.Artid,
                        Artkode = edArtikel.Text,
                        Snid = sSnid,
                        Snseriennummer = sSnnummer,
                        Menge = dMenge,
                        Eingangsdatum = (this.oEtikette != null ? this.oEtikette.Packdatum : DateTime.MinValue)
                    });
                }
                // Clearing DataSource before rebinding makes the DataGrid re-read the list, since
                // a List raises no change events.
                this.Grid.DataSource = null;
                this.Grid.TableStyles[0].MappingName = liArtikelSNMenge.GetType().Name;
                this.Grid.DataSource = liArtikelSNMenge;

                // Clearing the inputs and returning focus to the label field readies the form for
                // the next scan.
                oArtikelHelper.Clear();
                oSeriennummerHelper.Clear();
                oEtikette = null;
                edEtikette.Text = "";
                edMenge.Text = "";
                edMengeDepot.Text = "";
                laInfo.Text = "Scan Etikette";
                edEtikette.Focus();
            }
        }

        /// <summary>
        /// On Enter, decodes the scanned label and resolves the article through oArtikelHelper. It
        /// then pre-fills the serial number, quantity and source depot stock, so the user mostly
        /// confirms the quantity.
        /// </summary>
        private void edEtikette_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)13)
            {
                // A new scan also drops the confirmed target place, so it must be confirmed again
                // before booking.
                this.oSeriennummerHelper.Clear();
                this.oStellplatzHelperZiel.Clear();
                edMenge.Text = "";
                this.oEtikette = uCalnorix.DecodeBarcodeCalnorix(edEtikette.Text);
                if (oEtikette != null)
                {
                    edArtikel.Text = oEtikette.Kodex;
                }
                if (!oArtikelHelper.Execute())
                {
                    this.sErrorMessage = oArtikelHelper.sLastError;
                }
                else
                {
                    // Shows the main article's code when one is set, else the article's own code,
                    // followed by the first German description; code A1 with text Box shows "A1 -
                    // Box".
                    string sArtkode = !string.IsNullOrEmpty(oArtikelHelper.oArtikel.Artkode_Hauptartikel)
                            ? oArtikelHelper.oArtikel.Artkode_Hauptartikel : oArtikelHelper.oArtikel.Artkode;
                    string sArtbezeichnung = "";
                    if (oArtikelHelper.oArtikel.Artikeltexte != null)
                    {
                        foreach (Pocket.ACS.Radix.StammdatenNS.Artikeltexte oTmpArtText in oArtikelHelper.oArtikel.Artikeltexte)
                        {
                            if (oTmpArtText.Sprid.Trim() == "DE")
                            {
                                sArtbezeichnung = oTmpArtText.Artbezeichnungnohtml.Trim();
                                break;
                            }
                        }
                    }
                    this.edArtikel.Text = string.Format("{0} - {1}", sArtkode.Trim(), sArtbezeichnung.Trim());
                    // Only serial-managed articles take the label's serial number, which is then
                    // checked against the article.
                    if (oArtikelHelper.oArtikel.Artseriennummer == 1
                        && oEtikette != null
                        && !string.IsNullOrEmpty(oEtikette.Snnummer))
                    {
                        this.edSeriennummer.Text = oEtikette.Snnummer;
                        if (!oSeriennummerHelper.Execute(oArtikelHelper.oArtikel.Artid))
                        {
                            this.sErrorMessage = oSeriennummerHelper.sLastError;
                        }
                    }
                    // A label quantity of 0 or less leaves the quantity field empty for manual
                    // entry.
                    if (oEtikette != null && oEtikette.Menge > 0)
                    {
                        edMenge.Text = oEtikette.Menge.ToString();
                    }
                    if (oArtikelHelper.oArtikel != null)
                    {
                        edMengeDepot.Text = "";
                        Artikellagermenge oArtikellagermenge = null;
                        // Stock of the article in the source depot, shown with up to three
                        // decimals: 12.5 appears as "12.5" and 3 as "3". If the call fails or
                        // returns nothing, the field stays empty.
                        ServiceResult sr = LagerProxy.Try(es => es.GetArtikelLagermenge(
                            oArtikelHelper.oArtikel.Artid,
                            oDepotQuelle.Depotid,
                            "",
                            ref oArtikellagermenge));
                        if (sr.ResultOK && oArtikellagermenge != null)
                        {
                            edMengeDepot.Text = oArtikellagermenge.Menge.ToString("0.###");
                        }
                    }
                    Cursor.Current = Cursors.Default;
                }
                edMenge.Focus(); edMenge.SelectAll();
            }
        }

        /// <summary>
        /// On Enter, validates the typed code as a storage place of the counter depot. On failure
        /// it returns with the helper's error in sErrorMessage; on success, focus and the button
        /// are updated.
        /// </summary>
        private void edStellplatzZiel_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)13)
            {
                laInfo.Text = "";
                sErrorMessage = "";
                if (oDepotZiel == null)
                {
                    edStellplatzZiel.Text = "";
                    laInfo.Text = "Kein Gegendepot hinterlegt";
                    return;
                }
                if (!this.oStellplatzHelperZiel.Execute(oDepotZiel.Depotid))
                {
                    this.sErrorMessage = oStellplatzHelperZiel.sLastError;
                    return;
                }
                //Fokus auf weitere Eingabefelder setzen (ohne Fehlermeldung)
                CheckDataSetFocus();
                this.SetButtonState();
            }
        }

        /// <summary>
        /// Proposes a target storage place by asking the server where the first listed article sits
        /// in the counter depot. A found code is written into the field without being confirmed, so
        /// the user still presses Enter in it.
        /// </summary>
        private void btnWeiter_Click(object sender, EventArgs e)
        {
            if (oDepotZiel == null)
            {
                edStellplatzZiel.Text = "";
                laInfo.Text = "Kein Gegendepot hinterlegt";
                return;
            }
            if (this.liArtikelSNMenge.Count > 0)
            {
                Stellplatz oStellplatzFromArtikeldepot = null;
                ServiceResult sr = LagerProxy.Try(es => es.GetStellplatzVonArtikelDepot(
                    this.liArtikelSNMenge.FirstOrDefault().Artid,
                    oDepotZiel.Depotid,
                    ref oStellplatzFromArtikeldepot));
                if (sr.ResultOK && oStellplatzFromArtikeldepot != null)
                {
                    // Clear drops any earlier confirmed place, because the field now shows a code
                    // not yet validated.
                    this.oStellplatzHelperZiel.Clear();
                    this.edStellplatzZiel.Text = oStellplatzFromArtikeldepot.Stplkode.Trim();
                }
            }
            else
            {
                this.laInfo.Text = "Keine Artikel zu buchen";
                return;
            }
            edStellplatzZiel.Focus(); edStellplatzZiel.SelectAll();
            // With a code filled in, the user is asked to confirm it; otherwise, to enter one.
            if (!string.IsNullOrEmpty(edStellplatzZiel.Text))
            {
                sErrorMessage = "Stellplatz bestätigen";
            }
            else
            {
                sErrorMessage = "Stellplatz eingeben";
            }
            CheckDataSetFocus();
        }

        /// <summary>
        /// Takes the same path as Enter in the quantity field.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            AddToList();
        }

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes the designer's component container along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Places the scan inputs in panel1 docked at the top and the target place, buttons and
        /// info line in panel2 docked at the bottom, with the grid filling the rest. The grid's
        /// column MappingName values must match ArtikelSNMenge property names.
        /// </summary>
        private void InitializeComponent()
        {
            this.btAbbrechen = new System.Windows.Forms.Button();
            this.btBuchen = new System.Windows.Forms.Button();
            this.edEtikette = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.laInfo = new System.Windows.Forms.TextBox();
            this.edArtikel = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.edStellplatzZiel = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.edMenge = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.edVKMasseinheit = new System.Windows.Forms.TextBox();
            this.edSeriennummer = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.edMengeDepot = new System.Windows.Forms.TextBox();
            this.btnWeiter = new System.Windows.Forms.Button();
            this.btnAdd = new System.Windows.Forms.Button();
            this.Grid = new System.Windows.Forms.DataGrid();
            this.dataGridTableStyle1 = new System.Windows.Forms.DataGridTableStyle();
            this.dataGridTextBoxColumn1 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn2 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn3 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // btAbbrechen
            // 
            this.btAbbrechen.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.btAbbrechen.Location = new System.Drawing.Point(133, 32);
            this.btAbbrechen.Name = "btAbbrechen";
            this.btAbbrechen.Size = new System.Drawing.Size(496, 25);
            this.btAbbrechen.TabIndex = 38;
            this.btAbbrechen.Text = "Abbrechen";
            this.btAbbrechen.Click += new System.EventHandler(this.btAbbrechen_Click);
            // 
            // btBuchen
            // 
            this.btBuchen.Location = new System.Drawing.Point(3, 32);
            this.btBuchen.Name = "btBuchen";
            this.btBuchen.Size = new System.Drawing.Size(124, 25);
            this.btBuchen.TabIndex = 37;
            this.btBuchen.Text = "Buchen";
            this.btBuchen.Click += new System.EventHandler(this.btBuchen_Click);
            // 
            // edEtikette
            // 
            this.edEtikette.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.edEtikette.Location = new System.Drawing.Point(62, 3);
            this.edEtikette.Name = "edEtikette";
            this.edEtikette.Size = new System.Drawing.Size(491, 23);
            this.edEtikette.TabIndex = 1;
            this.edEtikette.GotFocus += new System.EventHandler(this.edTextbox_GotFocus);
            this.edEtikette.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.edEtikette_KeyPress);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(3, 5);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(52, 16);
            this.label1.Text = "Etikette";
            // 
            // laInfo
            // 
            this.laInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.laInfo.BackColor = System.Drawing.SystemColors.Info;
            this.laInfo.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.laInfo.ForeColor = System.Drawing.Color.FromArgb(192, 0, 0);
            this.laInfo.Location = new System.Drawing.Point(3, 63);
            this.laInfo.Name = "laInfo";
            this.laInfo.ReadOnly = true;
            this.laInfo.Size = new System.Drawing.Size(627, 19);
            this.laInfo.TabIndex = 75;
            this.laInfo.TabStop = false;
            // 
            // edArtikel
            // 
            this.edArtikel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.edArtikel.BackColor = System.Drawing.Color.Silver;
            this.edArtikel.Location = new System.Drawing.Point(62, 32);
            this.edArtikel.Name = "edArtikel";
            this.edArtikel.ReadOnly = true;
            this.edArtikel.Size = new System.Drawing.Size(573, 23);
            this.edArtikel.TabIndex = 2;
            this.edArtikel.GotFocus += new System.EventHandler(this.edTextbox_GotFocus);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(3, 34);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(54, 16);
            this.label2.Text = "Artikel";
            // 
            // edStellplatzZiel
            // 
            this.edStellplatzZiel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.edStellplatzZiel.Location = new System.Drawing.Point(65, 3);
            this.edStellplatzZiel.Name = "edStellplatzZiel";
            this.edStellplatzZiel.Size = new System.Drawing.Size(565, 23);
            this.edStellplatzZiel.TabIndex = 4;
            this.edStellplatzZiel.GotFocus += new System.EventHandler(this.edTextbox_GotFocus);
            this.edStellplatzZiel.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.edStellplatzZiel_KeyPress);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(3, 5);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(72, 16);
            this.label3.Text = "Stellplatz";
            // 
            // edMenge
            // 
            this.edMenge.Location = new System.Drawing.Point(101, 89);
            this.edMenge.Name = "edMenge";
            this.edMenge.Size = new System.Drawing.Size(58, 23);
            this.edMenge.TabIndex = 3;
            this.edMenge.GotFocus += new System.EventHandler(this.edTextbox_GotFocus);
            this.edMenge.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.edMenge_KeyPress);
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(3, 91);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(52, 16);
            this.label4.Text = "Menge";
            // 
            // edVKMasseinheit
            // 
            this.edVKMasseinheit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.edVKMasseinheit.BackColor = System.Drawing.Color.Silver;
            this.edVKMasseinheit.Location = new System.Drawing.Point(165, 89);
            this.edVKMasseinheit.Name = "edVKMasseinheit";
            this.edVKMasseinheit.Size = new System.Drawing.Size(436, 23);
            this.edVKMasseinheit.TabIndex = 89;
            // 
            // edSeriennummer
            // 
            this.edSeriennummer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.edSeriennummer.BackColor = System.Drawing.Color.Silver;
            this.edSeriennummer.Location = new System.Drawing.Point(62, 60);
            this.edSeriennummer.Name = "edSeriennummer";
            this.edSeriennummer.ReadOnly = true;
            this.edSeriennummer.Size = new System.Drawing.Size(573, 23);
            this.edSeriennummer.TabIndex = 95;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(3, 62);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(56, 16);
            this.label5.Text = "Seriennr.";
            // 
            // edMengeDepot
            // 
            this.edMengeDepot.AcceptsReturn = true;
            this.edMengeDepot.BackColor = System.Drawing.SystemColors.InactiveBorder;
            this.edMengeDepot.Location = new System.Drawing.Point(62, 89);
            this.edMengeDepot.Name = "edMengeDepot";
            this.edMengeDepot.ReadOnly = true;
            this.edMengeDepot.Size = new System.Drawing.Size(33, 23);
            this.edMengeDepot.TabIndex = 101;
            this.edMengeDepot.TabStop = false;
            // 
            // btnWeiter
            // 
            this.btnWeiter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnWeiter.Location = new System.Drawing.Point(559, 3);
            this.btnWeiter.Name = "btnWeiter";
            this.btnWeiter.Size = new System.Drawing.Size(76, 23);
            this.btnWeiter.TabIndex = 107;
            this.btnWeiter.Text = "Weiter";
            this.btnWeiter.Click += new System.EventHandler(this.btnWeiter_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAdd.Location = new System.Drawing.Point(607, 89);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(28, 23);
            this.btnAdd.TabIndex = 108;
            this.btnAdd.Text = "+";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // Grid
            // 
            this.Grid.BackgroundColor = System.Drawing.Color.FromArgb(128, 128, 128);
            this.Grid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Grid.Location = new System.Drawing.Point(0, 117);
            this.Grid.Name = "Grid";
            this.Grid.RowHeadersVisible = false;
            this.Grid.Size = new System.Drawing.Size(638, 253);
            this.Grid.TabIndex = 109;
            this.Grid.TableStyles.Add(this.dataGridTableStyle1);
            // 
            // dataGridTableStyle1
            // 
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn1);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn2);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn3);
            // 
            // dataGridTextBoxColumn1
            // 
            this.dataGridTextBoxColumn1.Format = "";
            this.dataGridTextBoxColumn1.FormatInfo = null;
            this.dataGridTextBoxColumn1.HeaderText = "Artikel";
            this.dataGridTextBoxColumn1.MappingName = "Artkode";
            this.dataGridTextBoxColumn1.Width = 100;
            // 
            // dataGridTextBoxColumn2
            // 
            this.dataGridTextBoxColumn2.Format = "";
            this.dataGridTextBoxColumn2.FormatInfo = null;
            this.dataGridTextBoxColumn2.HeaderText = "Seriennr.";
            this.dataGridTextBoxColumn2.MappingName = "Snseriennummer";
            this.dataGridTextBoxColumn2.Width = 70;
            // 
            // dataGridTextBoxColumn3
            // 
            this.dataGridTextBoxColumn3.Format = "";
            this.dataGridTextBoxColumn3.FormatInfo = null;
            this.dataGridTextBoxColumn3.HeaderText = "Menge";
            this.dataGridTextBoxColumn3.MappingName = "Menge";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.edEtikette);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.btnAdd);
            this.panel1.Controls.Add(this.edArtikel);
            this.panel1.Controls.Add(this.btnWeiter);
            this.panel1.Controls.Add(this.label4);
            this.panel1.Controls.Add(this.edMengeDepot);
            this.panel1.Controls.Add(this.edMenge);
            this.panel1.Controls.Add(this.edSeriennummer);
            this.panel1.Controls.Add(this.edVKMasseinheit);
            this.panel1.Controls.Add(this.label5);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(638, 117);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.edStellplatzZiel);
            this.panel2.Controls.Add(this.btBuchen);
            this.panel2.Controls.Add(this.btAbbrechen);
            this.panel2.Controls.Add(this.laInfo);
            this.panel2.Controls.Add(this.label3);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 370);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(638, 85);
            // 
            // fUmlagerungRetouren
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(638, 455);
            this.ControlBox = false;
            this.Controls.Add(this.Grid);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Name = "fUmlagerungRetouren";
            this.Text = "Umlagerung Retouren";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.fUmlagerungRetouren_Load);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// laInfo is a read-only TextBox used as the status line that every handler writes prompts
        /// and errors to.
        /// </summary>
        private System.Windows.Forms.Button btAbbrechen;
        private System.Windows.Forms.Button btBuchen;
        private System.Windows.Forms.TextBox edEtikette;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox laInfo;
        private System.Windows.Forms.TextBox edArtikel;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox edStellplatzZiel;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox edMenge;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox edVKMasseinheit;
        private System.Windows.Forms.TextBox edSeriennummer;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox edMengeDepot;
        private System.Windows.Forms.Button btnWeiter;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.DataGrid Grid;
        private System.Windows.Forms.DataGridTableStyle dataGridTableStyle1;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn1;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn2;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn3;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
    }
}
