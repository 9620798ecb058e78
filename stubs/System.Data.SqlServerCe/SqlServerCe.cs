// Replacement of Microsoft SQL Server Compact (System.Data.SqlServerCe), which no registry serves for this
// platform. Only the members MIVOBEX calls; the real work is handed on to SQLite through Mono.Data.Sqlite,
// and every engine error comes out as SqlCeException.
using System.Collections.Generic;
using System.Collections;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    [Flags]
    public enum ResultSetOptions { None = 0, Scrollable = 1, Updatable = 2 }

    public class SqlCeException : DbException
    {
        public SqlCeException(string message, Exception inner) : base(message, inner) { }

        internal static T Sar<T>(Func<T> islem)
        {
            try { return islem(); }
            catch (SqliteException ex) { throw new SqlCeException(ex.Message, ex); }
        }
    }

    public class SqlCeConnection
    {
        internal readonly SqliteConnection Sqlite;
        // SQLite keeps the file open while a command made on it holds a prepared statement, and SQL CE's
        // Close releases the file: so Close disposes the commands made on this connection.
        internal readonly List<SqliteCommand> Komutlar = new List<SqliteCommand>();
        readonly string dosya;

        /// <summary>
        /// Only the Data Source value is taken from the connection string, and any other keyword
        /// such as a password is dropped, whereas SQL Server Compact applies them.
        /// </summary>
        public SqlCeConnection(string connectionString)
        {
            // Under Mono clsTools.MyConnect gives "Data Source=file:/dir\data\LANRERO.sdf; ...".
            dosya = Regex.Match(connectionString, @"Data Source\s*=\s*([^;]+)", RegexOptions.IgnoreCase).Groups[1].Value
                .Trim().Replace("file:", "").Replace('\\', '/');
            Sqlite = new SqliteConnection("Data Source=" + dosya);
        }

        public ConnectionState State { get { return Sqlite.State; } }

        /// <summary>
        /// A missing file is created here and filled from the schema beside it; SQL Server
        /// Compact's Open instead throws when the database file does not exist, since its files are
        /// made through SqlCeEngine.CreateDatabase.
        /// </summary>
        public void Open()
        {
            bool yeni = !File.Exists(dosya);
            SqlCeException.Sar(() =>
            {
                Sqlite.Open();
                // A new database file is made from the schema that ships beside it (data/LANRERO.sql).
                string sema = Path.ChangeExtension(dosya, ".sql");
                if (!yeni || !File.Exists(sema)) return 0;
                using (SqliteCommand komut = new SqliteCommand(File.ReadAllText(sema), Sqlite)) return komut.ExecuteNonQuery();
            });
        }

        public void Close()
        {
            Komutlar.ForEach(komut => komut.Dispose());
            Komutlar.Clear();
            Sqlite.Close();
        }

        public SqlCeTransaction BeginTransaction() { return new SqlCeTransaction(SqlCeException.Sar(Sqlite.BeginTransaction)); }

        public SqlCeCommand CreateCommand() { return new SqlCeCommand(null, this); }
    }

    public class SqlCeTransaction
    {
        internal readonly SqliteTransaction Sqlite;
        internal SqlCeTransaction(SqliteTransaction sqlite) { Sqlite = sqlite; }
        public void Commit() { SqlCeException.Sar(() => { Sqlite.Commit(); return 0; }); }
        public void Rollback() { SqlCeException.Sar(() => { Sqlite.Rollback(); return 0; }); }
    }

    public class SqlCeParameterCollection
    {
        readonly SqliteCommand komut;
        internal SqlCeParameterCollection(SqliteCommand komut) { this.komut = komut; }
        /// <summary>
        /// Returns nothing, where SQL Server Compact's AddWithValue returns the SqlCeParameter it
        /// adds.
        /// </summary>
        public void AddWithValue(string parameterName, object value) { komut.Parameters.AddWithValue(parameterName, value); }
    }

    public class SqlCeCommand
    {
        readonly SqliteCommand komut;

        public SqlCeCommand(string commandText, SqlCeConnection connection) : this(commandText, connection, null) { }

        public SqlCeCommand(string commandText, SqlCeConnection connection, SqlCeTransaction transaction)
        {
            komut = new SqliteCommand(commandText, connection.Sqlite, transaction == null ? null : transaction.Sqlite);
            connection.Komutlar.Add(komut);
            Parameters = new SqlCeParameterCollection(komut);
        }

        public string CommandText { get { return komut.CommandText; } set { komut.CommandText = value; } }
        public CommandType CommandType { get { return komut.CommandType; } set { komut.CommandType = value; } }
        public SqlCeParameterCollection Parameters { get; private set; }

        public int ExecuteNonQuery() { return SqlCeException.Sar(komut.ExecuteNonQuery); }
        public object ExecuteScalar() { return SqlCeException.Sar(komut.ExecuteScalar); }
        public SqlCeDataReader ExecuteReader() { return new SqlCeDataReader(SqlCeException.Sar(komut.ExecuteReader)); }

        /// <summary>
        /// The options are ignored and the table is the first word after "from". The returned
        /// result set can only insert, while SQL Server Compact's is also a scrollable, updatable
        /// reader over the rows.
        /// </summary>
        public SqlCeResultSet ExecuteResultSet(ResultSetOptions options)
        {
            // The table's columns, by ordinal, from "select * from T"; the reader is closed at once.
            using (SqliteDataReader dr = SqlCeException.Sar(() => komut.ExecuteReader(CommandBehavior.SchemaOnly)))
                return new SqlCeResultSet(komut.Connection, Regex.Match(komut.CommandText, @"from\s+(\w+)", RegexOptions.IgnoreCase).Groups[1].Value,
                    Enumerable.Range(0, dr.FieldCount).Select(dr.GetName).ToArray());
        }
    }

    public class SqlCeResultSet
    {
        readonly SqliteConnection baglanti;
        readonly string tablo;
        readonly string[] kolonlar;

        internal SqlCeResultSet(SqliteConnection baglanti, string tablo, string[] kolonlar)
        {
            this.baglanti = baglanti; this.tablo = tablo; this.kolonlar = kolonlar;
        }

        public SqlCeUpdatableRecord CreateRecord() { return new SqlCeUpdatableRecord(kolonlar.Length); }

        /// <summary>Writes the ordinals that were set on the record; the others take their defaults.</summary>
        public void Insert(SqlCeUpdatableRecord record)
        {
            List<int> sira = Enumerable.Range(0, kolonlar.Length).Where(i => record.Atandi[i]).ToList();
            using (SqliteCommand komut = new SqliteCommand(string.Format("insert into {0} ({1}) values ({2})", tablo,
                string.Join(", ", sira.Select(i => kolonlar[i])), string.Join(", ", sira.Select(i => "@p" + i))), baglanti))
            {
                foreach (int i in sira) komut.Parameters.AddWithValue("@p" + i, record.Degerler[i]);
                SqlCeException.Sar(komut.ExecuteNonQuery);
            }
        }
    }

    public class SqlCeUpdatableRecord
    {
        internal readonly object[] Degerler;
        internal readonly bool[] Atandi;

        internal SqlCeUpdatableRecord(int kolonSayisi) { Degerler = new object[kolonSayisi]; Atandi = new bool[kolonSayisi]; }

        void Ata(int ordinal, object deger) { Degerler[ordinal] = deger; Atandi[ordinal] = true; }
        public void SetInt32(int ordinal, int value) { Ata(ordinal, value); }
        public void SetString(int ordinal, string value) { Ata(ordinal, value); }
        public void SetDecimal(int ordinal, decimal value) { Ata(ordinal, value); }
        public void SetDateTime(int ordinal, DateTime value) { Ata(ordinal, value); }
        public void SetBoolean(int ordinal, bool value) { Ata(ordinal, value); }
    }

    /// <summary>A reader over SQLite's, so that DataTable.Load can take it.</summary>
    public class SqlCeDataReader : DbDataReader
    {
        readonly SqliteDataReader dr;
        internal SqlCeDataReader(SqliteDataReader dr) { this.dr = dr; }

        public override int Depth { get { return dr.Depth; } }
        public override int FieldCount { get { return dr.FieldCount; } }
        public override bool HasRows { get { return dr.HasRows; } }
        public override bool IsClosed { get { return dr.IsClosed; } }
        public override int RecordsAffected { get { return dr.RecordsAffected; } }
        public override object this[int ordinal] { get { return dr[ordinal]; } }
        public override object this[string name] { get { return dr[name]; } }
        public override bool GetBoolean(int ordinal) { return dr.GetBoolean(ordinal); }
        public override byte GetByte(int ordinal) { return dr.GetByte(ordinal); }
        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length) { return dr.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length); }
        public override char GetChar(int ordinal) { return dr.GetChar(ordinal); }
        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length) { return dr.GetChars(ordinal, dataOffset, buffer, bufferOffset, length); }
        public override string GetDataTypeName(int ordinal) { return dr.GetDataTypeName(ordinal); }
        public override DateTime GetDateTime(int ordinal) { return dr.GetDateTime(ordinal); }
        public override decimal GetDecimal(int ordinal) { return dr.GetDecimal(ordinal); }
        public override double GetDouble(int ordinal) { return dr.GetDouble(ordinal); }
        public override IEnumerator GetEnumerator() { return dr.GetEnumerator(); }
        public override Type GetFieldType(int ordinal) { return dr.GetFieldType(ordinal); }
        public override float GetFloat(int ordinal) { return dr.GetFloat(ordinal); }
        public override Guid GetGuid(int ordinal) { return dr.GetGuid(ordinal); }
        public override short GetInt16(int ordinal) { return dr.GetInt16(ordinal); }
        public override int GetInt32(int ordinal) { return dr.GetInt32(ordinal); }
        public override long GetInt64(int ordinal) { return dr.GetInt64(ordinal); }
        public override string GetName(int ordinal) { return dr.GetName(ordinal); }
        public override int GetOrdinal(string name) { return dr.GetOrdinal(name); }
        public override string GetString(int ordinal) { return dr.GetString(ordinal); }
        public override object GetValue(int ordinal) { return dr.GetValue(ordinal); }
        public override int GetValues(object[] values) { return dr.GetValues(values); }
        public override bool IsDBNull(int ordinal) { return dr.IsDBNull(ordinal); }
        public override bool NextResult() { return SqlCeException.Sar(dr.NextResult); }
        public override bool Read() { return SqlCeException.Sar(dr.Read); }
        public override DataTable GetSchemaTable() { return dr.GetSchemaTable(); }
        public override void Close() { dr.Close(); }
    }
}
