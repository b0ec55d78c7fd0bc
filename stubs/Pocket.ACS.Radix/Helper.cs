// Stand-in for the ERP client library's scan helpers: each is bound to an edit field and an info
// box, looks the field's text up through the proxies and writes the found item back; see README.
using System.Linq;
using System.Windows.Forms;
using Pocket.ACS.Radix.LagerNS;
using Pocket.ACS.Radix.StammdatenNS;

namespace Pocket.ACS.Radix
{
    /// <summary>What the three helpers share: the edit field, the info box and the failure path.</summary>
    public abstract class ScanHelper
    {
        protected readonly TextBox edFeld;
        protected readonly TextBox laInfo;
        protected readonly string sSprache;

        public string sLastError = "";

        protected ScanHelper(TextBox inFeld, TextBox inInfo, string inSprache)
        {
            edFeld = inFeld;
            laInfo = inInfo;
            sSprache = inSprache;
        }

        /// <summary>Writes the service's refusal to the info box and clears; gives false.</summary>
        protected bool Fehler(ServiceResultBasis inResult)
        {
            sLastError = Common.GetErrorFromServiceResult(inResult, sSprache);
            laInfo.Text = sLastError;
            Clear();
            return false;
        }

        public abstract void Clear();
    }

    public class ArtikelHelper : ScanHelper
    {
        public enum ArtikelEditTextart { Artikelnummer, EAN, Bezeichnung, Artkode_Hauptartikel }

        public enum Masseinheitart { Grundeinheit, EkMasseinheit, VK, Vorschlagmasseinheit }

        private readonly ArtikelEditTextart eTextart;
        private readonly TextBox edBeschreibung;
        private readonly TextBox edMasseinheit;
        private readonly Masseinheitart eMasseinheitart;

        public Artikel oArtikel;

        public ArtikelHelper(TextBox inArtikel, ArtikelEditTextart inTextart, TextBox inBeschreibung, TextBox inMasseinheit, Masseinheitart inMasseinheitart, string inSprache, TextBox inInfo)
            : base(inArtikel, inInfo, inSprache)
        {
            eTextart = inTextart;
            edBeschreibung = inBeschreibung;
            edMasseinheit = inMasseinheit;
            eMasseinheitart = inMasseinheitart;
        }

        public bool Execute()
        {
            Artikel oGefunden = null;
            StammdatenNS.ServiceResult oResult = StammdatenProxy.Try(q => q.GetArtikelFromScan(edFeld.Text, ref oGefunden));
            if (!oResult.ResultOK)
                return Fehler(oResult);
            oArtikel = oGefunden;
            sLastError = "";
            string sBezeichnung = oArtikel.Artikeltexte?.FirstOrDefault(q => q.Sprid.Trim() == sSprache.Trim())?.Artbezeichnungnohtml ?? oArtikel.Artbezeichnung;
            switch (eTextart)
            {
                case ArtikelEditTextart.EAN:
                    edFeld.Text = string.IsNullOrEmpty(oArtikel.Ean) ? oArtikel.Artkode : oArtikel.Ean;
                    break;
                case ArtikelEditTextart.Bezeichnung:
                    edFeld.Text = oArtikel.Artkode + " - " + sBezeichnung;
                    break;
                case ArtikelEditTextart.Artkode_Hauptartikel:
                    edFeld.Text = string.IsNullOrEmpty(oArtikel.Artkode_Hauptartikel) ? oArtikel.Artkode : oArtikel.Artkode_Hauptartikel;
                    break;
                default:
                    edFeld.Text = oArtikel.Artkode;
                    break;
            }
            if (edBeschreibung != null)
                edBeschreibung.Text = sBezeichnung;
            if (edMasseinheit != null)
            {
                if (eMasseinheitart == Masseinheitart.Grundeinheit)
                    edMasseinheit.Text = oArtikel.Masskode;
                else if (eMasseinheitart == Masseinheitart.EkMasseinheit && !string.IsNullOrEmpty(oArtikel.Ekmasskode))
                    edMasseinheit.Text = oArtikel.Ekmasskode;
                else
                    edMasseinheit.Text = oArtikel.Vkmasskode ?? oArtikel.Masskode;
            }
            return true;
        }

        public override void Clear()
        {
            oArtikel = null;
            edFeld.Text = "";
            if (edBeschreibung != null)
                edBeschreibung.Text = "";
            if (edMasseinheit != null)
                edMasseinheit.Text = "";
        }
    }

    public class SeriennummerHelper : ScanHelper
    {
        public Seriennummer oSeriennummer;

        public SeriennummerHelper(TextBox inSeriennummer, TextBox inInfo, string inSprache)
            : base(inSeriennummer, inInfo, inSprache)
        {
        }

        /// <summary>Looks the serial up, of the article inArtid when that is not empty.</summary>
        public bool Execute(string inArtid)
        {
            Seriennummer oGefunden = null;
            StammdatenNS.ServiceResult oResult = StammdatenProxy.Try(q => q.GetSeriennummer(edFeld.Text, inArtid, ref oGefunden));
            if (!oResult.ResultOK)
                return Fehler(oResult);
            oSeriennummer = oGefunden;
            sLastError = "";
            edFeld.Text = oSeriennummer.Snseriennummer;
            return true;
        }

        public override void Clear()
        {
            oSeriennummer = null;
            edFeld.Text = "";
        }
    }

    public class StellplatzHelper : ScanHelper
    {
        public Stellplatz oStellplatz;

        public StellplatzHelper(TextBox inStellplatz, TextBox inInfo, string inSprache)
            : base(inStellplatz, inInfo, inSprache)
        {
        }

        /// <summary>Looks the bin up in the depot inDepotid.</summary>
        public bool Execute(string inDepotid)
        {
            Stellplatz oGefunden = null;
            LagerNS.ServiceResult oResult = LagerProxy.Try(q => q.GetStellplatz(edFeld.Text, inDepotid, ref oGefunden));
            if (!oResult.ResultOK)
                return Fehler(oResult);
            oStellplatz = oGefunden;
            sLastError = "";
            edFeld.Text = oStellplatz.Stplkode;
            return true;
        }

        public override void Clear()
        {
            oStellplatz = null;
            edFeld.Text = "";
        }
    }
}
