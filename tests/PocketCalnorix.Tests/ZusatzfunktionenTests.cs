/*
 * Covers the bin info dialog opened from the fMainWeitere menu and the rebooking form for load
 * lists. The bin info dialog lists serial-numbered stock per bin and reports unknown bins. The
 * rebooking form proposes a source bin, refuses a wrong article and moves the chosen quantity.
 * UmlagerungLadeliste shows that form and answers the package search dialog by selecting the row
 * whose Paketnr matches. It then clicks btnLesenPaketNrListe, so the handler is in place before
 * the dialog opens.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Pocket.ACS.Radix.VerkaufNS;
using Xunit;

namespace PocketCalnorix.Tests
{
    public class ZusatzfunktionenTests : Hilfe
    {
        private static fUmlagerungLadeliste UmlagerungLadeliste(decimal paketnr)
        {
            fUmlagerungLadeliste f = new fUmlagerungLadeliste();
            f.Show();
            Antworte("fSearchLadelistePaketNr", s =>
            {
                // Rows are matched by position in liVkLadelistepaketnr, so the grid must list
                // packages in the same order as that array.
                Feld<DataGrid>(s, "Grid").CurrentRowIndex = Feld<VkLadelistepaketnr[]>(s, "liVkLadelistepaketnr").ToList().FindIndex(q => q.Paketnr == paketnr);
                Klick(s, "btWeiter");
            });
            Klick(f, "btnLesenPaketNrListe");
            return f;
        }

        [Fact]
        public void StellplatzinfoAusDemMenueZeigtDenBestandDesStellplatzes()
        {
            Start();
            fMainWeitere menue = new fMainWeitere();
            menue.Show();
            string[] zeilen = null;
            string unbekannt = null;
            Antworte("fStellplatzinfo", f =>
            {
                // The bin is scanned in lower case; the expected rows below show the lookup still
                // finds it.
                Scan(f, "edStellplatz", "b01-01-1");
                // Each DataRow is flattened to its cells joined by a bar, giving article, serial
                // number, quantity and receipt date per row.
                zeilen = Feld<DataTable>(f, "taBestand").Rows.Cast<DataRow>().Select(r => string.Join("|", r.ItemArray)).ToArray();
                Scan(f, "edStellplatz", "X99");
                unbekannt = Info(f);
                Klick(f, "btEnde");
            });

            Klick(menue, "btStellplatzinfo");

            // Formatted with ToShortDateString, so the assert depends on the current culture's
            // short date pattern.
            string eingang = new DateTime(2026, 11, 20).ToShortDateString();
            Assert.Equal(new[] { "5001 - Bohrmaschine|SN1001|1|" + eingang, "5001 - Bohrmaschine|SN1002|1|" + eingang }, zeilen);
            Assert.Equal("Stellplatz X99 nicht gefunden", unbekannt);
        }

        [Fact]
        public void UmlagerungFuerLadelisteFuelltDenGeplantenStellplatzAuf()
        {
            Start();
            fUmlagerungLadeliste f = UmlagerungLadeliste(1002);
            Assert.Equal("4712 - Mutter M6", Feld<TextBox>(f, "edArtikelToScan").Text);
            Assert.Equal("A01-02-1", Feld<TextBox>(f, "edStellplatzZiel").Text);
            // The planned bin holds the oldest stock, the receiving bin is marked not to be proposed.
            Assert.Equal("A02-02-1", Feld<TextBox>(f, "edStellplatzToScan").Text);
            // Scanning a serial number before the article is refused with the wrong-article
            // message.
            Scan(f, "edSeriennummer", "SN1001");
            Assert.Equal("Falscher Artikel", Info(f));

            Scan(f, "edArtikel", "4712");
            Scan(f, "edStellplatzQuell", "A02-02-1");
            // Once source bin A02-02-1 is scanned, the quantity field is prefilled with 30, which
            // is then overwritten with 5.
            Assert.Equal("30", Feld<TextBox>(f, "edMenge").Text);
            Scan(f, "edMenge", "5");

            Assert.Equal(10, Bestand("S3", "A2"));
            Assert.Equal(25, Bestand("S5", "A2"));
            Assert.Equal("(5) STK", Feld<TextBox>(f, "edVKMasseinheit").Text);
            // With that line rebooked, btnNext finds nothing left to move for this package.
            Klick(f, "btnNext");
            Assert.Equal("Keine Artikel zum Umbuchen!", Info(f));
        }

        [Fact]
        public void PaketOhneFehlmengeGehtZurueckZurPaketauswahl()
        {
            Start();
            fUmlagerungLadeliste f = UmlagerungLadeliste(1001);

            // Package 1001 has no shortfall, so the form clears the package field and its position
            // list and asks for a package again.
            Assert.Equal("Paket Nr. auswählen", Info(f));
            Assert.Equal("", Feld<TextBox>(f, "edPaket").Text);
            Assert.Null(Feld<VkLadelistePosition[]>(f, "liLadelistePositionen"));
        }
    }
}
