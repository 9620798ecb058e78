/*
 * Shows the product rows that `TeslimEdilecekUrunler` returns for one customer's `fis_id`, and
 * lets the driver mark lines delivered or finish the delivery. The constructor stores the
 * customer, and load shows its title and calls `VeriGetir`. `VeriGetir` turns the rows into a
 * DataTable and rebuilds the grid's column styles. TESLİM ET records the selected line and reloads
 * the grid, and TESLİMATI BİTİR hands the whole customer to `TeslimEdildi` and closes.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using MIVOBEX.TeslimatIslemi.Model;

namespace MIVOBEX.TeslimatIslemi
{
    public class frmTeslimEdilecekler : Form
    {
        private System.ComponentModel.IContainer components = null;

        MainMenu mainMenu1;
        MenuItem menuItem1;
        MenuItem menuItem2;
        MenuItem menuItem3;
        MenuItem menuItem4;
        DataGrid dataGrid1;
        Label label1;
        /// <summary>
        /// Set once in the constructor. Its `fis_id` selects the rows and its `unvan` is the
        /// heading.
        /// </summary>
        TeslimatCarileri cari;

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
            this.menuItem3 = new MenuItem();
            this.menuItem4 = new MenuItem();
            this.menuItem2 = new MenuItem();
            this.dataGrid1 = new DataGrid();
            this.label1 = new Label();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuItem1);
            this.mainMenu1.MenuItems.Add(this.menuItem2);
            // 
            // menuItem1
            // 
            this.menuItem1.MenuItems.Add(this.menuItem3);
            this.menuItem1.MenuItems.Add(this.menuItem4);
            this.menuItem1.Text = "İŞLEMLER";
            // 
            // menuItem3
            // 
            this.menuItem3.Text = "TESLİM ET";
            this.menuItem3.Click += new EventHandler(this.menuItem3_Click);
            // 
            // menuItem4
            // 
            this.menuItem4.Text = "TESLİMATI BİTİR";
            this.menuItem4.Click += new EventHandler(this.menuItem4_Click);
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
            this.dataGrid1.Location = new Point(0, 28);
            this.dataGrid1.Name = "dataGrid1";
            this.dataGrid1.Size = new Size(240, 240);
            this.dataGrid1.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.Font = new Font("Tahoma", 9F, FontStyle.Bold);
            this.label1.Location = new Point(3, 4);
            this.label1.Name = "label1";
            this.label1.Size = new Size(234, 20);
            this.label1.TextAlign = ContentAlignment.TopCenter;
            // 
            // frmTeslimEdilecekler
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new Size(240, 268);
            this.ControlBox = false;
            this.Controls.Add(this.dataGrid1);
            this.Controls.Add(this.label1);
            this.Menu = this.mainMenu1;
            this.Name = "frmTeslimEdilecekler";
            this.Text = "TESLİM EDİLECEKLER";
            this.Load += new EventHandler(this.frmTeslimEdilecekler_Load);
            this.ResumeLayout(false);
        }

        public frmTeslimEdilecekler(TeslimatCarileri cari)
        {
            InitializeComponent();
            this.cari = cari;
        }

        private void frmTeslimEdilecekler_Load(object sender, EventArgs e)
        {
            label1.Text = cari.unvan;
            VeriGetir();
        }

        void VeriGetir()
        {
            // The rows are fetched again on every call, so the grid reflects each delivery
            // recorded in between.
            DataTable data = clsTools.ToDataTable(clsTeslimatIslemleri.Instance.TeslimEdilecekUrunler(cari.fis_id));
            dataGrid1.DataSource = data;
            // Old styles are cleared first, so each refresh leaves exactly one style for this
            // table.
            dataGrid1.TableStyles.Clear();
            DataGridTableStyle ts1 = new DataGridTableStyle();
            // The grid applies a style only when its MappingName equals the bound DataTable's
            // TableName.
            ts1.MappingName = data.TableName;
            // `sayac` is the column's position counted from 0, and the widths and headers below
            // are chosen by position, not by name.
            int sayac = 0;
            foreach (DataColumn col in data.Columns)
            {
                DataGridTextBoxColumn textCol = new DataGridTextBoxColumn();
                // Columns in CariTeslimatlari order: 3 urun, 4 lot_no, 5 miktar, 6 teslim_edildi.
                if (sayac == 3)
                {
                    textCol.Width = 110;
                    textCol.HeaderText = "ÜRÜN";
                }
                else if (sayac == 4)
                {
                    textCol.Width = 70;
                    textCol.HeaderText = "LOT NO";
                }
                else if (sayac == 5)
                {
                    textCol.Width = 50;
                    textCol.HeaderText = "KG";
                    // "N" shows the quantity with two decimals, so 12.5 appears as 12.50.
                    textCol.Format = "N";
                }
                else if (sayac == 6)
                {
                    textCol.Width = 40;
                    textCol.HeaderText = "#";
                }
                else
                {
                    // Positions 0 to 2, and any from 7 on, still get a style mapped to their
                    // column, but with width -1 and no header.
                    textCol.Width = -1;
                }
                textCol.MappingName = col.ColumnName;
                ts1.GridColumnStyles.Add(textCol);
                sayac++;
            }
            dataGrid1.TableStyles.Add(ts1);
        }

        #region Olaylar
        private void menuItem3_Click(object sender, EventArgs e)
        {
            // Grid column 2 is satir_id: every lot row of the selected order line is delivered.
            clsTeslimatIslemleri.Instance.TeslimKaydi(clsTools.Veri_Getir_Int(dataGrid1, 2), DateTime.Now);
            // Reloads the grid so it reflects the delivery just recorded.
            VeriGetir();
        }

        private void menuItem4_Click(object sender, EventArgs e)
        {
            // Receives the whole customer rather than a row, and the form closes straight
            // afterwards without reloading.
            clsTeslimatIslemleri.Instance.TeslimEdildi(cari);
            Close();
        }

        private void menuItem2_Click(object sender, EventArgs e)
        {
            Close();
        }
        #endregion
    }
}
