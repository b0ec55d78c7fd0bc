// Stand-in for the ERP client library's LagerNS (stock) types and service, answered from the
// in-memory store of the stand-in server (Store.cs); see README.
using System;
using System.Linq;

namespace Pocket.ACS.Radix.LagerNS
{
    public class ServiceResult : ServiceResultBasis { }

    public class UserContext
    {
        public string UserCode { get; set; }
    }

    public class Depot
    {
        public string Depotid { get; set; }
        public string Depotkode { get; set; }
        /// <summary>1: the depot keeps its stock per bin.</summary>
        public int Depotsummejestellplatz { get; set; }
        public ServiceResult Result { get; set; }
    }

    public class Stellplatz
    {
        public string Stplid { get; set; }
        public string Stplkode { get; set; }
        public string Depotid { get; set; }
        internal int InLadelistennichtvorschlagen { get; set; }
    }

    public class Stellplatzsumme
    {
        public Stellplatz Stellplatz { get; set; }
        public StammdatenNS.Artikel Artikel { get; set; }
        public StammdatenNS.Seriennummer Seriennummer { get; set; }
        public double Menge { get; set; }
        public DateTime Eingangsdatum { get; set; }
    }

    public class Artikellagermenge
    {
        public double Menge { get; set; }
    }

    public class Lagerschablone
    {
        public string Lagerschabid { get; set; }
        public Depot Depot { get; set; }
        public Depot Gegendepot { get; set; }
        internal string Schluessel { get; set; }
        internal string Depotid { get; set; }
        internal string Gegendepotid { get; set; }
    }

    public class Lagerbewegung
    {
        public string Lagerid { get; set; }
        internal string Otherid { get; set; }
        internal int Anzahl { get; set; }
    }

    public enum KontrolleVerfuegbarkeit { Ja, Bestand, Bestandskontrolle, OnlyControlWhenNotOk }

    public class StellplatzlisteFilter
    {
        public string Artid { get; set; }
        public string Depotid { get; set; }
        public string Stplid { get; set; }
        public string StellplatzkodesZuIgnorieren { get; set; }
        public int Verfuegbar { get; set; }
        public bool VerfuegbarSpecified { get; set; }
        public LocationNS.Stellplatzstatus Stellplatzstatus { get; set; }
        public bool StellplatzstatusSpecified { get; set; }
        public int InLadelistennichtvorschlagen { get; set; }
        public bool InLadelistennichtvorschlagenSpecified { get; set; }
    }

    public class LagerService
    {
        private readonly Store oStore = Store.Aktuell;

        private static ServiceResult Antwort(string inFehler)
        {
            return new ServiceResult { ResultOK = inFehler == null, Message = inFehler ?? "" };
        }

        public ServiceResult GetDepotList(bool inNurAktive, bool inNurAktiveSpecified, ref Depot[] outDepots)
        {
            outDepots = oStore.liDepots.ToArray();
            return Antwort(null);
        }

        /// <summary>Throws for a key that is not configured.</summary>
        public Depot GetDepotAusKonfig(string inSchluessel)
        {
            Depot oDepot = oStore.Depot(oStore.Konfig(inSchluessel).Depotid);
            oDepot.Result = Antwort(null);
            return oDepot;
        }

        public ServiceResult GetStellplatzAusKonfig(string inSchluessel, ref Stellplatz outStellplatz)
        {
            outStellplatz = oStore.Stellplatz(oStore.Konfig(inSchluessel).Stplid);
            return Antwort(outStellplatz == null ? "Kein Stellplatz für " + inSchluessel + " konfiguriert" : null);
        }

        public ServiceResult GetLagerschabloneAusKonfig(string inSchluessel, ref Lagerschablone outLagerschablone)
        {
            outLagerschablone = oStore.liSchablonen.FirstOrDefault(q => q.Schluessel == inSchluessel);
            return Antwort(outLagerschablone == null ? "Lagerschablone " + inSchluessel + " nicht gefunden" : null);
        }

