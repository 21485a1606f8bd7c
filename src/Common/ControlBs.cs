using System;
using System.Collections.Generic;
using System.Data;

using DataAccess;

namespace Common
{
    /// The counters that an agent's terminal keeps (Control rows).
    public class ControlBs
    {
        /// Sets the last number of each counter of the table (ControlId, LastNo) as the terminal
        /// sends it, on the caller's connection; returns the ids that have no Control row, comma
        /// separated (empty when every counter was set).
        public string updateAgentControl(DataTable controlTbl, IDbConnection connection)
        {
            List<string> missing = new List<string>();
            foreach (DataRow row in controlTbl.Rows)
            {
                string controlId = row["ControlId"].ToString();
                if (DataBase.Query(connection, null, "SELECT ControlId FROM Control WHERE ControlId = @p0", controlId).Tables[0].Rows.Count == 0)
                    missing.Add(controlId);
                else
                    DataBase.Query(connection, null, "UPDATE Control SET LastNo = @p1 WHERE ControlId = @p0", controlId, Convert.ToDecimal(row["LastNo"]));
            }
            return string.Join(",", missing);
        }
    }
}
