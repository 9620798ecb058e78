/*
 * Full-screen message dialog used as the program's message box. The constructor puts the text in a
 * centred label, sets the title from the kind and, for kinds with no choice, cuts the menu down to
 * one TAMAM item. Callers read the outcome from `ShowDialog`: Yes or No for the two YES_NO kinds,
 * OK for the others.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MIVOBEX
{
    public class frmMessagaBox : Form
    {
        private System.ComponentModel.IContainer components = null;

        MainMenu mainMenu1;
        MenuItem menuItem1;
        MenuItem menuItem2;
        Label lblMesaj;

        public enum gelisTipi
        {
            Uyari,
            Uyari_YES_NO,
            Soru_YES_NO,
            Bilgilendirme
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.mainMenu1 = new MainMenu();
            this.menuItem1 = new MenuItem();
            this.menuItem2 = new MenuItem();
            this.lblMesaj = new Label();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuItem1);
            this.mainMenu1.MenuItems.Add(this.menuItem2);
            // 
            // menuItem1
            // 
            this.menuItem1.Text = "EVET";
            this.menuItem1.Click += new EventHandler(this.menuItem1_Click);
            // 
            // menuItem2
            // 
            this.menuItem2.Text = "HAYIR";
            this.menuItem2.Click += new EventHandler(this.menuItem2_Click);
            // 
            // lblMesaj
            // 
            this.lblMesaj.Dock = DockStyle.Fill;
            this.lblMesaj.Font = new Font("Tahoma", 10F, FontStyle.Bold);
            this.lblMesaj.Location = new Point(0, 0);
            this.lblMesaj.Name = "lblMesaj";
            this.lblMesaj.Size = new Size(240, 268);
            this.lblMesaj.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // frmMessagaBox
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.ClientSize = new Size(240, 268);
            this.ControlBox = false;
            this.Controls.Add(this.lblMesaj);
            this.Menu = this.mainMenu1;
            this.Name = "frmMessagaBox";
            this.ResumeLayout(false);
        }

        /// <summary>
        /// True only for `Uyari_YES_NO` and `Soru_YES_NO`. It decides both the menu's shape and
        /// whether the first item answers Yes or OK.
        /// </summary>
        bool evetHayir;

        public frmMessagaBox(gelisTipi tip, string mesaj)
        {
            InitializeComponent();
            lblMesaj.Text = mesaj;
            evetHayir = tip == gelisTipi.Uyari_YES_NO || tip == gelisTipi.Soru_YES_NO;
            // `Uyari_YES_NO` shares the UYARI title with `Uyari`. Only `Soru_YES_NO` and
            // `Bilgilendirme` get titles of their own.
            if (tip == gelisTipi.Soru_YES_NO)
                this.Text = "SORU";
            else if (tip == gelisTipi.Bilgilendirme)
                this.Text = "BİLGİ";
            else
                this.Text = "UYARI";
            if (!evetHayir)
            {
                // Uyari and Bilgilendirme only close, with OK.
                menuItem1.Text = "TAMAM";
                mainMenu1.MenuItems.Remove(menuItem2);
            }
        }

        #region Olaylar
        private void menuItem1_Click(object sender, EventArgs e)
        {
            this.DialogResult = evetHayir ? DialogResult.Yes : DialogResult.OK;
        }

        private void menuItem2_Click(object sender, EventArgs e)
        {
            // Reachable only for the YES_NO kinds, since for the other kinds this item is removed
            // in the constructor.
            this.DialogResult = DialogResult.No;
        }
        #endregion
    }
}
