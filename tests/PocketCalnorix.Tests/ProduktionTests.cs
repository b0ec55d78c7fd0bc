/*
 * Drives the production rebooking form through its order search dialog, checks a successful
 * booking and a refused article scan, and checks which orders the search dialog lists. The helper
 * UmbuchungProduktion shows the form and hands Antworte a handler for the search dialog. That
 * handler selects the grid row whose Prodkey matches and confirms with btWeiter. Only then does
 * the helper click btnAuswahl, so the handler is already registered when that click runs.
 */
using System.Linq;
using System.Windows.Forms;
using Pocket.ACS.Radix;
using Pocket.ACS.Radix.ProduktionNS;
using Xunit;

namespace PocketCalnorix.Tests
{
    public class ProduktionTests : Hilfe
    {
        private static fUmbuchungProduktion UmbuchungProduktion(string prodkey)
        {
            fUmbuchungProduktion f = new fUmbuchungProduktion();
            f.Show();
            Antworte("fSearchProduktionsauftrag", s =>
            {
                // The row is found by its position in the dialog's liProduktionsauftrag array, so
                // this relies on the grid rows being in the same order as that array.
                Feld<DataGrid>(s, "Grid").CurrentRowIndex = Feld<Produktion[]>(s, "liProduktionsauftrag").ToList().FindIndex(q => q.Prodkey == prodkey);
                Klick(s, "btWeiter");
            });
            Klick(f, "btnAuswahl");
            return f;
        }

        [Fact]
        public void ArtikelDesAuftragsWirdVomProduktionsstellplatzGebucht()
        {
            Start();
            fUmbuchungProduktion f = UmbuchungProduktion("FA-2026-0101");
            Assert.Equal("FA-2026-0101", Feld<TextBox>(f, "edProduktion").Text);
            Assert.Equal("4711", Feld<TextBox>(f, "edArtikelToScan").Text);

            Scan(f, "edArtikel", "4711");
            Scan(f, "edStellplatz", "A01-01-1");
            Feld<TextBox>(f, "edMenge").Text = "10";
            Klick(f, "btBuchen");

            // After booking 10, the stock of both S7 and S2 for A1 is asserted at 30, and exactly
            // one booking is recorded, with P1 as Otherid.
            Assert.Equal(30, Bestand("S7", "A1"));
            Assert.Equal(30, Bestand("S2", "A1"));
            Assert.Equal("P1", Store.Aktuell.liBuchungen.Single().Otherid);
            // A finished booking resets the form: the order field is empty and the prompt asks for
            // an order again.
            Assert.Equal("", Feld<TextBox>(f, "edProduktion").Text);
            Assert.Equal("Produktionsauftrag auswählen", Info(f));
        }

        [Fact]
        public void FalscherArtikelWirdAbgelehnt()
        {
            Start();
            fUmbuchungProduktion f = UmbuchungProduktion("FA-2026-0102");

            Scan(f, "edArtikel", "4711");

            // Scanning 4711 against the second order is refused with this message, and btBuchen
            // stays disabled.
            Assert.Equal("Falscher Artikel", Info(f));
            Assert.False(Feld<Button>(f, "btBuchen").Enabled);
        }

        [Fact]
        public void AuftragslisteZeigtNurOffeneAuftraege()
        {
            Start();
            // The dialog is never shown here, and the using block disposes it; the list is read
            // straight from its field, so the test relies on it being filled at construction.
            using (fSearchProduktionsauftrag s = new fSearchProduktionsauftrag())
            {
                Assert.Equal(new[] { "FA-2026-0101", "FA-2026-0102" }, Feld<Produktion[]>(s, "liProduktionsauftrag").Select(q => q.Prodkey));
            }
        }
    }
}
