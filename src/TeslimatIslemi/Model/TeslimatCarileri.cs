/*
 * Holds one shipment customer row: its receipt and customer ids, balance, payment amounts by cash,
 * card and cheque, cheque details, and delivery state. The form binds a list of these rows to its
 * grid.
 */
using System;

namespace MIVOBEX.TeslimatIslemi.Model
{
    public class TeslimatCarileri
    {
        public int id { get; set; }

        public int fis_id { get; set; }

        public int cari_id { get; set; }

        public string unvan { get; set; }

        public decimal bakiye { get; set; }

        public decimal nakit { get; set; }

        public decimal kredi_karti { get; set; }

        public decimal cek_tutar { get; set; }

        public string banka_kodu { get; set; }

        public string cek_no { get; set; }

        public DateTime cek_tarih { get; set; }

        public DateTime cek_vade_tarih { get; set; }

        public string hesap_no { get; set; }

        public bool teslim_edildi { get; set; }

        /// <summary>
        /// Derived and read-only, so the grid always shows text that matches teslim_edildi. For
        /// example, false gives "Beklemede" and true gives "Teslim edildi".
        /// </summary>
        public string bilgilendirme
        {
            get
            {
                if (!teslim_edildi)
                    return "Beklemede";
                return "Teslim edildi";
            }
        }

        public TeslimatCarileri()
        {
        }
    }
}
