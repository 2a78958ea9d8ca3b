// Stand-in for the framework's table gateway (Sysmis.Factory.BLL.DBTable / Sysmis.Data.eTable):
// runs the pages' SQL Server text on MariaDB through MySqlConnector, with "dbo." dropped.
using System;
using System.Collections;
using System.Configuration;
using System.Data;
using System.Text.RegularExpressions;
using MySqlConnector;

namespace Sysmis.Factory.BLL
{
    public class DBTable
    {
        protected string conn;
        protected string table;

        public DBTable(string conn, string table)
        {
            this.conn = conn;
            this.table = Regex.Replace(table, @"\bdbo\.", "", RegexOptions.IgnoreCase);
        }

        internal static MySqlConnection Open(string conn)
        {
            MySqlConnection cn = new MySqlConnection(ConfigurationManager.ConnectionStrings[conn].ConnectionString);
            cn.Open();
            return cn;
        }

        internal static DataTable Query(string conn, string sql, SortedList parameters)
        {
            using (MySqlConnection cn = Open(conn))
            using (MySqlCommand cmd = new MySqlCommand(sql, cn))
            {
                AddParameters(cmd, parameters);
                DataTable dt = new DataTable();
                new MySqlDataAdapter(cmd).Fill(dt);
                return dt;
            }
        }

        public DataTable GetDataSet(string filter)
        {
            return GetDataSet("*", filter);
        }

        public DataTable GetDataSet(string fields, string filter)
        {
            string sql = "select " + fields + " from " + table;
            if (!string.IsNullOrEmpty(filter) && filter.Trim() != "")
                sql += " where " + Regex.Replace(filter, @"\bdbo\.", "", RegexOptions.IgnoreCase);
            DataTable dt = Query(conn, sql, null);
            dt.TableName = table;
            return dt;
        }

        public DataTable NewTable()
        {
            return GetDataSet("*", "1=0");
        }

        public int Insert(SortedList values)
        {
            return Insert(new SortedList[] { values });
        }

        public int Insert(DataTable rows)
        {
            System.Collections.Generic.List<SortedList> list = new System.Collections.Generic.List<SortedList>();
            foreach (DataRow row in rows.Rows)
            {
                if (row.RowState == DataRowState.Deleted) continue;
                SortedList values = new SortedList();
                foreach (DataColumn col in rows.Columns)
                    values[col.ColumnName] = row[col];
                list.Add(values);
            }
            return Insert(list.ToArray());
        }

        // Every row in one transaction, only the columns the table has.
        int Insert(SortedList[] rows)
        {
            DataTable schema = NewTable();
            try
            {
                using (MySqlConnection cn = Open(conn))
                using (MySqlTransaction tran = cn.BeginTransaction())
                {
                    int count = 0;
                    foreach (SortedList row in rows)
                    {
                        SortedList values = new SortedList();
                        foreach (DictionaryEntry de in row)
                            if (schema.Columns.Contains(de.Key.ToString()))
                                values[schema.Columns[de.Key.ToString()].ColumnName] = ToColumnValue(schema.Columns[de.Key.ToString()], de.Value);
                        string sql = "insert into " + table + " (" + string.Join(",", Names(values, "{0}")) + ") values (" + string.Join(",", Names(values, "@{0}")) + ")";
                        using (MySqlCommand cmd = new MySqlCommand(sql, cn, tran))
                        {
                            AddParameters(cmd, values);
                            count += cmd.ExecuteNonQuery();
                        }
                    }
                    tran.Commit();
                    return count;
                }
            }
            catch (MySqlException)
            {
                return 0;
            }
        }

        public int Delete(SortedList keys)
        {
            return Execute("delete from " + table + " where " + string.Join(" and ", Names(keys, "{0}=@{0}")), keys);
        }

        // item is the detail column the rows are numbered by; the rows go by the master keys.
        public int Delete(string item, SortedList keys)
        {
            return Delete(keys);
        }

        // set is like "progress=@progress"; every other key of values is part of the where clause.
        public int Update(SortedList values, string set)
        {
            SortedList keys = new SortedList();
            foreach (DictionaryEntry de in values)
                if (!Regex.IsMatch(set, @"\b" + Regex.Escape(de.Key.ToString()) + @"\s*=\s*@", RegexOptions.IgnoreCase))
                    keys[de.Key] = de.Value;
            return Execute("update " + table + " set " + set + " where " + string.Join(" and ", Names(keys, "{0}=@{0}")), values);
        }

        int Execute(string sql, SortedList parameters)
        {
            try
            {
                using (MySqlConnection cn = Open(conn))
                using (MySqlCommand cmd = new MySqlCommand(sql, cn))
                {
                    AddParameters(cmd, parameters);
                    return cmd.ExecuteNonQuery();
                }
            }
            catch (MySqlException)
            {
                return 0;
            }
        }

        static string[] Names(SortedList values, string format)
        {
            string[] names = new string[values.Count];
            for (int i = 0; i < values.Count; i++)
                names[i] = string.Format(format, values.GetKey(i));
            return names;
        }

        static void AddParameters(MySqlCommand cmd, SortedList values)
        {
            if (values == null) return;
            foreach (DictionaryEntry de in values)
                cmd.Parameters.AddWithValue("@" + de.Key, de.Value ?? DBNull.Value);
        }

        // An empty text for a number or date column is stored as NULL.
        internal static object ToColumnValue(DataColumn col, object value)
        {
            if (value == null || value == DBNull.Value) return DBNull.Value;
            if (col.DataType != typeof(string) && value is string && ((string)value).Trim() == "")
                return DBNull.Value;
            return value;
        }
    }
}

namespace Sysmis.Data
{
    public class eTable : Sysmis.Factory.BLL.DBTable
    {
        public eTable(string conn, string table) : base(conn, table) { }
    }
}
