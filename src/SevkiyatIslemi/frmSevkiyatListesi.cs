/*
 * Shows the shipment customer list in a grid and offers menu actions on it: record a collection,
 * print collection or delivery receipts, and run end of day. VeriGetir loads the list from
 * clsTeslimatIslemleri.Instance into the shared sevkiyatCarileri field and rebinds the grid. Every
 * action that changes data calls VeriGetir again afterwards. The row-based actions read the
 * customer at the grid's current row number, so grid rows and list entries must stay in the same
 * order.
 */
using MIVOBEX.TeslimatIslemi;
using MIVOBEX.TeslimatIslemi.Model;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace MIVOBEX.SevkiyatIslemi
{
    public class frmSevkiyatListesi : Form
    {
        /// <summary>
        /// Filled by VeriGetir and indexed by the grid's current row number, so it must always hold
        /// the rows the grid was last bound to.
        /// </summary>
        private List<TeslimatCarileri> sevkiyatCarileri;

        private System.ComponentModel.IContainer components = null;

        private MainMenu mainMenu1;

        private MenuItem menuItem1;

        private MenuItem menuItem2;

        private DataGrid dataGrid1;

        private MenuItem menuItem3;

        private MenuItem menuItem4;

        private MenuItem menuItem5;

        private MenuItem menuItem6;

        public frmSevkiyatListesi()
        {
            this.InitializeComponent();
        }

        private void frmSevkiyatListesi_Load(object sender, EventArgs e)
        {
            this.VeriGetir();
        }

        /// <summary>
        /// Rebuilds the grid from scratch each time: new data, a new DataTable, and the old table
        /// styles cleared so that styles do not pile up on refresh.
        /// </summary>
        private void VeriGetir()
        {
            sevkiyatCarileri = clsTeslimatIslemleri.Instance.TeslimatCarileri();
            DataTable dataTable = clsTools.ToDataTable<TeslimatCarileri>(sevkiyatCarileri);
            dataGrid1.DataSource = dataTable;
            dataGrid1.TableStyles.Clear();
            DataGridTableStyle dataGridTableStyle = new DataGridTableStyle();
            // The style is only applied when its MappingName matches the bound table's name.
            dataGridTableStyle.MappingName = dataTable.TableName;
            int num = 0;
            foreach (DataColumn current in dataTable.Columns)
            {
                DataGridTextBoxColumn dataGridTextBoxColumn = new DataGridTextBoxColumn();
                // Columns are styled by position, not by name. The fourth column (index 3) gets
                // width 200 and the fifth-from-last-counted fifteenth (index 14) gets width 100,
                // each with a header text. Every other column gets width -1.
                switch (num)
                {
                    case 3:
                        dataGridTextBoxColumn.Width = 200;
                        dataGridTextBoxColumn.HeaderText = "CARİ BİLGİSİ";
                        break;
                    case 14:
                        dataGridTextBoxColumn.Width = 100;
                        dataGridTextBoxColumn.HeaderText = "Bilgilendirme";
                        break;
                    default:
                        dataGridTextBoxColumn.Width = -1;
                        break;
                }
                dataGridTextBoxColumn.MappingName = current.ColumnName;
                dataGridTableStyle.GridColumnStyles.Add(dataGridTextBoxColumn);
                num++;
            }
            dataGrid1.TableStyles.Add(dataGridTableStyle);
        }

        /// <summary>
        /// End of day runs only after three gates, in order: no undelivered customer remains,
        /// clsTerminal.AslaIzinVerme() returns false, and the user answers Yes.
        /// </summary>
        private void menuItem4_Click(object sender, EventArgs e)
        {
            // For example, if one customer has teslim_edildi false, the count is 1, so a warning
            // is shown and nothing is transferred.
            if ((from x in sevkiyatCarileri
                where !x.teslim_edildi
                select x).Count() > 0)
            {
                new frmMessagaBox(frmMessagaBox.gelisTipi.Uyari,
                    "Teslimat bekleyen cariler mevcuttur.").ShowDialog();
                return;
            }
            if (clsTerminal.AslaIzinVerme())
            {
                new frmMessagaBox(frmMessagaBox.gelisTipi.Uyari,
                    "Wifi bağlantısını sağlayın.").ShowDialog();
                return;
            }
            if (new frmMessagaBox(frmMessagaBox.gelisTipi.Soru_YES_NO,
                "Gün sonu yapılıp tüm kayıtlar romsise aktarılacaktır.\nOnaylıyor musunuz?").ShowDialog() == DialogResult.Yes)
            {
                clsTeslimatIslemleri.Instance.Aktar();
                // Reloads the list after the transfer, so the grid shows the state that Aktar left
                // behind.
                VeriGetir();
                new frmMessagaBox(frmMessagaBox.gelisTipi.Bilgilendirme,
                    "Gün sonu yapılmıştır.").ShowDialog();
            }
        }

        private void menuItem3_Click(object sender, EventArgs e)
        {
            // An empty list, or the grid's new-row line, has no customer at the current row.
            if (dataGrid1.CurrentCell.RowNumber >= sevkiyatCarileri.Count)
                return;
            var soruKutusu = new frmMessagaBox(frmMessagaBox.gelisTipi.Soru_YES_NO,
                $"{clsTools.Veri_Getir_String(dataGrid1, 3)}\nTahsilatı güncellenecektir.");
            // The text in the question comes from grid column 3, but the record is taken from the
            // list at the same row.
            if (soruKutusu.ShowDialog() == DialogResult.Yes)
            {
                TeslimatCarileri teslimatCarileri = sevkiyatCarileri[dataGrid1.CurrentCell.RowNumber];
                var frmOdemeAlma = new frmOdemeAlma();
                // Loads the record again by fis_id rather than passing in the list entry.
                frmOdemeAlma.model = clsTeslimatIslemleri.Instance.TeslimatCarileri(teslimatCarileri.fis_id);
                frmOdemeAlma.ShowDialog();
                // Saves frmOdemeAlma.model whatever result the payment dialog returned.
                clsTeslimatIslemleri.Instance.TahsilatGuncelle(frmOdemeAlma.model);
                VeriGetir();
            }
        }

        private void menuItem5_Click(object sender, EventArgs e)
        {
            // Uses the same bounds guard as the collection action, so the list index below cannot
            // go out of range.
            if (dataGrid1.CurrentCell.RowNumber >= sevkiyatCarileri.Count)
                return;
            TeslimatCarileri teslimatCarileri = sevkiyatCarileri[dataGrid1.CurrentCell.RowNumber];
            // Prints the receipt of the selected row's fis_id as a collection receipt. The
            // delivery action below differs only in the receipt type.
            clsYazdir.Ornekle.FisYazdir(teslimatCarileri.fis_id, clsYazdir.FisTipi.Tahsilat);
        }

        private void menuItem6_Click(object sender, EventArgs e)
        {
            if (dataGrid1.CurrentCell.RowNumber >= sevkiyatCarileri.Count)
                return;
            TeslimatCarileri teslimatCarileri = sevkiyatCarileri[dataGrid1.CurrentCell.RowNumber];
            clsYazdir.Ornekle.FisYazdir(teslimatCarileri.fis_id, clsYazdir.FisTipi.Teslimat);
        }

        private void menuItem2_Click(object sender, EventArgs e) { base.Close(); }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the menu: İŞLEMLER holds the four actions, and KAPAT closes the form. The Load
        /// handler fills the grid when the form opens.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.menuItem4 = new System.Windows.Forms.MenuItem();
            this.menuItem5 = new System.Windows.Forms.MenuItem();
            this.menuItem6 = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.dataGrid1 = new System.Windows.Forms.DataGrid();
            base.SuspendLayout();
            this.mainMenu1.MenuItems.Add(this.menuItem1);
            this.mainMenu1.MenuItems.Add(this.menuItem2);
            this.menuItem1.MenuItems.Add(this.menuItem3);
            this.menuItem1.MenuItems.Add(this.menuItem4);
            this.menuItem1.MenuItems.Add(this.menuItem5);
            this.menuItem1.MenuItems.Add(this.menuItem6);
            this.menuItem1.Text = "İŞLEMLER";
            this.menuItem3.Text = "TAHSİLAT";
            this.menuItem3.Click += new System.EventHandler(this.menuItem3_Click);
            this.menuItem4.Text = "GÜN SONU";
            this.menuItem4.Click += new System.EventHandler(this.menuItem4_Click);
            this.menuItem5.Text = "TAHSİLAT YAZDIR";
            this.menuItem5.Click += new System.EventHandler(this.menuItem5_Click);
            this.menuItem6.Text = "TESLİMAT YAZDIR";
            this.menuItem6.Click += new System.EventHandler(this.menuItem6_Click);
            this.menuItem2.Text = "KAPAT";
            this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
            this.dataGrid1.BackgroundColor = System.Drawing.Color.FromArgb(128, 128, 128);
            this.dataGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGrid1.Location = new System.Drawing.Point(0, 0);
            this.dataGrid1.Name = "dataGrid1";
            this.dataGrid1.Size = new System.Drawing.Size(240, 268);
            this.dataGrid1.TabIndex = 0;
            base.AutoScaleDimensions = new System.Drawing.SizeF(96f, 96f);
            base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            base.AutoScroll = true;
            base.ClientSize = new System.Drawing.Size(240, 268);
            base.ControlBox = false;
            base.Controls.Add(this.dataGrid1);
            base.Menu = this.mainMenu1;
            base.Name = "frmSevkiyatListesi";
            this.Text = "SEVKİYAT LİSTESİ";
            base.Load += new System.EventHandler(this.frmSevkiyatListesi_Load);
            base.ResumeLayout(false);
        }
    }
}