        public ServiceResult GetStellplatz(string inStplkode, string inDepotid, ref Stellplatz outStellplatz)
        {
            outStellplatz = oStore.liStellplaetze.FirstOrDefault(q => q.Depotid == inDepotid && string.Equals(q.Stplkode, inStplkode.Trim(), StringComparison.OrdinalIgnoreCase));
            return Antwort(outStellplatz == null ? "Stellplatz " + inStplkode + " nicht gefunden" : null);
        }

        public ServiceResult GetStellplatzVonArtikelDepot(string inArtid, string inDepotid, ref Stellplatz outStellplatz)
        {
            Stammplatz oStammplatz = oStore.liStammplaetze.FirstOrDefault(q => q.Artid == inArtid && q.Depotid == inDepotid);
            outStellplatz = oStammplatz == null ? null : oStore.Stellplatz(oStammplatz.Stplid);
            return Antwort(outStellplatz == null ? "Kein Stellplatz für Artikel im Depot" : null);
        }

        public ServiceResult GetArtikelLagermenge(string inArtid, string inDepotid, string inStplid, ref Artikellagermenge outArtikellagermenge)
        {
            outArtikellagermenge = new Artikellagermenge
            {
                Menge = oStore.liBestand.Where(q => q.Artid == inArtid && q.Depotid == inDepotid && (string.IsNullOrEmpty(inStplid) || q.Stplid == inStplid)).Sum(q => q.Menge)
            };
            return Antwort(null);
        }

        public ServiceResult GetStellplatzsumme(string inStplid, string inArtid, string inSnid, ref Stellplatzsumme outStellplatzsumme)
        {
            var liBestand = oStore.liBestand.Where(q => q.Stplid == inStplid && q.Artid == inArtid && (string.IsNullOrEmpty(inSnid) || q.Snid == inSnid)).ToList();
            outStellplatzsumme = new Stellplatzsumme
            {
                Stellplatz = oStore.Stellplatz(inStplid),
                Artikel = oStore.Artikel(inArtid),
                Menge = liBestand.Sum(q => q.Menge),
                Eingangsdatum = liBestand.Select(q => q.Eingangsdatum).DefaultIfEmpty(DateTime.MinValue).Min()
            };
            return Antwort(null);
        }

        /// <summary>One entry per bin, article and serial that holds stock and passes the filter.</summary>
        public ServiceResult GetStellplatzsummeList(StellplatzlisteFilter inFilter, ref Stellplatzsumme[] outListe)
        {
            var liIgnorieren = (inFilter.StellplatzkodesZuIgnorieren ?? "").Split(',').Select(q => q.Trim()).ToList();
            outListe = oStore.liBestand
                .Where(q => q.Menge > 0 && !string.IsNullOrEmpty(q.Stplid))
                .Where(q => string.IsNullOrEmpty(inFilter.Artid) || q.Artid == inFilter.Artid)
                .Where(q => string.IsNullOrEmpty(inFilter.Depotid) || q.Depotid == inFilter.Depotid)
                .Where(q => string.IsNullOrEmpty(inFilter.Stplid) || q.Stplid == inFilter.Stplid)
                .GroupBy(q => new { q.Stplid, q.Artid, q.Snid })
                .Select(g => new Stellplatzsumme
                {
                    Stellplatz = oStore.Stellplatz(g.Key.Stplid),
                    Artikel = oStore.Artikel(g.Key.Artid),
                    Seriennummer = oStore.liSeriennummern.FirstOrDefault(q => q.Snid == g.Key.Snid),
                    Menge = g.Sum(q => q.Menge),
                    Eingangsdatum = g.Min(q => q.Eingangsdatum)
                })
                .Where(q => !liIgnorieren.Contains(q.Stellplatz.Stplkode))
                .Where(q => !inFilter.InLadelistennichtvorschlagenSpecified || inFilter.InLadelistennichtvorschlagen != 1 || q.Stellplatz.InLadelistennichtvorschlagen != 1)
                .ToArray();
            return Antwort(null);
        }

