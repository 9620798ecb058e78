/*
 * Prepares shipments by listing open type-7 headers from the server with their customer and
 * balance, stamping chosen headers with the current user and time, and copying the headers with
 * their line and lot rows into the local SQL Server CE tables cari and urun. sevkiyatCarileri
 * builds the SevkiyataGidilecekler list that HafizayaAl takes; sId carries the header ID, used
 * both as the local fis_id and as the filter for the line query. SevkiyatTamamlandi sets a
 * header's TESLIM_EDILDI to 1, and that removes it from later sevkiyatCarileri results, because
 * that query keeps only TESLIM_EDILDI = 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using MIVOBEX.SevkiyatIslemi.SevkiyatHazirlama.Model;

namespace MIVOBEX.SevkiyatIslemi.SevkiyatHazirlama
{
    public class clsSevkiyatIslemi
    {
        #region SINGLETON

        private static clsSevkiyatIslemi __ornek;
        private static object __kilit = new object();

        /// <summary>
        /// Lazily creates the single shared instance; the lock makes the null check and the
        /// creation one step, so callers that arrive together on first use get the same object.
        /// </summary>
        internal static clsSevkiyatIslemi Instance
        {
            get
            {
                lock (__kilit)
                {
                    if (__ornek == null)
                        __ornek = new clsSevkiyatIslemi();
                    return __ornek;
                }
            }
        }

        #endregion

        public List<SevkiyataGidilecekler> sevkiyatCarileri()
        {
            List<SevkiyataGidilecekler> sList = new List<SevkiyataGidilecekler>();
            // The company number read here becomes the second part of the balance table name, so
            // the join targets LOGO_BAKIYE_{FirmaKodu}_{FirmaNo}; for example FirmaKodu 5 and
            // FIRMA_NO 12 give LOGO_BAKIYE_5_12.
            string FirmaNo = MyConnect.Instance.ExecuteScalar(clsTools.YouConnect, "SELECT FIRMA_NO FROM LANRERO_LOGO_PARAMETRELERI", CommandType.Text, new KomutArgumanlari_[0]).ToString();
            // Keeps only type-7 headers that are already linked to a LOGO record and not yet
            // delivered; the balance defaults to 0 when the customer has no balance row, and rows
            // are sorted by customer description (column 2). COLLATE forces Turkish_CI_AS on the
            // code comparison.
            string QueryIcin = string.Format(@"SELECT FB.ID, CR.ACIKLAMASI, ISNULL(BK.BAKİYE, 0), CR.ID FROM LANRERO_{0}_FBASLIK AS FB WITH(NOLOCK) 
LEFT OUTER JOIN LANRERO_{0}_CARILER AS CR WITH(NOLOCK) ON FB.CARI_ID = CR.ID 
LEFT OUTER JOIN LOGO_BAKIYE_{0}_{1} AS BK ON CR.KODU = BK.CODE COLLATE Turkish_CI_AS 
WHERE FB.TUR = 7 AND FB.LOGO_KAYIT_ID > 0 AND TESLIM_EDILDI = 0 ORDER BY 2", clsTools.User.firmaBilgileri.FirmaKodu, FirmaNo);
            foreach (DataRow row in MyConnect.Instance.ExecuteReader(clsTools.YouConnect, QueryIcin, CommandType.Text, new KomutArgumanlari_[0]).Rows)
            {
                sList.Add(
                    new SevkiyataGidilecekler
                    {
                        sId = row[0]._ToString(),
                        Aciklama = row[1]._ToString(),
                        Bakiye = row[2]._ToDecimalR(),
                        CariID = row[3]._ToIntegerR(),
                        durumu = false
                    }
                    );
            }
            return sList;
        }

        public void UstuneAlinanlariIsaretle(List<string> fisID)
        {
            // Each ID passes through _ToIntegerR before the join, so the IN list holds only
            // integer text; input {"12","15"} gives ID IN (12,15).
            MyConnect.Instance.ExecuteNonQuery(clsTools.YouConnect, string.Format("UPDATE LANRERO_{0}_FBASLIK SET SEVKIYATI_USTUNE_ALAN_ID = {1}, SEVKIYATI_USTUNE_ALANINMA_ZAMANI = GETDATE() WHERE ID IN ({2})", clsTools.User.firmaBilgileri.FirmaKodu, clsTools.User.ID, string.Join(",", fisID.Select(x => x._ToIntegerR().ToString()).ToArray())), CommandType.Text, new KomutArgumanlari_[0]);
        }

        /// <summary>
        /// Replaces the local cari and urun contents: both tables are emptied first, then one cari
        /// row is written per shipment and one urun row per line, or per lot of a line.
        /// </summary>
        public void HafizayaAl(List<SevkiyataGidilecekler> kayitlar)
        {
            MyConnect.Instance.CeExecuteNonQuery("delete from urun");
            MyConnect.Instance.CeExecuteNonQuery("delete from cari");
            SqlCeConnection Connection = new SqlCeConnection(clsTools.MyConnect);
            try
            {
                Connection.Open();
                SqlCeCommand Command = Connection.CreateCommand();
                Command.CommandText = "select * from cari";
                SqlCeResultSet rSet = Command.ExecuteResultSet(ResultSetOptions.Scrollable | ResultSetOptions.Updatable);
                // One updatable record is reused; each iteration overwrites ordinals 1 to 13
                // before Insert, and ordinal 0 is never set. Payment amounts start at zero, bank
                // code and account come from clsTools, and check dates start at the current time.
                SqlCeUpdatableRecord record = rSet.CreateRecord();
                foreach (SevkiyataGidilecekler kayit in kayitlar)
                {
                    //fis_id
                    record.SetInt32(1, kayit.sId._ToIntegerR());
                    //cari_id
                    record.SetInt32(2, kayit.CariID);
                    //unvan
                    record.SetString(3, kayit.Aciklama);
                    //bakiye
                    record.SetDecimal(4, kayit.Bakiye);
                    //nakit
                    record.SetDecimal(5, 0);
                    //bankKodu
                    record.SetString(6, clsTools.BankaKodu);
                    //hesapKodu
                    record.SetString(7, clsTools.BankaHesabi);
                    //kredi_karti
                    record.SetDecimal(8, 0);
                    //cek_no
                    record.SetString(9, "");
                    //cek_tarih
                    record.SetDateTime(10, DateTime.Now);
                    //cek_vade_tarih
                    record.SetDateTime(11, DateTime.Now);
                    //cek_tutar
                    record.SetDecimal(12, 0);
                    //teslim_edildi
                    record.SetBoolean(13, false);
                    rSet.Insert(record);
                }
                Command.CommandText = "select * from urun";
                rSet = Command.ExecuteResultSet(ResultSetOptions.Scrollable | ResultSetOptions.Updatable);
                record = rSet.CreateRecord();

                // Pulls the lines of all selected headers in one query; the left join to SERILOT
                // yields one row per lot, or a single row with a null lot when the line has none,
                // and REPLACE strips a fixed prefix from the material description.
                string sorguIcin = string.Format(@"select FS.BASLIK_ID, FS.ID, REPLACE(MZ.ACIKLAMASI, 'DONDURULMUŞ DANA DÖNER ', ''), ISNULL(LT.ID, 0), LT.LOT_NO, LT.MIKTAR, FS.MIKTAR from LANRERO_{0}_FSATIR AS FS LEFT OUTER JOIN LANRERO_{0}_MALZEME AS MZ ON FS.ITEM_ID = MZ.ID 
    LEFT OUTER JOIN LANRERO_{0}_SERILOT AS LT ON FS.ID = LT.SATIR_ID WHERE FS.BASLIK_ID IN ({1})", clsTools.User.firmaBilgileri.FirmaKodu, string.Join(",", kayitlar.Select(x => x.sId._ToIntegerR().ToString()).ToArray()));

                foreach (DataRow row in MyConnect.Instance.ExecuteReader(clsTools.YouConnect, sorguIcin, CommandType.Text, new KomutArgumanlari_[0]).Rows)
                {
                    //fis_id
                    record.SetInt32(1, row[0]._ToIntegerR());
                    //satir_id
                    record.SetInt32(2, row[1]._ToIntegerR());
                    //urun
                    record.SetString(3, row[2]._ToString());
                    //lot_no, miktar
                    if (row[3]._ToIntegerR() > 0)
                    {
                        // Lot rows (ISNULL(LT.ID, 0) > 0) store the lot number and the lot
                        // quantity; a line of 10 split into lots of 6 and 4 becomes two urun rows
                        // with the same satir_id and quantities 6 and 4.
                        record.SetString(4, row[4]._ToString());
                        record.SetDecimal(5, row[5]._ToDecimalR());
                    }
                    else
                    {
                        // Without a lot, the lot number is empty and the line's own quantity is
                        // used.
                        record.SetString(4, "");
                        record.SetDecimal(5, row[6]._ToDecimalR());
                    }
                    //teslim_edildi
                    record.SetInt32(6, 0);
                    rSet.Insert(record);
                }
            }
            finally
            {
                // The connection is closed even when an insert or the server query throws; the
                // deletes done before the try stay in effect in that case.
                Connection.Close();
            }
        }

        /// <summary>
        /// Marks one header as delivered on the server, which takes it out of sevkiyatCarileri's
        /// TESLIM_EDILDI = 0 filter.
        /// </summary>
        public void SevkiyatTamamlandi(int BID)
        {
            MyConnect.Instance.ExecuteNonQuery(clsTools.YouConnect, string.Format("UPDATE LANRERO_{0}_FBASLIK SET TESLIM_EDILDI = 1 WHERE ID = {1}", clsTools.User.firmaBilgileri.FirmaKodu, BID), CommandType.Text, new KomutArgumanlari_[0]);
        }
    }
}
