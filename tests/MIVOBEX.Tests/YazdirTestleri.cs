/*
 * Drives the shipment list form to check the printed delivery and collection receipts for customer
 * 101, after recording delivery 1001 and setting that customer's cash payment to 500. Yazdir
 * captures the printer text produced by each menu click, and the test checks it for label markers,
 * names, lot codes and amounts. Direct FisYazdir calls then cover a successful print, an unknown
 * customer and a port that cannot be opened.
 */
using System;
using MIVOBEX.SevkiyatIslemi;
using MIVOBEX.TeslimatIslemi;
using Xunit;

namespace MIVOBEX.Tests
{
    public class YazdirTestleri : Ortam
    {
        [Fact]
        public void TeslimatVeTahsilatFisleriYaziciyaGider()
        {
            HafizayaAl();
            clsTeslimatIslemleri.Instance.TeslimKaydi(1001, DateTime.Now);
            var cari = clsTeslimatIslemleri.Instance.TeslimatCarileri(101);
            cari.nakit = 500;
            MyConnect.Instance.CeExecuteNonQuery("update cari set nakit = 500 where fis_id = 101");
            frmSevkiyatListesi frm = new frmSevkiyatListesi();
            frm.Show();
            // Selects the list row whose position matches customer 101 in TeslimatCarileri.
            Ekran.Sec(frm, clsTeslimatIslemleri.Instance.TeslimatCarileri().FindIndex(c => c.fis_id == 101));

            string teslimat = Yazdir(() => Ekran.Tikla(frm, "menuItem6"));
            Assert.StartsWith("^XA", teslimat);
            // Splitting on ^XZ gives one more piece than there are markers, so "^XA…^XZ" yields 2
            // pieces, meaning exactly one label.
            Assert.Equal(1, teslimat.Split(new[] { "^XZ" }, StringSplitOptions.None).Length - 1);
            foreach (string beklenen in new[] { "TESLIMAT FISI", "ÖZ KEBAP SALONU", "AHMET YILMAZ", "L2612-01", "L2612-02", "BAKIYE: " + 1500.75m.ToString("N") })
                Assert.Contains(beklenen, teslimat);
            // HafizayaAl drops the 'DONDURULMUŞ DANA DÖNER ' prefix; the name is padded to its column.
            Assert.Contains("^FD" + "10 KG".PadRight(26) + "^FS", teslimat);
            Assert.Contains(20.0.ToString("N") + " KG", teslimat);
            Assert.DoesNotContain("TAVUK", teslimat);

            string tahsilat = Yazdir(() => Ekran.Tikla(frm, "menuItem5"));
            // The remaining balance is 1500.75 minus the 500 cash payment, which gives 1000.75.
            foreach (string beklenen in new[] { "TAHSILAT FISI", "ÖZ KEBAP SALONU", "AHMET YILMAZ", "NAKIT ODEME: " + 500m.ToString("N"),
                "ÖDEME: " + 500m.ToString("N"), "KALAN: " + 1000.75m.ToString("N") })
                Assert.Contains(beklenen, tahsilat);

            Assert.Equal("OK", clsYazdir.Ornekle.FisYazdir(101, clsYazdir.FisTipi.Tahsilat));
            // A customer that is not on the device fails the receipt, and the port is closed all the same.
            Assert.Throws<ArgumentOutOfRangeException>(() => clsYazdir.Ornekle.FisYazdir(999, clsYazdir.FisTipi.Teslimat));
            Assert.Equal(0, AcikDosya(Hedef(clsTools.Com)));
            clsTools.Com = "/yok/yazici";
            // A port that cannot be opened is reported as a returned message string, not as an
            // exception.
            Assert.StartsWith("Mobil yazıcı portu açılamadı! Sebep:", clsYazdir.Ornekle.FisYazdir(101, clsYazdir.FisTipi.Tahsilat));
        }
    }
}
