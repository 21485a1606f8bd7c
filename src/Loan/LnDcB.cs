using System;
using System.Data;

using Loan.DAL;

namespace Loan
{
    /// Demand, collection and balance of loans over a period: the principal overdue when the
    /// period opens (DEMANDOD), falling due in it (DEMANDCUR), collected in it (TOTCOLLECTION, and
    /// beyond the demand ADVANCECOL), overdue at its end (TOTOD); the same for interest. For the
    /// returns also: TOTDEMAND (= DEMANDTOT), TOTDCBBAL (the demand left unpaid), BAL (= CLBAL)
    /// and the loan's LnPriorityType.
    public class LnDcB
    {
        private static readonly string[] columns = { "DEMANDOD", "DEMANDCUR", "DEMANDTOT", "TOTCOLLECTION", "ADVANCECOL", "TOTCOLLECTIONWITHADVCOL",
            "TOTOD", "CLBAL", "TOTINTOPDMD", "TOTINTCURDMD", "TOTINTDMD", "TOTCURRVDINT", "TOTADVANCERVDINT", "TOTDEMAND", "TOTDCBBAL", "BAL" };

        /// The loans of the condition (on LoanViewAll) with their DCB from fromDt to toDt (and
        /// their last action code where the configuration asks for it).
        public DataSet getDCB(string condiString, string fromDt, string toDt, string extraCondiString, string orderString, LnStatusConfig config,
            string locId, string yrStartDt, string bookBeginDT)
        {
            DataSet ds = new LoanMast().getLoanMastStatusByCondi(condiString + " AND " + extraCondiString, "#ALL", toDt, orderString, config, yrStartDt);
            string opensOn = string.IsNullOrEmpty(config.lnDcbFromDate) ? fromDt : config.lnDcbFromDate;
            fill(ds, opensOn, toDt, config.processInterest);
            return ds;
        }

        /// Adds the DCB from the year start to the date to each loan row (AcMastId) of the first table.
        public void fillDCBStatus(DataSet ds, string yrStartDt, string toDt)
        {
            fill(ds, yrStartDt, toDt, true);
        }

        private void fill(DataSet ds, string fromDt, string toDt, bool processInterest)
        {
            DataTable table = ds.Tables[0];
            foreach (string column in columns)
            {
                if (!table.Columns.Contains(column))
                    table.Columns.Add(column, typeof(decimal));
            }
            if (!table.Columns.Contains("LnPriorityType"))
                table.Columns.Add("LnPriorityType", typeof(int));
            LnStatusConfig opening = new LnStatusConfig();
            opening.lnStatusUpToDate = ModuleDB.date(fromDt).AddDays(-1).ToString("yyyy-MM-dd");
            opening.processInterest = processInterest;
            LnStatusConfig closing = new LnStatusConfig();
            closing.lnStatusUpToDate = ModuleDB.date(toDt).ToString("yyyy-MM-dd");
            closing.processInterest = processInterest;
            DataTable statusTable = LnStatus.newStatusTable();
            using (IDbConnection connection = new DataAccess.DataBase().GetConnection())
            {
                foreach (DataRow row in table.Rows)
                {
                    DataRow op = LnStatus.addStatus(statusTable, row["AcMastId"].ToString(), opening, connection);
                    DataRow cl = LnStatus.addStatus(statusTable, row["AcMastId"].ToString(), closing, connection);
                    if (op == null || cl == null)
                        continue;
                    decimal demandOd = (decimal)op["TOTOD"];
                    decimal demandCur = Math.Max(0, Math.Min((decimal)cl["TotDueUpTo"] - (decimal)op["TotDueUpTo"],
                        (decimal)op["Bal"] - demandOd + (decimal)cl["LnIssue"] - (decimal)op["LnIssue"]));
                    decimal collection = (decimal)cl["TotPrinRcv"] - (decimal)op["TotPrinRcv"];
                    decimal advance = Math.Max(0, collection - demandOd - demandCur);
                    row["DEMANDOD"] = demandOd;
                    row["DEMANDCUR"] = demandCur;
                    row["DEMANDTOT"] = demandOd + demandCur;
                    row["TOTCOLLECTIONWITHADVCOL"] = collection;
                    row["ADVANCECOL"] = advance;
                    row["TOTCOLLECTION"] = collection - advance;
                    row["TOTOD"] = cl["TOTOD"];
                    row["CLBAL"] = row["BAL"] = cl["Bal"];
                    row["TOTDEMAND"] = demandOd + demandCur;
                    row["TOTDCBBAL"] = demandOd + demandCur - (collection - advance);
                    row["LnPriorityType"] = Convert.ToInt32(ModuleDB.scalar(connection, "SELECT ISNULL(LnPriorityType, 0) FROM LoanMast WHERE AcMastId = @p0 AND R = 0",
                        row["AcMastId"].ToString()) ?? 0);

                    decimal intOp = Math.Max(0, (decimal)op["BalInt"]);
                    decimal intCur = (decimal)cl["RunCurTotInt"] - (decimal)op["RunCurTotInt"];
                    decimal intRcvd = (decimal)cl["TotIntRcv"] - (decimal)op["TotIntRcv"];
                    row["TOTINTOPDMD"] = intOp;
                    row["TOTINTCURDMD"] = intCur;
                    row["TOTINTDMD"] = intOp + intCur;
                    row["TOTCURRVDINT"] = intRcvd;
                    row["TOTADVANCERVDINT"] = Math.Max(0, intRcvd - intOp - intCur);
                }
            }
        }
    }
}
