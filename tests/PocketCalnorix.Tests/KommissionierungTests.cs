using System.Linq;
using System.Windows.Forms;
using Pocket.ACS.Radix;
using Pocket.ACS.Radix.VerkaufNS;
using Xunit;

namespace PocketCalnorix.Tests
{
    public class KommissionierungTests : Hilfe
    {
        /// <summary>Chooses the package in fSearchLadelistePaketNr (its list runs from the highest number down).</summary>
        private static void WaehlePaket(decimal paketnr)
        {
            Antworte("fSearchLadelistePaketNr", s =>
            {
                VkLadelistepaketnr[] pakete = Feld<VkLadelistepaketnr[]>(s, "liVkLadelistepaketnr");
                // The grid row is the package's index in the form's own array, so the choice
                // follows whatever order the form lists the packages in.
                Feld<DataGrid>(s, "Grid").CurrentRowIndex = pakete.ToList().FindIndex(q => q.Paketnr == paketnr);
                Klick(s, "btWeiter");
            });
        }

        private static fKommissionierung Kommissionierung(decimal paketnr)
        {
            fKommissionierung f = new fKommissionierung();
            f.Show();
            // The answer is armed before btnLesenPaketNrListe is clicked, because that click opens
            // the search form.
            WaehlePaket(paketnr);
            Klick(f, "btnLesenPaketNrListe");
            return f;
        }

        /// <summary>
        /// The order is article, then bin, then quantity; the quantity scan books, as the
        /// partial-booking test shows.
        /// </summary>
        private static void Pick(Form f, string artikel, string stellplatz, string menge)
        {
            Scan(f, "edArtikel", artikel);
            Scan(f, "edStellplatz", stellplatz);
            Scan(f, "edMenge", menge);
        }

        [Fact]
        public void PaketWirdKomplettKommissioniertUndAusgeliefert()
        {
            Start();
            fKommissionierung f = Kommissionierung(1001);
            Assert.Equal("4711 - Schraube M6", Feld<TextBox>(f, "edArtikelToScan").Text);
            Assert.Equal("A01-01-1", Feld<TextBox>(f, "edStellplatzToScan").Text);
            // edMengeVS reads picked over planned, here 0 of 8.
            Assert.Equal("0/8", Feld<TextBox>(f, "edMengeVS").Text);

            Pick(f, "4711", "A01-01-1", "8");
            Assert.Equal("5001 - Bohrmaschine", Feld<TextBox>(f, "edArtikelToScan").Text);
            // The serial article is scanned by its GTIN rather than its code 5001, and its serial
            // comes before the bin.
            Scan(f, "edArtikel", "4012345000030");
            Scan(f, "edSeriennummer", "SN1001");
            Scan(f, "edStellplatz", "B01-01-1");
            Scan(f, "edMenge", "1");
            Assert.Equal("Keine offene Bewegungen!", Info(f));

            // This is a message box, matched by the start of its text and answered Yes.
            Antworte("Ladelistenpaket abschließen?", m => m.DialogResult = DialogResult.Yes);
            Klick(f, "btAusliefern");

            Assert.False(f.Visible);
            // Delivery takes the picked stock off the bins: A1 on S2 goes from 20 to 12 (20 − 8).
            // Serial SN1, scanned as SN1001, leaves the stock, while one unit of A3 remains on S6.
            Assert.Equal(12, Bestand("S2", "A1"));
            Assert.Equal(1, Bestand("S6", "A3"));
            Assert.DoesNotContain(Store.Aktuell.liBestand, q => q.Snid == "SN1");
            VkLadelistepaketnr[] offen = null;
            // Only 1002 is still open, so 1001 was marked delivered.
            VerkaufProxy.Try(q => q.GetLadelistenpaketnrListe(true, true, ref offen));
            Assert.Equal(new[] { 1002m }, offen.Select(q => q.Paketnr));
        }

        [Fact]
        public void TeilbuchungBleibtMitRestmengeStehenUndMehrAlsDerRestWirdAbgelehnt()
        {
            Start();
            fKommissionierung f = Kommissionierung(1001);

            Pick(f, "4711", "A01-01-1", "5");
            Assert.Equal("5/8", Feld<TextBox>(f, "edMengeVS").Text);
            // After 5 of 8, the quantity field is prefilled with the rest, 8 − 5 = 3.
            Assert.Equal("3", Feld<TextBox>(f, "edMenge").Text);

            Pick(f, "4711", "A01-01-1", "4");
            // 4 is more than the remaining 3, so it is refused and the count stays at 5/8.
            Assert.Equal("Menge größer als Menge auf Ladeliste", Info(f));
            Assert.Equal("5/8", Feld<TextBox>(f, "edMengeVS").Text);
        }

