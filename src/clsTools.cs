/*
 * Gathers shared helpers for a WinForms app: list-to-DataTable conversion, packed integer
 * encodings of times and dates, week bounds, reading the current cell of a DataGrid, form
 * centering, and conversion extensions that fall back to defaults. MyConnect is a lazily created
 * singleton. Its Ce-prefixed methods run text commands against the SQL Server Compact file whose
 * path clsTools.MyConnect builds, while its other methods take a SQL Server connection string on
 * each call. Each Execute-style method creates and opens its own connection and closes it in a
 * finally block, so calls share no connection. Most failures become default return values instead
 * of exceptions, and the SQL Server methods also record the exception in _hata. The grid readers
 * and week bounds rely on the clsExtension converters.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Net.Sockets;
using System.IO;
using System.Reflection.Emit;
using System.Globalization;
using System.Data.SqlServerCe;
using System.Data.SqlClient;
using System.Data.Common;
using MIVOBEX.Kullanici;


namespace MIVOBEX
{
    public static class clsTools
    {
        /// <summary>
        /// Builds one column per property that TypeDescriptor reports for T, then one row per item,
        /// with cells filled by property name; an empty list yields a table that has columns but no
        /// rows.
        /// </summary>
        public static DataTable ToDataTable<T>(IList<T> data)
        {
            PropertyDescriptorCollection props = TypeDescriptor.GetProperties(typeof(T));
            DataTable table = new DataTable();
            foreach (PropertyDescriptor prop in props)
            {
                // DataTable columns cannot be typed as Nullable<T>, so an int? property becomes an
                // int column and its nulls are stored as DBNull below.
                table.Columns.Add(prop.Name, Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType);
            }
            foreach (T item in data)
            {
                DataRow row = table.NewRow();
                foreach (PropertyDescriptor prop in props)
                {
                    // A null property value is written as DBNull.Value, which is how a DataRow
                    // marks a missing value.
                    row[prop.Name] = prop.GetValue(item) ?? DBNull.Value;
                }
                table.Rows.Add(row);
            }
            return table;
        }

        /// <summary>
        /// Packs a time into one int as hours times 16777216, minutes times 65536 and seconds times
        /// 256, leaving the low byte zero; for 1, 2, 3 the result is 16777216 + 131072 + 768 =
        /// 16909056, which SayiyiSaate turns back into text.
        /// </summary>
        public static int SaatiSayiya(int saat, int dakika, int saniye)
        {
            return (saat * 65536 * 256) + (dakika * 65536) + (saniye * 256);
        }

        /// <summary>
        /// Unpacks a value built by SaatiSayiya into an HH:MM:SS string, padding each part to two
        /// digits.
        /// </summary>
        public static string SayiyiSaate(int sayi)
        {
            int Saat = 0, Dakika = 0, Saniye = 0;

            // Dropping the low 16 bits and then dividing by 256 leaves the hour byte; for 16909056
            // that is 16908288 / 65536 = 258, then 258 / 256 = 1.
            Saat = (sayi - (sayi % 65536)) / 65536 / 256;

            // Takes the same upper quotient and removes the hour part, which leaves the minute
            // byte: 258 - 1 * 256 = 2.
            Dakika = ((sayi - (sayi % 65536)) / 65536) - ((sayi - (sayi % 65536)) / 65536 / 256) * 256;

            // Seconds come from the low 16 bits with the lowest byte removed: 16909056 % 65536 =
            // 768 and 768 / 256 = 3, so the result is 01:02:03.
            Saniye = ((sayi % 65536) - (sayi % 65536) % 256) / 256;
            return String.Format("{0}:{1}:{2}", Saat.ToString().PadLeft(2, '0'), Dakika.ToString().PadLeft(2, '0'),
                Saniye.ToString().PadLeft(2, '0'));
        }

        /// <summary>
        /// Packs a date as year times 65536 plus month times 256 plus day, so month 3 contributes
        /// 768 and day 5 adds 5; the time of day is ignored.
        /// </summary>
        public static int TarihiSayiya(DateTime dt)
        {
            return (dt.Year * 65536) + (dt.Month * 256) + dt.Day;
        }

        /// <summary>
        /// Directory part of the executing assembly's CodeBase, used by MyConnect as the base of
        /// the data folder.
        /// </summary>
        public static string Path
        {
            get
            {
                return System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase);
            }
        }

        /// <summary>
        /// Connection string for SQL Server Compact pointing at LANRERO.sdf in the data folder
        /// under Path; every Ce method of the MyConnect class opens this string.
        /// </summary>
        public static string MyConnect
        {
            get
            {
                return string.Format(@"Data Source={0}; Persist Security Info = False;", Path + @"\data\LANRERO.sdf");
            }
        }

        /// <summary>
        /// Process-wide settable values that stay null until some caller assigns them.
        /// </summary>
        public static string YouConnect { get; set; }

        public static string Com { get; set; }

        public static string GuncellemeAdresi { get; set; }

        public static string BankaKodu = "10205";

        public static string BankaHesabi = "0000000";

        /// <summary>
        /// DbConfig and DbUser return the same fixed string on every read.
        /// </summary>
        public static string DbConfig
        {
            get
            {
                return "R";
            }
        }

        public static string DbUser
        {
            get
            {
                return "DemoUser";
            }
        }

        public static clsUser User { get; set; }

        /// <summary>
        /// Monday of the current week with the time stripped, with Sunday treated as the last day
        /// of the week; DayOfWeek counts Sunday as 0 and Monday as 1, so on a Wednesday (3) the
        /// offset is 1 - 3 = -2.
        /// </summary>
        public static DateTime FirstWeekDay
        {
            get
            {
                int gun;
                gun = (int)DateTime.Now.DayOfWeek;
                // For Sunday, 1 - 0 would give +1 and land on the next Monday, so the date is
                // stepped back six days instead.
                if (gun == (int)DayOfWeek.Sunday)
                {
                    return DateTime.Now.AddDays(-6)._ToDateTimeOnly();
                }
                else
                {
                    return DateTime.Now.AddDays(1 - gun)._ToDateTimeOnly();
                }
            }
        }

        /// <summary>
        /// The Sunday that closes the week starting at FirstWeekDay, also without a time part.
        /// </summary>
        public static DateTime LastWeekDay
        {
            get
            {
                return FirstWeekDay.AddDays(6)._ToDateTimeOnly();
            }
        }

        public enum Sistem
        {
            Online,
            Offline,            
        }

        /// <summary>
        /// True only when the grid is bound and its CurrencyManager reports at least one row; the
        /// Veri_Getir readers apply the same test before reading a cell.
        /// </summary>
        public static bool GridKontrol(DataGrid grid)
        {
            if (grid.DataSource != null && grid.BindingContext[grid.DataSource].Count > 0) { return true; }
            else { return false; }
        }

        /// <summary>
        /// Reads column ID_Kolon of the row holding the current cell and converts it with
        /// _ToIntegerR, so an unbound or empty grid, a null cell and an unconvertible value all
        /// give 0.
        /// </summary>
        public static int Veri_Getir_Int(DataGrid grid, int ID_Kolon)
        {
            int value = 0;

            if (grid.DataSource != null && grid.BindingContext[grid.DataSource].Count > 0)
            {
                value = grid[grid.CurrentCell.RowNumber, ID_Kolon]._ToIntegerR();
            }
            return value;
        }

        /// <summary>
        /// Same as the two-argument overload, but reads row siraNo instead of the current cell's
        /// row.
        /// </summary>
        public static int Veri_Getir_Int(DataGrid grid, int ID_Kolon, int siraNo)
        {
            int value = 0;

            if (grid.DataSource != null && grid.BindingContext[grid.DataSource].Count > 0)
            {
                value = grid[siraNo, ID_Kolon]._ToIntegerR();
            }
            return value;
        }

        /// <summary>
        /// Returns the cell text, or an empty string for an unbound or empty grid, null or DBNull;
        /// gives the same result as Veri_Getir_String.
        /// </summary>
        public static string Veri_Getir(DataGrid grid, int ID_Kolon)
        {
            string value = string.Empty;

            if (grid.DataSource != null && grid.BindingContext[grid.DataSource].Count > 0)
            {
                value = grid[grid.CurrentCell.RowNumber, ID_Kolon]._ToString();
            }
            return value;
        }

        public static string Veri_Getir_String(DataGrid grid, int ID_Kolon)
        {
            string value = string.Empty;

            if (grid.DataSource != null && grid.BindingContext[grid.DataSource].Count > 0)
            {
                value = grid[grid.CurrentCell.RowNumber, ID_Kolon]._ToString();
            }
            return value;
        }

        public static string Veri_Getir_String(DataGrid grid, int ID_Kolon, int siraNo)
        {
            string value = string.Empty;

            if (grid.DataSource != null && grid.BindingContext[grid.DataSource].Count > 0)
            {
                value = grid[siraNo, ID_Kolon]._ToString();
            }
            return value;
        }

        /// <summary>
        /// _ToDoubleR swaps in the culture's separator before parsing, so cell text 2.5 reads as
        /// 2.5 even under a comma culture; an empty grid or a failed conversion gives 0.
        /// </summary>
        public static double Veri_Getir_Double(DataGrid grid, int ID_Kolon)
        {
            double value = 0;

            if (grid.DataSource != null && grid.BindingContext[grid.DataSource].Count > 0)
            {
                value = grid[grid.CurrentCell.RowNumber, ID_Kolon]._ToDoubleR();
            }
            return value;
        }

        /// <summary>
        /// Gives DateTime.MinValue for an empty grid or an unconvertible cell, so callers compare
        /// against MinValue to detect that no value was read.
        /// </summary>
        public static DateTime Veri_Getir_DateTime(DataGrid grid, int ID_Kolon)
        {
            DateTime value = DateTime.MinValue;

            if (grid.DataSource != null && grid.BindingContext[grid.DataSource].Count > 0) { value = grid[grid.CurrentCell.RowNumber, ID_Kolon]._ToDateTimeR(); }
            return value;
        }

        /// <summary>
        /// Centers the form on the full primary screen bounds, taskbar included; a 600 by 400 form
        /// on a 1920 by 1080 screen gets Left 660 and Top 340.
        /// </summary>
        public static void Ortala(Form frm) { frm.Top = (Screen.PrimaryScreen.Bounds.Height - frm.Height) / 2; frm.Left = (Screen.PrimaryScreen.Bounds.Width - frm.Width) / 2; }

        /// <summary>
        /// Decimal separator of the culture in effect when the class is first initialized; later
        /// culture changes are not picked up.
        /// </summary>
        public static char AnaChar = Convert.ToChar(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
        /// <summary>
        /// Whichever of '.' and ',' is not AnaChar; it relies on AnaChar being set first, which
        /// holds because static field initializers run in textual order.
        /// </summary>
        public static char YanChar = (AnaChar == '.') ? ',' : '.';

    }

    /// <summary>
    /// Name and value pair that the Execute methods pass to Parameters.AddWithValue, so the
    /// provider infers the parameter type from the value.
    /// </summary>
    public sealed class KomutArgumanlari_
    {
        public string ParametreAdi { get; set; }
        public object Parametre { get; set; }
    }

    /// <summary>
    /// One statement of a transaction batch, with its text and parameters; the parameter list must
    /// not be null, because the transaction methods iterate it and a null list makes the batch fail
    /// and roll back.
    /// </summary>
    public sealed class TransacsionArgumanlari_
    {
        public string Komut { get; set; }
        public List<KomutArgumanlari_> KomutArgumanDizisi { get; set; }
        public CommandType KomutTipi { get; set; }
    }

    /// <summary>
    /// Lazily created singleton holding the database calls; its only instance state is _hata, so
    /// the SQL Server methods share the last recorded error among all callers.
    /// </summary>
    public sealed class MyConnect
    {

        private static object __kilit = new object();        
        private static MyConnect __ornek;
        public static MyConnect Instance
        {
            get {
                // The lock keeps two threads that read Instance at the same moment from creating
                // two objects; it is taken on every read, not only the first.
                lock (__kilit)
                {
                    if (__ornek == null)
                    {
                        __ornek = new MyConnect();
                    }
                    return __ornek;
                }
            }
        }

        /// <summary>
        /// Returns an unopened connection; the caller is responsible for opening and disposing it.
        /// </summary>
        public SqlCeConnection ConnectionCeString(string str)
        {
            return new SqlCeConnection(str);
        }

        /// <summary>
        /// Checks that the local CE database can be opened; on failure the error source and message
        /// go to msg, and on success msg is left untouched.
        /// </summary>
        public bool CeConnectionControl(ref string msg)
        {
            try
            {
                SqlCeConnection ConnectionStrings = new SqlCeConnection(clsTools.MyConnect);
                if (ConnectionStrings.State == ConnectionState.Closed) { ConnectionStrings.Open(); }
                ConnectionStrings.Close();
                return true;
            }
            catch (SqlCeException ex)
            {
                msg = ex.Source.ToString() + " - " + ex.Message;
                return false;
            }
            catch (Exception exx)
            {
                // For errors that are not SqlCeException, the inner exception text, or an empty
                // string when there is none, is placed before the message.
                msg = exx.InnerException._ToString() + " - " + exx.Message;
                return false;
            }
        }

        /// <summary>
        /// Runs a text query against the local CE file and loads all rows into a new DataTable;
        /// there is no catch, so a failed open or query is thrown to the caller after the finally
        /// block closes the connection.
        /// </summary>
        public DataTable CeExecuteReader(string komut, params KomutArgumanlari_[] arguman)
        {
            DataTable dt = new DataTable();
            SqlCeConnection con = new SqlCeConnection(clsTools.MyConnect);
            SqlCeCommand cmd = new SqlCeCommand(komut, con);
            cmd.CommandType = System.Data.CommandType.Text;
            // With no arguments the params array is empty and the command runs without parameters.
            if (arguman.ToList().Count > 0)
            {
                foreach (KomutArgumanlari_ arg in arguman.ToList())
                {
                    cmd.Parameters.AddWithValue(arg.ParametreAdi, arg.Parametre);
                }
            }
            try
            {
                SqlCeDataReader dr;

                if (con.State != System.Data.ConnectionState.Open)
                {
                    con.Open();
                }
                dr = cmd.ExecuteReader();
                dt.Load(dr);

            }
            finally
            {
                con.Close();
            }
            return dt;
        }

        /// <summary>
        /// Returns true only when at least one row was affected; zero rows and any exception both
        /// give false, and the exception is discarded.
        /// </summary>
        public bool CeExecuteNonQuery(string komut, params KomutArgumanlari_[] arguman)
        {
            bool sonuc = false;
            SqlCeConnection con = new SqlCeConnection(clsTools.MyConnect);

            SqlCeCommand cmd = new SqlCeCommand(komut, con);
            cmd.CommandType = System.Data.CommandType.Text;
            if (arguman.ToList().Count > 0)
            {
                foreach (KomutArgumanlari_ arg in arguman.ToList())
                {
                    cmd.Parameters.AddWithValue(arg.ParametreAdi, arg.Parametre);
                }
            }
            try
            {
                if (con.State != System.Data.ConnectionState.Open)
                {
                    con.Open();
                }
                sonuc = cmd.ExecuteNonQuery() > 0;
            }
            catch (Exception)
            {
            }
            finally
            {
                con.Close();
            }
            return sonuc;
        }

        /// <summary>
        /// Convert.ToInt32 turns a null result (no row) into 0, while DBNull or a non-numeric value
        /// throws and is caught, so 0 can mean no row, NULL, a real zero or an error.
        /// </summary>
        public int CeExecuteScalar_Int(string komut, params KomutArgumanlari_[] arguman)
        {
            int sonuc = 0;
            SqlCeConnection con = new SqlCeConnection(clsTools.MyConnect);

            SqlCeCommand cmd = new SqlCeCommand(komut, con);
            cmd.CommandType = System.Data.CommandType.Text;
            if (arguman.ToList().Count > 0)
            {
                foreach (KomutArgumanlari_ arg in arguman.ToList())
                {
                    cmd.Parameters.AddWithValue(arg.ParametreAdi, arg.Parametre);
                }
            }
            try
            {
                if (con.State != System.Data.ConnectionState.Open)
                {
                    con.Open();
                }
                sonuc = Convert.ToInt32(cmd.ExecuteScalar());
            }
            catch (Exception)
            {
                sonuc = 0;
            }
            finally
            {
                con.Close();
            }
            return sonuc;
        }

        /// <summary>
        /// The result may be the value itself, DBNull for a NULL column, "" when no row comes back,
        /// or a boxed int 0 after any error.
        /// </summary>
        public object CeExecuteScalar(string komut, params KomutArgumanlari_[] arguman)
        {
            object sonuc = 0;
            SqlCeConnection con = new SqlCeConnection(clsTools.MyConnect);

            SqlCeCommand cmd = new SqlCeCommand(komut, con);
            cmd.CommandType = System.Data.CommandType.Text;
            if (arguman.ToList().Count > 0)
            {
                foreach (KomutArgumanlari_ arg in arguman.ToList())
                {
                    cmd.Parameters.AddWithValue(arg.ParametreAdi, arg.Parametre);
                }
            }
            try
            {
                if (con.State != System.Data.ConnectionState.Open)
                {
                    con.Open();
                }
                sonuc = cmd.ExecuteScalar();
                if (sonuc == null)
                {
                    sonuc = "";
                }
            }
            catch (Exception)
            {
                sonuc = 0;
            }
            finally
            {
                con.Close();
            }
            return sonuc;
        }

        /// <summary>
        /// Applies the same mapping as CeExecuteScalar_Int but to decimal, so no row, NULL and
        /// errors all come back as 0.
        /// </summary>
        public decimal CeExecuteScalar_Decimal(string komut, params KomutArgumanlari_[] arguman)
        {
            decimal sonuc = 0;
            SqlCeConnection con = new SqlCeConnection(clsTools.MyConnect);

            SqlCeCommand cmd = new SqlCeCommand(komut, con);
            cmd.CommandType = System.Data.CommandType.Text;
            if (arguman.ToList().Count > 0)
            {
                foreach (KomutArgumanlari_ arg in arguman.ToList())
                {
                    cmd.Parameters.AddWithValue(arg.ParametreAdi, arg.Parametre);
                }
            }
            try
            {
                if (con.State != System.Data.ConnectionState.Open)
                {
                    con.Open();
                }
                sonuc = Convert.ToDecimal(cmd.ExecuteScalar());
            }
            catch (Exception)
            {
                sonuc = 0;
            }
            finally
            {
                con.Close();
            }
            return sonuc;
        }

        /// <summary>
        /// Runs the statements in array order inside one transaction on the CE file and commits
        /// only if all of them succeed; the first failure rolls back every earlier statement and
        /// returns false, and an empty array commits nothing and returns true.
        /// </summary>
        public bool CeExecuteNonQuery_WithTransaction(TransacsionArgumanlari_[] transactionArgs)
        {
            bool sonuc = true;
            SqlCeConnection con = new SqlCeConnection(clsTools.MyConnect);
            SqlCeTransaction trans = null;

            try
            {
                if (con.State != System.Data.ConnectionState.Open)
                {
                    con.Open();
                }
                trans = con.BeginTransaction();
                foreach (TransacsionArgumanlari_ arg in transactionArgs)
                {
                    // Each command is enlisted in trans so that the rollback below also undoes it.
                    SqlCeCommand cmd = new SqlCeCommand(arg.Komut, con, trans);
                    foreach (KomutArgumanlari_ karg in arg.KomutArgumanDizisi)
                    {
                        cmd.Parameters.AddWithValue(karg.ParametreAdi, karg.Parametre);
                    }
                    cmd.ExecuteNonQuery();
                }
                trans.Commit();
            }
            catch (Exception)
            {
                sonuc = false;
                if (trans != null) { trans.Rollback(); }
            }
            finally
            {
                con.Close();
            }
            return sonuc;
        }

        /// <summary>
        /// Returns an unopened SQL Server connection for the given string; the caller owns it.
        /// </summary>
        public SqlConnection ConnectionString(string str)
        {
            return new SqlConnection(str);
        }

        /// <summary>
        /// Tries to open and then close a SQL Server connection; an empty string returns false
        /// without writing msg, and any other failure writes the error text to msg.
        /// </summary>
        public bool ConnectionControl(string ConnectionStrings, ref string msg)
        {
            try
            {
                if (ConnectionStrings == string.Empty) { return false; }
                SqlConnection con = new SqlConnection(ConnectionStrings);
                if (con.State == System.Data.ConnectionState.Closed) { con.Open(); }
                con.Close();
                return true;
            }
            catch (SqlException ex)
            {
                msg = ex.Source.ToString() + " - " + ex.Message;
                return false;
            }
            catch (Exception exx)
            {
                msg = exx.InnerException._ToString() + " - " + exx.Message;
                return false;
            }
        }

        /// <summary>
        /// Runs a query or stored procedure on the given SQL Server database; errors are stored in
        /// _hata instead of being thrown, so an empty table alone does not show that the query
        /// succeeded.
        /// </summary>
        public DataTable ExecuteReader(string ConnectionStrings, string komut, CommandType komutTipi, params KomutArgumanlari_[] arguman)
        {
            DataTable dt = new DataTable();
            SqlConnection con = new SqlConnection(ConnectionStrings);
            SqlCommand cmd = new SqlCommand(komut, con);
            cmd.CommandType = komutTipi;
            // int.MaxValue seconds lets the command run far past the default 30-second timeout.
            cmd.CommandTimeout = int.MaxValue;
            if (arguman.ToList().Count > 0)
            {
                foreach (KomutArgumanlari_ arg in arguman.ToList())
                {
                    cmd.Parameters.AddWithValue(arg.ParametreAdi, arg.Parametre);
                }
            }
            try
            {
                SqlDataReader dr;

                if (con.State != System.Data.ConnectionState.Open)
                {
                    con.Open();
                }
                dr = cmd.ExecuteReader();
                dt.Load(dr);

            }
            catch (Exception e)
            {
                _hata = e;
            }
            finally
            {
                con.Close();
            }
            return dt;
        }

        /// <summary>
        /// Returns true only when the reported affected-row count is above zero; errors are stored
        /// in _hata and give false.
        /// </summary>
        public bool ExecuteNonQuery(string ConnectionStrings, string komut, CommandType komutTipi, params KomutArgumanlari_[] arguman)
        {
            bool sonuc = false;
            SqlConnection con = new SqlConnection(ConnectionStrings);
            SqlCommand cmd = new SqlCommand(komut, con);
            cmd.CommandType = komutTipi;
            cmd.CommandTimeout = int.MaxValue;
            if (arguman.ToList().Count > 0)
            {
                foreach (KomutArgumanlari_ arg in arguman.ToList())
                {
                    cmd.Parameters.AddWithValue(arg.ParametreAdi, arg.Parametre);
                }
            }
            try
            {
                if (con.State != System.Data.ConnectionState.Open)
                {
                    con.Open();
                }
                sonuc = cmd.ExecuteNonQuery() > 0;
            }
            catch (Exception ex)
            {
                _hata = ex;
            }
            finally
            {
                con.Close();
            }
            return sonuc;
        }

        /// <summary>
        /// Last exception caught by a SQL Server method; successful calls do not clear it, and
        /// because the object is a singleton, every caller shares it.
        /// </summary>
        public Exception _hata { get; set; }

        /// <summary>
        /// Unlike the other SQL Server methods, this one takes its timeout in seconds from the
        /// caller; no row gives 0 through Convert.ToInt32(null), while NULL or a conversion error
        /// is caught, stored in _hata and also gives 0.
        /// </summary>
        public int ExecuteScalar_Int(string ConnectionStrings, string komut, CommandType komutTipi, int timeOut, params KomutArgumanlari_[] arguman)
        {
            int sonuc = 0;
            SqlConnection con = new SqlConnection(ConnectionStrings);

            SqlCommand cmd = new SqlCommand(komut, con);
            cmd.CommandType = komutTipi;
            cmd.CommandTimeout = timeOut;
            if (arguman.ToList().Count > 0)
            {
                foreach (KomutArgumanlari_ arg in arguman.ToList())
                {
                    cmd.Parameters.AddWithValue(arg.ParametreAdi, arg.Parametre);
                }
            }
            try
            {
                if (con.State != System.Data.ConnectionState.Open)
                {
                    con.Open();
                }
                sonuc = Convert.ToInt32(cmd.ExecuteScalar());
            }
            catch (Exception ex)
            {
                _hata = ex;
                sonuc = 0;
            }
            finally
            {
                con.Close();
            }
            return sonuc;
        }

        /// <summary>
        /// Follows the same result rules as CeExecuteScalar: the value, DBNull for NULL, an empty
        /// string for no row, and a boxed 0 on error, with the error also stored in _hata.
        /// </summary>
        public object ExecuteScalar(string ConnectionStrings, string komut, CommandType komutTipi, params KomutArgumanlari_[] arguman)
        {
            object sonuc = 0;
            SqlConnection con = new SqlConnection(ConnectionStrings);

            SqlCommand cmd = new SqlCommand(komut, con);
            cmd.CommandType = komutTipi;
            cmd.CommandTimeout = int.MaxValue;
            if (arguman.ToList().Count > 0)
            {
                foreach (KomutArgumanlari_ arg in arguman.ToList())
                {
                    cmd.Parameters.AddWithValue(arg.ParametreAdi, arg.Parametre);
                }
            }
            try
            {
                if (con.State != System.Data.ConnectionState.Open)
                {
                    con.Open();
                }
                sonuc = cmd.ExecuteScalar();
                if (sonuc == null)
                {
                    sonuc = "";
                }
            }
            catch (Exception ex)
            {
                _hata = ex;
                sonuc = 0;
            }
            finally
            {
                con.Close();
            }
            return sonuc;
        }

        /// <summary>
        /// No row, NULL and errors all return 0, but only errors, including failing to convert
        /// DBNull, set _hata.
        /// </summary>
        public decimal ExecuteScalar_Decimal(string ConnectionStrings, string komut, CommandType komutTipi, params KomutArgumanlari_[] arguman)
        {
            decimal sonuc = 0;
            SqlConnection con = new SqlConnection(ConnectionStrings);

            SqlCommand cmd = new SqlCommand(komut, con);
            cmd.CommandType = komutTipi;
            cmd.CommandTimeout = int.MaxValue;
            if (arguman.ToList().Count > 0)
            {
                foreach (KomutArgumanlari_ arg in arguman.ToList())
                {
                    cmd.Parameters.AddWithValue(arg.ParametreAdi, arg.Parametre);
                }
            }
            try
            {
                if (con.State != System.Data.ConnectionState.Open)
                {
                    con.Open();
                }
                sonuc = Convert.ToDecimal(cmd.ExecuteScalar());
            }
            catch (Exception ex)
            {
                sonuc = 0;
                _hata = ex;
            }
            finally
            {
                con.Close();
            }
            return sonuc;
        }

        /// <summary>
        /// Works as the same all-or-nothing batch as CeExecuteNonQuery_WithTransaction but against
        /// SQL Server; these commands keep the default command timeout instead of int.MaxValue, and
        /// a failure is kept in _hata.
        /// </summary>
        public bool ExecuteNonQuery_WithTransaction(string ConnectionStrings, TransacsionArgumanlari_[] transactionArgs)
        {
            bool sonuc = true;
            SqlConnection con = new SqlConnection(ConnectionStrings);
            SqlTransaction trans = null;

            try
            {
                if (con.State != System.Data.ConnectionState.Open)
                {
                    con.Open();
                }
                trans = con.BeginTransaction();
                foreach (TransacsionArgumanlari_ arg in transactionArgs)
                {
                    SqlCommand cmd = new SqlCommand(arg.Komut, con, trans);
                    foreach (KomutArgumanlari_ karg in arg.KomutArgumanDizisi)
                    {
                        cmd.Parameters.AddWithValue(karg.ParametreAdi, karg.Parametre);
                    }
                    cmd.ExecuteNonQuery();
                }
                trans.Commit();
            }
            catch (Exception ex)
            {
                _hata = ex;
                sonuc = false;
                if (trans != null) { trans.Rollback(); }
            }
            finally
            {
                con.Close();
            }
            return sonuc;
        }

    }

    /// <summary>
    /// Conversion extensions that return a default value instead of throwing.
    /// </summary>
    public static class clsExtension
    {
        /// <summary>
        /// Null converts to false through Convert.ToBoolean, and DBNull or an unconvertible value
        /// fails both attempts and gives false; the fallback repeats the same conversion, so the
        /// result is either the converted value or false.
        /// </summary>
        public static bool _ToBooleanR(this object gelen)
        {
            try
            {
                if (gelen == null)
                {
                    throw new Exception();
                }
                return Convert.ToBoolean(gelen);
            }
            catch (Exception ex1)
            {
                try
                {
                    if (gelen == DBNull.Value)
                    {
                        throw new Exception();
                    }
                    return Convert.ToBoolean(gelen);
                }
                catch (Exception ex2)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Null gives DateTime.MinValue through Convert.ToDateTime(null), and DBNull or unparsable
        /// text also ends at MinValue; strings are parsed with the current culture.
        /// </summary>
        public static DateTime _ToDateTimeR(this object gelen)
        {
            try
            {
                if (gelen == null)
                {
                    throw new Exception();
                }
                return Convert.ToDateTime(gelen);
            }
            catch (Exception ex1)
            {
                try
                {
                    if (gelen == DBNull.Value)
                    {
                        throw new Exception();
                    }
                    return Convert.ToDateTime(gelen);
                }
                catch (Exception ex2)
                {
                    return DateTime.MinValue;
                }
            }
        }

        /// <summary>
        /// Drops the time part and keeps year, month and day, with Kind set to Unspecified.
        /// </summary>
        public static DateTime _ToDateTimeOnly(this DateTime gelen)
        {
            try
            {
                return new DateTime(gelen.Year, gelen.Month, gelen.Day);
            }
            catch (Exception)
            {
                try
                {
                    return new DateTime(gelen.Year, gelen.Month, gelen.Day);
                }
                catch (Exception)
                {
                    return DateTime.MinValue;
                }
            }
        }

        /// <summary>
        /// Unlike _ToDoubleR, this does not swap separators, so a string is parsed as written under
        /// the current culture; _StringToDecimal does the swap first, and null, DBNull and failures
        /// give 0.
        /// </summary>
        public static decimal _ToDecimalR(this object gelen)
        {
            try
            {
                if (gelen == null)
                {
                    throw new Exception();
                }
                return Convert.ToDecimal(gelen);
            }

            catch (Exception ex1)
            {
                try
                {
                    if (gelen == DBNull.Value)
                    {
                        throw new Exception();
                    }
                    return Convert.ToDecimal(gelen);
                }
                catch (Exception ex2)
                {
                    return 0;
                }
            }
        }

        public static double _ToDoubleR(this object gelen)
        {
            try
            {
                if (gelen == null)
                {
                    throw new Exception();
                }
                // Replaces the other separator with the culture's one before parsing, so under a
                // comma culture 1.25 becomes 1,25 and parses as 1.25; DBNull.ToString() is empty,
                // fails to parse and falls back to 0.
                return Convert.ToDouble(gelen.ToString().Replace(clsTools.YanChar, clsTools.AnaChar));
            }
            catch (Exception ex1)
            {
                try
                {
                    if (gelen == DBNull.Value)
                    {
                        throw new Exception();
                    }
                    return Convert.ToDouble(gelen.ToString().Replace(clsTools.YanChar, clsTools.AnaChar));
                }
                catch (Exception ex2)
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// The first attempt parses after the separator swap and the fallback parses the raw text;
        /// null fails in both and gives 0, as does empty text.
        /// </summary>
        public static float _ToFloatR(this object gelen)
        {
            try
            {
                if (gelen == null)
                {
                    throw new Exception();
                }
                return float.Parse(gelen.ToString().Replace(clsTools.YanChar, clsTools.AnaChar));
            }
            catch (Exception ex1)
            {
                try
                {
                    if (string.IsNullOrEmpty(gelen.ToString()))
                    {
                        throw new Exception();
                    }
                    return float.Parse(gelen.ToString());
                }
                catch (Exception ex2)
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Convert.ToInt32 rounds doubles to the nearest even number, so 2.5 gives 2 and 3.5 gives
        /// 4, and string input must be a whole number; null, DBNull and failures give 0.
        /// </summary>
        public static int _ToIntegerR(this object gelen)
        {
            try
            {
                if (gelen == null)
                {
                    throw new Exception();
                }
                return Convert.ToInt32(gelen);
            }
            catch (Exception ex1)
            {
                try
                {
                    if (gelen == DBNull.Value)
                    {
                        throw new Exception();
                    }
                    return Convert.ToInt32(gelen);
                }
                catch (Exception ex2)
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Null and DBNull both come back as an empty string, so callers cannot tell them apart
        /// from a genuinely empty value.
        /// </summary>
        public static string _ToString(this object gelen)
        {
            try
            {
                if (gelen == null)
                {
                    throw new Exception();
                }
                return gelen.ToString();
            }
            catch (Exception ex1)
            {
                try
                {
                    if (gelen == DBNull.Value)
                    {
                        throw new Exception();
                    }
                    return gelen.ToString();
                }
                catch (Exception ex2)
                {
                    return "";
                }
            }
        }

        /// <summary>
        /// Null or empty text gives 0 without parsing; otherwise the separator is swapped here and
        /// again inside _ToDoubleR, and the second swap changes nothing because no YanChar is left.
        /// </summary>
        public static double _StringToDouble(this string gelen)
        {
            if (string.IsNullOrEmpty(gelen))
            {
                return 0;
            }
            else
            {
                return gelen.Replace(clsTools.YanChar, clsTools.AnaChar)._ToDoubleR();
            }
        }

        /// <summary>
        /// Works like _StringToDouble but for decimal; the swap here matters because _ToDecimalR
        /// does none.
        /// </summary>
        public static decimal _StringToDecimal(this string gelen)
        {
            if (string.IsNullOrEmpty(gelen))
            {
                return 0;
            }
            else
            {
                return gelen.Replace(clsTools.YanChar, clsTools.AnaChar)._ToDecimalR();
            }
        }

        /// <summary>
        /// Replaces every case-sensitive occurrence of HAZIR DONER with HD; a null string throws
        /// NullReferenceException.
        /// </summary>
        public static string _YaziciDuzenleme(this string gelen)
        {
            gelen = gelen.Replace("HAZIR DONER", "HD");
            return gelen;
        }
    }
}