        public ServiceResult SetStellplatzSummeneEingangsdatum(string inStplid, string inArtid, DateTime inDatum, bool inDatumSpecified, UserContext inUserContext)
        {
            var liBestand = oStore.liBestand.Where(q => q.Stplid == inStplid && q.Artid == inArtid).ToList();
            liBestand.ForEach(q => q.Eingangsdatum = inDatum);
            return Antwort(liBestand.Count == 0 ? "Kein Bestand auf Stellplatz" : null);
        }

        public ServiceResult CreateLagerbuchung(string inArtid, string inLagerevid, string inSnid, decimal inMenge, bool inIstEingang,
            string inDepotid, string inStplid, string inZieldepotid, string inZielstplid, string inLagerschabid,
            string inSchablonensatzid, string inOtherid, KontrolleVerfuegbarkeit inKontrolle, bool inPositiveBuchung,
            UserContext inUserContext, ref Lagerbewegung outLagerbewegung)
        {
            return CreateLagerbuchungOrAddLagerbewegung("", inArtid, "", inSnid, inMenge, inIstEingang, inDepotid, inStplid,
                inZieldepotid, inZielstplid, inLagerschabid, inSchablonensatzid, inOtherid, inKontrolle, inPositiveBuchung,
                inUserContext, ref outLagerbewegung);
        }

        /// <summary>Moves the quantity from the source to the target; adds to the booking inLagerid when given.</summary>
        public ServiceResult CreateLagerbuchungOrAddLagerbewegung(string inLagerid, string inArtid, string inTabtext, string inSnid,
            decimal inMenge, bool inIstEingang, string inDepotid, string inStplid, string inZieldepotid, string inZielstplid,
            string inLagerschabid, string inSchablonensatzid, string inOtherid, KontrolleVerfuegbarkeit inKontrolle,
            bool inPositiveBuchung, UserContext inUserContext, ref Lagerbewegung outLagerbewegung)
        {
            StammdatenNS.Artikel oArtikel = oStore.Artikel(inArtid);
            Depot oZieldepot = oStore.Depot(inZieldepotid);
            Lagerbewegung oBuchung = string.IsNullOrEmpty(inLagerid) ? new Lagerbewegung { Lagerid = "LB" + (oStore.liBuchungen.Count + 1), Otherid = inOtherid } : oStore.liBuchungen.FirstOrDefault(q => q.Lagerid == inLagerid);
            string sFehler = null;
            if (!oStore.liSchablonen.Any(q => q.Lagerschabid == inLagerschabid))
                sFehler = "Lagerschablone nicht gefunden";
            else if (oBuchung == null)
                sFehler = "Lagerbuchung " + inLagerid + " nicht gefunden";
            else if (oArtikel == null)
                sFehler = "Artikel nicht gefunden";
            else if (oArtikel.Artseriennummer == 1 && string.IsNullOrEmpty(inSnid))
                sFehler = "Seriennummer fehlt";
            else if (inMenge <= 0)
                sFehler = "Menge muss größer 0 sein";
            else if (oZieldepot == null || (oZieldepot.Depotsummejestellplatz == 1 && oStore.Stellplatz(inZielstplid) == null))
                sFehler = "Zieldepot oder Zielstellplatz fehlt";
            else
                sFehler = oStore.Umbuchen(inArtid, inSnid ?? "", (double)inMenge, inDepotid, inStplid ?? "", inZieldepotid, inZielstplid ?? "");
            if (sFehler == null)
            {
                if (oBuchung.Anzahl++ == 0)
                    oStore.liBuchungen.Add(oBuchung);
                outLagerbewegung = oBuchung;
            }
            return Antwort(sFehler);
        }
    }
}

namespace Pocket.ACS.Radix.LocationNS
{
    public enum Stellplatzstatus { Bestandsfuehrend }
}
