/*
 * Starts the terminal program. It reads the executable's own config into clsTools, checks for a
 * newer version, downloads it if there is one, and then runs the main menu form. The settings are
 * read first so that their values in clsTools are already set before the update check and the menu
 * run.
 */
using System;
using System.Configuration;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using MIVOBEX.Kullanici;

namespace MIVOBEX
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            AyarlariOku();
            GuncellemeKontrolu();
            Application.Run(new frmAnaMenu());
        }

        /// <summary>
        /// Sets the server, printer port, user and update address from MIVOBEX.exe.config.
        /// </summary>
        internal static void AyarlariOku()
        {
            // The config is opened from the running assembly's own path. The indexer gives null
            // for a key that is absent, so each `.Value` below throws if its key is missing.
            KeyValueConfigurationCollection ayar = ConfigurationManager.OpenExeConfiguration(Assembly.GetExecutingAssembly().Location).AppSettings.Settings;
            clsTools.YouConnect = ayar["YouConnect"].Value;
            clsTools.Com = ayar["Com"].Value;
            clsTools.GuncellemeAdresi = ayar["GuncellemeAdresi"].Value;
            clsTools.User = new clsUser
            {
                ID = ayar["KullaniciID"].Value._ToIntegerR(),
                Unvan = ayar["KullaniciUnvan"].Value,
                firmaBilgileri = new clsFirmaBilgileri { FirmaKodu = ayar["FirmaKodu"].Value }
            };
        }

        /// <summary>
        /// Downloads the file the update XML names into the program's folder when its version is
        /// above the running Major.Minor, and shows the desktop-version warning.
        /// </summary>
        internal static void GuncellemeKontrolu()
        {
            string adres = "";
            string masaustuDurumu;
            // The call fills `adres` by reference with the address of the newer file.
            // `masaustuDurumu` comes back as a status text, in which "OK" means no warning.
            decimal surum = clsTerminal.CheckUpdates(ref adres, out masaustuDurumu);
            Version calisan = Assembly.GetExecutingAssembly().GetName().Version;
            // The running version becomes a decimal from Major and Minor joined by
            // `clsTools.AnaChar`, so Build and Revision play no part. For example, a running 2.3
            // against a returned 2.4 starts the download, while an equal value does not.
            if (surum > (calisan.Major.ToString() + clsTools.AnaChar + calisan.Minor)._ToDecimalR())
            {
                // The file keeps the name of the URL's last path segment and is saved next to the
                // executable. An address whose path ends in `MIVOBEX.cab` is saved as
                // `MIVOBEX.cab` in the program's folder.
                clsTerminal.DownloadFile(adres, Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location),
                    Path.GetFileName(new Uri(adres).LocalPath)));
            }
            // Any status other than exactly "OK" is shown as a warning. Because `ShowDialog`
            // blocks, the user must close it before the menu opens.
            if (masaustuDurumu != "OK")
            {
                new frmMessagaBox(frmMessagaBox.gelisTipi.Uyari, masaustuDurumu).ShowDialog();
            }
        }
    }
}
