/*
 * When the form loads, it binds the DataTable returned by
 * clsTeslimatIslemleri.Instance.TeslimatListesi() to the grid and replaces the grid's table styles
 * with one style that has a text column for each table column, with set widths for the first four.
 * The KAPAT menu item closes the form.
 */
using System;
using System.Data;
using System.Data.SqlServerCe;
using System.Windows.Forms;

namespace MIVOBEX.TeslimatIslemi
{
    public partial class frmTeslimatListesi : Form
    {
        public frmTeslimatListesi()
        {
            InitializeComponent();
        }
        private void frmTeslimatListesi_Load(object sender, EventArgs e)
        {
            DataTable table = clsTeslimatIslemleri.Instance.TeslimatListesi();
            dataGrid1.DataSource = table;
            // Old styles are removed so that the new style, matched to this table by TableName
            // through MappingName, is the one the grid uses.
            dataGrid1.TableStyles.Clear();
            DataGridTableStyle tableStyle = new DataGridTableStyle();
            tableStyle.MappingName = table.TableName;
            int changeWidthSayac = 0;
            foreach (DataColumn item in table.Columns)
            {
                DataGridTextBoxColumn columnStyle = new DataGridTextBoxColumn();

                // Widths go by column position: 100, 200, 150 and 120 for the first four columns,
                // and -1 for the fifth and each later one.
                if (changeWidthSayac == 0)
                    columnStyle.Width = 100;
                else if (changeWidthSayac == 1)
                    columnStyle.Width = 200;
                else if (changeWidthSayac == 2)
                    columnStyle.Width = 150;
                else if (changeWidthSayac == 3)
                    columnStyle.Width = 120;
                else
                    columnStyle.Width = -1;

                columnStyle.HeaderText = item.ColumnName;
                columnStyle.MappingName = item.ColumnName;
                tableStyle.GridColumnStyles.Add(columnStyle);
                changeWidthSayac++;
            }
            dataGrid1.TableStyles.Add(tableStyle);
        }

        private void menuItem2_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
