/*
 * Checks clsTools helpers that need no database. They cover packing a time of day and a date into
 * one integer and back, building a DataTable from the properties of a list's items, and the
 * conversion extensions that fall back to a default on null, DBNull or unparsable input. They also
 * cover the readers that pull typed values out of a DataGrid's rows. The week-boundary assertions
 * read the live clock, so they hold for whichever week the test runs in.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Xunit;

namespace MIVOBEX.Tests
{
    public class AracTestleri
    {
        class Ornek
        {
            public string Ad { get; set; }
            public int? Sayi { get; set; }
        }

        [Fact]
        public void SaatVeTarihPaketlemesi()
        {
            // The expected value is 13×16777216 + 45×65536 + 30×256 = 221060608, so hour, minute
            // and second fill successive bytes from the top down; that order is what makes the
            // comparison three lines below hold.
            Assert.Equal(221060608, clsTools.SaatiSayiya(13, 45, 30));
            Assert.Equal("13:45:30", clsTools.SayiyiSaate(221060608));
            Assert.Equal("07:05:09", clsTools.SayiyiSaate(clsTools.SaatiSayiya(7, 5, 9)));
            Assert.True(clsTools.SaatiSayiya(9, 59, 59) < clsTools.SaatiSayiya(10, 0, 0));
            // The year is multiplied by 65536, the month by 256 and the day added: 3×256 + 15 =
            // 783, and the time 23:59 leaves no trace in the result.
            Assert.Equal(2026 * 65536 + 783, clsTools.TarihiSayiya(new DateTime(2026, 3, 15, 23, 59, 0)));
            Assert.True(clsTools.TarihiSayiya(new DateTime(2026, 1, 31)) < clsTools.TarihiSayiya(new DateTime(2026, 2, 1)));
            // FirstWeekDay must be the Monday at midnight of the current week, and LastWeekDay the
            // Sunday six days on at the same hour.
            Assert.Equal(DayOfWeek.Monday, clsTools.FirstWeekDay.DayOfWeek);
            Assert.Equal(TimeSpan.Zero, clsTools.FirstWeekDay.TimeOfDay);
            Assert.True(clsTools.FirstWeekDay <= DateTime.Now && DateTime.Now < clsTools.FirstWeekDay.AddDays(7));
            Assert.Equal(clsTools.FirstWeekDay.AddDays(6), clsTools.LastWeekDay);
        }

        [Fact]
        public void ToDataTableSutunSirasiVeBosDegerler()
        {
            // The second item leaves both properties unset, so its row must hold DBNull rather
            // than null or zero; the int? property must still come out as an int column.
            DataTable tablo = clsTools.ToDataTable(new List<Ornek> { new Ornek { Ad = "A", Sayi = 3 }, new Ornek() });
            Assert.Equal("Ad", tablo.Columns[0].ColumnName);
            Assert.Equal(typeof(int), tablo.Columns[1].DataType);
            Assert.Equal(3, tablo.Rows[0][1]);
            Assert.Equal(DBNull.Value, tablo.Rows[1][0]);
            // An empty list still yields both columns, so they come from the item type and not
            // from any row.
            Assert.Equal(2, clsTools.ToDataTable(new List<Ornek>()).Columns.Count);
        }

        [Fact]
        public void DonusumlerinGeriDonusDegerleri()
        {
            // The unparsable string "x" must fall back to the same defaults as null and DBNull.
            foreach (object bos in new object[] { null, DBNull.Value, "x" })
            {
                Assert.Equal(0, bos._ToIntegerR());
                Assert.Equal(0m, bos._ToDecimalR());
                Assert.Equal(0.0, bos._ToDoubleR());
                Assert.False(bos._ToBooleanR());
                Assert.Equal(DateTime.MinValue, bos._ToDateTimeR());
            }
            Assert.Equal("", ((object)null)._ToString());
            Assert.Equal("", DBNull.Value._ToString());
            // Comma and dot are both accepted as the decimal separator.
            Assert.Equal(3.5, "3,5"._ToDoubleR());
            Assert.Equal(3.5, "3.5"._ToDoubleR());
            Assert.Equal(150.5m, "150,50"._StringToDecimal());
            Assert.Equal(100.25m, "100.25"._StringToDecimal());
            Assert.Equal(0m, ""._StringToDecimal());
            Assert.Equal(0.0, ((string)null)._StringToDouble());
            Assert.Equal(new DateTime(2026, 3, 15), new DateTime(2026, 3, 15, 10, 20, 30)._ToDateTimeOnly());
            // Every occurrence of HAZIR DONER is shortened to HD, and the rest of the text is
            // kept.
            Assert.Equal("HD 10 KG HD", "HAZIR DONER 10 KG HAZIR DONER"._YaziciDuzenleme());
        }

        [Fact]
        public void GridOkuyuculariBosVeDoluGrid()
        {
            // Off any form the grid has no BindingContext of its own, so one is given here for the
            // DataSource to bind to.
            DataGrid grid = new DataGrid { BindingContext = new BindingContext() };
            // An unbound grid reports no rows, and each reader returns its type's default instead
            // of throwing.
            Assert.False(clsTools.GridKontrol(grid));
            Assert.Equal(0, clsTools.Veri_Getir_Int(grid, 0));
            Assert.Equal("", clsTools.Veri_Getir_String(grid, 0));
            Assert.Equal(DateTime.MinValue, clsTools.Veri_Getir_DateTime(grid, 0));

            DataTable tablo = new DataTable();
            tablo.Columns.Add("a", typeof(int));
            tablo.Columns.Add("b", typeof(string));
            tablo.Rows.Add(5, "2,5");
            tablo.Rows.Add(7, "x");
            grid.DataSource = tablo;
            Assert.True(clsTools.GridKontrol(grid));
            Assert.Equal(5, clsTools.Veri_Getir_Int(grid, 0));
            // The third argument picks the row; without it the current row, here row 0, is read.
            Assert.Equal(7, clsTools.Veri_Getir_Int(grid, 0, 1));
            // Column b holds the string "2,5", which the double reader parses with the comma as
            // the separator.
            Assert.Equal(2.5, clsTools.Veri_Getir_Double(grid, 1));
            Assert.Equal("x", clsTools.Veri_Getir_String(grid, 1, 1));
        }
    }
}
