// Stand-in for the ERP client library's InventurNS (stocktake) types and service, answered from
// the in-memory store of the stand-in server (Store.cs); see README.
using System;
using System.Linq;
using Pocket.ACS.Radix.LagerNS;

namespace Pocket.ACS.Radix.InventurNS
{
    public class ServiceResult : ServiceResultBasis { }

    public class UserContext
    {
        public string UserCode { get; set; }
    }

    public class IvLagerinventar
    {
        public string Lagerinvid { get; set; }
        public string Lagerinvkode { get; set; }
        public string Lagerinvbezeichnung1 { get; set; }
        public Depot Depot { get; set; }
        public DateTime Lagerinvdatumvon { get; set; }
        public DateTime Lagerinvdatumbis { get; set; }
        /// <summary>Set when the stocktake could not be read.</summary>
        public string Error { get; set; }
        internal string Depotid { get; set; }
        internal int TageVon { get; set; }
        internal int TageBis { get; set; }
    }

    public class Inventur
    {
        private readonly Store oStore = Store.Aktuell;

        public IvLagerinventar GetLagerinventarFromScan(string inKode)
        {
            return oStore.liInventuren.FirstOrDefault(q => string.Equals(q.Lagerinvkode, inKode.Trim(), StringComparison.OrdinalIgnoreCase))
                ?? new IvLagerinventar { Error = "Inventur " + inKode + " nicht gefunden" };
        }

        /// <summary>Empty when the bin is the article's usual bin or holds it already, else a question.</summary>
        public string CheckStellplatzOkForInventar(string inDepotid, string inStplid, string inArtid)
        {
            if (oStore.liStammplaetze.Any(q => q.Artid == inArtid && q.Depotid == inDepotid && q.Stplid == inStplid)
                || oStore.liBestand.Any(q => q.Artid == inArtid && q.Stplid == inStplid))
                return "";
            return "Artikel ist nicht auf diesem Stellplatz. Trotzdem speichern?";
        }

        /// <summary>Keeps a counted line; inStplid is null for a depot kept without bins.</summary>
        public ServiceResult CreateLagerinventarbewegung(string inLagerinvid, DateTime inDatum, bool inDatumSpecified, string inArtid,
            string inSeriennummer, string inStplid, decimal inMenge, bool inMengeSpecified)
        {
            IvLagerinventar oInventur = oStore.liInventuren.FirstOrDefault(q => q.Lagerinvid == inLagerinvid);
            StammdatenNS.Artikel oArtikel = oStore.Artikel(inArtid);
            Stellplatz oStellplatz = oStore.Stellplatz(inStplid);
            string sFehler = null;
            if (oInventur == null || oArtikel == null)
                sFehler = "Inventur oder Artikel nicht gefunden";
            else if (inDatum.Date < oInventur.Lagerinvdatumvon || inDatum.Date > oInventur.Lagerinvdatumbis)
                sFehler = "Datum außerhalb des Inventurzeitraums";
            else if (oArtikel.Artseriennummer == 1 && !oStore.liSeriennummern.Any(q => q.Artid == inArtid && string.Equals(q.Snseriennummer, (inSeriennummer ?? "").Trim(), StringComparison.OrdinalIgnoreCase)))
                sFehler = "Seriennummer " + inSeriennummer + " unbekannt";
            else if (!string.IsNullOrEmpty(inStplid) && (oStellplatz == null || oStellplatz.Depotid != oInventur.Depot.Depotid))
                sFehler = "Stellplatz gehört nicht zum Inventurdepot";
            else
                oStore.liInventurzeilen.Add(new Inventurzeile { Lagerinvid = inLagerinvid, Datum = inDatum, Artid = inArtid, Seriennummer = inSeriennummer, Stplid = inStplid, Menge = inMenge });
            return new ServiceResult { ResultOK = sFehler == null, Message = sFehler ?? "" };
        }
    }
}
