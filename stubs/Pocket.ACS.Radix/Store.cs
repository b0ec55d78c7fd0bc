// Stand-in for the ERP server: an in-memory store loaded from the XML data file whose path is the
// WebService setting (relative paths from the working folder), at the first call and again when
// that setting has changed. Bookings change the store; nothing writes the file back. See README.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Pocket.ACS.Radix.LagerNS;
using Pocket.ACS.Radix.StammdatenNS;

namespace Pocket.ACS.Radix
{
    /// <summary>A stock line: a quantity of an article (and serial) on a bin, or in a depot without bins.</summary>
    internal class Bestand
    {
        public string Depotid { get; set; } = "";
        public string Stplid { get; set; } = "";
        public string Artid { get; set; } = "";
        public string Snid { get; set; } = "";
        public double Menge { get; set; }
        public DateTime Eingangsdatum { get; set; } = DateTime.Today;
    }

    /// <summary>The usual bin of an article in a depot.</summary>
    internal class Stammplatz
    {
        public string Artid { get; set; }
        public string Depotid { get; set; }
        public string Stplid { get; set; }
    }

    internal class Konfig
    {
        public string Schluessel { get; set; }
        public string Depotid { get; set; }
        public string Stplid { get; set; }
    }

    /// <summary>A loading list line of a package, with the quantities picked for it.</summary>
    internal class Ladelistebew
    {
        public decimal Paketnr { get; set; }
        public string Ladeliste { get; set; }
        public string Artid { get; set; }
        public string Depotid { get; set; }
        public string Stplid { get; set; }
        public string Masseinheit { get; set; }
        public double Menge { get; set; }
        public double MengeErfasst { get; set; }
        public double Vkumrechnung { get; set; }
        public List<Bestand> liEntnahmen = new List<Bestand>();
    }

    internal class Inventurzeile
    {
        public string Lagerinvid { get; set; }
        public DateTime Datum { get; set; }
        public string Artid { get; set; }
        public string Seriennummer { get; set; }
        public string Stplid { get; set; }
        public decimal Menge { get; set; }
    }

    internal class Store
    {
        private static Store oStore;
        private static string sQuelle;

        internal List<BenutzerNS.Benutzer> liBenutzer;
        internal List<Depot> liDepots;
        internal List<Stellplatz> liStellplaetze;
        internal List<Artikel> liArtikel;
        internal List<Seriennummer> liSeriennummern;
        internal List<Bestand> liBestand;
        internal List<Stammplatz> liStammplaetze;
        internal List<Konfig> liKonfig;
        internal List<Lagerschablone> liSchablonen;
        internal List<VerkaufNS.VkLadelistepaketnr> liPakete;
        internal List<Ladelistebew> liLadelistebew;
        internal List<InventurNS.IvLagerinventar> liInventuren;
        internal List<ProduktionNS.Produktion> liProduktionen;
        internal List<Lagerbewegung> liBuchungen = new List<Lagerbewegung>();
        internal List<Inventurzeile> liInventurzeilen = new List<Inventurzeile>();
        internal List<string> liProtokoll = new List<string>();

        /// <summary>The store of the data file that the WebService setting names.</summary>
        internal static Store Aktuell
        {
            get
            {
                string sPfad = CommonSetting.Current?.WebService ?? "";
                if (oStore == null || sQuelle != sPfad)
                {
                    oStore = new Store(XDocument.Load(sPfad).Root);
                    sQuelle = sPfad;
                }
                return oStore;
            }
        }

