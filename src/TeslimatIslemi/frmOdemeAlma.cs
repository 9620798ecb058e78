/*
 * Payment dialog for one customer's delivery. On load it copies the title, the balance and the
 * cash, card and cheque details already in `model` into the controls. KAYDET writes the edited
 * values back into that same object, and KAPAT closes without writing to `model`. `model` must be
 * set before the form loads, or the load handler throws on the first access.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MIVOBEX.TeslimatIslemi.Model;

namespace MIVOBEX.TeslimatIslemi
{
    public class frmOdemeAlma : Form
    {
        private System.ComponentModel.IContainer components = null;

        MainMenu mainMenu1;
        MenuItem menuItem1;
        MenuItem menuItem2;
        Label lblUnvan;
        Label lblBakiye;
        Label label1;
        Label label2;
        Label label3;
        Label label4;
        Label label5;
        Label label6;
        Label label7;
        Label label8;
        TextBox txtNakit;
        TextBox txtKrediKarti;
        TextBox txtCekTutar;
        TextBox txtCekNo;
        DateTimePicker dtpCekTarih;
        DateTimePicker dtpCekVadeTarih;
        TextBox txtBankaKodu;
        TextBox txtHesapNo;

        /// <summary>
        /// Set by the caller before ShowDialog; KAYDET writes the typed amounts into it.
        /// </summary>
        public TeslimatCarileri model;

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
            this.lblUnvan = new Label();
            this.lblBakiye = new Label();
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.label4 = new Label();
            this.label5 = new Label();
            this.label6 = new Label();
            this.label7 = new Label();
            this.label8 = new Label();
            this.txtNakit = new TextBox();
            this.txtKrediKarti = new TextBox();
            this.txtCekTutar = new TextBox();
            this.txtCekNo = new TextBox();
            this.dtpCekTarih = new DateTimePicker();
            this.dtpCekVadeTarih = new DateTimePicker();
            this.txtBankaKodu = new TextBox();
            this.txtHesapNo = new TextBox();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuItem1);
            this.mainMenu1.MenuItems.Add(this.menuItem2);
            // 
            // menuItem1
            // 
            this.menuItem1.Text = "KAYDET";
            this.menuItem1.Click += new EventHandler(this.menuItem1_Click);
            // 
            // menuItem2
            // 
            this.menuItem2.Text = "KAPAT";
            this.menuItem2.Click += new EventHandler(this.menuItem2_Click);
            // 
            // lblUnvan
            // 
            this.lblUnvan.Font = new Font("Tahoma", 9F, FontStyle.Bold);
            this.lblUnvan.Location = new Point(3, 3);
            this.lblUnvan.Name = "lblUnvan";
            this.lblUnvan.Size = new Size(234, 20);
            // 
            // lblBakiye
            // 
            this.lblBakiye.Location = new Point(3, 25);
            this.lblBakiye.Name = "lblBakiye";
            this.lblBakiye.Size = new Size(234, 20);
            // 
            // label1
            // 
            this.label1.Location = new Point(3, 50);
            this.label1.Name = "label1";
            this.label1.Size = new Size(90, 20);
            this.label1.Text = "NAKİT";
            // 
            // txtNakit
            // 
            this.txtNakit.Location = new Point(96, 48);
            this.txtNakit.Name = "txtNakit";
            this.txtNakit.Size = new Size(140, 21);
            this.txtNakit.TabIndex = 0;
            // 
            // label2
            // 
            this.label2.Location = new Point(3, 74);
            this.label2.Name = "label2";
            this.label2.Size = new Size(90, 20);
            this.label2.Text = "KREDİ KARTI";
            // 
            // txtKrediKarti
            // 
            this.txtKrediKarti.Location = new Point(96, 72);
            this.txtKrediKarti.Name = "txtKrediKarti";
            this.txtKrediKarti.Size = new Size(140, 21);
            this.txtKrediKarti.TabIndex = 1;
            // 
            // label3
            // 
            this.label3.Location = new Point(3, 98);
            this.label3.Name = "label3";
            this.label3.Size = new Size(90, 20);
            this.label3.Text = "ÇEK TUTARI";
            // 
            // txtCekTutar
            // 
            this.txtCekTutar.Location = new Point(96, 96);
            this.txtCekTutar.Name = "txtCekTutar";
            this.txtCekTutar.Size = new Size(140, 21);
            this.txtCekTutar.TabIndex = 2;
            // 
            // label4
            // 
            this.label4.Location = new Point(3, 122);
            this.label4.Name = "label4";
            this.label4.Size = new Size(90, 20);
            this.label4.Text = "ÇEK NO";
            // 
            // txtCekNo
            // 
            this.txtCekNo.Location = new Point(96, 120);
            this.txtCekNo.Name = "txtCekNo";
            this.txtCekNo.Size = new Size(140, 21);
            this.txtCekNo.TabIndex = 3;
            // 
            // label5
            // 
            this.label5.Location = new Point(3, 146);
            this.label5.Name = "label5";
            this.label5.Size = new Size(90, 20);
            this.label5.Text = "ÇEK TARİHİ";
            // 
            // dtpCekTarih
            // 
            this.dtpCekTarih.Format = DateTimePickerFormat.Short;
            this.dtpCekTarih.Location = new Point(96, 144);
            this.dtpCekTarih.Name = "dtpCekTarih";
            this.dtpCekTarih.Size = new Size(140, 22);
            this.dtpCekTarih.TabIndex = 4;
            // 
            // label6
            // 
            this.label6.Location = new Point(3, 170);
            this.label6.Name = "label6";
            this.label6.Size = new Size(90, 20);
            this.label6.Text = "VADE TARİHİ";
            // 
            // dtpCekVadeTarih
            // 
            this.dtpCekVadeTarih.Format = DateTimePickerFormat.Short;
            this.dtpCekVadeTarih.Location = new Point(96, 168);
            this.dtpCekVadeTarih.Name = "dtpCekVadeTarih";
            this.dtpCekVadeTarih.Size = new Size(140, 22);
            this.dtpCekVadeTarih.TabIndex = 5;
            // 
            // label7
            // 
            this.label7.Location = new Point(3, 194);
            this.label7.Name = "label7";
            this.label7.Size = new Size(90, 20);
            this.label7.Text = "BANKA KODU";
            // 
            // txtBankaKodu
            // 
            this.txtBankaKodu.Location = new Point(96, 192);
            this.txtBankaKodu.Name = "txtBankaKodu";
            this.txtBankaKodu.Size = new Size(140, 21);
            this.txtBankaKodu.TabIndex = 6;
            // 
            // label8
            // 
            this.label8.Location = new Point(3, 218);
            this.label8.Name = "label8";
            this.label8.Size = new Size(90, 20);
            this.label8.Text = "HESAP NO";
            // 
            // txtHesapNo
            // 
            this.txtHesapNo.Location = new Point(96, 216);
            this.txtHesapNo.Name = "txtHesapNo";
            this.txtHesapNo.Size = new Size(140, 21);
            this.txtHesapNo.TabIndex = 7;
            // 
            // frmOdemeAlma
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new Size(240, 268);
            this.ControlBox = false;
            this.Controls.Add(this.lblUnvan);
            this.Controls.Add(this.lblBakiye);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtNakit);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtKrediKarti);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtCekTutar);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.txtCekNo);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.dtpCekTarih);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.dtpCekVadeTarih);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.txtBankaKodu);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.txtHesapNo);
            this.Menu = this.mainMenu1;
            this.Name = "frmOdemeAlma";
            this.Text = "TAHSİLAT";
            this.Load += new EventHandler(this.frmOdemeAlma_Load);
            this.ResumeLayout(false);
        }

        public frmOdemeAlma()
        {
            InitializeComponent();
        }

        private void frmOdemeAlma_Load(object sender, EventArgs e)
        {
            lblUnvan.Text = model.unvan;
            // The "N" format groups digits and shows two decimals using the current culture's
            // separators. For example, 1234.5 appears as 1,234.50 under an English culture.
            lblBakiye.Text = "BAKİYE: " + model.bakiye.ToString("N");
            txtNakit.Text = model.nakit.ToString();
            txtKrediKarti.Text = model.kredi_karti.ToString();
            txtCekTutar.Text = model.cek_tutar.ToString();
            txtCekNo.Text = model.cek_no;
            // The dates in `model` must lie within each picker's MinDate to MaxDate range, or this
            // assignment throws.
            dtpCekTarih.Value = model.cek_tarih;
            dtpCekVadeTarih.Value = model.cek_vade_tarih;
            txtBankaKodu.Text = model.banka_kodu;
            txtHesapNo.Text = model.hesap_no;
        }

        #region Olaylar
        /// <summary>
        /// Every field replaces the value held in `model`, including the cheque fields when no
        /// cheque was taken. No amount is compared with the balance.
        /// </summary>
        private void menuItem1_Click(object sender, EventArgs e)
        {
            // Amounts may be typed with ',' or '.'; an empty field is 0.
            model.nakit = txtNakit.Text._StringToDecimal();
            model.kredi_karti = txtKrediKarti.Text._StringToDecimal();
            model.cek_tutar = txtCekTutar.Text._StringToDecimal();
            model.cek_no = txtCekNo.Text;
            model.cek_tarih = dtpCekTarih.Value;
            model.cek_vade_tarih = dtpCekVadeTarih.Value;
            model.banka_kodu = txtBankaKodu.Text;
            model.hesap_no = txtHesapNo.Text;
            // Setting DialogResult on a modal form closes it. `model` therefore already holds the
            // new values when `ShowDialog` returns OK.
            this.DialogResult = DialogResult.OK;
        }

        private void menuItem2_Click(object sender, EventArgs e)
        {
            Close();
        }
        #endregion
    }
}
