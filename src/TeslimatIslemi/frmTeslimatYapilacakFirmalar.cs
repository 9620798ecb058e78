/*
 * A Windows Forms screen lists the customers still awaiting delivery in a grid and opens a
 * delivery dialog for the selected one. On load, and whenever the checkbox changes, VeriGetir
 * refetches the list, optionally hides delivered entries, and rebuilds the grid's column styles.
 * BAŞLA reads a fis_id from the selected row, and CariGetir looks it up in the list held from the
 * last load. After the dialog closes, the list is reloaded.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MIVOBEX.TeslimatIslemi.Model;

namespace MIVOBEX.TeslimatIslemi
{
    public class frmTeslimatYapilacakFirmalar : Form
    { 
        private System.ComponentModel.IContainer components = null;

        MainMenu mainMenu1;
        MenuItem menuItem1;
        MenuItem menuItem2;
        DataGrid dataGrid1;
        Label label1;
        CheckBox chkYuklemesiTamamlananKaldirilsin;
        /// <summary>
        /// Full, unfiltered list from the last load; CariGetir searches this one, not the grid, so
        /// it must be loaded first.
        /// </summary>
        List<TeslimatCarileri> sevkiyatCarileri;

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
            this.dataGrid1 = new DataGrid();
            this.label1 = new Label();
            this.chkYuklemesiTamamlananKaldirilsin = new CheckBox();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuItem1);
            this.mainMenu1.MenuItems.Add(this.menuItem2);
            // 
            // menuItem1
            // 
            this.menuItem1.Text = "BAŞLA";
            this.menuItem1.Click += new EventHandler(this.menuItem1_Click);
            // 
            // menuItem2
            // 
            this.menuItem2.Text = "KAPAT";
            this.menuItem2.Click += new EventHandler(this.menuItem2_Click);
            // 
            // dataGrid1
            // 
            this.dataGrid1.BackgroundColor = Color.FromArgb(128, 128, 128);
            this.dataGrid1.Dock = DockStyle.Bottom;
            this.dataGrid1.Location = new Point(0, 52);
            this.dataGrid1.Name = "dataGrid1";
            this.dataGrid1.Size = new Size(240, 216);
            this.dataGrid1.TabIndex = 4;
            // 
            // label1
            // 
            this.label1.Location = new Point(17, 34);
            this.label1.Name = "label1";
            this.label1.Size = new Size(207, 15);
            this.label1.Text = "SEVKİYAT YAPILACAK CARİ LİSTESİ";
            this.label1.TextAlign = ContentAlignment.TopCenter;
            // 
            // chkYuklemesiTamamlananKaldirilsin
            // 
            this.chkYuklemesiTamamlananKaldirilsin.Checked = true;
            this.chkYuklemesiTamamlananKaldirilsin.CheckState = CheckState.Checked;
            this.chkYuklemesiTamamlananKaldirilsin.Location = new Point(1, 3);
            this.chkYuklemesiTamamlananKaldirilsin.Name = "chkYuklemesiTamamlananKaldirilsin";
            this.chkYuklemesiTamamlananKaldirilsin.Size = new Size(226, 20);
            this.chkYuklemesiTamamlananKaldirilsin.TabIndex = 21;
            this.chkYuklemesiTamamlananKaldirilsin.Text = "Teslimatı Tamamlanan Kaldırılsın";
            this.chkYuklemesiTamamlananKaldirilsin.CheckStateChanged += new EventHandler(this.chkYuklemesiTamamlananKaldirilsin_CheckStateChanged);
            // 
            // frmTeslimatYapilacakFirmalar
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new Size(240, 268);
            this.ControlBox = false;
            this.Controls.Add(this.chkYuklemesiTamamlananKaldirilsin);
            this.Controls.Add(this.dataGrid1);
            this.Controls.Add(this.label1);
            this.Menu = this.mainMenu1;
            this.Name = "frmTeslimatYapilacakFirmalar";
            this.Text = "TESLİMAT";
            this.Load += new EventHandler(this.frmTeslimatYapilacakFirmalar_Load);
            this.ResumeLayout(false);
        }

        public frmTeslimatYapilacakFirmalar()
        {
            InitializeComponent();
        }

        private void frmTeslimatYapilacakFirmalar_Load(object sender, EventArgs e)
        {
            VeriGetir();
        }

        void VeriGetir()
        {
            sevkiyatCarileri = clsTeslimatIslemleri.Instance.TeslimatCarileri();

            // Only delivered entries are dropped; with the box unchecked, every customer is shown.
            var data = clsTools.ToDataTable((chkYuklemesiTamamlananKaldirilsin.Checked ? sevkiyatCarileri.Where(x => !x.teslim_edildi).ToList() : sevkiyatCarileri));
                
            dataGrid1.DataSource = data;

            // Clearing first keeps each reload from adding a second style for the same table.
            dataGrid1.TableStyles.Clear();

            DataGridTableStyle ts1 = new DataGridTableStyle();
            // The style only applies when its MappingName matches the bound table's name.
            ts1.MappingName = data.TableName;

            int sayac = 0;
            foreach (DataColumn col in data.Columns)
            {
                DataGridTextBoxColumn textCol = new DataGridTextBoxColumn();
                // Columns are picked by position in the DataTable, so indexes 3 and 14 depend on
                // its column order.
                if (sayac == 3) //Cari adı alanı
                {
                    textCol.Width = 200;
                    textCol.HeaderText = "CARİ BİLGİSİ";
                }
                else if (sayac == 14) //Bilgilendirme alanı
                {
                    textCol.Width = 100;
                    textCol.HeaderText = "Bilgilendirme";
                }
                else
                {
                    textCol.Width = -1;
                }

                textCol.MappingName = col.ColumnName;
                ts1.GridColumnStyles.Add(textCol);
                sayac++;
            }
            dataGrid1.TableStyles.Add(ts1);

            #region Tüm Sevkiyat Tamamlandı ise
            // Counts the full list, so an empty list also shows this message, whatever the
            // checkbox says.
            if (sevkiyatCarileri.Count(x => !x.teslim_edildi) == 0)
            {
                new frmMessagaBox(frmMessagaBox.gelisTipi.Uyari, "Tüm sevkiyatlar tamamlanmıştır.").ShowDialog();
            }
            #endregion 
            
        }

        void CariGetir(int fisID)
        {
            // An empty grid gives fis_id 0, which no customer has.
            if (!sevkiyatCarileri.Any(x => x.fis_id == fisID))
                return;

            // Only the first entry with this fis_id is checked.
            if (sevkiyatCarileri.First(x => x.fis_id == fisID).teslim_edildi)
            {
                new frmMessagaBox(frmMessagaBox.gelisTipi.Uyari, "Okutulan carinin sevkiyatı tamamlanmıştır.").ShowDialog();
                return;
            }

            new frmTeslimEdilecekler(sevkiyatCarileri.First(x => x.fis_id == fisID)).ShowDialog();

            // Reloads so a delivery made in the dialog is reflected in the grid.
            VeriGetir();
        }

        #region Olaylar
        private void menuItem1_Click(object sender, EventArgs e)
        {
            // Column 1 of the selected row is taken as the fis_id.
            CariGetir(clsTools.Veri_Getir_Int(dataGrid1, 1));
        }

        private void menuItem2_Click(object sender, EventArgs e)
        {
            Close();
        } 
        #endregion

        private void chkYuklemesiTamamlananKaldirilsin_CheckStateChanged(object sender, EventArgs e)
        {
            VeriGetir();
        }
    }
}
