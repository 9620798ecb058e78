/*
 * Drives the shipment-preparation form and the class behind it against the databases Ortam resets.
 * The first test marks shipments 101 and 102 by double-clicking their grid rows and takes them
 * with menuItem1. It then checks the server headers, the local cari and urun rows, and that no
 * handle on the local database file stays open. The second test marks shipment 103 completed and
 * checks that it leaves the pending list.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using MIVOBEX.SevkiyatIslemi.SevkiyatHazirlama;
using Xunit;

namespace MIVOBEX.Tests
{
    public class SevkiyatTestleri : Ortam
    {
        [Fact]
        public void BaslaIsaretlenenSevkiyatlariUstuneAlirVeHafizayaYukler()
        {
            frmHazirlanacakSevkiyatlar frm = new frmHazirlanacakSevkiyatlar();
            frm.Show();
            DataGrid grid = Ekran.Alan<DataGrid>(frm, "dataGrid1");
            DataTable tablo = (DataTable)grid.DataSource;
            Assert.Equal(new[] { "101", "102", "103" }, tablo.Rows.Cast<DataRow>().Select(r => r["sId"].ToString()).OrderBy(x => x));
            Assert.Equal(1500.75m, tablo.Select("sId = '101'")[0]["Bakiye"]);
            Assert.Equal(0m, tablo.Select("sId = '103'")[0]["Bakiye"]);

            // With no row marked, menuItem1 must stop at a single warning.
            Ekran.Calistir(() => Ekran.Tikla(frm, "menuItem1"), Ekran.Cevap());
            Assert.Equal("Sevkiyat carisi seçilmemiştir.", Ekran.Mesajlar.Single());

            foreach (string sId in new[] { "101", "102" })
            {
                int satir = tablo.Rows.IndexOf(tablo.Select("sId = '" + sId + "'")[0]);
                Ekran.Sec(frm, satir);
                // OnDoubleClick is protected, so it is raised through reflection; each call must
                // tick the mark in column 2 of the selected row.
                typeof(Control).GetMethod("OnDoubleClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(grid, new object[] { EventArgs.Empty });
                // Fetched again so that the next Select searches the table the grid now shows.
                tablo = (DataTable)grid.DataSource;
                Assert.True((bool)grid[satir, 2]);
            }

            // Two dialogs follow: a confirmation, then the closing message checked below.
            Ekran.Calistir(() => Ekran.Tikla(frm, "menuItem1"), Ekran.Cevap(), Ekran.Cevap());
            Assert.Equal("Sevkiyatlar alınmıştır.\nKolay gelsin.", Ekran.Mesajlar.Last());
            // Both taken headers must carry taker ID 7 and a time.
            Assert.Equal(2L, Sunucu("SELECT COUNT(*) FROM LANRERO_001_FBASLIK WHERE SEVKIYATI_USTUNE_ALAN_ID = 7 AND SEVKIYATI_USTUNE_ALANINMA_ZAMANI IS NOT NULL"));
            Assert.Equal(2L, Yerel("select count(*) from cari"));
            // Line 1001 has two lots and gives two rows; 1002 has none and keeps the line's quantity.
            Assert.Equal(2L, Yerel("select count(*) from urun where satir_id = 1001"));
            Assert.Equal(10.0, Convert.ToDouble(Yerel("select miktar from urun where satir_id = 1002 and lot_no = ''")));
            Assert.Equal("ÖZ KEBAP SALONU", Yerel("select unvan from cari where fis_id = 101"));
            // No descriptor of this process may still point at the local file, which needs the
            // connection's Close to dispose every command made on it.
            Assert.Equal(0, AcikDosya("/data/LANRERO.sdf"));
        }

        [Fact]
        public void SevkiyatTamamlandiBaslikIsaretiniKoyar()
        {
            // Marks header 103 delivered on the server, which must drop it from sevkiyatCarileri.
            clsSevkiyatIslemi.Instance.SevkiyatTamamlandi(103);
            Assert.Equal(true, Sunucu("SELECT TESLIM_EDILDI FROM LANRERO_001_FBASLIK WHERE ID = 103"));
            Assert.DoesNotContain(clsSevkiyatIslemi.Instance.sevkiyatCarileri(), s => s.sId == "103");
        }
    }
}
