using System;
using System.Data;

using Loan.DAL;

namespace Deposit
{
    /// Recurring deposits: the instalment of the deposit master every period.
    public class RDBaseBl
    {
        /// One row: the RD's instalment (InstAmt), the instalments fallen due by the date and not
        /// paid (TotDemand); none where the account is no deposit. The last two arguments are
        /// the caller's options and change nothing here.
        public DataSet getRdInstallmentDemandStatus(string acParentId, string acSubId, string tillDate, int option, bool withPenalty)
        {
            DataSet ds = ModuleDB.query(null, "SELECT AcMastId, AcOpenDt, InstAmt, InstPrd, InstPrdType, NoOfInst FROM DepositViewAll WHERE AcMastId = @p0", acSubId);
            ds.Tables[0].Columns.Add("TotDemand", typeof(decimal));
            foreach (DataRow row in ds.Tables[0].Rows)
                row["TotDemand"] = DepositMast.instalmentsDue(acParentId, acSubId, row["AcOpenDt"].ToString(), ModuleDB.dec(row["InstAmt"]),
                    Convert.ToInt32(row["InstPrd"]), Convert.ToInt32(row["InstPrdType"]), tillDate);
            return ds;
        }
    }
}
