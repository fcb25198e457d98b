// Stand-in for the Advantage .NET Data Provider and the Advantage Database Server, which can't be
// had here: commands answer the Advantage SQL that eFileStoreLibrary sends by handing SQLite the
// same query in its own dialect (see Translate).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace Advantage.Data.Provider
{
    public class AdsCommand : DbCommand
    {
        private readonly AdsParameterCollection parameters = new AdsParameterCollection();

        public override string CommandText { get; set; }
        public override int CommandTimeout { get; set; }
        public override CommandType CommandType { get; set; } = CommandType.Text;
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get; set; }
        protected override DbConnection DbConnection { get; set; }
        protected override DbParameterCollection DbParameterCollection { get { return parameters; } }
        protected override DbTransaction DbTransaction { get; set; }

        /// <summary>
        /// Advantage's system tables and functions in SQLite's terms; null for a statement that
        /// has nothing to do on SQLite (table properties).
        /// </summary>
        internal static string Translate(string sql)
        {
            if (Regex.IsMatch(sql, @"^\s*EXECUTE\s+PROCEDURE\s+sp_ModifyTableProperty\b", RegexOptions.IgnoreCase))
            {
                return null;
            }
            sql = Regex.Replace(sql, @"\bsystem\.columns\b",
                "(select t.name as parent, c.name as name from sqlite_master t, pragma_table_info(t.name) c where t.type = 'table')", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\bsystem\.indexes\b",
                "(select tbl_name as parent, name from sqlite_master where type = 'index')", RegexOptions.IgnoreCase);
            return Regex.Replace(sql, @"\bConvert\(([^,()]+),\s*SQL_DOUBLE\)", "CAST($1 AS REAL)", RegexOptions.IgnoreCase);
        }

        private SqliteCommand Prepared(string sql)
        {
            var connection = (AdsConnection)DbConnection;
            if (connection == null || connection.State != ConnectionState.Open)
            {
                throw new InvalidOperationException("The connection is not open");
            }
            var command = new SqliteCommand(sql, connection.Inner);
            if (CommandTimeout > 0) command.CommandTimeout = CommandTimeout;
            foreach (DbParameter p in parameters)
            {
                command.Parameters.Add(new SqliteParameter(p.ParameterName, p.DbType) { Value = p.Value ?? DBNull.Value });
            }
            return command;
        }

        public override int ExecuteNonQuery()
        {
            string sql = Translate(CommandText);
            // In this stub a table-property statement returns 0 without running anything, whereas
            // the Advantage server would run the sp_ModifyTableProperty procedure.
            if (sql == null) return 0;
            using (var command = Prepared(sql))
            {
                return command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Advantage gives integers, count(*) among them, as Int32; SQLite gives Int64.
        /// </summary>
        public override object ExecuteScalar()
        {
            using (var command = Prepared(Translate(CommandText)))
            {
                object result = command.ExecuteScalar();
                return result is long ? (object)Convert.ToInt32((long)result) : result;
            }
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            return Prepared(Translate(CommandText)).ExecuteReader(behavior);
        }

        protected override DbParameter CreateDbParameter()
        {
            return new AdsParameter();
        }

        /// <summary>
        /// Cancel does nothing in this stub, so a running query keeps going, whereas the Advantage
        /// provider asks the server to stop it.
        /// </summary>
        public override void Cancel() { }
        public override void Prepare() { }
    }

    public class AdsParameter : DbParameter
    {
        public AdsParameter() { }

        public AdsParameter(string name, DbType type)
        {
            ParameterName = name;
            DbType = type;
        }

        public override DbType DbType { get; set; }
        public override ParameterDirection Direction { get; set; } = ParameterDirection.Input;
        public override bool IsNullable { get; set; }
        public override string ParameterName { get; set; }
        public override int Size { get; set; }
        public override string SourceColumn { get; set; }
        public override bool SourceColumnNullMapping { get; set; }
        public override DataRowVersion SourceVersion { get; set; }
        public override object Value { get; set; }
        public override void ResetDbType() { DbType = DbType.String; }
    }

    public class AdsParameterCollection : DbParameterCollection
    {
        private readonly List<DbParameter> items = new List<DbParameter>();

        public override int Count { get { return items.Count; } }
        public override object SyncRoot { get { return items; } }
        public override bool IsFixedSize { get { return false; } }
        public override bool IsReadOnly { get { return false; } }
        public override bool IsSynchronized { get { return false; } }

        public override int Add(object value) { items.Add((DbParameter)value); return items.Count - 1; }
        public override void AddRange(Array values) { foreach (object value in values) Add(value); }
        public override void Clear() { items.Clear(); }
        public override bool Contains(object value) { return items.Contains((DbParameter)value); }
        public override bool Contains(string value) { return IndexOf(value) >= 0; }
        public override void CopyTo(Array array, int index) { ((ICollection)items).CopyTo(array, index); }
        public override IEnumerator GetEnumerator() { return items.GetEnumerator(); }
        public override int IndexOf(object value) { return items.IndexOf((DbParameter)value); }
        public override int IndexOf(string parameterName) { return items.FindIndex(p => p.ParameterName == parameterName); }
        public override void Insert(int index, object value) { items.Insert(index, (DbParameter)value); }
        public override void Remove(object value) { items.Remove((DbParameter)value); }
        public override void RemoveAt(int index) { items.RemoveAt(index); }
        public override void RemoveAt(string parameterName) { items.RemoveAt(IndexOf(parameterName)); }
        protected override DbParameter GetParameter(int index) { return items[index]; }
        protected override DbParameter GetParameter(string parameterName) { return items[IndexOf(parameterName)]; }
        protected override void SetParameter(int index, DbParameter value) { items[index] = value; }
        protected override void SetParameter(string parameterName, DbParameter value) { items[IndexOf(parameterName)] = value; }
    }
}
