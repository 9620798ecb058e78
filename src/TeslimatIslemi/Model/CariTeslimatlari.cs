using System;

namespace MIVOBEX.TeslimatIslemi.Model
{
    /// <summary>
    /// One product row (one lot of an order line) of a customer's delivery.
    /// </summary>
    public class CariTeslimatlari
    {
        public int fis_id { get; set; }

        public int id { get; set; }

        public int satir_id { get; set; }

        public string urun { get; set; }

        public string lot_no { get; set; }

        public double miktar { get; set; }

        public bool teslim_edildi { get; set; }

        public DateTime teslim_edilme_zamani { get; set; }
    }
}
