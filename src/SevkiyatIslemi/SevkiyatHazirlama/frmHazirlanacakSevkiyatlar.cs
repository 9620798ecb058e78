/*
 * Shows the shipment accounts from clsSevkiyatIslemi.Instance in a grid and lets the user toggle
 * each row's durumu by double-clicking it. After a yes/no confirmation, the BAŞLA menu item passes
 * the selected rows on and closes the form. The cariler list is the shared state: Load and the
 * refresh button replace it, double-click changes it, and VeriGetir rebuilds the grid from it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Forms;

using MIVOBEX.SevkiyatIslemi.SevkiyatHazirlama.Model;

namespace MIVOBEX.SevkiyatIslemi.SevkiyatHazirlama
{
    public partial class frmHazirlanacakSevkiyatlar : Form
    {
        /// <summary>
        /// Double-click indexes this list by the grid's current row number, so it assumes the grid
        /// rows follow the list's order.
        /// </summary>
        List<SevkiyataGidilecekler> cariler;

        public frmHazirlanacakSevkiyatlar()
        {
            InitializeComponent();
        }

        private void frmHazirlanacakSevkiyatlar_Load(object sender, EventArgs e)
        {
            this.cariler = clsSevkiyatIslemi.Instance.sevkiyatCarileri();
            VeriGetir();
        }

        /// <summary>
        /// Rebuilds the table and its style on every call, so the current durumu values always
        /// show.
        /// </summary>
        private void VeriGetir()
        {
            System.Data.DataTable gelen = clsTools.ToDataTable<SevkiyataGidilecekler>(this.cariler);
            this.dataGrid1.DataSource = gelen;
            // Clearing first keeps a new style from being added next to the old ones on each
            // redraw.
            this.dataGrid1.TableStyles.Clear();
            DataGridTableStyle TableStyle = new DataGridTableStyle();
            // MappingName must equal the table's TableName for the grid to use this style.
            TableStyle.MappingName = gelen.TableName;
            int i = 0;
            foreach (System.Data.DataColumn col in gelen.Columns)
            {
                DataGridTextBoxColumn TextCol = new DataGridTextBoxColumn();
                // Styles are chosen by column position. For example, i == 4 (the fifth column)
                // gets width 80, the header Bakiye and number format N.
                if (i == 2)
                {
                    TextCol.Width = 80;
                    TextCol.HeaderText = "#";
                }
                else if (i == 3)
                {
                    TextCol.Width = 200;
                    TextCol.HeaderText = "Cari Bilgisi";
                }
                else if (i == 4)
                {
                    TextCol.Width = 80;
                    TextCol.HeaderText = "Bakiye";
                    TextCol.Format = "N";
                }
                else
                {
                    // All other columns, the first two among them, get width -1.
                    TextCol.Width = -1;
                }
                TextCol.MappingName = col.ColumnName;
                TableStyle.GridColumnStyles.Add(TextCol);
                i++;
            }

            this.dataGrid1.TableStyles.Add(TableStyle);
        }

        private void btnEkraniYenile_Click(object sender, EventArgs e)
        {
            // This reloads the list from the source, so any toggles the user has not yet confirmed
            // are lost.
            this.frmHazirlanacakSevkiyatlar_Load(null,null);
        }

        private void menuItem1_Click(object sender, EventArgs e)
        {
            
            // At least one row must have durumu set to true; if none does, only a warning is
            // shown.
            if (this.cariler.Count(x => x.durumu == true) > 0)
            {
                if (new frmMessagaBox(frmMessagaBox.gelisTipi.Uyari_YES_NO, "Seçilen sevkiyatlar sizin tarafınıza işlenecektir.\nOnaylıyor musunuz?").ShowDialog() == DialogResult.Yes)
                {
                    // The sId values of the selected rows are marked first, then the rows
                    // themselves are passed to HafizayaAl; the form closes only after both calls.
                    clsSevkiyatIslemi.Instance.UstuneAlinanlariIsaretle(this.cariler.Where(x => x.durumu == true).Select(x => x.sId).ToList());
                    clsSevkiyatIslemi.Instance.HafizayaAl(this.cariler.Where(x => x.durumu == true).ToList());
                    new frmMessagaBox(frmMessagaBox.gelisTipi.Bilgilendirme, "Sevkiyatlar alınmıştır.\nKolay gelsin.").ShowDialog();
                    this.Close();
                }
            }
            else
            {
                new frmMessagaBox(frmMessagaBox.gelisTipi.Uyari, "Sevkiyat carisi seçilmemiştir.").ShowDialog();
            }
        }

        private void menuItem2_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void dataGrid1_DoubleClick(object sender, EventArgs e)
        {
            if (this.cariler != null && this.cariler.Count > 0)
            {
                // Flips the selection flag of the row under the current cell.
                this.cariler[this.dataGrid1.CurrentCell.RowNumber].durumu = !this.cariler[this.dataGrid1.CurrentCell.RowNumber].durumu;
            }
            VeriGetir();
        }




    }
}
