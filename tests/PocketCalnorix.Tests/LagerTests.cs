/*
 * Covers bin transfers (fUmlagerung), goods receipt (fWareneingang), returns (fUmlagerungRetouren)
 * and label decoding, each on a fresh copy of the data. Tests scan or type into fields, click
 * btBuchen, and check stock per bin id with Bestand. In these assertions A01-01-1 is S2 and
 * A02-02-1 is S5, receipts leave S1, and returns leave depot D2, which has no bins. Quantities are
 * typed into edMenge without Enter, so nothing books until the button is clicked.
 */
using System;
using System.Collections;
using System.Linq;
using System.Windows.Forms;
using Pocket.ACS.Radix;
using Pocket.ACS.Radix.StammdatenNS;
using Xunit;

namespace PocketCalnorix.Tests
{
    public class LagerTests : Hilfe
    {
        /// <summary>
        /// Only the source bin and the article are scanned; the target and quantity are left to
        /// each test.
        /// </summary>
        private static fUmlagerung Umlagerung(string von, string artikel)
        {
            fUmlagerung f = new fUmlagerung();
            f.Show();
            Scan(f, "edStellplatzQuell", von);
            Scan(f, "edArtikel", artikel);
            return f;
        }

        [Fact]
        public void UmlagerungBuchtVomQuellInDenZielstellplatz()
        {
            Start();
            fUmlagerung f = Umlagerung("A01-01-1", "4711");
            // The availability field shows the sales unit and the stock on the source bin: STK
            // with 20.
            Assert.Equal("STK (20)", Feld<TextBox>(f, "edVKMasseinheitVerfuegbarkeit").Text);
            Scan(f, "edStellplatzZiel", "A02-02-1");
            Feld<TextBox>(f, "edMenge").Text = "5";

            Klick(f, "btBuchen");

            // 20 − 5 = 15 stays on S2 and 5 arrive on S5.
            Assert.Equal(15, Bestand("S2", "A1"));
            Assert.Equal(5, Bestand("S5", "A1"));
            Assert.Equal("", Feld<TextBox>(f, "edArtikel").Text);
            Assert.Equal("HAUPTLAGER", Feld<ComboBox>(f, "edDepotZiel").Text);
            // After booking, the article is cleared, the target depot stays HAUPTLAGER and the
            // form asks for the next source bin.
            Assert.Equal("Quellstellplatz scannen", Info(f));
        }

        [Fact]
        public void UmlagerungMehrAlsAmQuellstellplatzWirdAbgelehnt()
        {
            Start();
            fUmlagerung f = Umlagerung("A01-01-1", "4711");
            Scan(f, "edStellplatzZiel", "A02-02-1");
            // 21 is one more than the 20 on S2, so the booking is refused and neither bin changes.
            Feld<TextBox>(f, "edMenge").Text = "21";

            Klick(f, "btBuchen");

            Assert.StartsWith("Bestand nicht ausreichend", Info(f));
            Assert.Equal(20, Bestand("S2", "A1"));
            Assert.Equal(0, Bestand("S5", "A1"));
        }

        [Fact]
        public void UmlagerungVerlangtQuellstellplatzUndEineZahlAlsMenge()
        {
            Start();
            fUmlagerung f = new fUmlagerung();
            f.Show();
            Scan(f, "edArtikel", "4711");
            Scan(f, "edStellplatzZiel", "A02-02-1");
            Feld<TextBox>(f, "edMenge").Text = "5";

            Klick(f, "btBuchen");
            // The missing source bin is reported before anything else is checked.
            Assert.Equal("Quellstellplatz eingeben", Info(f));

            Scan(f, "edStellplatzQuell", "A01-01-1");
            // "abc" is refused on Enter, and the booking click then reports it as quantity 0; S2
            // keeps its 20.
            Scan(f, "edMenge", "abc");
            Assert.Equal("Menge eingeben", Info(f));
            Klick(f, "btBuchen");
            Assert.Equal("Menge 0 ist nicht gültig", Info(f));
            Assert.Equal(20, Bestand("S2", "A1"));
        }

        [Fact]
        public void UmlagerungOhneStandarddepotNimmtDasErsteDepot()
        {
            Start();
            // Without the STANDARD entry there is no default depot, and the transfer still books 5
            // onto S5 from the first depot.
            Store.Aktuell.liKonfig.RemoveAll(q => q.Schluessel == "STANDARD");
            fUmlagerung f = Umlagerung("A01-01-1", "4711");
            Assert.Equal("STK (20)", Feld<TextBox>(f, "edVKMasseinheitVerfuegbarkeit").Text);
            Scan(f, "edStellplatzZiel", "A02-02-1");
            Feld<TextBox>(f, "edMenge").Text = "5";

            Klick(f, "btBuchen");

            Assert.Equal(5, Bestand("S5", "A1"));
        }

