/*
 * Builds a grouped summary table from a DataTable in one pass. The field list is first parsed into
 * a source column, an aggregate word and a result name for each field, and the result columns are
 * created from that. The source rows are then read sorted by the group columns, so the rows of one
 * group arrive together. A new result row starts whenever a row's group values differ from the
 * previous row's, and every field is folded into the current result row. No state is kept between
 * calls, and the helper methods are static.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace Common
{
    /// Groups the rows of a table into a new table, as an SQL GROUP BY does.
    public class DataSetHelper
    {
        /// <summary>
        /// One parsed entry of the field list: the source column, its aggregate word in upper case
        /// (empty for a plain column) and the result column's name.
        /// </summary>
        private class Field
        {
            public string Name, Alias, Aggregate;
        }

        /// A new table named tableName with one row for each distinct value of the groupBy
        /// columns among the rows of sourceTable that pass rowFilter (null or empty: all rows).
        /// fieldList is like "SUM(Cr) Cr,MAX(Dt) Dt,AcMastId": SUM, MAX, MIN and COUNT skip nulls,
        /// FIRST or a plain column keeps the group's first value; the word after a field is its
        /// column name in the new table.
        public DataTable SelectGroupByInto(string tableName, DataTable sourceTable, string fieldList, string rowFilter, string groupBy)
        {
            List<Field> fields = parseFields(fieldList);
            DataTable table = new DataTable(tableName);
            foreach (Field field in fields)
            {
                // COUNT results are int whatever the source type; every other field keeps the
                // source column's type, so a SUM of decimals stays decimal.
                Type type = field.Aggregate == "COUNT" ? typeof(int) : sourceTable.Columns[field.Name].DataType;
                table.Columns.Add(field.Alias, type);
            }

            // The group columns are trimmed so that "A, B" matches columns A and B; rejoined, the
            // same list is the sort order passed to Select.
            string[] groupColumns = groupBy.Split(',');
            for (int i = 0; i < groupColumns.Length; i++)
                groupColumns[i] = groupColumns[i].Trim();

            DataRow lastSource = null;
            DataRow row = null;
            // Sorting by the group columns puts the rows of one group next to each other, which is
            // what lets a group end as soon as its values change; a null or empty rowFilter
            // selects all rows.
            foreach (DataRow source in sourceTable.Select(rowFilter, string.Join(",", groupColumns)))
            {
                // Example: sorted group values X, X, Y put the first two source rows into one
                // result row and start a second result row at Y.
                bool newGroup = row == null || !sameGroup(lastSource, source, groupColumns);
                if (newGroup)
                {
                    row = table.NewRow();
                    // COUNT starts at 0 because aggregate adds 1 to the current value; the other
                    // columns start as DBNull, which SUM, MAX and MIN read as "no value yet".
                    foreach (Field field in fields)
                        if (field.Aggregate == "COUNT")
                            row[field.Alias] = 0;
                    table.Rows.Add(row);
                }
                foreach (Field field in fields)
                    aggregate(row, field, source[field.Name], newGroup);
                lastSource = source;
            }
            return table;
        }

        /// <summary>
        /// Splits on every comma, so a field cannot contain one; empty parts, such as those from a
        /// stray trailing comma, are skipped.
        /// </summary>
        private static List<Field> parseFields(string fieldList)
        {
            List<Field> fields = new List<Field>();
            foreach (string part in fieldList.Split(','))
            {
                string text = part.Trim();
                if (text == string.Empty)
                    continue;
                Field field = new Field();
                int open = text.IndexOf('(');
                int close = text.IndexOf(')');
                // Only an opening bracket that comes after some text and before a closing bracket
                // marks an aggregate; any other text is read as a plain column.
                if (open > 0 && close > open)
                {
                    // Example: "sum(Cr) Total" gives the aggregate SUM, the source column Cr and,
                    // after the bracket, the alias Total.
                    field.Aggregate = text.Substring(0, open).Trim().ToUpper();
                    field.Name = text.Substring(open + 1, close - open - 1).Trim();
                    text = text.Substring(close + 1).Trim();
                }
                else
                {
                    field.Aggregate = string.Empty;
                    // Splitting on null separators breaks the text at whitespace, so the first
                    // word is the column and the rest, if any, is its alias.
                    string[] words = text.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                    field.Name = words[0];
                    text = text.Substring(words[0].Length).Trim();
                }
                // An optional AS before the alias is dropped, in any case.
                if (text.StartsWith("AS ", StringComparison.OrdinalIgnoreCase))
                    text = text.Substring(3).Trim();
                // With no alias, the result column takes the source column's name.
                field.Alias = text == string.Empty ? field.Name : text;
                fields.Add(field);
            }
            return fields;
        }

        /// <summary>
        /// Compares group values as text through ToString, ignoring case unless the source table is
        /// case sensitive; a null and a non-null value never share a group, even where both print
        /// as empty.
        /// </summary>
        private static bool sameGroup(DataRow a, DataRow b, string[] groupColumns)
        {
            StringComparison comparison = a.Table.CaseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
            foreach (string column in groupColumns)
            {
                if (a.IsNull(column) != b.IsNull(column))
                    return false;
                if (!string.Equals(a[column].ToString(), b[column].ToString(), comparison))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Folds one source value into the result row; SUM, MAX, MIN and COUNT skip DBNull source
        /// values.
        /// </summary>
        private static void aggregate(DataRow row, Field field, object value, bool firstOfGroup)
        {
            object current = row[field.Alias];
            switch (field.Aggregate)
            {
                case "SUM":
                    // SUM stores the first non-null value as it is and adds the later ones as
                    // decimals. Example: 5, null, 7 gives 12.
                    if (value != DBNull.Value)
                        row[field.Alias] = current == DBNull.Value ? value : Convert.ToDecimal(current) + Convert.ToDecimal(value);
                    break;
                case "MAX":
                case "MIN":
                    if (value == DBNull.Value)
                        break;
                    // MAX replaces the current value only with one that compares greater, and MIN
                    // only with one that compares less, so ties keep the earlier value.
                    int order = current == DBNull.Value ? 0 : ((IComparable)value).CompareTo(current);
                    if (current == DBNull.Value || (field.Aggregate == "MAX" ? order > 0 : order < 0))
                        row[field.Alias] = value;
                    break;
                case "COUNT":
                    if (value != DBNull.Value)
                        row[field.Alias] = (int)current + 1;
                    break;
                // FIRST, a plain column and any word other than SUM, MAX, MIN or COUNT all keep
                // the group's first source value, even where it is DBNull.
                default:
                    if (firstOfGroup)
                        row[field.Alias] = value;
                    break;
            }
        }
    }
}