        private Store(XElement inDaten)
        {
            List<T> Lies<T>(string inName) where T : new() => inDaten.Elements(inName).Select(e =>
            {
                T o = new T();
                foreach (XAttribute a in e.Attributes())
                {
                    PropertyInfo p = typeof(T).GetProperty(a.Name.LocalName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
                    p.SetValue(o, Convert.ChangeType(a.Value, p.PropertyType, CultureInfo.InvariantCulture));
                }
                return o;
            }).ToList();

            liBenutzer = Lies<BenutzerNS.Benutzer>("Benutzer");
            liDepots = Lies<Depot>("Depot");
            liStellplaetze = Lies<Stellplatz>("Stellplatz");
            liArtikel = Lies<Artikel>("Artikel");
            liSeriennummern = Lies<Seriennummer>("Seriennummer");
            liBestand = Lies<Bestand>("Bestand");
            liStammplaetze = Lies<Stammplatz>("Stammplatz");
            liKonfig = Lies<Konfig>("Konfig");
            liSchablonen = Lies<Lagerschablone>("Lagerschablone");
            liPakete = Lies<VerkaufNS.VkLadelistepaketnr>("Paket");
            liLadelistebew = Lies<Ladelistebew>("Ladelistebew");
            liInventuren = Lies<InventurNS.IvLagerinventar>("Inventur");
            liProduktionen = Lies<ProduktionNS.Produktion>("Produktion");

            liArtikel.ForEach(q => q.Artikeltexte = new[] { new Artikeltexte { Sprid = "DE", Artbezeichnungnohtml = q.Artbezeichnung } });
            liSeriennummern.ForEach(q => q.Artikel = Artikel(q.Artid));
            liSchablonen.ForEach(q => { q.Depot = Depot(q.Depotid); q.Gegendepot = Depot(q.Gegendepotid); });
            liInventuren.ForEach(q => { q.Depot = Depot(q.Depotid); q.Lagerinvdatumvon = DateTime.Today.AddDays(q.TageVon); q.Lagerinvdatumbis = DateTime.Today.AddDays(q.TageBis); });
            liProduktionen.ForEach(q => q.Artkode = Artikel(q.Artid)?.Artkode);
        }

        internal Artikel Artikel(string inArtid) => liArtikel.FirstOrDefault(q => q.Artid == inArtid);

        internal Depot Depot(string inDepotid) => liDepots.FirstOrDefault(q => q.Depotid == inDepotid);

        internal Stellplatz Stellplatz(string inStplid) => liStellplaetze.FirstOrDefault(q => q.Stplid == inStplid);

        /// <summary>Throws for a key that is not configured.</summary>
        internal Konfig Konfig(string inSchluessel)
        {
            return liKonfig.FirstOrDefault(q => q.Schluessel == inSchluessel) ?? throw new Exception("Konfiguration " + inSchluessel + " nicht gefunden");
        }

        private IEnumerable<Bestand> Zeilen(string inArtid, string inSnid, string inDepotid, string inStplid)
        {
            return liBestand.Where(q => q.Artid == inArtid && q.Depotid == inDepotid && q.Stplid == inStplid && (inSnid == "" || q.Snid == inSnid));
        }

        internal double Verfuegbar(string inArtid, string inSnid, string inDepotid, string inStplid)
        {
            return Zeilen(inArtid, inSnid, inDepotid, inStplid).Sum(q => q.Menge);
        }

        /// <summary>
        /// Moves the quantity from the source stock, oldest first, to the target (none when
        /// inZieldepotid is null). Gives the refusal text, or null when it was moved.
        /// </summary>
        internal string Umbuchen(string inArtid, string inSnid, double inMenge, string inDepotid, string inStplid, string inZieldepotid, string inZielstplid)
        {
            double eVerfuegbar = Verfuegbar(inArtid, inSnid, inDepotid, inStplid);
            if (Math.Round(eVerfuegbar - inMenge, 3) < 0)
                return string.Format("Bestand nicht ausreichend: verfügbar {0:0.###}, gebucht {1:0.###}", eVerfuegbar, inMenge);
            double eRest = inMenge;
            DateTime dEingang = DateTime.Today;
            foreach (Bestand oZeile in Zeilen(inArtid, inSnid, inDepotid, inStplid).OrderBy(q => q.Eingangsdatum).ToList())
            {
                if (eRest <= 0)
                    break;
                double eTeil = Math.Min(eRest, oZeile.Menge);
                if (eRest == inMenge)
                    dEingang = oZeile.Eingangsdatum;
                oZeile.Menge = Math.Round(oZeile.Menge - eTeil, 3);
                eRest = Math.Round(eRest - eTeil, 3);
            }
            liBestand.RemoveAll(q => q.Menge <= 0);
            if (inZieldepotid != null)
            {
                Bestand oZiel = Zeilen(inArtid, inSnid, inZieldepotid, inZielstplid).FirstOrDefault(q => q.Snid == inSnid);
                if (oZiel == null)
                    liBestand.Add(oZiel = new Bestand { Artid = inArtid, Snid = inSnid, Depotid = inZieldepotid, Stplid = inZielstplid, Eingangsdatum = dEingang });
                oZiel.Menge = Math.Round(oZiel.Menge + inMenge, 3);
            }
            return null;
        }

        /// <summary>The package's positions, one per article and planned bin, summed over its loading lists.</summary>
        internal VerkaufNS.VkLadelistePosition[] Positionen(decimal inPaketnr)
        {
            return liLadelistebew.Where(q => q.Paketnr == inPaketnr).GroupBy(q => new { q.Artid, q.Stplid }).Select(g =>
            {
                Artikel oArtikel = Artikel(g.Key.Artid);
                Ladelistebew oErste = g.First();
                double eMengeErfasst = g.Sum(q => q.MengeErfasst);
                return new VerkaufNS.VkLadelistePosition
                {
                    ArtID = oArtikel.Artid,
                    ArtKode = oArtikel.Artkode,
                    ArtKode_Hauptartikel = oArtikel.Artkode_Hauptartikel,
                    ArtBez = oArtikel.Artbezeichnung,
                    Artikelklassifizierung = oArtikel.Klaid != null ? new Artikelklassifizierungen { Klaid = oArtikel.Klaid, Klakode = oArtikel.Klakode } : null,
                    Depotid = oErste.Depotid,
                    Stplid = g.Key.Stplid,
                    Stplkode = Stellplatz(g.Key.Stplid)?.Stplkode,
                    Masseinheit = oErste.Masseinheit,
                    Menge = g.Sum(q => q.Menge),
                    MengeErfasst = eMengeErfasst,
                    Vkumrechnung = oErste.Vkumrechnung,
                    VkMengeErfasst = oErste.Vkumrechnung != 0 ? Math.Round(eMengeErfasst / oErste.Vkumrechnung, 2) : eMengeErfasst
                };
            }).ToArray();
        }
    }
}
