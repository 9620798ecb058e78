/*
 * Builds ZPL label text for a delivery or a collection receipt and sends it to a mobile printer
 * over a serial port. Callers reach the one shared instance through Ornekle and call FisYazdir
 * with a record ID and a receipt type. They get back OK or a message describing the port failure.
 * Receipt data comes from the delivery-operations singleton, and layout commands come from
 * ZplPrint, with each receipt wrapped between Start and End.
 */
using System;
using System.Linq;
using System.Text;
using System.IO.Ports;

namespace MIVOBEX
{
    class clsYazdir
    {
        private static object __kilit = new object();

        private static clsYazdir __ornek;
        /// <summary>
        /// Created lazily on first access; the lock keeps concurrent first calls from creating two
        /// instances.
        /// </summary>
        public static clsYazdir Ornekle
        {
            get
            {
                lock (__kilit)
                {

                    if (__ornek == null)
                    {
                        __ornek = new clsYazdir();
                    }
                    return __ornek;
                }
            }
        }

        public enum FisTipi
        {
            Teslimat,
            Tahsilat
        }


        /// <summary>
        /// Opens the port named by clsTools.Com at 9600 baud, 8 data bits, no parity, one stop bit
        /// and no handshake, writes one receipt, and closes the port. Failures creating, opening or
        /// closing the port come back as message strings. Exceptions from building or writing the
        /// receipt are rethrown after the port is closed. A FisTipi value other than the two named
        /// ones writes nothing and still returns OK.
        /// </summary>
        public string FisYazdir(int fisID, FisTipi nereden)
        {

            SerialPort Port;
            try
            {
                Port = new SerialPort(clsTools.Com, 9600, System.IO.Ports.Parity.None, 8, StopBits.One);
                Port.Handshake = System.IO.Ports.Handshake.None;
            }
            catch (Exception ex) { return "Mobil yazıcı portu tanımlı değil! Sebep:" + ex.Message; }

            try
            {
                if (!Port.IsOpen)
                    Port.Open();
            }
            catch (Exception ex) { return "Mobil yazıcı portu açılamadı! Sebep:" + ex.Message; }


            try
            {
                if (nereden == FisTipi.Teslimat)
                    Port.WriteLine(TeslimatFisi(fisID));

                else if (nereden == FisTipi.Tahsilat)
                    Port.WriteLine(TahsilatFisi(fisID));
            }
            catch
            {
                // A receipt that cannot be built or written still releases the port for the next print.
                Port.Close();
                throw;
            }


            try
            {
                if (Port.IsOpen)
                    Port.Close();
            }
            catch (Exception ex) { return "Yazıcı portu kapatılırken bir sorun oluştu. Sebep:" + ex.Message; }


            // Callers compare against this literal; a port failure returns a message instead.
            return "OK";
        }

        /// <summary>
        /// Lays out a delivery receipt: a header with the account name, the user's name and the
        /// current time, one row per delivered product, then the balance and a signature box, all
        /// moving down by 3.2 per row.
        /// </summary>
        private string TeslimatFisi(int FisID)
        {
            var f = TeslimatIslemi.clsTeslimatIslemleri.Instance.TeslimatCarileri(FisID);
            // Only items whose teslim_edildi flag is set are printed and counted in _row.
            var Teslimatlar = TeslimatIslemi.clsTeslimatIslemleri.Instance.TeslimEdilecekUrunler(FisID).Where(x => x.teslim_edildi).ToList();

            int _row = Teslimatlar.Count();
            StringBuilder _sb = new StringBuilder();


            // The first Start argument grows by 3.2 per item, the same as the row step; with 3
            // items it is 68.8 + 9.6 = 78.4.
            _sb.AppendLine(ZplPrint.Instance.Start(68.8m + _row * 3.2m, 72, 25, 1));

            _sb.AppendLine(ZplPrint.Instance.AddString(ZplPrint.ZebraFont.Zebra_Times_5_2, 18, 1, "TESLIMAT FISI"));

            //Cari Hareket
            _sb.AppendLine(ZplPrint.Instance.AddString(ZplPrint.ZebraFont.Zebra_Times_5_0, 4.16m, 7.64m, f.unvan.ToUpper()));
            _sb.AppendLine(ZplPrint.Instance.AddString(ZplPrint.ZebraFont.Zebra_Times_5_0, 4.16m, 11.91m, clsTools.User.Unvan.ToUpper()));
            // In a custom format string, "/" is replaced by the current culture's date separator.
            _sb.AppendLine(ZplPrint.Instance.AddString(ZplPrint.ZebraFont.Zebra_Times_5_0, 45.41m, 11.91m, DateTime.Now.ToString("dd/MM/yyyy HH:mm")));
            _sb.AppendLine(ZplPrint.Instance.AddLine(0, 15.87m, 72, 15.87m, 2));

            _sb.AppendLine(ZplPrint.Instance.AddString(ZplPrint.ZebraFont.Zebra_Times_5_0, 6.89m, 18, "URUN ADI                       LOT NO        KILO"));
            _sb.AppendLine(ZplPrint.Instance.AddString(ZplPrint.ZebraFont.Zebra_Times_5_0, 6.89m, 21.76m, "-------------------------   --------------   ------"));

            int row = 0;
            foreach (var x in Teslimatlar)
            {
                // Padding to 100 and then taking 26 characters gives a fixed-width column: short
                // names are filled with spaces and longer ones are cut at 26. Lot numbers are
                // handled the same way at 16.
                _sb.AppendLine(ZplPrint.Instance.AddString(ZplPrint.ZebraFont.Zebra_Times_5_0, 4.16m, 27.78m + row * 3.2m, x.urun.PadRight(100, ' ').Substring(0, 26)));
                _sb.AppendLine(ZplPrint.Instance.AddString(ZplPrint.ZebraFont.Zebra_Times_5_0, 35.92m, 27.78m + row * 3.2m, x.lot_no.PadRight(100, ' ').Substring(0, 16)));
                _sb.AppendLine(ZplPrint.Instance.AddString(ZplPrint.ZebraFont.Zebra_Times_5_0, 60, 27.78m + row * 3.2m, x.miktar.ToString("N") + " KG"));
                row++;
            }


            // Placed 7.64 below the last item row. With 3 items the last row sits at 27.78 + 2 *
            // 3.2 = 34.18 and the balance at 35.42 + 2 * 3.2 = 41.82.
            _sb.AppendLine(ZplPrint.Instance.AddString(ZplPrint.ZebraFont.Zebra_Times_5_0, 45, 35.42m + (_row - 1) * 3.2m, string.Format("BAKIYE: {0}", f.bakiye.ToString("N"))));

            _sb.AppendLine(ZplPrint.Instance.AddString(ZplPrint.ZebraFont.Zebra_Times_5_0, 32.16m, 35.42m + _row * 3.2m, "IMZA"));
            // With 3 items the signature box spans y 48.72 to 63.11.
            _sb.AppendLine(ZplPrint.Instance.AddBox(14.11m, 39.12m + _row * 3.2m, 62.43m, 53.51m + _row * 3.2m, 1));

            _sb.AppendLine(ZplPrint.Instance.End());

            return _sb.ToString();
        }

