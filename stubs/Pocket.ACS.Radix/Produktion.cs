// Stand-in for the ERP client library's ProduktionNS (production orders) types and service,
// answered from the in-memory store of the stand-in server (Store.cs); see README.
using System.Linq;

namespace Pocket.ACS.Radix.ProduktionNS
{
    public class ServiceResult : ServiceResultBasis { }

    public class UserContext
    {
        public string UserCode { get; set; }
    }

    public class Produktion
    {
        public string Prodid { get; set; }
        public string Prodkey { get; set; }
        public string Artid { get; set; }
        public string Artkode { get; set; }
        internal int Offen { get; set; }
    }

    public class ProduktionFilter
    {
        public bool inNurOffene { get; set; }
        public bool inNurOffeneSpecified { get; set; }
        public bool inCheckZusatzfeld { get; set; }
        public bool inCheckZusatzfeldSpecified { get; set; }
    }

    public class ProduktionService
    {
        private readonly Store oStore = Store.Aktuell;

        public ServiceResult GetProduktionenList(ProduktionFilter inFilter, UserContext inUserContext, ref Produktion[] outProduktionen)
        {
            outProduktionen = oStore.liProduktionen.Where(q => !(inFilter.inNurOffene && inFilter.inNurOffeneSpecified) || q.Offen == 1).ToArray();
            return new ServiceResult { ResultOK = true };
        }
    }
}
