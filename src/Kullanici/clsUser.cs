namespace MIVOBEX.Kullanici
{
    /// <summary>
    /// The driver using the terminal, with the company whose LANRERO_{FirmaKodu}_ tables are used.
    /// </summary>
    public class clsUser
    {
        public int ID { get; set; }

        public string Unvan { get; set; }

        public clsFirmaBilgileri firmaBilgileri { get; set; }
    }

    public class clsFirmaBilgileri
    {
        public string FirmaKodu { get; set; }
    }
}
