using System;
using System.Collections.Generic;
using System.Data;

using DataAccess;

namespace Common
{
    /// Stock of the inventory items (ItMast) from their stock lines (ItTran): Dr the value taken
    /// into stock, Cr the value issued out of it.
    public class InvStockReport
    {
        /// The items that meet the condition (on ItMast) with the value of their stock before the
        /// from date (OPBAL), the values taken in (Dr) and issued (Cr) up to the to date and the
        /// stock at its end (CLBAL); orderString, where given, orders them.
        public DataSet getItAmountRandDWithOP(string condiString, string fromDate, string toDate, string locId, string secId, string orderString)
        {
            List<object> values = new List<object> { DateTime.Parse(Utility.CleanDate(fromDate)), DateTime.Parse(Utility.CleanDate(toDate)).AddDays(1) };
            string lines = "ItTran.R = 0 AND ItTran.T = 0";
            if (!string.IsNullOrEmpty(locId) && locId != "#ALL")
            {
                values.Add(locId);
                lines += " AND ItTran.LocID = @p2";
            }
            if (!string.IsNullOrEmpty(secId) && secId != "#ALL")
            {
                values.Add(secId);
                lines += " AND ItTran.SecID = @p" + (values.Count - 1);
            }
            string sql = "SELECT ItMastId, ItName, ItNameK, AcMastId, OPBAL, Dr, Cr, OPBAL + Dr - Cr AS CLBAL FROM (SELECT ItMast.ItMastId, ItMast.ItName,"
                + " ItMast.ItNameK, ItMast.AcMastId, ISNULL(SUM(CASE WHEN ItTran.Dt < @p0 THEN ItTran.Dr - ItTran.Cr END), 0) AS OPBAL,"
                + " ISNULL(SUM(CASE WHEN ItTran.Dt >= @p0 THEN ItTran.Dr END), 0) AS Dr, ISNULL(SUM(CASE WHEN ItTran.Dt >= @p0 THEN ItTran.Cr END), 0) AS Cr"
                + " FROM ItMast LEFT OUTER JOIN ItTran ON ItTran.ItMastId = ItMast.ItMastId AND ItTran.Dt < @p1 AND " + lines
                + " WHERE ItMast.R = 0 AND " + (string.IsNullOrEmpty(condiString) ? "1=1" : condiString)
                + " GROUP BY ItMast.ItMastId, ItMast.ItName, ItMast.ItNameK, ItMast.AcMastId) AS ItStock ORDER BY "
                + (string.IsNullOrEmpty(orderString) ? "ItName" : orderString);
            return DataBase.Query(null, null, sql, values.ToArray());
        }
    }
}
