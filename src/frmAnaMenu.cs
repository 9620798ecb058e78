/*
 * Main menu run by `Application.Run`. Each of the four buttons opens one work screen as a modal
 * dialog, so only one screen is active and the menu returns when that screen closes. KAPAT closes
 * this form, which ends `Application.Run` and with it the program.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MIVOBEX.SevkiyatIslemi;
using MIVOBEX.SevkiyatIslemi.SevkiyatHazirlama;
using MIVOBEX.TeslimatIslemi;

namespace MIVOBEX
{
    public class frmAnaMenu : Form
    {
        private System.ComponentModel.IContainer components = null;

        MainMenu mainMenu1;
        MenuItem menuItem1;
        Button btnSevkiyatHazirla;
        Button btnTeslimat;
        Button btnSevkiyatListesi;
        Button btnTeslimatListesi;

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
            this.btnSevkiyatHazirla = new Button();
            this.btnTeslimat = new Button();
            this.btnSevkiyatListesi = new Button();
            this.btnTeslimatListesi = new Button();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuItem1);
            // 
            // menuItem1
            // 
            this.menuItem1.Text = "KAPAT";
            this.menuItem1.Click += new EventHandler(this.menuItem1_Click);
            // 
            // btnSevkiyatHazirla
            // 
            this.btnSevkiyatHazirla.Location = new Point(10, 10);
            this.btnSevkiyatHazirla.Name = "btnSevkiyatHazirla";
            this.btnSevkiyatHazirla.Size = new Size(220, 45);
            this.btnSevkiyatHazirla.TabIndex = 0;
            this.btnSevkiyatHazirla.Text = "SEVKİYAT HAZIRLA";
            this.btnSevkiyatHazirla.Click += new EventHandler(this.btnSevkiyatHazirla_Click);
            // 
            // btnTeslimat
            // 
            this.btnTeslimat.Location = new Point(10, 65);
            this.btnTeslimat.Name = "btnTeslimat";
            this.btnTeslimat.Size = new Size(220, 45);
            this.btnTeslimat.TabIndex = 1;
            this.btnTeslimat.Text = "TESLİMAT";
            this.btnTeslimat.Click += new EventHandler(this.btnTeslimat_Click);
            // 
            // btnSevkiyatListesi
            // 
            this.btnSevkiyatListesi.Location = new Point(10, 120);
            this.btnSevkiyatListesi.Name = "btnSevkiyatListesi";
            this.btnSevkiyatListesi.Size = new Size(220, 45);
            this.btnSevkiyatListesi.TabIndex = 2;
            this.btnSevkiyatListesi.Text = "SEVKİYAT LİSTESİ";
            this.btnSevkiyatListesi.Click += new EventHandler(this.btnSevkiyatListesi_Click);
            // 
            // btnTeslimatListesi
            // 
            this.btnTeslimatListesi.Location = new Point(10, 175);
            this.btnTeslimatListesi.Name = "btnTeslimatListesi";
            this.btnTeslimatListesi.Size = new Size(220, 45);
            this.btnTeslimatListesi.TabIndex = 3;
            this.btnTeslimatListesi.Text = "TESLİMAT LİSTESİ";
            this.btnTeslimatListesi.Click += new EventHandler(this.btnTeslimatListesi_Click);
            // 
            // frmAnaMenu
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new Size(240, 268);
            this.ControlBox = false;
            this.Controls.Add(this.btnSevkiyatHazirla);
            this.Controls.Add(this.btnTeslimat);
            this.Controls.Add(this.btnSevkiyatListesi);
            this.Controls.Add(this.btnTeslimatListesi);
            this.Menu = this.mainMenu1;
            this.Name = "frmAnaMenu";
            this.Text = "MIVOBEX";
            this.ResumeLayout(false);
        }

        public frmAnaMenu()
        {
            InitializeComponent();
        }

        #region Olaylar
        /// <summary>
        /// A new form is built on every click, so nothing shown on one visit carries over to the
        /// next.
        /// </summary>
        private void btnSevkiyatHazirla_Click(object sender, EventArgs e)
        {
            new frmHazirlanacakSevkiyatlar().ShowDialog();
        }

        private void btnTeslimat_Click(object sender, EventArgs e)
        {
            new frmTeslimatYapilacakFirmalar().ShowDialog();
        }

        private void btnSevkiyatListesi_Click(object sender, EventArgs e)
        {
            new frmSevkiyatListesi().ShowDialog();
        }

        private void btnTeslimatListesi_Click(object sender, EventArgs e)
        {
            new frmTeslimatListesi().ShowDialog();
        }

        private void menuItem1_Click(object sender, EventArgs e)
        {
            // Closing the main form ends the message loop started in `Program.Main`.
            Close();
        }
        #endregion
    }
}
