/*
 * Runs delivery on the local SQL Server CE tables cari and urun and then sends the results to the
 * server. The reader methods map cari rows to TeslimatCarileri and urun rows to CariTeslimatlari.
 * TahsilatGuncelle, TeslimEdildi and TeslimKaydi record collected payments, the visit flag and
 * per-line delivery times in those local rows. Aktar reads everything back through
 * TeslimatCarileri and TeslimEdilecekUrunler and sends the header, payment and line updates to the
 * server in one transaction. It empties the local tables only when that transaction reports
 * success.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using MIVOBEX.TeslimatIslemi.Model;

namespace MIVOBEX.TeslimatIslemi
{
    public class clsTeslimatIslemleri
    {
        #region SINGLETON

        private static clsTeslimatIslemleri __ornek;
        private static object __kilit = new object();

        /// <summary>
        /// Same lazy, locked singleton: the first caller creates the instance, and every later
        /// caller receives that one object.
        /// </summary>
        internal static clsTeslimatIslemleri Instance
        {
            get
            {
                lock (__kilit)
                {
                    if (__ornek == null)
                        __ornek = new clsTeslimatIslemleri();
                    return __ornek;
                }
            }
        }

        #endregion

        /// <summary>
        /// Returns every local cari row; the model's teslim_edildi is read from the ziyaret column,
        /// which TeslimEdildi sets to 1.
        /// </summary>
        public List<TeslimatCarileri> TeslimatCarileri()
        {
            List<TeslimatCarileri> tList = new List<TeslimatCarileri>();
            foreach (DataRow row in MyConnect.Instance.CeExecuteReader("SELECT id, fis_id, cari_id, unvan, bakiye, nakit, bankKodu, hesapKodu, kredi_karti, cekNo, cekTarih, cekVadeTarih, cekTutar, ziyaret FROM cari").Rows)
            {
                tList.Add(
                    new Model.TeslimatCarileri
                    {
                        id = row[0]._ToIntegerR(),
                        fis_id = row[1]._ToIntegerR(),
                        cari_id = row[2]._ToIntegerR(),
                        unvan = row[3]._ToString(),
                        bakiye = row[4]._ToDecimalR(),
                        nakit = row[5]._ToDecimalR(),
                        banka_kodu = row[6]._ToString(),
                        hesap_no = row[7]._ToString(),
                        kredi_karti = row[8]._ToDecimalR(),
                        cek_no = row[9]._ToString(),
                        cek_tarih = row[10]._ToDateTimeR(),
                        cek_vade_tarih = row[11]._ToDateTimeR(),
                        cek_tutar = row[12]._ToDecimalR(),
                        teslim_edildi = row[13]._ToBooleanR()
                    }
                    );
            }
            return tList;
        }

        /// <summary>
        /// Returns the first cari row for the given fis_id; when no row matches, tList[0] throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public TeslimatCarileri TeslimatCarileri(int FisID)
        {
            List<TeslimatCarileri> tList = new List<TeslimatCarileri>();
            foreach (DataRow row in MyConnect.Instance.CeExecuteReader("SELECT id, fis_id, cari_id, unvan, bakiye, nakit, bankKodu, hesapKodu, kredi_karti, cekNo, cekTarih, cekVadeTarih, cekTutar, ziyaret FROM cari where fis_id = " + FisID).Rows)
            {
                tList.Add(
                    new Model.TeslimatCarileri
                    {
                        id = row[0]._ToIntegerR(),
                        fis_id = row[1]._ToIntegerR(),
                        cari_id = row[2]._ToIntegerR(),
                        unvan = row[3]._ToString(),
                        bakiye = row[4]._ToDecimalR(),
                        nakit = row[5]._ToDecimalR(),
                        banka_kodu = row[6]._ToString(),
                        hesap_no = row[7]._ToString(),
                        kredi_karti = row[8]._ToDecimalR(),
                        cek_no = row[9]._ToString(),
                        cek_tarih = row[10]._ToDateTimeR(),
                        cek_vade_tarih = row[11]._ToDateTimeR(),
                        cek_tutar = row[12]._ToDecimalR(),
                        teslim_edildi = row[13]._ToBooleanR()
                    }
                    );
            }
            return tList[0];
        }

        /// <summary>
        /// Lists the urun rows of one header; fis_id is filled from the argument rather than read
        /// from the row, and a line stored per lot appears once for each lot.
        /// </summary>
        public List<CariTeslimatlari> TeslimEdilecekUrunler(int fisID)
        {
            List<CariTeslimatlari> tList = new List<CariTeslimatlari>();
            foreach (DataRow row in MyConnect.Instance.CeExecuteReader("SELECT id, satir_id, urun, lot_no, miktar, teslim_edildi, teslim_edilme_zamani FROM urun WHERE fis_id = " + fisID).Rows)
            {
                tList.Add(
                    new Model.CariTeslimatlari
                    {
                        fis_id = fisID,
                        id = row[0]._ToIntegerR(),
                        satir_id = row[1]._ToIntegerR(),
                        urun = row[2]._ToString(),
                        lot_no = row[3]._ToString(),
                        miktar = row[4]._ToDoubleR(),
                        teslim_edildi = row[5]._ToBooleanR(),
                        teslim_edilme_zamani = row[6]._ToDateTimeR()
                    }
                    );
            }
            return tList;
        }

        public void TahsilatGuncelle(Model.TeslimatCarileri tModel)
        {
            // Writes the payment fields of every cari row with this fis_id; the values go in as
            // parameters, while fis_id is concatenated as an integer.
            MyConnect.Instance.CeExecuteNonQuery("update cari set nakit = @nakit, bankKodu = @bankKodu, hesapKodu = @hesapKodu, kredi_karti = @kredi_karti, cekNo = @cekNo, cekTarih = @cekTarih, cekVadeTarih = @cekVadeTarih, cekTutar = @cekTutar where fis_id = " + tModel.fis_id,
                new KomutArgumanlari_
                {
                    ParametreAdi = "@nakit",
                    Parametre = tModel.nakit
                },
                new KomutArgumanlari_
                {
                    ParametreAdi = "@bankKodu",
                    Parametre = tModel.banka_kodu
                },
                new KomutArgumanlari_
                {
                    ParametreAdi = "@hesapKodu",
                    Parametre = tModel.hesap_no
                },
                new KomutArgumanlari_
                {
                    ParametreAdi = "@kredi_karti",
                    Parametre = tModel.kredi_karti
                },
                new KomutArgumanlari_
                {
                    ParametreAdi = "@cekNo",
                    Parametre = tModel.cek_no
                },
                new KomutArgumanlari_
                {
                    ParametreAdi = "@cekTarih",
                    Parametre = tModel.cek_tarih
                },
                new KomutArgumanlari_
                {
                    ParametreAdi = "@cekVadeTarih",
                    Parametre = tModel.cek_vade_tarih
                },
                new KomutArgumanlari_
                {
                    ParametreAdi = "@cekTutar",
                    Parametre = tModel.cek_tutar
                }

                );
            // A receipt is printed only when cash, check and card add up to more than zero; nakit
            // 150, cek_tutar 0 and kredi_karti 50 give 200 and print, while all zeros skip
            // printing.
            if ((tModel.nakit + tModel.cek_tutar + tModel.kredi_karti) > 0)
                clsYazdir.Ornekle.FisYazdir(tModel.fis_id, clsYazdir.FisTipi.Tahsilat);
        }

        public void TeslimEdildi(Model.TeslimatCarileri tModel)
        {
            // Sets only the visit flag; Aktar later sends this flag to the server as the header's
            // TESLIM_EDILDI.
            MyConnect.Instance.CeExecuteNonQuery("update cari set ziyaret = 1 where fis_id = " + tModel.fis_id);
        }

        public void TeslimKaydi(int satirID, DateTime teslimEdilme)
        {
            // Matches on satir_id, so all lot rows of the same line are marked delivered together,
            // with the same time.
            MyConnect.Instance.CeExecuteNonQuery("update urun set teslim_edildi = 1, teslim_edilme_zamani = @teslim_edilme_zamani where satir_id = @satir_id",
                new KomutArgumanlari_
                {
                    Parametre = satirID,
                    ParametreAdi = "@satir_id"
                },
                new KomutArgumanlari_
                {
                    Parametre = teslimEdilme,
                    ParametreAdi = "@teslim_edilme_zamani"
                }

                );
        }

        public DataTable TeslimatListesi()
        {
            // Builds a display table with one row per cari-urun pair and a status label. A cari
            // with no urun rows still yields one row with null product columns, and since a null
            // teslim_edildi does not equal 0, that row is labelled 'Teslim Edildi'.
            return MyConnect.Instance.CeExecuteReader(@"SELECT CASE WHEN urun.teslim_edildi = 0 THEN 'Beklemede' ELSE 'Teslim Edildi' END AS İŞLEM, cari.unvan AS [CARİ BİLGİSİ], urun.urun AS ÜRÜN, urun.lot_no AS [LOT NO]
FROM            cari left outer join
                         urun ON cari.fis_id = urun.fis_id");
        }

        public void Aktar()
        {
            // Every command added to SeviyeList keeps a reference to its own parameter list, so a
            // fresh list is created for each command instead of clearing and reusing one.
            List<TransacsionArgumanlari_> SeviyeList = new List<TransacsionArgumanlari_>();
            List<KomutArgumanlari_> SeviyeKomutlari = new List<KomutArgumanlari_>();
            foreach (TeslimatCarileri tModel in TeslimatCarileri())
            {
                // SeviyeKomutlari is left null at the end of each iteration, so it is recreated
                // here before the header parameter is added.
                if (SeviyeKomutlari == null)
                    SeviyeKomutlari = new List<KomutArgumanlari_>();
                SeviyeKomutlari.Add(new KomutArgumanlari_()
                {
                    ParametreAdi = "@TESLIM_EDILDI",
                    Parametre = tModel.teslim_edildi ? 1 : 0
                });
                // The header's TESLIM_EDILDI becomes 1 for a visited customer and 0 otherwise; a 0
                // keeps the header in sevkiyatCarileri's open list on the server.
                SeviyeList.Add(new TransacsionArgumanlari_()
                {
                    KomutTipi = CommandType.Text,
                    Komut = string.Format("UPDATE LANRERO_{0}_FBASLIK SET TESLIM_EDILDI = @TESLIM_EDILDI WHERE ID = {1}", clsTools.User.firmaBilgileri.FirmaKodu, tModel.fis_id),
                    KomutArgumanDizisi = SeviyeKomutlari
                });
                // A new list is needed here because the previous one now belongs to the header
                // update.
                SeviyeKomutlari = new List<KomutArgumanlari_>();
                SeviyeKomutlari.Add(new KomutArgumanlari_()
                {
                    ParametreAdi = "@FBASLIK_ID",
                    Parametre = tModel.fis_id
                });
                SeviyeKomutlari.Add(new KomutArgumanlari_()
                {
                    ParametreAdi = "@KREDI_KARTI",
                    Parametre = tModel.kredi_karti
                });
                SeviyeKomutlari.Add(new KomutArgumanlari_()
                {
                    ParametreAdi = "@NAKIT",
                    Parametre = tModel.nakit
                });
                SeviyeKomutlari.Add(new KomutArgumanlari_()
                {
                    ParametreAdi = "@BAKIYE",
                    Parametre = tModel.bakiye
                });
                SeviyeKomutlari.Add(new KomutArgumanlari_()
                {
                    ParametreAdi = "@BANKA_KODU",
                    Parametre = tModel.banka_kodu
                });
                SeviyeKomutlari.Add(new KomutArgumanlari_()
                {
                    ParametreAdi = "@HESAP_KODU",
                    Parametre = tModel.hesap_no
                });
                SeviyeKomutlari.Add(new KomutArgumanlari_()
                {
                    ParametreAdi = "@CEK_NO",
                    Parametre = tModel.cek_no
                });
                SeviyeKomutlari.Add(new KomutArgumanlari_()
                {
                    ParametreAdi = "@CEK_TARIH",
                    Parametre = tModel.cek_tarih
                });
                SeviyeKomutlari.Add(new KomutArgumanlari_()
                {
                    ParametreAdi = "@VADE_TARIH",
                    Parametre = tModel.cek_vade_tarih
                });
                SeviyeKomutlari.Add(new KomutArgumanlari_()
                {
                    ParametreAdi = "@CEK_TUTAR",
                    Parametre = tModel.cek_tutar
                });
                // Adds one payment row per customer, even when all amounts are zero, with DURUMU
                // fixed at 0 and the local balance copied as BAKIYE.
                SeviyeList.Add(new TransacsionArgumanlari_()
                {
                    KomutTipi = CommandType.Text,
                    Komut = string.Format("INSERT INTO LANRERO_{0}_FODEME (FBASLIK_ID, KREDI_KARTI, NAKIT, DURUMU, BAKIYE, BANKA_KODU, HESAP_KODU, CEK_NO, CEK_TARIH, VADE_TARIH, CEK_TUTAR) VALUES (@FBASLIK_ID, @KREDI_KARTI, @NAKIT, 0, @BAKIYE, @BANKA_KODU, @HESAP_KODU, @CEK_NO, @CEK_TARIH, @VADE_TARIH, @CEK_TUTAR)", clsTools.User.firmaBilgileri.FirmaKodu),
                    KomutArgumanDizisi = SeviyeKomutlari
                });
                SeviyeKomutlari = null;
                // Only urun rows flagged delivered are sent; a line with several lots produces one
                // FSATIR update per delivered lot row, each for the same line ID.
                foreach (CariTeslimatlari sModel in TeslimEdilecekUrunler(tModel.fis_id).Where(x => x.teslim_edildi == true).ToList())
                {
                    SeviyeKomutlari = new List<KomutArgumanlari_>();
                    SeviyeKomutlari.Add(new KomutArgumanlari_()
                    {
                        ParametreAdi = "@ZAMAN",
                        Parametre = sModel.teslim_edilme_zamani
                    });
                    SeviyeList.Add(new TransacsionArgumanlari_()
                    {
                        KomutTipi = CommandType.Text,
                        Komut = string.Format("UPDATE LANRERO_{0}_FSATIR SET SAIT_TESLIM_EDILDI = 1, SAIT_TESLIM_EDILME_ZAMANI = @ZAMAN WHERE ID = {1}", clsTools.User.firmaBilgileri.FirmaKodu, sModel.satir_id),
                        KomutArgumanDizisi = SeviyeKomutlari
                    });
                    SeviyeKomutlari = null;
                }
            }
            // All collected commands run in one server transaction. The local tables are cleared
            // only on success, so after a failure the same data remains in place to be sent again.
            // With no cari rows, the array passed is empty.
            if (MyConnect.Instance.ExecuteNonQuery_WithTransaction(clsTools.YouConnect, SeviyeList.ToArray()))
            {
                MyConnect.Instance.CeExecuteNonQuery("delete from cari");
                MyConnect.Instance.CeExecuteNonQuery("delete from urun");
            }
            SeviyeList.Clear();
            SeviyeList = null;
            SeviyeKomutlari = null;
        }
    }
}