        [Fact]
        public void FalscherArtikelWirdAbgelehnt()
        {
            Start();
            fKommissionierung f = Kommissionierung(1001);

            // 4712 is not the article of the current position, so the helper keeps no article.
            Scan(f, "edArtikel", "4712");

            Assert.Equal("Falscher Artikel", Info(f));
            Assert.Null(Feld<ArtikelHelper>(f, "oArtikelHelper").oArtikel);

            // The article of a serial number scanned first must be the position's too.
            Scan(f, "edSeriennummer", "SN1001");
            Assert.Equal("Falscher Artikel", Info(f));
            Assert.Null(Feld<ArtikelHelper>(f, "oArtikelHelper").oArtikel);
        }

        [Fact]
        public void ScansOhnePaketWerdenAbgewiesen()
        {
            Start();
            fKommissionierung f = new fKommissionierung();
            f.Show();

            // With no package chosen, any article is wrong.
            Scan(f, "edArtikel", "4711");
            Assert.Equal("Falscher Artikel", Info(f));

            Antworte("Stellplatz stimmt nicht überein. Weiter?", m => m.DialogResult = DialogResult.Yes);
            Scan(f, "edStellplatz", "A01-01-1");
            Assert.Equal("Artikel scannen", Info(f));
            // The bin is accepted once the mismatch question is answered Yes, but booking stays
            // disabled without an article.
            Assert.False(Feld<Button>(f, "btBuchen").Enabled);
        }

        [Fact]
        public void DifferenzenWerdenVorDerAuslieferungGezeigt()
        {
            Start();
            fKommissionierung f = Kommissionierung(1001);
            Pick(f, "4711", "A01-01-1", "5");
            VkLadelistePosition[] differenzen = null;
            Antworte("fLadelisteDifferenzen", d =>
            {
                // The positions are read from the grid before the dialog is closed.
                differenzen = (VkLadelistePosition[])Feld<DataGrid>(d, "Grid").DataSource;
                Klick(d, "btClose");
            });

            Klick(f, "btAusliefern");

            // Both positions differ: 4711 with 5 of 8 and 5001 with 0 of 1. The doubles 5 and 8
            // print without decimals.
            Assert.Equal(new[] { "4711 5/8", "5001 0/1" }, differenzen.Select(q => q.ArtKode + " " + q.MengeErfasst + "/" + q.Menge));
            // When there are differences, delivery does not happen: the form stays open and A1 on
            // S2 keeps all 20.
            Assert.True(f.Visible);
            Assert.Equal(20, Bestand("S2", "A1"));
        }

        [Fact]
        public void GruppeFiltertDiePositionen()
        {
            Start();
            fKommissionierung f = Kommissionierung(1001);
            ComboBox gruppe = Feld<ComboBox>(f, "cbKlassifizierung");
            Assert.Equal(new[] { "alle", "Kleinteile", "Werkzeug" }, gruppe.Items.Cast<string>());

            // Index 2 is Werkzeug, which leaves only 5001; btNext then finds nothing else open.
            gruppe.SelectedIndex = 2;

            Assert.Equal("5001 - Bohrmaschine", Feld<TextBox>(f, "edArtikelToScan").Text);
            Klick(f, "btNext");
            Assert.Equal("Keine offene Bewegungen!", Info(f));
        }

        [Fact]
        public void AlleBleibtVorneUndPositionenOhneGruppeStoerenDenFilterNicht()
        {
            Start();
            // A1 gets the group Ablage and A3 loses its group id. "Ablage" would sort ahead of
            // "alle", so the list proves that alle stays first, and an article without a group
            // adds no entry.
            Store.Aktuell.liArtikel.Single(q => q.Artid == "A1").Klakode = "Ablage";
            Store.Aktuell.liArtikel.Single(q => q.Artid == "A3").Klaid = null;
            fKommissionierung f = Kommissionierung(1001);
            ComboBox gruppe = Feld<ComboBox>(f, "cbKlassifizierung");
            Assert.Equal(new[] { "alle", "Ablage" }, gruppe.Items.Cast<string>());

            gruppe.SelectedIndex = 1;

            // Filtering on Ablage leaves only 4711.
            Assert.Equal("4711 - Schraube M6", Feld<TextBox>(f, "edArtikelToScan").Text);
            Klick(f, "btNext");
            Assert.Equal("Keine offene Bewegungen!", Info(f));
        }
    }
}