        [Fact]
        public void SeriennummernartikelVerlangtSeineSeriennummer()
        {
            Start();
            fUmlagerung f = Umlagerung("B01-01-1", "5001");
            Assert.Equal("Seriennummer scannen", Info(f));
            // For the serial article 5001, booking stays disabled until a serial is given.
            Assert.False(Feld<Button>(f, "btBuchen").Enabled);

            Scan(f, "edSeriennummer", "SN9999");
            Assert.Equal("Seriennummer SN9999 nicht gefunden", Info(f));
            // The lower-case sn1001 is accepted, and the booked stock carries the serial id SN1.
            Scan(f, "edSeriennummer", "sn1001");
            Scan(f, "edStellplatzZiel", "A02-02-1");
            Feld<TextBox>(f, "edMenge").Text = "1";
            Klick(f, "btBuchen");

            Assert.Equal("SN1", Store.Aktuell.liBestand.Single(q => q.Artid == "A3" && q.Stplid == "S5").Snid);
            Assert.Equal(1, Bestand("S6", "A3"));
        }

        [Fact]
        public void WareneingangBuchtVomWareneingangsstellplatz()
        {
            Start();
            fWareneingang f = new fWareneingang();
            f.Show();
            Scan(f, "edArtikel", "(01)04012345000030(21)SN1003");
            Scan(f, "edArtikel", "5001");
            // After the plain code 5001 the form still asks for a serial, and the later scan of
            // 4711 replaces that article.
            Assert.Equal("Seriennummer scannen", Info(f));
            Scan(f, "edArtikel", "4711");
            Assert.Equal("A01-01-1", Feld<TextBox>(f, "edStellplatzToScan").Text);
            // The receipt bin holds 100; booking 10 leaves 100 − 10 = 90 on S1 and puts 20 + 10 =
            // 30 on S2.
            Assert.Equal("100", Feld<TextBox>(f, "edMengeWE").Text);
            Scan(f, "edStellplatz", "A01-01-1");
            Feld<TextBox>(f, "edMenge").Text = "10";

            Klick(f, "btBuchen");

            Assert.Equal(90, Bestand("S1", "A1"));
            Assert.Equal(30, Bestand("S2", "A1"));
            Assert.Equal("Scan Artikel", Info(f));
        }

        [Fact]
        public void WareneingangRechnetDieEinkaufseinheitUmUndFragtBeiAnderemStellplatz()
        {
            Start();
            fWareneingang f = new fWareneingang();
            f.Show();
            Scan(f, "edArtikel", "6001");
            // 6001 is received in ROL. Two ROL book 100 units, taking S1 from 500 to 400, so one
            // ROL counts 50 here.
            Assert.Equal("ROL", Feld<TextBox>(f, "edEKMasseinheit").Text);
            string frage = null;
            // A02-02-1 is not the suggested bin, so the form asks; Yes keeps it.
            Antworte("Stellplatz stimmt nicht überein. Weiter?", m => { frage = "gestellt"; m.DialogResult = DialogResult.Yes; });
            Scan(f, "edStellplatz", "A02-02-1");
            Assert.Equal("gestellt", frage);
            Feld<TextBox>(f, "edMenge").Text = "2";

            Klick(f, "btBuchen");

            Assert.Equal(400, Bestand("S1", "A4"));
            Assert.Equal(100, Bestand("S5", "A4"));
        }

        [Fact]
        public void RetourenBuchenAlleZeilenAlsEineBuchungUndSetzenDasEingangsdatum()
        {
            Start();
            fUmlagerungRetouren f = new fUmlagerungRetouren();
            f.Show();
            Scan(f, "edEtikette", "4711");
            Scan(f, "edMenge", "3");
            Scan(f, "edEtikette", "47-11");
            Scan(f, "edMenge", "2");
            // In the GS1 label, (21) is serial SN1004, (13) is the packing date 2026-12-01 and
            // (37) is a count of 1, which fills the quantity.
            Scan(f, "edEtikette", "(01)04012345000030(21)SN1004(13)261201(37)1");
            Assert.Equal("1", Feld<TextBox>(f, "edMenge").Text);
            Klick(f, "btnAdd");
            // Three labels leave two grid rows; 4711 and its dash form 47-11 are the same article.
            Assert.Equal(2, ((IList)Feld<DataGrid>(f, "Grid").DataSource).Count);

            Klick(f, "btnWeiter");
            Assert.Equal("Stellplatz bestätigen", Info(f));
            Assert.Equal("A01-01-1", Feld<TextBox>(f, "edStellplatzZiel").Text);
            // After Weiter the form proposes A01-01-1 and waits for it to be confirmed by a scan.
            Scan(f, "edStellplatzZiel", "A01-01-1");
            Klick(f, "btBuchen");

            Assert.Equal(5, Bestand("", "A1", "D2"));
            // The five units of 4711 (3 + 2) leave D2, which goes from 10 to 5, and reach S2,
            // which goes from 20 to 25.
            Assert.Equal(25, Bestand("S2", "A1"));
            Assert.Equal(1, Bestand("S2", "A3"));
            // The packing date from (13) becomes the stock's receipt date.
            Assert.Equal(new DateTime(2026, 12, 1), Store.Aktuell.liBestand.Single(q => q.Stplid == "S2" && q.Artid == "A3").Eingangsdatum);
            Assert.Single(Store.Aktuell.liBuchungen);
            // All rows go out as one booking with two lines.
            Assert.Equal(2, Store.Aktuell.liBuchungen[0].Anzahl);
            Assert.Equal("Scan Etikette", Info(f));
        }

