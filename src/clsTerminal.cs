/*
 * Gathers facts about the terminal and handles its updates: a hardware ID read through a kernel
 * call, the host name, wireless signal checks over every wireless interface, a version check
 * against an XML feed and a database table, a file download behind a progress splash, and form
 * centering. Every member is static, and apart from the IOCTL constants they share no state, so
 * they can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Text;
using OpenNETCF.Net.NetworkInformation;
using System.IO;
using System.Net;
using System.Xml;
using System.Windows.Forms;
using System.Data;
using System.Threading;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace MIVOBEX
{
    class clsTerminal
    {
        private const int ERROR_NOT_SUPPORTED = 50;
        private const int ERROR_INSUFFICIENT_BUFFER = 122;
        static int METHOD_BUFFERED = 0;
        static int FILE_ANY_ACCESS = 0;
        static int FILE_DEVICE_HAL = 0x00000101;
        /// <summary>
        /// Packs the control code from device type, access, function 21 and method: (0x101 &lt;&lt;
        /// 16) | (0 &lt;&lt; 14) | (21 &lt;&lt; 2) | 0 gives 0x01010054.
        /// </summary>
        static int IOCTL_HAL_GET_DEVICEID
        {
            get
            {
                return (FILE_DEVICE_HAL << 16) | (FILE_ANY_ACCESS << 14) | (21 << 2) | (METHOD_BUFFERED);
            }
        }

        [DllImport("coredll.dll", EntryPoint = "KernelIoControl",    SetLastError = true)]
        static extern bool KernelIoControl(int dwIoControlCode,
            IntPtr lpInBuf, int nInBufSize, byte[] lpOutBuf,
            int nOutBufSize,ref int lpBytesReturned);

        /// <summary>
        /// Returns the device ID as two hex runs joined by a dash, read from a buffer whose first
        /// 20 bytes hold its size and two offset/count pairs.
        /// </summary>
        static string GetDeviceID()
        {
            byte[] outbuff = new byte[20];
            int bytesReturned;
            bool result = false;

            int outsize = outbuff.Length;
            // The buffer's own size is written into its first four bytes, the same place the
            // needed size is read back from when the buffer is too small.
            BitConverter.GetBytes(outsize).CopyTo(outbuff, 0);

            bytesReturned = 0;

            // Loops until the call succeeds; only a too-small buffer leads to another try, and
            // every other error throws.
            while (!result)
            {
                if (KernelIoControl(IOCTL_HAL_GET_DEVICEID,
                    IntPtr.Zero, 0, outbuff, outsize,
                    ref bytesReturned) == true)
                {
                    result = true;
                }
                else
                {
                    int error = Marshal.GetLastWin32Error();
                    switch (error)
                    {
                        case ERROR_NOT_SUPPORTED:
                            throw new NotSupportedException(
                                "IOCTL_HAL_GET_DEVICEID is not supported on" +
                                " this device", new Win32Exception(error));

                        case ERROR_INSUFFICIENT_BUFFER:
                            // A buffer of the size read from the first four bytes replaces the old
                            // one and has that size stamped in again before the retry.
                            outsize = BitConverter.ToInt32(outbuff, 0);
                            outbuff = new byte[outsize];
                            BitConverter.GetBytes(outsize).CopyTo(outbuff, 0);
                            break;

                        default:
                            throw new Win32Exception(error,
                                "Unexpected error");
                    }
                }
            }

            // Bytes 4-7 and 8-11 give the offset and count of the first range, and bytes 12-15 and
            // 16-19 give those of the second.
            int preset1 = BitConverter.ToInt32(outbuff, 4);
            int presetcount1 = BitConverter.ToInt32(outbuff, 8);

            int preset2 = BitConverter.ToInt32(outbuff, 12);
            int presetcount2 = BitConverter.ToInt32(outbuff, 16);

            StringBuilder hexOut = new StringBuilder();
            // Each byte becomes two uppercase hex digits, so 0x0A followed by 0xFF gives "0AFF"; a
            // count of zero gives an empty run.
            for (int i = preset1; i < preset1 + presetcount1; i++)
                hexOut.Append(String.Format("{0:X2}", outbuff[i]));

            hexOut.Append("-");

            for (int i = preset2; i < preset2 + presetcount2; i++)
                hexOut.Append(String.Format("{0:X2}", outbuff[i]));

            return hexOut.ToString();
        }
        public static string DeviceName()
        {
            return System.Net.Dns.GetHostName();
        }
        public static string DeviceID()
        {
            return GetDeviceID();
        }
        /// <summary>
        /// Writes one line for each wireless interface with its strength label and its decibels in
        /// brackets; with no wireless interface the result is an empty string.
        /// </summary>
        internal static string GetWirelessStrength()
        {
            StringBuilder sb = new StringBuilder();

            foreach (INetworkInterface i in NetworkInterface.GetAllNetworkInterfaces())
            {
                // The type check is exact, so only objects whose runtime type is
                // WirelessNetworkInterface itself are counted.
                if (i.GetType() == typeof(WirelessNetworkInterface))
                {
                    var strengthType = (i as WirelessNetworkInterface).SignalStrength.Strength;
                    int decibels = (i as WirelessNetworkInterface).SignalStrength.Decibels;
                    sb.AppendLine(string.Format("{0} ({1})", GucunuYaz(strengthType), decibels));
                }
            }
            return sb.ToString();
        }
        /// <summary>
        /// Maps each StrengthType to a Turkish display label; any value outside the listed cases
        /// gets "Yok".
        /// </summary>
        private static string GucunuYaz(StrengthType gucu)
        {
            switch (gucu)
            {
                case StrengthType.Excellent:
                    return "Harika";
                case StrengthType.Good:
                    return "İyi";
                case StrengthType.Low:
                    return "Düşük";
                case StrengthType.NoSignal:
                    return "Sinyal Yok";
                case StrengthType.NotAWirelessAdapter:
                    return "Wireless Adapter Bulunamadı";
                case StrengthType.VeryGood:
                    return "Çok İyi";
                case StrengthType.VeryLow:
                    return "Çok Düşük";
                default:
                    return "Yok";
            }
        }
        /// <summary>
        /// Returns true only when at least one wireless interface exists and every one reports
        /// Good, VeryGood or Excellent; the first weaker interface sets false and ends the loop,
        /// and with no wireless interface the result stays false.
        /// </summary>
        internal static bool CheckWirelessStrength()
        {
            bool durum = false;
            foreach (INetworkInterface i in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (i.GetType() == typeof(WirelessNetworkInterface))
                {
                    if ((i as WirelessNetworkInterface).SignalStrength.Strength == StrengthType.Excellent ||
                        (i as WirelessNetworkInterface).SignalStrength.Strength == StrengthType.VeryGood ||
                        (i as WirelessNetworkInterface).SignalStrength.Strength == StrengthType.Good)
                        durum = true;
                    else
                    {
                        durum = false;
                        break;
                    }
                }
            }
            return durum;
        }
        /// <summary>
        /// Returns true as soon as any wireless interface reports NoSignal or NotAWirelessAdapter;
        /// otherwise, including when there is no wireless interface, it returns false.
        /// </summary>
        internal static bool AslaIzinVerme()
        {
            bool durum = false;
            foreach (INetworkInterface i in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (i.GetType() == typeof(WirelessNetworkInterface))
                {
                    if ((i as WirelessNetworkInterface).SignalStrength.Strength == StrengthType.NoSignal ||
                        (i as WirelessNetworkInterface).SignalStrength.Strength == StrengthType.NotAWirelessAdapter)
                    {
                        durum = true;
                        break;
                    }
                    else
                        durum = false;
                }
            }
            return durum;
        }
        /// <summary>
        /// Returns the terminal version read from the update XML as a decimal, or -1 if reading
        /// fails; strx gets the text of the New element, or the stack trace on failure.
        /// MasaustuVersiyonDurumu is "OK" when MasaustuVer matches SURUM from LANRERO_SURUM or is
        /// empty, and otherwise holds a message naming both versions.
        /// </summary>
        internal static decimal CheckUpdates(ref string strx, out string MasaustuVersiyonDurumu)
        {
            decimal guncelmiSurum = 0;
            XmlTextReader xmlReader = new XmlTextReader(clsTools.GuncellemeAdresi);
            // With no resolver set, external references in the XML are not fetched.
            xmlReader.XmlResolver = null;
            string version_1 = "";
            string version_2 = "";

            try
            {
                // The setting is global to ServicePointManager, so later HTTP requests in the
                // process also skip the Expect: 100-continue handshake.
                System.Net.ServicePointManager.Expect100Continue = false;
                //while isimli loop ile dosyadaki tags lara erişiyoruz 
                while (xmlReader.Read())
                {
                    // MajorVer, the separator clsTools.AnaChar and MinorVer are joined in that
                    // order, so MajorVer "2" and MinorVer "15" give "2", then AnaChar, then "15";
                    // a MajorVer read after MinorVer would overwrite it.
                    if (xmlReader.Name == "MajorVer")
                        version_1 = xmlReader.ReadString() + clsTools.AnaChar;
                    else if (xmlReader.Name == "MinorVer")
                        version_1 += xmlReader.ReadString();
                    else if (xmlReader.Name == "MasaustuVer")
                        version_2 = xmlReader.ReadString();
                    else if (xmlReader.Name == "New")
                    {
                        // Reading stops at the New element, so tags after it are never read.
                        strx = xmlReader.ReadString();
                        break;
                    }
                }
                guncelmiSurum = version_1._ToDecimalR();
            }
            catch (Exception ex)
            {
                strx = ex.StackTrace;
                guncelmiSurum = -1;
            }
            finally
            {
                var surum_x = MyConnect.Instance.ExecuteScalar(clsTools.YouConnect, "SELECT SURUM FROM LANRERO_SURUM",
                    CommandType.Text)._ToString();

                // The finally block runs on failure too, so if reading failed before MasaustuVer,
                // version_2 is still empty and the status is "OK"; assigning the out value here
                // covers every path.
                if (surum_x == version_2 || string.IsNullOrEmpty(version_2))
                    MasaustuVersiyonDurumu = "OK";
                else
                    MasaustuVersiyonDurumu =
                        string.Format("Terminalin Çalıştığı Masaüstü Versiyonu \"{0}\" İle TORMEVIO programının versiyonu \"{1}\" birbirinden farklıdır.\nLütfen sürüm güncellemesi yapınız.", version_2, surum_x);
                xmlReader.Close();
            }
            return guncelmiSurum;
        }
        /// <summary>
        /// Downloads url to destination in 10 KB reads behind a splash that shows the percent done,
        /// and returns true on success. On any failure it returns false and deletes whatever was
        /// written.
        /// </summary>
        internal static bool DownloadFile(string url, string destination)
        {
            bool TerminalSurumGuncellemeDurumu = false;
            HttpWebRequest HttpWebRequest1 = null;
            WebResponse myWResp = null;
            Stream rStrm = null;
            FileStream fs = null;

            SplashScreen SS = new SplashScreen("Yeni Sürüm İndiriliyor...");
            SS.Show();
            System.Windows.Forms.Application.DoEvents();

            try
            {
                HttpWebRequest1 = (HttpWebRequest)HttpWebRequest.Create(url);
                HttpWebRequest1.Method = "GET";
                HttpWebRequest1.Timeout = 100000;
                myWResp = HttpWebRequest1.GetResponse();
                // ContentLength is the total used for the percent; a length of zero makes the
                // division below throw, and the catch turns that into a failed download.
                int bytes = Convert.ToInt32(myWResp.ContentLength);
                rStrm = myWResp.GetResponseStream();
                fs = File.Open(destination, FileMode.Create, FileAccess.Write, FileShare.None);
                int iBufferSize = 1024 * 10;
                Byte[] downBuffer = new Byte[iBufferSize];
                int iSize = 0;
                int requestChunck = 0;
                while ((iSize = rStrm.Read(downBuffer, 0, iBufferSize)) > 0)
                {
                    requestChunck += iSize;
                    // The percent uses integer division: for 25,600 bytes, a first read of 10,240
                    // bytes shows 40 and a second shows 80.
                    SS.ShowProgress(100 * requestChunck / bytes, "Yeni Sürüm İndiriliyor...");
                    fs.Write(downBuffer, 0, iSize);
                }
                SS.ShowProgress(100, "İndirme Tamamlandı");
                SS.Close();
                TerminalSurumGuncellemeDurumu = true;
            }
            catch (Exception ex)
            {
                TerminalSurumGuncellemeDurumu = false;
                SS.ShowProgress(100, "Hata:" + ex);
                SS.Close();
            }
            finally// Cleanup
            {
                if (rStrm != null) rStrm.Close();
                if (myWResp != null) myWResp.Close();
                if (fs != null) fs.Close();
            }

            // Streams are closed in the finally block first, so the partial file can be removed
            // here.
            if (!TerminalSurumGuncellemeDurumu && File.Exists(destination))
                File.Delete(destination);

            return TerminalSurumGuncellemeDurumu;
        }
        /// <summary>
        /// Centers the form on the primary screen: a 240x268 form on a 240x320 screen gets Top 26
        /// and Left 0.
        /// </summary>
        internal static void FormuOrtala(Form gelenFrm)
        {
            gelenFrm.Top = (Screen.PrimaryScreen.Bounds.Height - gelenFrm.Height) / 2;
            gelenFrm.Left = (Screen.PrimaryScreen.Bounds.Width - gelenFrm.Width) / 2;
        }
    }
}
