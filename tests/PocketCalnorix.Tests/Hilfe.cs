using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Pocket.ACS.Radix;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PocketCalnorix.Tests
{
    /// <summary>Drives the real forms: fields by name, a scan is text and Enter, dialogs answered from a timer.</summary>
    public abstract class Hilfe : IDisposable
    {
        protected static readonly string Programmordner = AppDomain.CurrentDomain.BaseDirectory;

        /// <summary>Starts the menu as the program does: ini file, a fresh copy of the seed data, the login answered.</summary>
        private static string daten;
        private static readonly System.Collections.Generic.List<Timer> timers = new System.Collections.Generic.List<Timer>();

        protected static fMain Start()
        {
            daten = Path.Combine(Path.GetTempPath(), "Daten-" + Guid.NewGuid().ToString("N") + ".xml");
            File.Copy(Path.Combine(Programmordner, "Daten.xml"), daten);
            File.WriteAllText(Path.Combine(Programmordner, "PocketCalnorixTechnik.ini"), "[Server]\nWebService=" + daten + "\n");
            Antworte("fACSLogin", f =>
            {
                Feld<TextBox>(f, "edBenutzer").Text = "LAGER1";
                Feld<TextBox>(f, "edPasswort").Text = "1234";
                Klick(f, "btAnmelden");
            });
            fMain m = new fMain();
            m.Show();
            return m;
        }

        protected static T Feld<T>(object o, string name)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo fi = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (fi != null)
                    return (T)fi.GetValue(o);
            }
            throw new ArgumentException(name);
        }

        protected static string Info(Form f) => Feld<TextBox>(f, "laInfo").Text;

        /// <summary>Types the text into the field and presses Enter.</summary>
        protected static void Scan(Form f, string feld, string text)
        {
            TextBox ed = Feld<TextBox>(f, feld);
            ed.Text = text;
            typeof(Control).GetMethod("OnKeyPress", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(ed, new object[] { new KeyPressEventArgs('\r') });
        }

        /// <summary>Clicks the button as a user would: only when it is visible and enabled.</summary>
        protected static void Klick(Form f, string button)
        {
            Feld<Button>(f, button).PerformClick();
        }

        /// <summary>The stand-in's stock of an article (all serials) on a bin, or in a depot without bins.</summary>
        protected static double Bestand(string stplid, string artid, string depotid = "D1")
        {
            return Store.Aktuell.liBestand.Where(q => q.Stplid == stplid && q.Artid == artid && q.Depotid == depotid).Sum(q => q.Menge);
        }

        /// <summary>The text of a message box.</summary>
        protected static string Meldung(Form f) => Feld<string>(f, "msgbox_text");

        /// <summary>Answers the next shown form of that type name, or the message box whose text starts with it.</summary>
        protected static void Antworte(string name, Action<Form> antwort)
        {
            Timer timer = new Timer { Interval = 50 };
            timers.Add(timer);
            timer.Tick += (s, e) =>
            {
                Form f = Application.OpenForms.Cast<Form>().LastOrDefault(q => q.Visible && (q.GetType().Name == name || (q.GetType().Name == "MessageBoxForm" && Meldung(q).StartsWith(name))));
                if (f == null)
                    return;
                timer.Stop();
                antwort(f);
            };
            timer.Start();
        }

        public void Dispose()
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                f.Close();
            File.Delete(daten);
            timers.ForEach(t => t.Dispose());
            timers.Clear();
        }
    }
}
