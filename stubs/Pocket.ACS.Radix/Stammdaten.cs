// Stand-in for the ERP client library's StammdatenNS (master data) types and service, answered
// from the in-memory store of the stand-in server (Store.cs); see README.
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace Pocket.ACS.Radix.StammdatenNS
{
    public class ServiceResult : ServiceResultBasis { }

    public class UserContext
    {
        public string UserCode { get; set; }
    }

    public class Artikel
    {
        public string Artid { get; set; }
        public string Artkode { get; set; }
        public string Artkode_Hauptartikel { get; set; }
        public string Artsuchtext { get; set; }
        public string Artbezeichnung { get; set; }
        public string Artbezeichnung_Hauptartikel { get; set; }
        public string Masskode { get; set; }
        public string Vkmasskode { get; set; }
        /// <summary>1: the article is kept by serial number.</summary>
        public int Artseriennummer { get; set; }
        /// <summary>Purchase unit in base units; 0 when there is none.</summary>
        public double Ekumrechnung { get; set; }
        public Artikeltexte[] Artikeltexte { get; set; }
        internal string Ean { get; set; }
        internal string Ekmasskode { get; set; }
        internal string Klaid { get; set; }
        internal string Klakode { get; set; }
    }

    public class Artikeltexte
    {
        public string Sprid { get; set; }
        public string Artbezeichnungnohtml { get; set; }
    }

    public class Artikelklassifizierungen
    {
        public string Klaid { get; set; }
        public string Klakode { get; set; }
    }

    public class Seriennummer
    {
        public string Snid { get; set; }
        public string Snseriennummer { get; set; }
        public Artikel Artikel { get; set; }
        internal string Artid { get; set; }
    }

    public class EAN128Barcode
    {
        public int Art { get; set; }
        public string Kodex { get; set; }
        public string Snnummer { get; set; }
        public DateTime Herstellerdatum { get; set; }
        public DateTime Packdatum { get; set; }
        public double Menge { get; set; }
    }

    public class StammdatenService
    {
        private readonly Store oStore = Store.Aktuell;

        /// <summary>Finds the article by its code, its main article's code or its EAN.</summary>
        public ServiceResult GetArtikelFromScan(string inScan, ref Artikel outArtikel)
        {
            string sScan = (inScan ?? "").Trim();
            outArtikel = oStore.liArtikel.FirstOrDefault(q => string.Equals(q.Artkode, sScan, StringComparison.OrdinalIgnoreCase))
                ?? oStore.liArtikel.FirstOrDefault(q => string.Equals(q.Artkode_Hauptartikel, sScan, StringComparison.OrdinalIgnoreCase) || q.Ean == sScan);
            return new ServiceResult { ResultOK = outArtikel != null, Message = outArtikel == null ? "Artikel " + sScan + " nicht gefunden" : "" };
        }

        /// <summary>Finds the serial, of the article inArtid when that is not empty.</summary>
        public ServiceResult GetSeriennummer(string inSeriennummer, string inArtid, ref Seriennummer outSeriennummer)
        {
            string sNummer = (inSeriennummer ?? "").Trim();
            outSeriennummer = oStore.liSeriennummern.FirstOrDefault(q => string.Equals(q.Snseriennummer, sNummer, StringComparison.OrdinalIgnoreCase)
                && (string.IsNullOrEmpty(inArtid) || q.Artid == inArtid));
            return new ServiceResult { ResultOK = outSeriennummer != null, Message = outSeriennummer == null ? "Seriennummer " + sNummer + " nicht gefunden" : "" };
        }

        /// <summary>Reads a GS1 text such as "(01)04012345000016(21)SN1(13)261201(37)5".</summary>
        public EAN128Barcode DecodeEAN128(string inBarcode)
        {
            EAN128Barcode oBarcode = new EAN128Barcode { Art = 2, Kodex = inBarcode, Herstellerdatum = DateTime.MinValue, Packdatum = DateTime.MinValue };
            foreach (Match m in Regex.Matches(inBarcode, @"\((\d{2})\)([^(]*)"))
            {
                string sWert = m.Groups[2].Value.Trim();
                switch (m.Groups[1].Value)
                {
                    case "01":
                        Artikel oArtikel = oStore.liArtikel.FirstOrDefault(q => q.Ean == sWert || q.Ean == sWert.TrimStart('0'));
                        oBarcode.Kodex = oArtikel != null ? oArtikel.Artkode : sWert;
                        break;
                    case "21":
                        oBarcode.Snnummer = sWert;
                        break;
                    case "11":
                        oBarcode.Herstellerdatum = DateTime.ParseExact(sWert, "yyMMdd", CultureInfo.InvariantCulture);
                        break;
                    case "13":
                        oBarcode.Packdatum = DateTime.ParseExact(sWert, "yyMMdd", CultureInfo.InvariantCulture);
                        break;
                    case "30":
                    case "37":
                        oBarcode.Menge = double.Parse(sWert, CultureInfo.InvariantCulture);
                        break;
                }
            }
            return oBarcode;
        }
    }
}
