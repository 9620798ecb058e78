/*
 * Opens a SplashScreen with a caption, pumps pending messages, calls ShowProgress with 100, then
 * closes it.
 */
using System.Windows.Forms;

namespace MIVOBEX.Wait
{
    class clsSplashKullanim
    {
        private void deneme()
        {
            SplashScreen f1 = new SplashScreen("İndiriliyor...");
            f1.Show();
            Application.DoEvents();
            f1.ShowProgress(100, "");
            f1.Close();
        }
    }
}
