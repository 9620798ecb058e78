/*
 * Exercises delivery and collection once the pending shipments are on the device. It covers
 * delivering products from the customer list, entering payments and printing a receipt, the
 * end-of-day transfer to the server and its all-or-nothing failure, the local records and delivery
 * list, and rollback of a local transaction. Dialogs are driven through Ekran.Calistir, each step
 * answering the next modal form, and state is read back with Sunucu and Yerel. Each test starts
 * from customers 101, 102 and 103 and five local product rows.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using MIVOBEX.SevkiyatIslemi;
using MIVOBEX.TeslimatIslemi;
using Xunit;

namespace MIVOBEX.Tests
{
    public class TeslimatTestleri : Ortam
    {
        /// <summary>
        /// The base constructor runs first and resets both databases, so HafizayaAl always loads
        /// into empty local tables.
        /// </summary>
        public TeslimatTestleri()
        {
            HafizayaAl();
        }

        /// <summary>
        /// Maps a receipt id to its grid row through the bound table; a missing id throws from the
        /// [0] index.
        /// </summary>
        static int Satir(Form frm, int fisId)
        {
            DataTable tablo = (DataTable)Ekran.Alan<DataGrid>(frm, "dataGrid1").DataSource;
            return tablo.Rows.IndexOf(tablo.Select("fis_id = " + fisId)[0]);
        }

        [Fact]
        public void TeslimatUrunleriTeslimEdipCariyiBitirir()
        {
            frmTeslimatYapilacakFirmalar frm = new frmTeslimatYapilacakFirmalar();
            frm.Show();
            Ekran.Sec(frm, Satir(frm, 101));
            Ekran.Calistir(() => Ekran.Tikla(frm, "menuItem1"), f =>
            {
                Assert.Equal(3, ((DataTable)Ekran.Alan<DataGrid>(f, "dataGrid1").DataSource).Rows.Count);
                // Row 0 is a lot of line 1001: both of its lots are delivered; row 2 is line 1002.
                Ekran.Sec(f, 0);
                Ekran.Tikla(f, "menuItem3");
                Ekran.Sec(f, 2);
                Ekran.Tikla(f, "menuItem3");
                // After both deliveries, menuItem4 closes the product form.
                Ekran.Tikla(f, "menuItem4");
            });
            // Every product row of 101 must now carry both the delivered flag and a time.
            Assert.Equal(0L, Yerel("select count(*) from urun where fis_id = 101 and (teslim_edildi = 0 or teslim_edilme_zamani is null)"));
            Assert.True(clsTeslimatIslemleri.Instance.TeslimatCarileri(101).teslim_edildi);
            // Finished customers are hidden while the box stays checked, so 101 drops out and 102
            // and 103 remain.
            Assert.Equal(2, ((DataTable)Ekran.Alan<DataGrid>(frm, "dataGrid1").DataSource).Rows.Count);

            // With the finished ones shown again, BAŞLA on a finished customer only warns.
            Ekran.Calistir(() => Ekran.Alan<CheckBox>(frm, "chkYuklemesiTamamlananKaldirilsin").CheckState = CheckState.Unchecked);
            Ekran.Sec(frm, Satir(frm, 101));
            Ekran.Calistir(() => Ekran.Tikla(frm, "menuItem1"), Ekran.Cevap());
            Assert.Equal("Okutulan carinin sevkiyatı tamamlanmıştır.", Ekran.Mesajlar.Single());

            // Finishing the last customer says that none is left.
            clsTeslimatIslemleri.Instance.TeslimEdildi(clsTeslimatIslemleri.Instance.TeslimatCarileri(102));
            Ekran.Sec(frm, Satir(frm, 103));
            // The product form for 103 is closed with menuItem4 unchanged, and the one message
            // that follows must report that nothing is left.
            Ekran.Calistir(() => Ekran.Tikla(frm, "menuItem1"), f => Ekran.Tikla(f, "menuItem4"), Ekran.Cevap());
            Assert.Equal("Tüm sevkiyatlar tamamlanmıştır.", Ekran.Mesajlar.Single());

            // With the finished ones hidden again the grid is empty, and BAŞLA finds no customer.
            Ekran.Calistir(() => Ekran.Alan<CheckBox>(frm, "chkYuklemesiTamamlananKaldirilsin").CheckState = CheckState.Checked, Ekran.Cevap());
            // With an empty grid, menuItem1 must neither open a dialog nor record a message.
            Ekran.Calistir(() => Ekran.Tikla(frm, "menuItem1"));
            Assert.Empty(Ekran.Mesajlar);
        }

        [Fact]
        public void TahsilatTutarlariKaydederVeFisYazdirir()
        {
            frmSevkiyatListesi frm = new frmSevkiyatListesi();
            frm.Show();
            Ekran.Sec(frm, Satir(frm, 102));
            // KAPAT leaves the amounts as they were, and a zero total prints nothing.
            Ekran.Calistir(() => Ekran.Tikla(frm, "menuItem3"), Ekran.Cevap(), f =>
            {
                Ekran.Alan<TextBox>(f, "txtNakit").Text = "999";
                Ekran.Tikla(f, "menuItem2");
            });
            Assert.Equal("İSTANBUL DÖNER\nTahsilatı güncellenecektir.", Ekran.Mesajlar.Single());
            Assert.Equal(0m, clsTeslimatIslemleri.Instance.TeslimatCarileri(102).nakit);

            Ekran.Sec(frm, Satir(frm, 102));
            // Yazdir wraps the whole run and collects whatever the printer file gains during it.
            string fis = Yazdir(() => Ekran.Calistir(() => Ekran.Tikla(frm, "menuItem3"), Ekran.Cevap(), f =>
            {
                // A comma and a dot separator are both parsed, and the empty cheque amount is
                // stored as 0.
                Ekran.Alan<TextBox>(f, "txtNakit").Text = "150,50";
                Ekran.Alan<TextBox>(f, "txtKrediKarti").Text = "100.25";
                Ekran.Alan<TextBox>(f, "txtCekTutar").Text = "";
                Ekran.Alan<TextBox>(f, "txtCekNo").Text = "CK-1";
                Ekran.Tikla(f, "menuItem1");
            }));
            var cari = clsTeslimatIslemleri.Instance.TeslimatCarileri(102);
            Assert.Equal(new[] { 150.50m, 100.25m, 0m }, new[] { cari.nakit, cari.kredi_karti, cari.cek_tutar });
            Assert.Equal("CK-1", cari.cek_no);
            Assert.Contains("TAHSILAT FISI", fis);
            // 150.50 + 100.25 = 250.75, formatted with the current culture's N pattern.
            Assert.Contains("ÖDEME: " + 250.75m.ToString("N"), fis);
        }

        [Fact]
        public void GunSonuKosullariVeAktarim()
        {
            frmSevkiyatListesi frm = new frmSevkiyatListesi();
            frm.Show();
            // menuItem4 ends the day only when no customer is still waiting for delivery.
            Ekran.Calistir(() => Ekran.Tikla(frm, "menuItem4"), Ekran.Cevap());
            Assert.Equal("Teslimat bekleyen cariler mevcuttur.", Ekran.Mesajlar.Single());

            clsTeslimatIslemleri.Instance.TeslimKaydi(1003, new DateTime(2026, 12, 13, 10, 30, 0));
            clsTeslimatIslemleri.Instance.TahsilatGuncelle(new MIVOBEX.TeslimatIslemi.Model.TeslimatCarileri { fis_id = 103, banka_kodu = "10205", hesap_no = "0000000", cek_no = "", cek_tarih = DateTime.Today, cek_vade_tarih = DateTime.Today });
            foreach (var cari in clsTeslimatIslemleri.Instance.TeslimatCarileri())
                clsTeslimatIslemleri.Instance.TeslimEdildi(cari);
            // A new form so that the list is read again with every customer finished.
            frm = new frmSevkiyatListesi();
            frm.Show();
            // With no signal the transfer is refused before anything is sent.
            Kablosuz("-256");
            Ekran.Calistir(() => Ekran.Tikla(frm, "menuItem4"), Ekran.Cevap());
            Assert.Equal("Wifi bağlantısını sağlayın.", Ekran.Mesajlar.Single());

            Kablosuz("-55");
            // Two dialogs follow: a confirmation, then the result.
            Ekran.Calistir(() => Ekran.Tikla(frm, "menuItem4"), Ekran.Cevap(), Ekran.Cevap());
            Assert.Equal("Gün sonu yapılmıştır.", Ekran.Mesajlar.Last());
            // All three headers must be delivered, each with one payment row, and 101's balance of
            // 1500.75 must be carried over.
            Assert.Equal(3L, Sunucu("SELECT COUNT(*) FROM LANRERO_001_FBASLIK WHERE ID IN (101, 102, 103) AND TESLIM_EDILDI = 1"));
            Assert.Equal(3L, Sunucu("SELECT COUNT(*) FROM LANRERO_001_FODEME WHERE DURUMU = 0"));
            Assert.Equal(1500.75m, Sunucu("SELECT BAKIYE FROM LANRERO_001_FODEME WHERE FBASLIK_ID = 101"));
            Assert.Equal(new DateTime(2026, 12, 13, 10, 30, 0), Sunucu("SELECT SAIT_TESLIM_EDILME_ZAMANI FROM LANRERO_001_FSATIR WHERE ID = 1003 AND SAIT_TESLIM_EDILDI = 1"));
            Assert.Equal(1L, Sunucu("SELECT COUNT(*) FROM LANRERO_001_FSATIR WHERE SAIT_TESLIM_EDILDI = 1"));
            Assert.Equal(0L, Yerel("select count(*) from cari"));
            Assert.Equal(0L, Yerel("select count(*) from urun"));

            // The emptied list has no row for TAHSİLAT or either print.
            Ekran.Calistir(() => { foreach (string menu in new[] { "menuItem3", "menuItem5", "menuItem6" }) Ekran.Tikla(frm, menu); });
            Assert.Empty(Ekran.Mesajlar);
        }

        [Fact]
        public void SunucuAktarimiReddedinceHicbirSeyYazilmazVeYerelKayitlarKalir()
        {
            clsTeslimatIslemleri.Instance.TeslimKaydi(1003, DateTime.Now);
            foreach (var cari in clsTeslimatIslemleri.Instance.TeslimatCarileri())
                clsTeslimatIslemleri.Instance.TeslimEdildi(cari);
            // The server refuses a negative payment, the second command of the batch.
            var eksi = clsTeslimatIslemleri.Instance.TeslimatCarileri(103);
            // The negative amount makes the server reject part of the batch.
            eksi.nakit = -5;
            clsTeslimatIslemleri.Instance.TahsilatGuncelle(eksi);

            // The whole transfer must be rolled back on the server, and the local 3 customers and
            // 5 product rows kept.
            clsTeslimatIslemleri.Instance.Aktar();
            Assert.Equal(0L, Sunucu("SELECT COUNT(*) FROM LANRERO_001_FBASLIK WHERE TESLIM_EDILDI = 1"));
            Assert.Equal(0L, Sunucu("SELECT COUNT(*) FROM LANRERO_001_FODEME"));
            Assert.Equal(0L, Sunucu("SELECT COUNT(*) FROM LANRERO_001_FSATIR WHERE SAIT_TESLIM_EDILDI = 1"));
            Assert.Equal(3L, Yerel("select count(*) from cari"));
            Assert.Equal(5L, Yerel("select count(*) from urun"));
        }

        [Fact]
        public void YerelVeritabaniKayitlariVeTeslimatListesi()
        {
            clsTeslimatIslemleri.Instance.TeslimKaydi(1001, new DateTime(2026, 12, 13, 9, 0, 0));
            var cari = clsTeslimatIslemleri.Instance.TeslimatCarileri(101);
            // The changed bank code must come back from the local database on the next read.
            cari.banka_kodu = "00123";
            clsTeslimatIslemleri.Instance.TahsilatGuncelle(cari);

            Assert.Equal(new[] { 101, 102, 103 }, clsTeslimatIslemleri.Instance.TeslimatCarileri().Select(c => c.fis_id).OrderBy(x => x));
            cari = clsTeslimatIslemleri.Instance.TeslimatCarileri(101);
            // The customer is not finished, so teslim_edildi stays false and the status reads
            // Beklemede.
            Assert.Equal(new object[] { "ÖZ KEBAP SALONU", 1500.75m, "00123", "0000000", false, "Beklemede" },
                new object[] { cari.unvan, cari.bakiye, cari.banka_kodu, cari.hesap_no, cari.teslim_edildi, cari.bilgilendirme });
            var urunler = clsTeslimatIslemleri.Instance.TeslimEdilecekUrunler(101);
            Assert.Equal(new[] { "L2612-01", "L2612-02" }, urunler.Where(u => u.teslim_edildi).Select(u => u.lot_no).OrderBy(x => x));
            Assert.Equal(new[] { 20.0, 10.0 }, urunler.Where(u => u.satir_id == 1001).Select(u => u.miktar));
            Assert.All(urunler.Where(u => u.teslim_edildi), u => Assert.Equal(new DateTime(2026, 12, 13, 9, 0, 0), u.teslim_edilme_zamani));

            frmTeslimatListesi frm = new frmTeslimatListesi();
            frm.Show();
            DataTable liste = (DataTable)Ekran.Alan<DataGrid>(frm, "dataGrid1").DataSource;
            Assert.Equal(new[] { "İŞLEM", "CARİ BİLGİSİ", "ÜRÜN", "LOT NO" }, liste.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            // One list row per local product row: the two delivered lots and three waiting rows.
            Assert.Equal(5, liste.Rows.Count);
            Assert.Equal(2, liste.Select("[LOT NO] LIKE 'L2612-0%' AND İŞLEM = 'Teslim Edildi'").Length);
            Assert.Equal(3, liste.Select("İŞLEM = 'Beklemede'").Length);
        }

        [Fact]
        public void YerelTransactionBirKomutHataVerinceHepsiniGeriAlir()
        {
            // The second command names a table that does not exist, so the call returns false and
            // the first update must be undone.
            bool sonuc = MyConnect.Instance.CeExecuteNonQuery_WithTransaction(new[]
            {
                new TransacsionArgumanlari_ { Komut = "update cari set ziyaret = 1", KomutArgumanDizisi = new System.Collections.Generic.List<KomutArgumanlari_>() },
                new TransacsionArgumanlari_ { Komut = "update yok set a = 1", KomutArgumanDizisi = new System.Collections.Generic.List<KomutArgumanlari_>() }
            });
            Assert.False(sonuc);
            Assert.Equal(0L, Yerel("select count(*) from cari where ziyaret = 1"));
            // A failed query reaches the caller, not an empty table it would take for no rows.
            Assert.Throws<System.Data.SqlServerCe.SqlCeException>(() => MyConnect.Instance.CeExecuteReader("select * from yok"));
            // A NULL decimal result gives 0.
            Assert.Equal(0m, MyConnect.Instance.CeExecuteScalar_Decimal("select sum(nakit) from cari where fis_id = 0"));
        }
    }
}
