/*
 * Checks the start-up path. Start leads to a logged-in user and loaded depot settings. A wrong
 * password keeps the login dialog open and leaves no user. Settings saved through fConfig are read
 * back from the ini file and change the form layout. Scripted login answers go to Antworte before
 * Start is called.
 */
using System.IO;
using System.Windows.Forms;
using Pocket.ACS.Radix;
using Xunit;

namespace PocketCalnorix.Tests
{
    public class StartTests : Hilfe
    {
        [Fact]
        public void StartMeldetBenutzerAnUndLaedtDepots()
        {
            fMain m = Start();

            Assert.Equal("V: 1.0.0.0 - Max Lagermann", Info(m));
            Assert.Equal("LAGER1", fMain.oBenutzer.Code);
            Assert.Equal("D1", PocketCalnorixTechnik.Settings.DepotIDStandard);
            Assert.Equal("D1", PocketCalnorixTechnik.Settings.DepotIDWareneingang);
        }

        [Fact]
        public void FalschesPasswortBleibtImDialogUndMeldetNiemandenAn()
        {
            // Set inside the handler so the dialog's message can be asserted after Start returns.
            string meldung = null;
            Antworte("fACSLogin", f =>
            {
                Feld<TextBox>(f, "edPasswort").Text = "falsch";
                Klick(f, "btAnmelden");
                meldung = Info(f);
                Assert.True(f.Visible);
                // Cancelling after the failed attempt ends the login, so Start returns with no
                // user and an empty info text on fMain.
                Klick(f, "btAbbrechen");
            });
            fMain m = Start();

            Assert.Equal("Benutzer oder Passwort falsch", meldung);
            Assert.Equal("", Info(m));
            Assert.Null(fMain.oBenutzer);
        }

        [Fact]
        public void EinstellungenWerdenGespeichertUndBeimNaechstenStartGelesen()
        {
            Start();
            // The WebService value is kept to show that it survives the save and reload even
            // though the dialog did not edit it.
            string daten = PocketCalnorixTechnik.Settings.WebService;
            fConfig c = new fConfig();
            c.Show();
            Feld<TextBox>(c, "edScaleFaktor").Text = "2";
            Feld<CheckBox>(c, "cbUmbuchungBeiAuslieferung").Checked = false;
            Klick(c, "btOK");
            Assert.Equal(DialogResult.OK, c.DialogResult);

            // Settings are reloaded from the ini file, so the asserts below check what was written
            // rather than the in-memory object.
            PocketCalnorixTechnik.Settings = Common.LoadSettings<PocketCalnorixTechnikSettings>("PocketCalnorixTechnik");
            Assert.Equal(daten, PocketCalnorixTechnik.Settings.WebService);
            Assert.Equal(2, PocketCalnorixTechnik.Settings.ScaleFaktor);
            Assert.False(PocketCalnorixTechnik.Settings.UmbuchungBeiAuslieferung);
            // The saved file stores the boolean as FALSE.
            Assert.Contains("UmbuchungBeiAuslieferung=FALSE", File.ReadAllText(Path.Combine(Programmordner, "PocketCalnorixTechnik.ini")));

            fMainWeitere w = new fMainWeitere();
            w.Show();
            // The expected Top is 227 multiplied by the ScaleFaktor of 2 saved above.
            Assert.Equal(2 * 227, Feld<Button>(w, "btClose").Top);
        }
    }
}