        /// <summary>
        /// Lays out a fixed-size collection receipt. It reads the payment amounts and balance from
        /// the same account lookup used for deliveries, keyed by the given ID.
        /// </summary>
        private string TahsilatFisi(int tahsilatID)
        {
            var f = TeslimatIslemi.clsTeslimatIslemleri.Instance.TeslimatCarileri(tahsilatID);
            StringBuilder _sb = new StringBuilder();

            _sb.AppendLine(ZplPrint.Instance.Start(80, 72, 25, 1));
            _sb.AppendLine(ZplPrint.Instance.AddString(ZplPrint.ZebraFont.Zebra_Times_5_2, 18, 1, "TAHSILAT FISI"));

            //Cari Hareket
            _sb.AppendLine(ZplPrint.Instance.AddString(ZplPrint.ZebraFont.Zebra_Times_5_0, 4.16m, 7.64m, f.unvan.ToUpper()));
            _sb.AppendLine(ZplPrint.Instance.AddString(ZplPrint.ZebraFont.Zebra_Times_5_0, 4.16m, 11.91m, clsTools.User.Unvan.ToUpper()));
            _sb.AppendLine(ZplPrint.Instance.AddString(ZplPrint.ZebraFont.Zebra_Times_5_0, 45.41m, 11.91m, DateTime.Now.ToString("dd/MM/yyyy HH:mm")));
            _sb.AppendLine(ZplPrint.Instance.AddLine(0, 15.87m, 72, 15.87m, 2));


            //Odemeler
            _sb.AppendLine(ZplPrint.Instance.AddString(ZplPrint.ZebraFont.Zebra_Times_5_0, 20, 17.18m, "ODEME BILGISI"));


            _sb.AppendLine(ZplPrint.Instance.AddString(ZplPrint.ZebraFont.Zebra_Times_5_0, 4.16m, 21.45m, string.Format("KREDI KARTI: {0}", f.kredi_karti.ToString("N"))));
            _sb.AppendLine(ZplPrint.Instance.AddString(ZplPrint.ZebraFont.Zebra_Times_5_0, 4.16m, 25.72m, string.Format("CEK ODEME: {0} NO: {1}", f.cek_tutar.ToString("N"), f.cek_no._ToString())));
            _sb.AppendLine(ZplPrint.Instance.AddString(ZplPrint.ZebraFont.Zebra_Times_5_0, 4.16m, 29.99m, string.Format("NAKIT ODEME: {0}", f.nakit.ToString("N"))));


            _sb.AppendLine(ZplPrint.Instance.AddLine(0, 34.26m, 72, 34.26m, 2));


            _sb.AppendLine(ZplPrint.Instance.AddString(ZplPrint.ZebraFont.Zebra_Times_5_0, 45, 37.53m, string.Format("BAKIYE: {0}", f.bakiye.ToString("N"))));
            // ÖDEME is the sum of the card, cash and cheque amounts, and KALAN is the balance
            // minus that sum. A balance of 1000 with 200 card, 100 cash and 300 cheque prints 600
            // paid and 400 remaining.
            _sb.AppendLine(ZplPrint.Instance.AddString(ZplPrint.ZebraFont.Zebra_Times_5_0, 45, 41.53m, string.Format("ÖDEME: {0}", (f.kredi_karti + f.nakit + f.cek_tutar).ToString("N"))));
            _sb.AppendLine(ZplPrint.Instance.AddString(ZplPrint.ZebraFont.Zebra_Times_5_0, 45, 45.53m, string.Format("KALAN: {0}", (f.bakiye - (f.kredi_karti + f.nakit + f.cek_tutar)).ToString("N"))));


            _sb.AppendLine(ZplPrint.Instance.AddString(ZplPrint.ZebraFont.Zebra_Times_5_0, 32.16m, 49.53m, "IMZA"));
            _sb.AppendLine(ZplPrint.Instance.AddBox(14.11m, 53.23m, 62.43m, 67.62m, 1));

            _sb.AppendLine(ZplPrint.Instance.End());

            return _sb.ToString();
        }

    }
}
