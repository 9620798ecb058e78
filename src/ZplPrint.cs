using System;
using System.Linq;
using System.Text;

namespace MIVOBEX
{
    /// <summary>
    /// Builds the ZPL text of a label for the mobile Zebra printer. Positions and sizes are given
    /// in millimetres and sent as dots at 8 dots/mm (203 dpi).
    /// </summary>
    public sealed class ZplPrint
    {
        private static object __kilit = new object();
        private static ZplPrint __ornek;
        public static ZplPrint Instance
        {
            get
            {
                lock (__kilit)
                {
                    if (__ornek == null)
                    {
                        __ornek = new ZplPrint();
                    }
                    return __ornek;
                }
            }
        }

        /// <summary>
        /// The font's value is its height in dots; its width is three quarters of that.
        /// </summary>
        public enum ZebraFont
        {
            Zebra_Times_5_0 = 22,
            Zebra_Times_5_2 = 40
        }

        private static int Nokta(decimal mm)
        {
            return (int)Math.Round(mm * 8);
        }

        /// <summary>
        /// Opens a label of the given length and width. The two integers are read as the print
        /// darkness (~SD, 0-30) and the print speed (^PR, inches per second), so (25, 1) prints
        /// dark and slowly.
        /// </summary>
        public string Start(decimal uzunluk, decimal genislik, int koyuluk, int hiz)
        {
            return string.Format("^XA~SD{0}^PR{1}^CI28^PW{2}^LL{3}^LH0,0", koyuluk, hiz, Nokta(genislik), Nokta(uzunluk));
        }

        /// <summary>
        /// One text field. The text goes through _YaziciDuzenleme, and every character outside
        /// ASCII is sent as its UTF-8 bytes in ^FH hex form, so the serial port's ASCII encoding
        /// keeps Turkish letters.
        /// </summary>
        public string AddString(ZebraFont font, decimal x, decimal y, string yazi)
        {
            string metin = string.Concat(yazi._YaziciDuzenleme().Select(c => c < 128 && c != '_' ? c.ToString()
                : string.Concat(Encoding.UTF8.GetBytes(c.ToString()).Select(b => "_" + b.ToString("X2")))));
            return string.Format("^FO{0},{1}^A0N,{2},{3}^FH^FD{4}^FS", Nokta(x), Nokta(y), (int)font, (int)font * 3 / 4, metin);
        }

        public string AddLine(decimal x1, decimal y1, decimal x2, decimal y2, int kalinlik)
        {
            return string.Format("^FO{0},{1}^GB{2},{3},{4}^FS", Nokta(Math.Min(x1, x2)), Nokta(Math.Min(y1, y2)),
                Math.Max(Nokta(Math.Abs(x2 - x1)), kalinlik), Math.Max(Nokta(Math.Abs(y2 - y1)), kalinlik), kalinlik);
        }

        public string AddBox(decimal x1, decimal y1, decimal x2, decimal y2, int kalinlik)
        {
            return string.Format("^FO{0},{1}^GB{2},{3},{4}^FS", Nokta(x1), Nokta(y1), Nokta(x2 - x1), Nokta(y2 - y1), kalinlik);
        }

        public string End()
        {
            return "^XZ";
        }
    }
}
