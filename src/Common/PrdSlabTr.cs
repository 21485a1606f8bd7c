using System;
using System.Data;

using Loan.DAL;

namespace Common
{
    /// Period slab sets (PrdSlabTr): for a kind of period (PrdSlabActId, e.g. #LNSTATUSPRD4) the
    /// set in force from its date, with its slabs of days (PrdSlabTrDet).
    public class PrdSlabTr
    {
        /// The set of the kind in force on the date; empty where there is none.
        public string getTopPrdSlabTrID(string prdSlabActId, string date)
        {
            object id = ModuleDB.scalar(null, "SELECT TOP 1 PrdSlabTrId FROM PrdSlabTr WHERE PrdSlabActId = @p0 AND R = 0 AND Dt <= @p1 ORDER BY Dt DESC",
                prdSlabActId, ModuleDB.date(date));
            return id == null ? string.Empty : id.ToString();
        }

        /// The slabs of the set in order.
        public DataSet getPrdSlabs(string prdSlabTrId)
        {
            return ModuleDB.query(null, "SELECT * FROM PrdSlabTrDet WHERE PrdSlabTrId = @p0 AND R = 0 ORDER BY SlNo", prdSlabTrId);
        }
    }
}
