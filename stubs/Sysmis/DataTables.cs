// Stand-in for the framework's in-memory detail table helper (Sysmis.Common.DataTables.dtEdit):
// works on the table passed in and returns it.
using System;
using System.Collections;
using System.Data;

namespace Sysmis.Common.DataTables
{
    public class dtEdit
    {
        public static DataTable Insert(DataTable dt, SortedList values)
        {
            DataRow row = dt.NewRow();
            foreach (DictionaryEntry de in values)
                if (dt.Columns.Contains(de.Key.ToString()))
                    row[de.Key.ToString()] = Sysmis.Factory.BLL.DBTable.ToColumnValue(dt.Columns[de.Key.ToString()], de.Value);
            dt.Rows.Add(row);
            return dt;
        }

        public static DataTable Delete(DataTable dt, int index)
        {
            dt.Rows.RemoveAt(index);
            return dt;
        }

        public static DataTable Update(DataTable dt, int index, DataRow values)
        {
            foreach (DataColumn col in values.Table.Columns)
                if (dt.Columns.Contains(col.ColumnName))
                    dt.Rows[index][col.ColumnName] = Sysmis.Factory.BLL.DBTable.ToColumnValue(dt.Columns[col.ColumnName], values[col]);
            return dt;
        }

        // Renumbers an integer column 1..n; any other column is left alone.
        public static DataTable SetItemInt(DataTable dt, string column)
        {
            Type t = dt.Columns[column].DataType;
            if (t == typeof(int) || t == typeof(long) || t == typeof(short) || t == typeof(uint) || t == typeof(ulong) || t == typeof(decimal))
                for (int i = 0; i < dt.Rows.Count; i++)
                    dt.Rows[i][column] = i + 1;
            return dt;
        }
    }
}
