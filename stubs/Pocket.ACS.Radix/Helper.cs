// Stand-in for the ERP client library's scan helpers: each is bound to an edit field and an info
// box, looks the field's text up through the proxies and writes the found item back; see README.
using System.Linq;
using System.Windows.Forms;
using Pocket.ACS.Radix.LagerNS;
using Pocket.ACS.Radix.StammdatenNS;

namespace Pocket.ACS.Radix
{
    public class ArtikelHelper
    {
        public enum ArtikelEditTextart { Artikelnummer, EAN, Bezeichnung, Artkode_Hauptartikel }

        public enum Masseinheitart { Grundeinheit, EkMasseinheit, VK, Vorschlagmasseinheit }

        private readonly TextBox edArtikel;
        private readonly ArtikelEditTextart eTextart;
        private readonly TextBox edBeschreibung;
        private readonly TextBox edMasseinheit;
        private readonly Masseinheitart eMasseinheitart;
        private readonly string sSprache;
        private readonly TextBox laInfo;

        public Artikel oArtikel;
        public string sLastError = "";

        public ArtikelHelper(TextBox inArtikel, ArtikelEditTextart inTextart, TextBox inBeschreibung, TextBox inMasseinheit, Masseinheitart inMasseinheitart, string inSprache, TextBox inInfo)
        {
            edArtikel = inArtikel;
            eTextart = inTextart;
            edBeschreibung = inBeschreibung;
            edMasseinheit = inMasseinheit;
            eMasseinheitart = inMasseinheitart;
            sSprache = inSprache;
            laInfo = inInfo;
        }

        public bool Execute()
        {
            Artikel oGefunden = null;
            StammdatenNS.ServiceResult oResult = StammdatenProxy.Try(q => q.GetArtikelFromScan(edArtikel.Text, ref oGefunden));
            if (!oResult.ResultOK)
            {
                sLastError = Common.GetErrorFromServiceResult(oResult, sSprache);
                laInfo.Text = sLastError;
                Clear();
                return false;
            }
            oArtikel = oGefunden;
            sLastError = "";
            string sBezeichnung = oArtikel.Artikeltexte?.FirstOrDefault(q => q.Sprid.Trim() == sSprache.Trim())?.Artbezeichnungnohtml ?? oArtikel.Artbezeichnung;
            switch (eTextart)
            {
                case ArtikelEditTextart.EAN:
                    edArtikel.Text = string.IsNullOrEmpty(oArtikel.Ean) ? oArtikel.Artkode : oArtikel.Ean;
                    break;
                case ArtikelEditTextart.Bezeichnung:
                    edArtikel.Text = oArtikel.Artkode + " - " + sBezeichnung;
                    break;
                case ArtikelEditTextart.Artkode_Hauptartikel:
                    edArtikel.Text = string.IsNullOrEmpty(oArtikel.Artkode_Hauptartikel) ? oArtikel.Artkode : oArtikel.Artkode_Hauptartikel;
                    break;
                default:
                    edArtikel.Text = oArtikel.Artkode;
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

        public void Clear()
        {
            oArtikel = null;
            edArtikel.Text = "";
            if (edBeschreibung != null)
                edBeschreibung.Text = "";
            if (edMasseinheit != null)
                edMasseinheit.Text = "";
        }
    }

    public class SeriennummerHelper
    {
        private readonly TextBox edSeriennummer;
        private readonly TextBox laInfo;
        private readonly string sSprache;

        public Seriennummer oSeriennummer;
        public string sLastError = "";

        public SeriennummerHelper(TextBox inSeriennummer, TextBox inInfo, string inSprache)
        {
            edSeriennummer = inSeriennummer;
            laInfo = inInfo;
            sSprache = inSprache;
        }

        /// <summary>Looks the serial up, of the article inArtid when that is not empty.</summary>
        public bool Execute(string inArtid)
        {
            Seriennummer oGefunden = null;
            StammdatenNS.ServiceResult oResult = StammdatenProxy.Try(q => q.GetSeriennummer(edSeriennummer.Text, inArtid, ref oGefunden));
            if (!oResult.ResultOK)
            {
                sLastError = Common.GetErrorFromServiceResult(oResult, sSprache);
                laInfo.Text = sLastError;
                Clear();
                return false;
            }
            oSeriennummer = oGefunden;
            sLastError = "";
            edSeriennummer.Text = oSeriennummer.Snseriennummer;
            return true;
        }

        public void Clear()
        {
            oSeriennummer = null;
            edSeriennummer.Text = "";
        }
    }

    public class StellplatzHelper
    {
        private readonly TextBox edStellplatz;
        private readonly TextBox laInfo;
        private readonly string sSprache;

        public Stellplatz oStellplatz;
        public string sLastError = "";

        public StellplatzHelper(TextBox inStellplatz, TextBox inInfo, string inSprache)
        {
            edStellplatz = inStellplatz;
            laInfo = inInfo;
            sSprache = inSprache;
        }

        /// <summary>Looks the bin up in the depot inDepotid.</summary>
        public bool Execute(string inDepotid)
        {
            Stellplatz oGefunden = null;
            LagerNS.ServiceResult oResult = LagerProxy.Try(q => q.GetStellplatz(edStellplatz.Text, inDepotid, ref oGefunden));
            if (!oResult.ResultOK)
            {
                sLastError = Common.GetErrorFromServiceResult(oResult, sSprache);
                laInfo.Text = sLastError;
                Clear();
                return false;
            }
            oStellplatz = oGefunden;
            sLastError = "";
            edStellplatz.Text = oStellplatz.Stplkode;
            return true;
        }

        public void Clear()
        {
            oStellplatz = null;
            edStellplatz.Text = "";
        }
    }
}
