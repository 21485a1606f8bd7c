using System;
using System.Data;

using DataAccess;

namespace Common
{
    /// Stock valued by hand (ManualStock rows): the value of the stock of an account at a branch
    /// and section as counted on a date, kept for the final accounts.
    public class Stock
    {
        /// The stock of each account, branch and section (AcMastId, LocId, SecId) as last valued
        /// on or before the date, in Amount, for the ones that meet the condition.
        public DataSet manualStockValue(string condiString, string date)
        {
            return DataBase.Query(null, null, "SELECT * FROM (SELECT S.AcMastId, S.LocId, S.SecId, S.Dt, S.Amount FROM ManualStock S"
                + " WHERE S.R = 0 AND S.Dt = (SELECT MAX(L.Dt) FROM ManualStock L WHERE L.R = 0 AND L.AcMastId = S.AcMastId"
                + " AND L.LocId = S.LocId AND ISNULL(L.SecId, '') = ISNULL(S.SecId, '') AND L.Dt < @p0)) AS Stock WHERE "
                + (string.IsNullOrEmpty(condiString) ? "1=1" : condiString), DateTime.Parse(Utility.CleanDate(date)).AddDays(1));
        }
    }
}
