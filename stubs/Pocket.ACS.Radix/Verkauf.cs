// Stand-in for the ERP client library's VerkaufNS (loading lists) types and service, answered
// from the in-memory store of the stand-in server (Store.cs); see README.
using System;
using System.Linq;
using Pocket.ACS.Radix.StammdatenNS;

namespace Pocket.ACS.Radix.VerkaufNS
{
    public class ServiceResult : ServiceResultBasis { }

    public class UserContext
    {
        public string UserCode { get; set; }
    }

    public enum Kommissionierzustand { KomZustand1 }

    public enum YesNo { Yes }

    public class VkLadelistepaketnr
    {
        public decimal Paketnr { get; set; }
        public string Fakturierschablone { get; set; }
        public int Anzahlladelisten { get; set; }
        internal bool Ausgeliefert { get; set; }
        internal Kommissionierzustand Zustand { get; set; }
    }

    /// <summary>A position of a package: one article on one planned bin, summed over its loading lists.</summary>
    public class VkLadelistePosition
    {
        public string ArtID { get; set; }
        public string ArtKode { get; set; }
        public string ArtKode_Hauptartikel { get; set; }
        public string ArtBez { get; set; }
        public string ArtBez_Hauptartikel { get; set; }
        public string ArtBeschreibung { get; set; }
        public string ArtBeschreibung_Hauptartikel { get; set; }
        public Artikelklassifizierungen Artikelklassifizierung { get; set; }
        public string Depotid { get; set; }
        public string Stplid { get; set; }
        public string Stplkode { get; set; }
        public string Sortkey { get; set; }
        public string Masseinheit { get; set; }
        public double Menge { get; set; }
        public double MengeErfasst { get; set; }
        public double Vkumrechnung { get; set; }
        public double VkMengeErfasst { get; set; }
    }

    public class LadelistebewSaveParameters
    {
        public string inVklfsbewID { get; set; }
        public string inVklfsstuid { get; set; }
        public decimal inVklfsladelistenpaketnr { get; set; }
        public bool inVklfsladelistenpaketnrSpecified { get; set; }
        public string inStellplatzID { get; set; }
        public string inStellplatzIDSoll { get; set; }
        public string inArtikelID { get; set; }
        public string inSeriennummerID { get; set; }
        public decimal inMenge { get; set; }
        public bool inMengeSpecified { get; set; }
        public YesNo inUseKollonummern { get; set; }
        public bool inUseKollonummernSpecified { get; set; }
        public string inKollonummerToUse { get; set; }
        public int inWertBewnumoption1 { get; set; }
        public bool inWertBewnumoption1Specified { get; set; }
        public string inBemerkung { get; set; }
    }

    public class Kommissionierungsinfo
    {
        public string Artid { get; set; }
        public double Menge { get; set; }
    }

    public class VerkaufService
    {
        private readonly Store oStore = Store.Aktuell;

        private static ServiceResult Antwort(string inFehler)
        {
            return new ServiceResult { ResultOK = inFehler == null, Message = inFehler ?? "" };
        }

        private VkLadelistepaketnr Paket(decimal inPaketnr)
        {
            VkLadelistepaketnr oPaket = oStore.liPakete.FirstOrDefault(q => q.Paketnr == inPaketnr);
            if (oPaket == null)
                throw new Exception("Ladelistenpaket " + inPaketnr + " nicht gefunden");
            return oPaket;
        }

        /// <summary>The packages not yet delivered.</summary>
        public ServiceResult GetLadelistenpaketnrListe(bool inNurOffene, bool inNurOffeneSpecified, ref VkLadelistepaketnr[] outPakete)
        {
            outPakete = oStore.liPakete.Where(q => !q.Ausgeliefert).ToArray();
            foreach (VkLadelistepaketnr oPaket in outPakete)
                oPaket.Anzahlladelisten = oStore.liLadelistebew.Where(q => q.Paketnr == oPaket.Paketnr).Select(q => q.Ladeliste).Distinct().Count();
            return Antwort(null);
        }

        public ServiceResult GetLadelisteBewegungenGroupedByPaketnr(decimal inPaketnr, bool inPaketnrSpecified, string inSprache, int inArt, bool inArtSpecified, out VkLadelistePosition[] outPositionen)
        {
            Paket(inPaketnr);
            outPositionen = oStore.Positionen(inPaketnr);
            return Antwort(null);
        }

        public ServiceResult SetLadelistDokzustandKommissionierungByPaketnr(decimal inPaketnr, bool inPaketnrSpecified, Kommissionierzustand inZustand, bool inZustandSpecified, UserContext inUserContext)
        {
            Paket(inPaketnr).Zustand = inZustand;
            return Antwort(null);
        }

