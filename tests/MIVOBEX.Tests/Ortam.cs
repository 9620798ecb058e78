using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using MIVOBEX.SevkiyatIslemi.SevkiyatHazirlama;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MIVOBEX.Tests
{
    /// <summary>
    /// The settings as Program reads them from MIVOBEX.exe.config, with the stand-ins running (README), and
    /// both databases laid back to their starting rows before each test.
    /// </summary>
    public abstract class Ortam
    {
        public const string YaziciDosyasi = "/tmp/mivobex-printer.txt";

        protected Ortam()
        {
            Program.AyarlariOku();
            Environment.SetEnvironmentVariable("OPENNETCF_WIRELESS", null);
            MyConnect.Instance.CeExecuteNonQuery("delete from cari");
            MyConnect.Instance.CeExecuteNonQuery("delete from urun");
            foreach (string komut in new[] {
                "UPDATE LANRERO_001_FBASLIK SET TESLIM_EDILDI = 0, SEVKIYATI_USTUNE_ALAN_ID = NULL, SEVKIYATI_USTUNE_ALANINMA_ZAMANI = NULL",
                "UPDATE LANRERO_001_FSATIR SET SAIT_TESLIM_EDILDI = 0, SAIT_TESLIM_EDILME_ZAMANI = NULL",
                "DELETE FROM LANRERO_001_FODEME" })
                MyConnect.Instance.ExecuteNonQuery(clsTools.YouConnect, komut, CommandType.Text);
        }

        /// <summary>Takes every pending shipment onto the device, as BAŞLA does.</summary>
        protected static void HafizayaAl()
        {
            clsSevkiyatIslemi.Instance.HafizayaAl(clsSevkiyatIslemi.Instance.sevkiyatCarileri());
        }

        protected static object Sunucu(string sql)
        {
            return MyConnect.Instance.ExecuteScalar(clsTools.YouConnect, sql, CommandType.Text);
        }

        protected static object Yerel(string sql)
        {
            return MyConnect.Instance.CeExecuteScalar(sql);
        }

        /// <summary>Points the wireless stand-in at one adapter with this level in dBm.</summary>
        protected static void Kablosuz(string seviye)
        {
            string dosya = Path.Combine(Path.GetTempPath(), "mivobex-wireless");
            File.WriteAllText(dosya, "Inter-| sta-|   Quality\n face | tus | link level noise\n  wlan0: 0000   54.  " + seviye + ".  -256   0 0 0 0 0  0\n");
            Environment.SetEnvironmentVariable("OPENNETCF_WIRELESS", dosya);
        }

        [DllImport("libc")]
        static extern int readlink(string yol, byte[] hedef, int boyut);

        /// <summary>Where a symbolic link points, or "" when yol is no link.</summary>
        protected static string Hedef(string yol)
        {
            byte[] hedef = new byte[4096];
            int uzunluk = readlink(yol, hedef, hedef.Length);
            return uzunluk > 0 ? Encoding.UTF8.GetString(hedef, 0, uzunluk) : "";
        }

        /// <summary>How many files this process holds open whose path ends with son (from /proc/self/fd).</summary>
        protected static int AcikDosya(string son)
        {
            return Directory.GetFiles("/proc/self/fd").Count(fd => Hedef(fd).EndsWith(son));
        }

        /// <summary>The labels the printer stand-in receives while islem runs, ^FH hex decoded.</summary>
        protected static string Yazdir(Action islem)
        {
            long once = new FileInfo(YaziciDosyasi).Length;
            islem();
            string gelen = "";
            for (int i = 0; i < 50 && !gelen.TrimEnd().EndsWith("^XZ"); i++)
            {
                Thread.Sleep(100);
                using (FileStream fs = new FileStream(YaziciDosyasi, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    fs.Seek(once, SeekOrigin.Begin);
                    gelen = new StreamReader(fs, Encoding.ASCII).ReadToEnd();
                }
            }
            return Regex.Replace(gelen, "(_[0-9A-F]{2})+", m => Encoding.UTF8.GetString(
                m.Value.Split(new[] { '_' }, StringSplitOptions.RemoveEmptyEntries).Select(h => Convert.ToByte(h, 16)).ToArray()));
        }
    }

    /// <summary>Drives the forms as the driver does: soft keys, grid rows, and the dialogs they open.</summary>
    internal static class Ekran
    {
        public static readonly List<string> Mesajlar = new List<string>();

        public static T Alan<T>(Form form, string ad)
        {
            return (T)form.GetType().GetField(ad, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        public static void Tikla(Form form, string menu)
        {
            Alan<MenuItem>(form, menu).PerformClick();
        }

        public static void Sec(Form form, int satir)
        {
            Alan<DataGrid>(form, "dataGrid1").CurrentCell = new DataGridCell(satir, 0);
        }

        /// <summary>Answers a frmMessagaBox with EVET/TAMAM (menuItem1) or HAYIR (menuItem2), noting its text.</summary>
        public static Action<Form> Cevap(string menu = "menuItem1")
        {
            return f => { Mesajlar.Add(Alan<Label>(f, "lblMesaj").Text); Tikla(f, menu); };
        }

        /// <summary>
        /// Runs islem; each modal form it opens is handed in turn to the next step. A form beyond the steps
        /// is noted and closed, so no dialog can block the run.
        /// </summary>
        public static void Calistir(Action islem, params Action<Form>[] adimlar)
        {
            Mesajlar.Clear();
            Queue<Action<Form>> sira = new Queue<Action<Form>>(adimlar);
            HashSet<Form> ele = new HashSet<Form>();
            System.Windows.Forms.Timer zamanlayici = new System.Windows.Forms.Timer { Interval = 50 };
            zamanlayici.Tick += (s, e) =>
            {
                Form f = Application.OpenForms.Cast<Form>().LastOrDefault(x => x.Modal && x.Visible && !ele.Contains(x));
                if (f == null) return;
                ele.Add(f);
                if (sira.Count > 0) sira.Dequeue()(f);
                else { Mesajlar.Add("BEKLENMEYEN " + f.Name); f.DialogResult = DialogResult.Cancel; }
            };
            zamanlayici.Start();
            try { islem(); }
            finally { zamanlayici.Stop(); zamanlayici.Dispose(); }
            Assert.Empty(sira);
        }
    }
}
