// Stand-in for the ERP client library's BenutzerNS (users, log) types and service, answered from
// the in-memory store of the stand-in server (Store.cs); see README.
using System;
using System.Linq;

namespace Pocket.ACS.Radix.BenutzerNS
{
    public class ServiceResult : ServiceResultBasis { }

    public class UserContext
    {
        public string UserCode { get; set; }
    }

    public class Benutzer
    {
        public string Benutzerid { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        internal string Passwort { get; set; }
    }

    public class BenutzerService
    {
        private readonly Store oStore = Store.Aktuell;

        public ServiceResult GetBenutzer(string inCode, ref Benutzer outBenutzer)
        {
            outBenutzer = oStore.liBenutzer.FirstOrDefault(q => string.Equals(q.Code, inCode, StringComparison.OrdinalIgnoreCase));
            return new ServiceResult { ResultOK = outBenutzer != null, Message = outBenutzer == null ? "Benutzer " + inCode + " nicht gefunden" : "" };
        }

        /// <summary>Keeps the entry and writes it as one line to standard output.</summary>
        public ServiceResult CreateProtokollEintrag(UserContext inUserContext, string inModul, string inFunktion, string inText)
        {
            string sZeile = string.Format("{0:yyyy-MM-dd HH:mm:ss} {1} {2} {3} {4}", DateTime.Now, inUserContext?.UserCode, inModul, inFunktion, inText);
            oStore.liProtokoll.Add(sZeile);
            Console.WriteLine(sZeile);
            return new ServiceResult { ResultOK = true };
        }
    }
}
