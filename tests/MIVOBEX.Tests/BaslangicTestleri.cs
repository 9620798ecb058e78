/*
 * Runs the start-up update check against a local HttpListener. It answers any path ending in .xml
 * with a version document and every other path with a 30000-byte body. The first run must save
 * that body next to the program's assembly and show one message naming 9.9 from the XML and 1.0.
 * The second run points at a port where nothing listens and must save nothing. The listener is
 * stopped in finally so that its port is freed.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Xunit;

namespace MIVOBEX.Tests
{
    public class BaslangicTestleri : Ortam
    {
        [Fact]
        public void GuncellemeKontroluYeniSurumuIndirirVeMasaustuUyarisiGosterir()
        {
            const string adres = "http://127.0.0.1:18080/";
            byte[] yeni = Encoding.ASCII.GetBytes(new string('x', 30000));
            // The New element points back at this same server, so the download request lands here
            // and gets the byte body.
            string xml = "<Surum><MajorVer>1</MajorVer><MinorVer>5</MinorVer><MasaustuVer>9.9</MasaustuVer><New>" + adres + "MIVOBEX_YENI.CAB</New></Surum>";
            HttpListener dinleyici = new HttpListener();
            dinleyici.Prefixes.Add(adres);
            dinleyici.Start();
            Task.Run(() =>
            {
                while (dinleyici.IsListening)
                {
                    HttpListenerContext istek;
                    // Stop makes GetContext throw HttpListenerException, which ends the loop and
                    // its task.
                    try { istek = dinleyici.GetContext(); } catch (HttpListenerException) { return; }
                    byte[] cevap = istek.Request.Url.AbsolutePath.EndsWith(".xml") ? Encoding.UTF8.GetBytes(xml) : yeni;
                    istek.Response.ContentLength64 = cevap.Length;
                    istek.Response.OutputStream.Write(cevap, 0, cevap.Length);
                    istek.Response.Close();
                }
            });
            string indirilen = Path.Combine(Path.GetDirectoryName(typeof(Program).Assembly.Location), "MIVOBEX_YENI.CAB");
            // Deleted first so that a file left by an earlier run cannot satisfy the byte
            // comparison.
            File.Delete(indirilen);
            try
            {
                clsTools.GuncellemeAdresi = adres + "guncelleme.xml";
                Ekran.Calistir(Program.GuncellemeKontrolu, Ekran.Cevap());
                Assert.Equal(yeni, File.ReadAllBytes(indirilen));
                Assert.Contains("\"9.9\"", Ekran.Mesajlar[0]);
                Assert.Contains("\"1.0\"", Ekran.Mesajlar[0]);

                // An unreachable XML neither downloads nor warns, and the start goes on.
                File.Delete(indirilen);
                clsTools.GuncellemeAdresi = "http://127.0.0.1:1/yok.xml";
                // No dialog step is given, so any dialog this run opens is recorded and closed
                // rather than blocking.
                Ekran.Calistir(Program.GuncellemeKontrolu);
                Assert.False(File.Exists(indirilen));
            }
            finally
            {
                dinleyici.Stop();
            }
        }
    }
}
