// Stand-in for the ERP client library Pocket.ACS.Radix (settings, ini file, proxies, helpers of
// the client side). The real library and its server cannot be had; see README.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Pocket.ACS.Radix
{
    public static class ACS
    {
        /// <summary>Ini file beside the program, named after the name given to Common.LoadSettings.</summary>
        public static class Config
        {
            internal static string sDatei = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Pocket.ini");

            public static string ReadConfig(string inSection, string inKey, string inDefault = "")
            {
                string sSection = "";
                if (File.Exists(sDatei))
                {
                    foreach (string sZeile in File.ReadAllLines(sDatei).Select(q => q.Trim()))
                    {
                        if (sZeile.StartsWith("["))
                            sSection = sZeile.Trim('[', ']');
                        else if (sSection == inSection && sZeile.StartsWith(inKey + "="))
                            return sZeile.Substring(inKey.Length + 1);
                    }
                }
                return inDefault;
            }

            public static void WriteConfig(string inSection, string inKey, string inValue)
            {
                List<string> liZeilen = File.Exists(sDatei) ? File.ReadAllLines(sDatei).ToList() : new List<string>();
                int i = liZeilen.IndexOf("[" + inSection + "]");
                if (i < 0)
                {
                    liZeilen.Add("[" + inSection + "]");
                    i = liZeilen.Count - 1;
                }
                i++;
                while (i < liZeilen.Count && !liZeilen[i].StartsWith("[") && !liZeilen[i].StartsWith(inKey + "="))
                    i++;
                if (i < liZeilen.Count && liZeilen[i].StartsWith(inKey + "="))
                    liZeilen[i] = inKey + "=" + inValue;
                else
                    liZeilen.Insert(i, inKey + "=" + inValue);
                File.WriteAllLines(sDatei, liZeilen);
            }
        }
    }

    public class CommonSetting
    {
        /// <summary>Address of the service; for the stand-in the path of its XML data file.</summary>
        public string WebService = "";
        public string User = "";
        public string UserID = "";
        public string DepotIDStandard = "";
        public int Aufloesung = 0;
        public BenutzerNS.UserContext oUserContext;

        internal static CommonSetting Current;

        protected virtual void ReadSettings()
        {
            this.WebService = ACS.Config.ReadConfig("Server", "WebService");
        }

        protected virtual void WriteSettings()
        {
            ACS.Config.WriteConfig("Server", "WebService", this.WebService);
        }

        internal void Lesen()
        {
            this.ReadSettings();
        }

        public void SaveSettings()
        {
            this.WriteSettings();
        }
    }

    public abstract class ServiceResultBasis
    {
        public bool ResultOK { get; set; }
        public string Exceptionmessage { get; set; } = "";
        public string Message { get; set; } = "";
    }

    public static class Common
    {
        public static T LoadSettings<T>(string inName) where T : CommonSetting, new()
        {
            ACS.Config.sDatei = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, inName + ".ini");
            T oSettings = new T();
            oSettings.Lesen();
            CommonSetting.Current = oSettings;
            return oSettings;
        }

        public static void SetFormSize(Form inForm)
        {
            inForm.Size = Screen.PrimaryScreen.WorkingArea.Size;
        }

        public static string GetErrorFromServiceResult(ServiceResultBasis inResult, string inSprache)
        {
            return !string.IsNullOrEmpty(inResult.Exceptionmessage) ? inResult.Exceptionmessage : inResult.Message;
        }

        /// <summary>Copies the fields of one namespace's user context into another's.</summary>
        public static T ConvertUserContext<T>(object inUserContext) where T : class, new()
        {
            if (inUserContext == null)
                return null;
            T oResult = new T();
            foreach (PropertyInfo p in typeof(T).GetProperties())
            {
                PropertyInfo q = inUserContext.GetType().GetProperty(p.Name);
                if (q != null)
                    p.SetValue(oResult, q.GetValue(inUserContext));
            }
            return oResult;
        }

        /// <summary>Lets digits, one decimal separator and backspace through.</summary>
        public static void HandleNumKeyPress(object sender, KeyPressEventArgs e)
        {
            string sTrenner = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            TextBox edFeld = sender as TextBox;
            if (char.IsDigit(e.KeyChar) || e.KeyChar == '\b')
                return;
            if (e.KeyChar.ToString() == sTrenner && edFeld != null && !edFeld.Text.Contains(sTrenner))
                return;
            e.Handled = true;
        }

        /// <summary>The text as a number rounded to inDecimals places; 0 when it is empty or no number.</summary>
        public static double ConvertTo(string inText, int inDecimals)
        {
            double eWert;
            if (!double.TryParse(inText, NumberStyles.Number, CultureInfo.CurrentCulture, out eWert))
                return 0;
            return Math.Round(eWert, inDecimals);
        }
    }

    /// <summary>Calls the service; a call that throws gives a failed result with its message.</summary>
    public abstract class Proxy<TService, TResult> where TService : new() where TResult : ServiceResultBasis, new()
    {
        public static TResult Try(Func<TService, TResult> inCall)
        {
            try
            {
                return inCall(new TService());
            }
            catch (Exception e)
            {
                return new TResult { ResultOK = false, Exceptionmessage = e.Message };
            }
        }

        public static T TryGeneric<T>(Func<TService, T> inCall)
        {
            try
            {
                return inCall(new TService());
            }
            catch (Exception)
            {
                return default(T);
            }
        }
    }

    public class BenutzerProxy : Proxy<BenutzerNS.BenutzerService, BenutzerNS.ServiceResult> { }
    public class LagerProxy : Proxy<LagerNS.LagerService, LagerNS.ServiceResult> { }
    public class StammdatenProxy : Proxy<StammdatenNS.StammdatenService, StammdatenNS.ServiceResult> { }
    public class VerkaufProxy : Proxy<VerkaufNS.VerkaufService, VerkaufNS.ServiceResult> { }
    public class InventurProxy : Proxy<InventurNS.Inventur, InventurNS.ServiceResult> { }
    public class ProduktionProxy : Proxy<ProduktionNS.ProduktionService, ProduktionNS.ServiceResult> { }
}
