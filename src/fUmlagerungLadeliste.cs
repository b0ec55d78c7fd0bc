/*
 * Rebooks stock for the open positions of one loading-list package. A package is chosen through a
 * search dialog, and its open positions are fetched once from the sales service, sorted and
 * cached. Each position that still has quantity outstanding is shown with a proposed source
 * storage place taken from the warehouse service. The user scans the article, a serial number if
 * the article needs one, and the source place, then confirms the quantity, and a warehouse booking
 * moves it to the position's place. The fields oLadelistepaketnr, liLadelistePositionen,
 * iPosIndexReaded and oLadelistePosition carry this state between InitForm, InitBewegung, the key
 * handlers and Buchen, while every scan handler ends in CheckDataSetFocus and SetButtonState.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Pocket.ACS.Radix.StammdatenNS;
using Pocket.ACS.Radix.LocationNS;
using Pocket.ACS.Radix;
using Pocket.ACS.Radix.VerkaufNS;
using Pocket.ACS.Radix.LagerNS;
using System.Drawing;

namespace PocketCalnorix
{
    public partial class fUmlagerungLadeliste : Form
    {
        /// <summary>
        /// Package chosen in the search dialog; null means none is selected, and InitForm then asks
        /// for one instead of loading positions.
        /// </summary>
        VkLadelistepaketnr oLadelistepaketnr = null;
        /// <summary>
        /// Cached, sorted positions of the package. Null makes InitBewegung fetch them again, and
        /// booked quantities are only tracked in this cache.
        /// </summary>
        VkLadelistePosition[] liLadelistePositionen = null;
        /// <summary>
        /// Position currently being worked on, or null when no position with outstanding quantity
        /// was found.
        /// </summary>
        VkLadelistePosition oLadelistePosition = null;

        ArtikelHelper oArtikelHelper; //muss als private definiert werden, sonst fehlt der ShortCut Support
        SeriennummerHelper oSeriennummerHelper; //muss als private definiert werden, sonst fehlt der ShortCut Support
        StellplatzHelper oStellplatzQuelleHelper; //muss als private definiert werden, sonst fehlt der ShortCut Support

        /// <summary>
        /// Error text collected by the handlers and shown by CheckDataSetFocus; while it is empty,
        /// CheckDataSetFocus shows the next step's prompt instead.
        /// </summary>
        string sErrorMessage = "";
        /// <summary>
        /// Index into liLadelistePositionen where InitBewegung starts its search; advanced by
        /// btnNext, by Buchen once a position is complete, and past positions already fully
        /// recorded.
        /// </summary>
        int iPosIndexReaded = 0;

        #region Form Events
        public fUmlagerungLadeliste()
        {
            InitializeComponent();

            oLadelistepaketnr = null;

            // Each helper is bound to its text box and reports its messages through laInfo.
            oStellplatzQuelleHelper = new StellplatzHelper(edStellplatzQuell, laInfo, "DE"); //muss als private definiert werden, sonst fehlt der ShortCut Support

            // The article helper writes the description into edArtikelbeschreibung and works in
            // the base unit.
            oArtikelHelper = new ArtikelHelper(edArtikel, ArtikelHelper.ArtikelEditTextart.Bezeichnung, edArtikelbeschreibung, null, ArtikelHelper.Masseinheitart.Grundeinheit, "DE", laInfo); //muss als private definiert werden, sonst fehlt der ShortCut Support

            oSeriennummerHelper = new SeriennummerHelper(edSeriennummer, laInfo, "DE"); //muss als private definiert werden, sonst fehlt der ShortCut Support
        }

        private void fUmlagerungLadeliste_Load(object sender, EventArgs e)
        {
            // Controls are scaled before InitForm fills them.
            uCalnorix.scaleControls(this, Controls);
 
            InitForm();
        }

        /// <summary>
        /// Resets every input and all position state, then either loads the first open position of
        /// the selected package or prompts for a package. Called on load, after a package is
        /// chosen, and from InitBewegung when no position list could be obtained.
        /// </summary>
        private void InitForm()
        {
            System.GC.Collect();

            this.edPaket.Text = "";
            this.edArtikelToScan.Text = "";
            this.oArtikelHelper.Clear();
            this.oSeriennummerHelper.Clear();
            this.oStellplatzQuelleHelper.Clear();
            this.edStellplatzZiel.Text = "";
            this.edStellplatzToScan.Text = "";
            this.edMenge.Text = "";
            this.edVKMasseinheit.Text = "";

            // Dropping the cached list forces InitBewegung to fetch fresh positions for the
            // (possibly new) package, starting again at index 0.
            liLadelistePositionen = null;
            oLadelistePosition = null;
            iPosIndexReaded = 0;

            if (oLadelistepaketnr != null)
            {
                this.edPaket.Text = oLadelistepaketnr.Paketnr.ToString();
                InitBewegung();
            }
            else
            {
                this.edPaket.Focus();
                laInfo.Text = "Paket Nr. auswählen";
            }

            System.GC.Collect();

            SetButtonState();
        }

        /// <summary>
        /// Clears the per-position inputs, loads the position list if none is cached, then walks
        /// forward from iPosIndexReaded to the first position whose Menge exceeds MengeErfasst and
        /// prepares it for scanning.
        /// </summary>
        void InitBewegung()
        {
            oLadelistePosition = null;

            this.edArtikelToScan.Text = "";
            this.oArtikelHelper.Clear();
            this.edStellplatzZiel.Text = "";
            this.oSeriennummerHelper.Clear();
            this.oStellplatzQuelleHelper.Clear();
            this.edStellplatzToScan.Text = "";
            // Format "g" turns 0 into "0", so the quantity box starts at zero until SetMenge fills
            // it.
            this.edMenge.Text = (0).ToString("g");

            // Only fetched when nothing is cached; reusing the cache keeps the MengeErfasst values
            // that Buchen adds.
            if (liLadelistePositionen == null)
            {
                iPosIndexReaded = 0;
                Cursor.Current = Cursors.WaitCursor;
                Pocket.ACS.Radix.VerkaufNS.ServiceResult oServiceResult = VerkaufProxy.Try(q => q.GetLadelisteBewegungenOffenByPaketNrNichtVerfuegbar(oLadelistepaketnr.Paketnr, true, ref liLadelistePositionen));
                Cursor.Current = Cursors.Default;

                if (!oServiceResult.ResultOK)
                {
                    string sMsg = Common.GetErrorFromServiceResult(oServiceResult, "DE");
                    // "No Data" is not shown; if the list is still null afterwards, the else
                    // branch further down drops the package and resets the form.
                    if (sMsg != "No Data")
                        MessageBox.Show(sMsg);
                }
                else
                {
                    foreach (var l in liLadelistePositionen)
                    {
                        // Sort key: the full code for codes of up to three characters, else its
                        // first three characters, plus the sixth character when the code has at
                        // least six. For example "A01-02B3" gives "A01" + "2" = "A012".
                        l.Sortkey = l.Stplkode;
                        if (!String.IsNullOrEmpty(l.Stplkode))
                        {
                            if (l.Stplkode.Length > 3)
                            {
                                l.Sortkey = l.Stplkode.Substring(0, 3);
                            }
                            if (l.Stplkode.Length >= 6)
                            {
                                l.Sortkey = l.Sortkey + l.Stplkode.Substring(5, 1);
                            }
                        }
                    }
                    // Groups by the sort key, then orders by the full place code and the article
                    // code within each group.
                    liLadelistePositionen = liLadelistePositionen.OrderBy(q => q.Sortkey).ThenBy(q => q.Stplkode).ThenBy(q => q.ArtKode).ToArray();
                }
            }

            if (liLadelistePositionen != null)
            {
                // Guards the walk against an empty list or an index already past the end, e.g.
                // after btnNext on the last position.
                if (liLadelistePositionen.Count() > 0 && iPosIndexReaded < liLadelistePositionen.Count() && iPosIndexReaded >= 0)
                {
                    while (iPosIndexReaded < liLadelistePositionen.Count())
                    {
                        oLadelistePosition = liLadelistePositionen[iPosIndexReaded];
                        if (oLadelistePosition != null)
                        {
                            // Positions already fully recorded are skipped; setting the current
                            // position to null below means that, if the loop runs out, no position
                            // is left selected.
                            if (oLadelistePosition.Menge > oLadelistePosition.MengeErfasst)
                            {
                                // The main article code is preferred over the position's own code;
                                // the text after " - " falls back from main-article description to
                                // main-article name, then to the position's description and name.
                                edArtikelToScan.Text = (!string.IsNullOrEmpty(oLadelistePosition.ArtKode_Hauptartikel) ? oLadelistePosition.ArtKode_Hauptartikel.Trim() : oLadelistePosition.ArtKode.Trim());
                                if (!string.IsNullOrEmpty(oLadelistePosition.ArtBeschreibung_Hauptartikel))
                                {
                                    edArtikelToScan.Text = this.edArtikelToScan.Text + " - " + oLadelistePosition.ArtBeschreibung_Hauptartikel.Trim();
                                }
                                else if (!string.IsNullOrEmpty(oLadelistePosition.ArtBez_Hauptartikel))
                                {
                                    edArtikelToScan.Text = this.edArtikelToScan.Text + " - " + oLadelistePosition.ArtBez_Hauptartikel.Trim();
                                }
                                else if (!string.IsNullOrEmpty(oLadelistePosition.ArtBeschreibung))
                                {
                                    edArtikelToScan.Text = this.edArtikelToScan.Text + " - " + oLadelistePosition.ArtBeschreibung.Trim();
                                }
                                else if (!string.IsNullOrEmpty(oLadelistePosition.ArtBez))
                                {
                                    edArtikelToScan.Text = this.edArtikelToScan.Text + " - " + oLadelistePosition.ArtBez.Trim();
                                }
                                if (!string.IsNullOrEmpty(oLadelistePosition.Stplkode))
                                {
                                    // The position's own place is the booking target, which Buchen
                                    // reads from oLadelistePosition.Stplid.
                                    edStellplatzZiel.Text = oLadelistePosition.Stplkode.Trim();
                                }
                                // Shows the remaining quantity and unit, e.g. Menge 10 and
                                // MengeErfasst 2.5 give "(7.5) " followed by the unit, with the
                                // current culture's decimal separator.
                                edVKMasseinheit.Text = "(" + (oLadelistePosition.Menge - oLadelistePosition.MengeErfasst).ToString("0.###") + ") " + oLadelistePosition.Masseinheit;

                                Stellplatzsumme[] liStellplatzsumme = null;

                                Cursor.Current = Cursors.WaitCursor;
                                // Searches stock of the same article in the same depot, leaving
                                // out the position's own place, restricted to available
                                // stock-keeping places with the ladeliste flag set to 1; each
                                // ...Specified flag accompanies the value it belongs to.
                                StellplatzlisteFilter oFilter = new StellplatzlisteFilter()
                                {
                                    Artid = oLadelistePosition.ArtID,
                                    Depotid = oLadelistePosition.Depotid,
                                    StellplatzkodesZuIgnorieren = oLadelistePosition.Stplkode,
                                    Verfuegbar = 1,
                                    VerfuegbarSpecified = true,
                                    Stellplatzstatus = Stellplatzstatus.Bestandsfuehrend,
                                    StellplatzstatusSpecified = true,
                                    InLadelistennichtvorschlagen = 1,
                                    InLadelistennichtvorschlagenSpecified = true,
                                };
                                Pocket.ACS.Radix.LagerNS.ServiceResult oServiceResultStellplatzsumme = LagerProxy.Try(q => q.GetStellplatzsummeList(oFilter, ref liStellplatzsumme));
                                Cursor.Current = Cursors.Default;

                                if (oServiceResultStellplatzsumme.ResultOK)
                                {
                                    if (liStellplatzsumme != null)
                                    {
                                        if (liStellplatzsumme.ToList().Count > 0)
                                        {
                                            // Entries without a place are dropped; the oldest
                                            // receipt date wins, and among equal dates the
                                            // smallest quantity, so that place becomes the
                                            // proposal in edStellplatzToScan.
                                            List<Stellplatzsumme> liStellplatzsummeSorted = liStellplatzsumme.Where(
                                                q => q.Stellplatz != null
                                                ).OrderBy(q => q.Eingangsdatum).ThenBy(q => q.Menge).ToList();

                                            Stellplatzsumme oStellplatzsummeErste = liStellplatzsummeSorted.FirstOrDefault();
                                            if (oStellplatzsummeErste != null)
                                            {
                                                edStellplatzToScan.Text = oStellplatzsummeErste.Stellplatz.Stplkode.Trim();
                                            }
                                        }
                                    }
                                }

                                laInfo.Text = "Scan Artikel";
                                edArtikel.Focus();

                                // Leaves iPosIndexReaded on the chosen position, so Buchen and
                                // btnNext advance from it.
                                break;
                            }
                            else
                            {
                                oLadelistePosition = null;
                            }
                        }
                        // Also steps over null entries in the list.
                        iPosIndexReaded++;
                    }
                }
                // Reached when the list is empty or every remaining position is fully recorded.
                if (oLadelistePosition == null)
                {
                    this.laInfo.Text = "Keine Artikel zum Umbuchen!";
                }
            }
            else
            {
                // No list could be loaded, so the package is forgotten and InitForm asks for a new
                // one.
                oLadelistepaketnr = null;

                InitForm();
            }
        }

        /// <summary>
        /// Enables booking only when a source place is set and an article is known, plus a serial
        /// number if the article has Artseriennummer 1. The serial box is enabled for those
        /// articles and shaded grey otherwise, and btnNext needs at least one cached position.
        /// </summary>
        void SetButtonState()
        {
            this.edSeriennummer.Enabled = true;
            
            btBuchen.Enabled = false;
            btnNext.Enabled = false;


            if (liLadelistePositionen != null && liLadelistePositionen.Count() > 0)
                btnNext.Enabled = true;


            if (oArtikelHelper.oArtikel != null)
            {
                btBuchen.Enabled = true;

                this.edSeriennummer.Enabled = (oArtikelHelper.oArtikel.Artseriennummer == 1);

                if (oSeriennummerHelper.oSeriennummer != null)
                {
                    btBuchen.Enabled = btBuchen.Enabled &&
                        (oSeriennummerHelper.oSeriennummer != null ||
                        oArtikelHelper.oArtikel.Artseriennummer == 0);
                }
                else
                {
                    btBuchen.Enabled = btBuchen.Enabled &&
                        oArtikelHelper.oArtikel.Artseriennummer == 0;
                }

                if (this.edSeriennummer.Enabled)
                    this.edSeriennummer.BackColor = Color.White;
                else
                    this.edSeriennummer.BackColor = Color.LightGray;
            }

            if (oStellplatzQuelleHelper.oStellplatz == null ||
                oStellplatzQuelleHelper.oStellplatz == null)
            {
                this.btBuchen.Enabled = false;
            }
        }

        /// <summary>
        /// Shows sErrorMessage, then checks the inputs in the order article, serial number, source
        /// place, quantity, and focuses the first one missing; the step's prompt replaces laInfo
        /// only when there is no error.
        /// </summary>
        void CheckDataSetFocus()
        {
            this.laInfo.Text = this.sErrorMessage;

            SetButtonState();

            if (oArtikelHelper.oArtikel == null)
            {
                if (string.IsNullOrEmpty(this.sErrorMessage))
                {
                    this.laInfo.Text = "Artikel scannen";
                }

                this.oSeriennummerHelper.Clear();
                this.oArtikelHelper.Clear();
                this.oSeriennummerHelper.Clear();

                edArtikel.Focus();
            }
            else if (oArtikelHelper.oArtikel.Artseriennummer == 1
                && oSeriennummerHelper.oSeriennummer == null)
            {
                if (string.IsNullOrEmpty(this.sErrorMessage))
                {
                    this.laInfo.Text = "Seriennummer scannen";
                }

                this.oSeriennummerHelper.Clear();

                edSeriennummer.Focus();
            }
            else if (oStellplatzQuelleHelper.oStellplatz == null)
            {
                if (string.IsNullOrEmpty(this.sErrorMessage))
                {
                    this.laInfo.Text = "Stellplatz scannen";
                }

                this.oStellplatzQuelleHelper.Clear();

                edStellplatzQuell.Focus();
            }
            else
            {
                // With all inputs present, a quantity of 0 or an empty box is filled from the
                // stock at the source place before the user confirms it.
                double eMenge = 0;
                if (!string.IsNullOrEmpty(edMenge.Text.Trim()))
                {
                    eMenge = Math.Round(Convert.ToDouble(edMenge.Text), 2);
                }

                if (eMenge == 0)
                {
                    SetMenge();
                }

                if (string.IsNullOrEmpty(this.sErrorMessage))
                {
                    this.laInfo.Text = "Menge bestätigen";
                }

                edMenge.Focus();
            }
        }

        /// <summary>
        /// Asks the warehouse service for the stock of the scanned article, and its serial number
        /// if needed, at the scanned source place, and writes that quantity to edMenge. It writes 0
        /// when the place or article is missing, the call fails, or no stock record comes back.
        /// </summary>
        private void SetMenge()
        {
            double eMenge = 0;
            string sStplID = (this.oStellplatzQuelleHelper.oStellplatz != null ? this.oStellplatzQuelleHelper.oStellplatz.Stplid : "");
            string sArtID = (this.oArtikelHelper.oArtikel != null ? this.oArtikelHelper.oArtikel.Artid : "");
            string sSnseriennummerID = "";
            if (this.oArtikelHelper.oArtikel != null)
            {
                if (this.oArtikelHelper.oArtikel.Artseriennummer == 1
                    && this.oSeriennummerHelper.oSeriennummer != null)
                {
                    sSnseriennummerID = this.oSeriennummerHelper.oSeriennummer.Snid;
                }
            }

            if (!string.IsNullOrEmpty(sStplID)
                && !string.IsNullOrEmpty(sArtID))
            {
                Stellplatzsumme oStellplatzsumme = null;

                Cursor.Current = Cursors.WaitCursor;
                // The serial ID stays empty for articles without serial numbers.
                Pocket.ACS.Radix.LagerNS.ServiceResult oServiceResult = LagerProxy.Try(q => q.GetStellplatzsumme(sStplID, sArtID, sSnseriennummerID, ref oStellplatzsumme));
                Cursor.Current = Cursors.Default;

                if (oServiceResult.ResultOK)
                {
                    if (oStellplatzsumme != null)
                    {
                        eMenge = oStellplatzsumme.Menge;
                    }
                }
            }

            this.edMenge.Text = eMenge.ToString("g");
        }

        private void btAbbrechen_Click(object sender, EventArgs e)
        {
            System.GC.Collect();

            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// On Enter, a scanned code that the barcode decoder understands is replaced by its Kodex
        /// before the article is resolved. The article must match the current position, and a
        /// serial number carried in the same barcode is resolved at once.
        /// </summary>
        private void edArtikel_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)(Keys.Enter))
            {
                this.laInfo.Text = "";

                sErrorMessage = "";

                // ist ein Artikelbarcode hinterlegt?
                EAN128Barcode oBarcodeDaten = uCalnorix.DecodeBarcodeCalnorix(edArtikel.Text);
                if (oBarcodeDaten != null)        // Datamatrix Barcode?
                {
                    edArtikel.Text = oBarcodeDaten.Kodex;
                }

                if (!oArtikelHelper.Execute())
                {
                    sErrorMessage = oArtikelHelper.sLastError;
                }
                else if (oLadelistePosition == null || oArtikelHelper.oArtikel.Artid != oLadelistePosition.ArtID)
                {
                    sErrorMessage = "Falscher Artikel";
                    oArtikelHelper.Clear();
                }
                else if (oArtikelHelper.oArtikel.Artseriennummer == 1
                    && oBarcodeDaten != null
                    && !string.IsNullOrEmpty(oBarcodeDaten.Snnummer))
                {
                    oSeriennummerHelper.Clear();
                    this.edSeriennummer.Text = oBarcodeDaten.Snnummer;
                    if (!oSeriennummerHelper.Execute(oArtikelHelper.oArtikel.Artid))
                    {
                        sErrorMessage = oSeriennummerHelper.sLastError;
                    }
                }

                this.CheckDataSetFocus();
                this.SetButtonState();
            }
        }

        /// <summary>
        /// On Enter, resolves the serial number; if no article was scanned yet, the article
        /// belonging to the serial fills edArtikel and must match the current position.
        /// </summary>
        private void edSeriennummer_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)(Keys.Enter))
            {
                this.laInfo.Text = "";

                sErrorMessage = "";

                string sArtID;
                if (this.oArtikelHelper.oArtikel != null)
                {
                    sArtID = this.oArtikelHelper.oArtikel.Artid;
                }
                else
                {
                    sArtID = "";
                }

                // Passes an empty article ID when no article is known yet, so the serial is looked
                // up without that restriction.
                if (!oSeriennummerHelper.Execute(sArtID))
                {
                    sErrorMessage = oSeriennummerHelper.sLastError;
                }
                else if (this.oArtikelHelper.oArtikel == null)
                {
                    edArtikel.Text = oSeriennummerHelper.oSeriennummer.Artikel.Artkode.Trim();
                    oArtikelHelper.Execute();
                    if (oArtikelHelper.oArtikel != null && (oLadelistePosition == null || oArtikelHelper.oArtikel.Artid != oLadelistePosition.ArtID))
                    {
                        sErrorMessage = "Falscher Artikel";
                        oArtikelHelper.Clear();
                    }
                }

                this.CheckDataSetFocus();
                this.SetButtonState();
            }
        }

        /// <summary>
        /// On Enter, resolves the source place in the current position's depot, or in the default
        /// depot when there is none.
        /// </summary>
        private void edStellplatzQuell_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)(Keys.Enter))
            {
                this.laInfo.Text = "";

                sErrorMessage = "";

                string sDepotID = (oLadelistePosition != null ? oLadelistePosition.Depotid : "");
                if (String.IsNullOrEmpty(sDepotID))
                {
                    sDepotID = PocketCalnorixTechnik.Settings.DepotIDStandard;
                }

                if (!oStellplatzQuelleHelper.Execute(sDepotID))
                {
                    sErrorMessage = oStellplatzQuelleHelper.sLastError;
                    return;
                }
                else if (oStellplatzQuelleHelper.oStellplatz.Stplkode.Trim() != this.edStellplatzToScan.Text)
                {
                    if (System.Windows.Forms.MessageBox.Show("Stellplatz stimmt nicht überein. Weiter?", "Kommissionierung", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.No)
                    {
                        oStellplatzQuelleHelper.Clear();
                        this.sErrorMessage = "Scan Stellplatz";

                        this.CheckDataSetFocus();
                        this.SetButtonState();

                        return;
                    }
                }

                // The quantity is always refreshed from the stock at the place just scanned.
                this.SetMenge();

                this.CheckDataSetFocus();
                this.SetButtonState();
            }
        }

        private void btBuchen_Click(object sender, EventArgs e)
        {
            this.Buchen();
        }

        /// <summary>
        /// Checks that article, source place, current position, serial number (when required) and a
        /// non-zero quantity are present, then books the quantity from the scanned source place to
        /// the position's place. On success the cached position records the quantity and
        /// InitBewegung moves on.
        /// </summary>
        private void Buchen()
        {
            this.sErrorMessage = "";

            if (oArtikelHelper.oArtikel == null
                || oStellplatzQuelleHelper.oStellplatz == null
                || oLadelistePosition == null)
            {
                this.sErrorMessage = "Alle Pflichtfelder eingeben";

                this.CheckDataSetFocus();
                return;
            }

            string sSnseriennummerID = "";
            if (this.oArtikelHelper.oArtikel != null)
            {
                if (oArtikelHelper.oArtikel.Artseriennummer == 1
                    && this.oSeriennummerHelper.oSeriennummer == null)
                {
                    this.sErrorMessage = "Seriennummer muss eingegeben werden";

                    this.CheckDataSetFocus();
                    return;
                }
                else if (oArtikelHelper.oArtikel.Artseriennummer == 1)
                {
                    sSnseriennummerID = this.oSeriennummerHelper.oSeriennummer.Snid;
                }
            }

            double eMenge = 0;
            if (!string.IsNullOrEmpty(edMenge.Text.Trim()))
            {
                // Rounded to two decimals, e.g. 3.456 becomes 3.46.
                eMenge = Math.Round(Convert.ToDouble(edMenge.Text), 2);
            }
            if (eMenge == 0)
            {
                this.sErrorMessage = "Menge 0 ist nicht gültig";

                this.CheckDataSetFocus();
                return;
            }

            Pocket.ACS.Radix.LagerNS.UserContext oUserContext = Common.ConvertUserContext<Pocket.ACS.Radix.LagerNS.UserContext>(PocketCalnorixTechnik.Settings.oUserContext);

            Lagerschablone oLagerschablone = null;
            // The booking template is looked up by the configuration key "UMBUCHUNG"; without it
            // no booking is attempted.
            Pocket.ACS.Radix.LagerNS.ServiceResult oServiceResult = LagerProxy.Try(q => q.GetLagerschabloneAusKonfig("UMBUCHUNG", ref oLagerschablone));
            if (!oServiceResult.ResultOK)
            {
                this.laInfo.Text = "Lagerschablone für UmlagerungLadeliste nicht gefunden";
                return;
            }

            Lagerbewegung oLagerbuchung = null;
            Pocket.ACS.Radix.LagerNS.ServiceResult oServiceResultLagerbuchung = LagerProxy.Try(q => q.CreateLagerbuchung(
                oArtikelHelper.oArtikel.Artid,      //artikelID --> nur bei Nichtseriennummernartikel
                "",                 //lagerEVID 
                sSnseriennummerID,  //seriennummerID
                Convert.ToDecimal(eMenge),      //menge
                true,               //istEingang
                oStellplatzQuelleHelper.oStellplatz.Depotid,	//depotID --> nur bei Nichtseriennummernartikel
                oStellplatzQuelleHelper.oStellplatz.Stplid,		//stellplatzID --> nur bei Nichtseriennummernartikel
                oLadelistePosition.Depotid,      //zieldepotID
                oLadelistePosition.Stplid,      //zielstellplatzID
                oLagerschablone.Lagerschabid,   //lagerschabID
                "",                 //schablonensatzID
                "",                 //otherID
                KontrolleVerfuegbarkeit.Bestandskontrolle,      //kontrolleverfuegbarkeit
                true,               //positiveBuchung
                oUserContext,       //usercontext
                ref oLagerbuchung));

            if (oServiceResultLagerbuchung.ResultOK)
            {
                // Only the cached position is updated. For example, Menge 5 with MengeErfasst 2
                // and a booking of 3 reaches 5, so the index advances to the next position.
                oLadelistePosition.MengeErfasst += eMenge;
                if (oLadelistePosition.Menge <= oLadelistePosition.MengeErfasst)
                {
                    iPosIndexReaded++;
                }

                // Reuses the cache, so a partly booked position is offered again with its reduced
                // remaining quantity.
                InitBewegung();
            }
            else
            {
                this.laInfo.Text = Common.GetErrorFromServiceResult(oServiceResultLagerbuchung, "DE");
            }

            return;
        }

        /// <summary>
        /// Selecting all text lets the next scan or keystroke replace the old value.
        /// </summary>
        private void edTextbox_GotFocus(object sender, EventArgs e)
        {
            (sender as TextBox).SelectAll();
        }

        /// <summary>
        /// Keys other than Enter go to the numeric key filter; Enter books right away, with the
        /// same checks as the button.
        /// </summary>
        private void edMenge_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar != (char)(Keys.Enter))
            {
                Common.HandleNumKeyPress(sender, e);
            }
            else
            {
                this.Buchen();
            }
        }
        #endregion

        /// <summary>
        /// Whatever package the search dialog returns replaces the current one, and InitForm
        /// reloads positions for it.
        /// </summary>
        private void btnLesenPaketNrListe_Click(object sender, EventArgs e)
        {
            this.oLadelistepaketnr = fSearchLadelistePaketNr.OpenLadelistepaketnrSearch();

            this.InitForm();
        }

        /// <summary>
        /// Skips the current position without booking; the cached list is not fetched again, so
        /// skipped positions come back only after the package is reloaded.
        /// </summary>
        private void btnNext_Click(object sender, EventArgs e)
        {
            iPosIndexReaded++;
            InitBewegung();
        }
    }
}
