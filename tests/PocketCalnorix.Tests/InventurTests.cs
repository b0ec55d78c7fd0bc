using System;
using System.Linq;
using System.Windows.Forms;
using Pocket.ACS.Radix;
using Xunit;

namespace PocketCalnorix.Tests
{
    public class InventurTests : Hilfe
    {
        private static fInventur Inventur(string kode)
        {
            fInventur f = new fInventur();
            f.Show();
            // Scan sets the text and presses Enter, so the inventory is looked up as soon as the
            // code is entered.
            Scan(f, "edInventarkode", kode);
            return f;
        }

        [Fact]
        public void GezaehlteZeileWirdGespeichert()
        {
            Start();
            fInventur f = Inventur("inv-haupt");
            // The lower-case code "inv-haupt" finds the same inventory as "INV-HAUPT", and the
            // field is rewritten to the upper-case code followed by its description.
            Assert.Equal("INV-HAUPT Jahresinventur Hauptlager", Feld<TextBox>(f, "edInventarkode").Text);
            Assert.Equal("Scan Stellplatz", Info(f));

            Scan(f, "edStellplatz", "A01-01-1");
            Scan(f, "edArtikel", "4711");
            Scan(f, "edMenge", "19");

            Assert.Equal("Speichern OK", Info(f));
            Assert.Equal("1", Feld<TextBox>(f, "edTotale").Text);
            var zeile = Store.Aktuell.liInventurzeilen.Single();
            // The saved line holds ids, not the scanned codes: I1, A1 for 4711 and S2 for
            // A01-01-1. The quantity must be written 19m, because boxed values compare by type as
            // well and an int 19 would not equal a decimal 19.
            Assert.Equal(new object[] { "I1", "A1", "S2", 19m }, new object[] { zeile.Lagerinvid, zeile.Artid, zeile.Stplid, zeile.Menge });
        }

        [Fact]
        public void DepotOhneStellplaetzeZaehltOhneStellplatz()
        {
            Start();
            fInventur f = Inventur("INV-RETOUR");
            // INV-RETOUR counts in a depot without bins, so the bin field is read-only and the
            // test goes straight to the article.
            Assert.True(Feld<TextBox>(f, "edStellplatz").ReadOnly);

            Scan(f, "edArtikel", "4712");
            Scan(f, "edMenge", "8");

            Assert.Equal("Speichern OK", Info(f));
            // With no bin, the saved line's bin id is null, not an empty string.
            Assert.Null(Store.Aktuell.liInventurzeilen.Single().Stplid);
        }

        [Fact]
        public void AbgelehnteZeileZeigtDieMeldungDesService()
        {
            Start();
            fInventur f = Inventur("INV-HAUPT");
            Scan(f, "edStellplatz", "B01-01-1");
            Scan(f, "edArtikel", "5001");
            Scan(f, "edSeriennummer", "SN9999");
            Scan(f, "edMenge", "1");

            Assert.Equal("Seriennummer SN9999 unbekannt", Info(f));
            Assert.Empty(Store.Aktuell.liInventurzeilen);
        }

        [Fact]
        public void DatumAusserhalbDesZeitraumsWirdAbgelehnt()
        {
            Start();
            fInventur f = Inventur("INV-HAUPT");
            Scan(f, "edStellplatz", "A01-01-1");
            Scan(f, "edArtikel", "4711");
            // The date is set on the picker itself, eight days ahead, before the quantity scan
            // that would save.
            Feld<DateTimePicker>(f, "edDatum").Value = DateTime.Today.AddDays(8);
            Scan(f, "edMenge", "19");

            Assert.Equal("Datum nicht innerhalb gültigen Zeitraum", Info(f));
            Assert.Empty(Store.Aktuell.liInventurzeilen);
        }
    }
}
