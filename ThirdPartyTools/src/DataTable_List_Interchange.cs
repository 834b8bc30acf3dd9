/*
 * Converts between DataTable rows and objects through reflection, matching columns to public
 * properties by name. DataTableToList fills new TResult instances from the rows. ListToDataTable
 * and ToDataTable build columns from property types and copy each object's property values into a
 * row. Both unwrap Nullable<T>, because a DataColumn cannot take a nullable type.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;

namespace ThirdPartyTools
{
    public static class DataTable_List_Interchange
    {
        // DataTable 轉 List
        public static List<TResult> DataTableToList<TResult>(this DataTable DataTableValue) where TResult : class, new()
        {
            List<TResult> ResultList = new List<TResult>();

            Type ResultType = typeof(TResult);

            // Only properties with a column of the same name are set, so other properties keep
            // their constructor defaults.
            var PropertyList = new List<PropertyInfo>();
            foreach (var item in ResultType.GetProperties())
            {
                if (DataTableValue.Columns.IndexOf(item.Name) >= 0)
                {
                    PropertyList.Add(item);
                }
            }

            foreach (DataRow item in DataTableValue.Rows)
            {
                TResult _TResult = new TResult();
                foreach (var sub in PropertyList)
                {
                    // DBNull cells are skipped, which leaves the property at its default instead
                    // of assigning DBNull.
                    if (item[sub.Name] != DBNull.Value) sub.SetValue(_TResult, item[sub.Name], null);
                }
                ResultList.Add(_TResult);
            }
            return ResultList;
        }

        // List 轉 DataTable
        public static DataTable ListToDataTable<TResult>(this IEnumerable<TResult> ListValue) where TResult : class, new()
        {
            DataTable table = new DataTable();
            PropertyInfo[] sourcePara = null;
            foreach (TResult sub in ListValue)
            {
                // Columns come from the first element's runtime type, not from TResult, and later
                // elements are read with those same properties. An empty sequence returns a table
                // with no columns and no rows.
                if (table.Columns.Count == 0)
                {
                    sourcePara = sub.GetType().GetProperties();
                    foreach (PropertyInfo item in sourcePara)
                    {
                        table.Columns.Add(item.Name, Nullable.GetUnderlyingType(item.PropertyType) ?? item.PropertyType);
                    }
                }
                DataRow _DataRow = table.NewRow();
                foreach (PropertyInfo item in sourcePara)
                {
                    // Null property values are stored as DBNull.Value, as a DataRow cell needs.
                    _DataRow[item.Name] = item.GetValue(sub, null) ?? DBNull.Value;
                }
                table.Rows.Add(_DataRow);
            }
            // Marks every added row Unchanged, so the table reports no pending changes.
            table.AcceptChanges();
            return table;
        }

        /// <summary>
        /// 將List轉為DataTable
        /// </summary>
        public static DataTable ToDataTable<T>(List<T> items)
        {
            DataTable dataTable = new DataTable(typeof(T).Name);
            // Unlike ListToDataTable, columns come from the declared type T, so they exist even
            // when items is empty.
            PropertyInfo[] Props = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance);
            foreach (PropertyInfo prop in Props)
            {
                Type colType = prop.PropertyType; //Setting column names as Property names  
                if (colType.IsGenericType && colType.GetGenericTypeDefinition() == typeof(Nullable<>))
                {
                    colType = colType.GetGenericArguments()[0];
                }
                dataTable.Columns.Add(prop.Name, colType);
            }

            foreach (T item in items)
            {
                // Values are placed in Props order, which matches the order the columns were added
                // above.
                var values = new object[Props.Length]; //Setting column values  
                for (int i = 0; i < Props.Length; i++)
                {
                    values[i] = Props[i].GetValue(item, null);
                }
                dataTable.Rows.Add(values);
            }

            return dataTable;
        }  
    }
}
