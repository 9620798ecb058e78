namespace MIVOBEX.SevkiyatIslemi.SevkiyatHazirlama.Model
{
    /// <summary>
    /// One pending shipment on the server. ToDataTable emits the columns in this order, and
    /// frmHazirlanacakSevkiyatlar shows column 2 as "#", 3 as "Cari Bilgisi" and 4 as "Bakiye".
    /// </summary>
    public class SevkiyataGidilecekler
    {
        public string sId { get; set; }

        public int CariID { get; set; }

        public bool durumu { get; set; }

        public string Aciklama { get; set; }

        public decimal Bakiye { get; set; }
    }
}