        [Fact]
        public void RetourenBehaltenAbgelehnteZeilenMitIhrerMeldung()
        {
            Start();
            fUmlagerungRetouren f = new fUmlagerungRetouren();
            f.Show();
            Scan(f, "edEtikette", "4712");
            Scan(f, "edMenge", "20");
            Scan(f, "edEtikette", "4711");
            Scan(f, "edMenge", "1");
            Klick(f, "btnWeiter");
            Scan(f, "edStellplatzZiel", "A01-02-1");
            string meldung = null;
            // The rejection appears as a message box starting with "Bestand"; it is answered OK.
            Antworte("Bestand", m => { meldung = Meldung(m); m.DialogResult = DialogResult.OK; });

            Klick(f, "btBuchen");

            Assert.StartsWith("Bestand nicht ausreichend", meldung);
            IList zeilen = (IList)Feld<DataGrid>(f, "Grid").DataSource;
            // 20 of 4712 is more than the 8 in D2, so that row stays in the grid and D2 keeps 8.
            // The 4711 row books, taking D2 from 10 to 9.
            Assert.Single(zeilen);
            Assert.Equal(8, Bestand("", "A2", "D2"));
            Assert.Equal(9, Bestand("", "A1", "D2"));
        }

        [Fact]
        public void RetourenBuchenNichtMitAbgelehntemDepotDerSchablone()
        {
            Start();
            // D3 keeps bins, so the form warns at once and booking stays disabled even after valid
            // input.
            Store.Aktuell.liSchablonen.Single(q => q.Schluessel == "UMBUCHUNGRETOUREN").Depot = Store.Aktuell.Depot("D3");
            fUmlagerungRetouren f = new fUmlagerungRetouren();
            f.Show();
            Assert.Equal("Depot darf nicht Stellplatz geführt sein!", Info(f));
            Scan(f, "edEtikette", "4711");
            Scan(f, "edMenge", "1");
            Klick(f, "btnWeiter");
            Scan(f, "edStellplatzZiel", "A01-01-1");

            Assert.False(Feld<Button>(f, "btBuchen").Enabled);
        }

        [Fact]
        public void EtikettenMitBindestrichOderGs1WerdenZerlegt()
        {
            Start();
            // In the dash form, the first two parts join to the code 5001, the third is the serial
            // and the sixth is a yyyyMMdd manufacture date.
            EAN128Barcode strich = uCalnorix.DecodeBarcodeCalnorix("50-01-SN1004-x-y-20261130");
            Assert.Equal("5001", strich.Kodex);
            Assert.Equal("SN1004", strich.Snnummer);
            Assert.Equal(new DateTime(2026, 11, 30), strich.Herstellerdatum);

            // GS1 application identifiers: (01) is the GTIN, here article 4712; (21) is the
            // serial; (11) is the production date and (13) the packaging date, both YYMMDD; (30)
            // is the count.
            EAN128Barcode gs1 = uCalnorix.DecodeBarcodeCalnorix("(01)04012345000023(21)X7(11)261130(13)261201(30)4");
            Assert.Equal("4712", gs1.Kodex);
            Assert.Equal("X7", gs1.Snnummer);
            Assert.Equal(new DateTime(2026, 11, 30), gs1.Herstellerdatum);
            Assert.Equal(new DateTime(2026, 12, 1), gs1.Packdatum);
            Assert.Equal(4, gs1.Menge);

            // A plain code passes through unchanged as the article code.
            Assert.Equal("4711", uCalnorix.DecodeBarcodeCalnorix("4711").Kodex);
        }
    }
}