        /// <summary>Books a picked quantity on the positions of the article and planned bin.</summary>
        public ServiceResult SetLadelistebew(LadelistebewSaveParameters inParameter, UserContext inUserContext, out Kommissionierungsinfo[] outKommissionierungsinfo)
        {
            outKommissionierungsinfo = null;
            Paket(inParameter.inVklfsladelistenpaketnr);
            var liBew = oStore.liLadelistebew.Where(q => q.Paketnr == inParameter.inVklfsladelistenpaketnr && q.Artid == inParameter.inArtikelID && q.Stplid == inParameter.inStellplatzIDSoll).ToList();
            Seriennummer oSeriennummer = oStore.liSeriennummern.FirstOrDefault(q => q.Snid == inParameter.inSeriennummerID);
            double eMenge = (double)inParameter.inMenge;
            if (liBew.Count == 0)
                return Antwort("Artikel nicht auf dem Ladelistenpaket");
            if (!string.IsNullOrEmpty(inParameter.inSeriennummerID) && (oSeriennummer == null || oSeriennummer.Artid != inParameter.inArtikelID))
                return Antwort("Seriennummer gehört nicht zum Artikel");
            if (eMenge <= 0 || eMenge > liBew.Sum(q => q.Menge - q.MengeErfasst))
                return Antwort("Menge größer als offene Menge");
            LagerNS.Stellplatz oStellplatz = oStore.Stellplatz(inParameter.inStellplatzID);
            var liInfo = new System.Collections.Generic.List<Kommissionierungsinfo>();
            foreach (Ladelistebew oBew in liBew.Where(q => q.Menge > q.MengeErfasst))
            {
                double eTeil = Math.Min(eMenge, oBew.Menge - oBew.MengeErfasst);
                if (eTeil <= 0)
                    break;
                oBew.MengeErfasst += eTeil;
                oBew.liEntnahmen.Add(new Bestand { Artid = oBew.Artid, Snid = inParameter.inSeriennummerID ?? "", Depotid = oStellplatz?.Depotid ?? oBew.Depotid, Stplid = inParameter.inStellplatzID, Menge = eTeil });
                liInfo.Add(new Kommissionierungsinfo { Artid = oBew.Artid, Menge = eTeil });
                eMenge -= eTeil;
            }
            outKommissionierungsinfo = liInfo.ToArray();
            return Antwort(null);
        }

        /// <summary>The positions whose picked quantity differs from the list.</summary>
        public ServiceResult CheckLadeListeDifferenzen(string inLadeliste, decimal inPaketnr, bool inPaketnrSpecified, Kommissionierzustand inZustand, bool inZustandSpecified, out VkLadelistePosition[] outDifferenzen)
        {
            Paket(inPaketnr);
            outDifferenzen = oStore.Positionen(inPaketnr).Where(q => q.Menge != q.MengeErfasst).ToArray();
            return Antwort(null);
        }

        /// <summary>Delivers the package; with inUmbuchung the picked quantities leave the bins they came from.</summary>
        public ServiceResult AusliefernLadelisteByPaketnr(decimal inPaketnr, bool inPaketnrSpecified, bool inUmbuchung, bool inUmbuchungSpecified, Kommissionierzustand inZustand, bool inZustandSpecified, UserContext inUserContext, out VkLadelistePosition[] outPositionen)
        {
            VkLadelistepaketnr oPaket = Paket(inPaketnr);
            outPositionen = oStore.Positionen(inPaketnr);
            if (inUmbuchung)
            {
                var liEntnahmen = oStore.liLadelistebew.Where(q => q.Paketnr == inPaketnr).SelectMany(q => q.liEntnahmen).ToList();
                var oFehlend = liEntnahmen.GroupBy(q => new { q.Artid, q.Snid, q.Depotid, q.Stplid })
                    .FirstOrDefault(g => oStore.Verfuegbar(g.Key.Artid, g.Key.Snid, g.Key.Depotid, g.Key.Stplid) < g.Sum(q => q.Menge));
                if (oFehlend != null)
                    return Antwort("Bestand nicht ausreichend auf Stellplatz " + oStore.Stellplatz(oFehlend.Key.Stplid)?.Stplkode);
                foreach (Bestand oEntnahme in liEntnahmen)
                    oStore.Umbuchen(oEntnahme.Artid, oEntnahme.Snid, oEntnahme.Menge, oEntnahme.Depotid, oEntnahme.Stplid, null, null);
            }
            oPaket.Ausgeliefert = true;
            return Antwort(null);
        }

        /// <summary>The open positions whose planned bin holds less than their open quantity; "No Data" when there are none.</summary>
        public ServiceResult GetLadelisteBewegungenOffenByPaketNrNichtVerfuegbar(decimal inPaketnr, bool inPaketnrSpecified, ref VkLadelistePosition[] outPositionen)
        {
            Paket(inPaketnr);
            outPositionen = oStore.Positionen(inPaketnr).Where(q => q.Menge > q.MengeErfasst
                && oStore.liBestand.Where(b => b.Stplid == q.Stplid && b.Artid == q.ArtID).Sum(b => b.Menge) < q.Menge - q.MengeErfasst).ToArray();
            if (outPositionen.Length == 0)
            {
                outPositionen = null;
                return Antwort("No Data");
            }
            return Antwort(null);
        }
    }
}
