using System;
using System.Data;

using Common;
using Loan.DAL;

namespace Loan
{
    /// The status of loan accounts on a date, computed from their vouchers: the principal issued,
    /// repaid and outstanding (Voucher lines of the loan sub-account on its head), the overdue
    /// principal against the repayment schedule (RPayDet, else the loan's final due date), the
    /// interest accrued on the daily balance at the loan's rate less the interest received
    /// (VoLoanDet elements), penal interest on the overdue, and the other charges.
    public class LnStatus
    {
        public const string Principal = "#PRINCIPLE";
        public const string IntNormal = "#INT-NORMAL";
        public const string IntPenal = "#INT-PENAL";
        public const string IntOd = "#INT-ODINT";
        public const string IntOtherCharge = "#INT-OCHINT";
        public const string IntRebate = "#INT-REBATE";

        #region Status of one loan

        /// The status columns, one row a loan.
        internal static DataTable newStatusTable()
        {
            DataTable table = new DataTable("LnStatus");
            foreach (string name in new string[] { "AcMastId", "AcSubId", "AcParentId", "LnActionCode", "PRDSLABID", "PRDSLABNAME", "PRDSLABSUBID", "PRDSLABSUBNAME" })
                table.Columns.Add(name, typeof(string));
            foreach (string name in new string[] { "SancAmt", "IntRate", "PIntRate", "LnIssue", "TotDispAmt", "TotPrinRcv", "Bal", "TotDueUpTo", "TotDmd", "TOTOD",
                "RunCurTotInt", "TotIntRcv", "BalInt", "BalPInt", "BalOdInt", "BalOthrInt", "BalRInt", "TotalInt", "BalOthers" })
                table.Columns.Add(name, typeof(decimal));
            table.Columns.Add("ODDays", typeof(int)).DefaultValue = 0;
            table.Columns.Add("PRDSLABSLNO", typeof(int)).DefaultValue = 0;
            foreach (string name in new string[] { "LnIssueDt", "OdDt", "LastInStDt" })
                table.Columns.Add(name, typeof(DateTime));
            return table;
        }

        /// Adds the status of the loan sub-account to the table; no row where the loan is unknown.
        internal static DataRow addStatus(DataTable statusTable, string acSubId, LnStatusConfig config, IDbConnection connection)
        {
            DataTable loan = ModuleDB.table(connection, "SELECT AcParentId, SancAmt, SancDt, DueDt, IntRate, PIntRate FROM LoanViewAll WHERE AcMastId = @p0", acSubId);
            if (loan.Rows.Count == 0)
                return null;
            DataRow loanRow = loan.Rows[0];
            DateTime upTo = ModuleDB.date(config.lnStatusUpToDate);
            DateTime intUpTo = string.IsNullOrEmpty(config.lnIntUpToDate) ? upTo : ModuleDB.date(config.lnIntUpToDate);
            string head = loanRow["AcParentId"].ToString();
            decimal intRate = ModuleDB.dec(loanRow["IntRate"]);
            decimal pIntRate = ModuleDB.dec(loanRow["PIntRate"]);

            DataRow row = statusTable.NewRow();
            row["AcMastId"] = acSubId;
            row["AcSubId"] = acSubId;
            row["AcParentId"] = head;
            row["SancAmt"] = ModuleDB.dec(loanRow["SancAmt"]);
            row["IntRate"] = intRate;
            row["PIntRate"] = pIntRate;

            // Interest already charged by posted lines (a memo, a notice) up to their TillDt is not
            // accrued again: accrual runs from the last such date of each kind.
            DateTime intTill = chargedTill(acSubId, IntNormal, upTo, connection);
            DateTime pIntTill = chargedTill(acSubId, IntPenal, upTo, connection);

            // Principal: the loan's lines on its head, and the interest on the daily balance.
            DataTable lines = ModuleDB.table(connection, "SELECT Dt, ISNULL(Dr, 0) AS Dr, ISNULL(Cr, 0) AS Cr FROM Voucher"
                + " WHERE AcSubId = @p0 AND AcMastId = @p1 AND R = 0 AND T = 0 AND Dt <= @p2 ORDER BY Dt", acSubId, head, upTo > intUpTo ? upTo : intUpTo);
            decimal issued = 0, repaid = 0, balance = 0, product = 0;
            DateTime last = DateTime.MinValue;
            object firstIssue = DBNull.Value;
            foreach (DataRow line in lines.Rows)
            {
                DateTime dt = Convert.ToDateTime(line["Dt"]).Date;
                if (dt <= intUpTo && last != DateTime.MinValue && balance > 0 && dt > intTill)
                    product += balance * (dt - (last > intTill ? last : intTill)).Days;
                if (dt <= intUpTo)
                    last = dt;
                if (dt > upTo)
                    continue;
                decimal dr = ModuleDB.dec(line["Dr"]), cr = ModuleDB.dec(line["Cr"]);
                if (dr > 0 && firstIssue == DBNull.Value)
                    firstIssue = dt;
                issued += dr;
                repaid += cr;
                balance += dr - cr;
            }
            if (last != DateTime.MinValue && balance > 0 && intUpTo > last && intUpTo > intTill)
                product += balance * (intUpTo - (last > intTill ? last : intTill)).Days;
            row["LnIssue"] = issued;
            row["TotDispAmt"] = issued;
            row["TotPrinRcv"] = repaid;
            row["Bal"] = balance;
            row["LnIssueDt"] = firstIssue;

            // Overdue: principal fallen due by the schedule and not repaid.
            DataTable schedule = ModuleDB.table(connection, "SELECT DueDt, Principal FROM RPayDet WHERE AcMastId = @p0 AND R = 0 ORDER BY DueDt", acSubId);
            decimal due = 0, cumulative = 0;
            object odDt = DBNull.Value;
            foreach (DataRow inst in schedule.Rows)
            {
                DateTime dueDt = Convert.ToDateTime(inst["DueDt"]);
                cumulative += ModuleDB.dec(inst["Principal"]);
                if (dueDt <= upTo)
                    due = cumulative;
                if (odDt == DBNull.Value && cumulative > repaid && dueDt <= upTo)
                    odDt = dueDt;
                row["LastInStDt"] = dueDt;
            }
            if (schedule.Rows.Count == 0 && loanRow["DueDt"] != DBNull.Value)
            {
                row["LastInStDt"] = loanRow["DueDt"];
                if (Convert.ToDateTime(loanRow["DueDt"]) <= upTo)
                {
                    due = issued;
                    odDt = loanRow["DueDt"];
                }
            }
            decimal od = Math.Max(0, Math.Min(due - repaid, balance));
            int odDays = od > 0 && odDt != DBNull.Value ? (upTo - Convert.ToDateTime(odDt)).Days : 0;
            row["TotDueUpTo"] = due;
            row["TotDmd"] = od;
            row["TOTOD"] = od;
            row["OdDt"] = od > 0 ? odDt : DBNull.Value;
            row["ODDays"] = odDays;

            // Interest and charges received and charged, by element.
            DataTable elements = ModuleDB.table(connection, "SELECT VoLoanDet.ElementId, SUM(ISNULL(VoLoanDet.Dr, 0)) AS Dr, SUM(ISNULL(VoLoanDet.Cr, 0)) AS Cr"
                + " FROM VoLoanDet INNER JOIN BillMast ON BillMast.BillMastId = VoLoanDet.BillMastId"
                + " WHERE VoLoanDet.AcSubId = @p0 AND VoLoanDet.R = 0 AND BillMast.R = 0 AND BillMast.T = 0 AND BillMast.Dt <= @p1 GROUP BY VoLoanDet.ElementId", acSubId, upTo);
            decimal intDue = 0, pIntDue = 0;
            if (config.processInterest)
            {
                intDue = Math.Round(product * intRate / 36500, 2);
                int pIntDays = odDays == 0 ? 0 : Math.Min(odDays, (upTo - pIntTill).Days);
                pIntDue = Math.Round(od * pIntRate * pIntDays / 36500, 2);
            }
            // Interest is taken in only where the configuration asks for it.
            decimal intRcv = config.processInterest ? received(elements, IntNormal) : 0;
            row["RunCurTotInt"] = config.processInterest ? intDue + charged(elements, IntNormal) : 0;
            row["TotIntRcv"] = intRcv;
            row["BalInt"] = config.processInterest ? intDue + charged(elements, IntNormal) - intRcv - inMemo(acSubId, IntNormal, upTo, connection) : 0;
            row["BalPInt"] = config.processInterest ? pIntDue + charged(elements, IntPenal) - received(elements, IntPenal) - inMemo(acSubId, IntPenal, upTo, connection) : 0;
            row["BalOdInt"] = config.processInterest ? charged(elements, IntOd) - received(elements, IntOd) : 0;
            row["BalOthrInt"] = config.processInterest ? charged(elements, IntOtherCharge) - received(elements, IntOtherCharge) : 0;
            row["BalRInt"] = config.processInterest ? charged(elements, IntRebate) - received(elements, IntRebate) : 0;
            row["TotalInt"] = (decimal)row["BalInt"] + (decimal)row["BalPInt"] + (decimal)row["BalOdInt"] + (decimal)row["BalOthrInt"];
            decimal others = 0;
            if (config.processOtherCharges)
            {
                foreach (DataRow element in elements.Rows)
                {
                    string id = element["ElementId"].ToString();
                    if (id != Principal && !id.StartsWith("#INT-"))
                        others += ModuleDB.dec(element["Dr"]) - ModuleDB.dec(element["Cr"]);
                }
            }
            row["BalOthers"] = others;

            if (config.showLnAction)
                row["LnActionCode"] = lastActionCode(acSubId, upTo, connection);
            if (config.showLnODPeriodSlab && !string.IsNullOrEmpty(config.prdSlabTrID))
                setPeriodSlab(row, config.prdSlabTrID, odDays, connection);
            statusTable.Rows.Add(row);
            return row;
        }

        /// The last TillDt up to which posted lines of the loan charged interest of the element;
        /// DateTime.MinValue where none did.
        private static DateTime chargedTill(string acSubId, string elementId, DateTime upTo, IDbConnection connection)
        {
            object till = ModuleDB.scalar(connection, "SELECT MAX(VoLoanDet.TillDt) FROM VoLoanDet INNER JOIN BillMast ON BillMast.BillMastId = VoLoanDet.BillMastId"
                + " WHERE VoLoanDet.AcSubId = @p0 AND VoLoanDet.ElementId = @p1 AND ISNULL(VoLoanDet.Dr, 0) <> 0 AND VoLoanDet.R = 0"
                + " AND BillMast.R = 0 AND BillMast.T = 0 AND BillMast.Dt <= @p2", acSubId, elementId, upTo);
            return till == null ? DateTime.MinValue : Convert.ToDateTime(till).Date;
        }

        /// A memo's line of the element (IsMemo 1) is the element's balance up to its TillDt: the
        /// other lines dated up to that TillDt are in it already. Returns their Dr less Cr.
        private static decimal inMemo(string acSubId, string elementId, DateTime upTo, IDbConnection connection)
        {
            return ModuleDB.dec(ModuleDB.scalar(connection, "SELECT SUM(ISNULL(VoLoanDet.Dr, 0) - ISNULL(VoLoanDet.Cr, 0)) FROM VoLoanDet INNER JOIN BillMast ON BillMast.BillMastId = VoLoanDet.BillMastId"
                + " INNER JOIN (SELECT TOP 1 M.VoLoanDetId, M.TillDt FROM VoLoanDet M INNER JOIN BillMast MB ON MB.BillMastId = M.BillMastId"
                + " WHERE M.AcSubId = @p0 AND M.ElementId = @p1 AND M.IsMemo = 1 AND ISNULL(M.Dr, 0) <> 0 AND M.TillDt IS NOT NULL"
                + " AND M.R = 0 AND MB.R = 0 AND MB.T = 0 AND MB.Dt <= @p2 ORDER BY M.TillDt DESC) AS Memo"
                + " ON VoLoanDet.VoLoanDetId <> Memo.VoLoanDetId AND BillMast.Dt <= Memo.TillDt"
                + " WHERE VoLoanDet.AcSubId = @p0 AND VoLoanDet.ElementId = @p1 AND VoLoanDet.R = 0 AND BillMast.R = 0 AND BillMast.T = 0", acSubId, elementId, upTo));
        }

        private static decimal charged(DataTable elements, string elementId)
        {
            return ModuleDB.dec(elements.Compute("SUM(Dr)", "ElementId = '" + elementId + "'"));
        }

        private static decimal received(DataTable elements, string elementId)
        {
            return ModuleDB.dec(elements.Compute("SUM(Cr)", "ElementId = '" + elementId + "'"));
        }

        private static string lastActionCode(string acSubId, DateTime upTo, IDbConnection connection)
        {
            object code = ModuleDB.scalar(connection, "SELECT ActionCode FROM VoLoanDet WHERE AcSubId = @p0 AND R = 0 AND ActionCode IS NOT NULL"
                + " AND ActionDt <= @p1 ORDER BY ActionDt DESC, EDt DESC", acSubId, upTo);
            return code == null ? string.Empty : code.ToString();
        }

        /// Places the days in the slab of the set whose range holds them.
        internal static void setPeriodSlab(DataRow row, string prdSlabTrId, int days, IDbConnection connection)
        {
            setSlab(row, prdSlabTrId, "Days", days, connection);
        }

        /// Places the value in the slab of the set whose range (From<range> to To<range>: Days,
        /// Amt) holds it.
        internal static void setSlab(DataRow row, string prdSlabTrId, string range, object value, IDbConnection connection)
        {
            DataTable slab = ModuleDB.table(connection, "SELECT PrdSlabTrDetId, Name, SlNo, PrdSlabSubId, PrdSlabSubName FROM PrdSlabTrDet"
                + " WHERE PrdSlabTrId = @p0 AND R = 0 AND From" + range + " <= @p1 AND To" + range + " >= @p1 ORDER BY SlNo", prdSlabTrId, value);
            row["PRDSLABSLNO"] = 0;
            if (slab.Rows.Count == 0)
                return;
            row["PRDSLABID"] = slab.Rows[0]["PrdSlabTrDetId"];
            row["PRDSLABNAME"] = slab.Rows[0]["Name"];
            row["PRDSLABSLNO"] = slab.Rows[0]["SlNo"];
            row["PRDSLABSUBID"] = slab.Rows[0]["PrdSlabSubId"];
            row["PRDSLABSUBNAME"] = slab.Rows[0]["PrdSlabSubName"];
        }

        /// Copies the status columns into the row, adding those its table lacks.
        internal static void copyStatus(DataRow status, DataRow row)
        {
            foreach (DataColumn column in status.Table.Columns)
            {
                if (column.ColumnName == "AcMastId" || column.ColumnName == "AcParentId")
                    continue;
                if (!row.Table.Columns.Contains(column.ColumnName))
                    row.Table.Columns.Add(column.ColumnName, column.DataType);
                row[column.ColumnName] = status[column];
            }
        }

        #endregion

        /// The status of one loan sub-account: one row, none where it is no loan.
        public DataSet getLnStatusByID(string acSubId, LnStatusConfig config, string locId, string bookBeginDT)
        {
            DataSet ds = new DataSet();
            ds.Tables.Add(newStatusTable());
            addStatus(ds.Tables[0], acSubId, config, null);
            return ds;
        }

        /// The overdue principal of the loan.
        public decimal getLoanTotOD(string acSubId, LnStatusConfig config, string locId, string bookBeginDT)
        {
            DataRow status = addStatus(newStatusTable(), acSubId, config, null);
            return status == null ? 0 : (decimal)status["TOTOD"];
        }

        /// Adds the status columns to every row of the first table, a loan sub-account each
        /// (AcMastId).
        public void fillLoanStatus(DataSet ds, LnStatusConfig config, string locId, string bookBeginDT)
        {
            DataTable statusTable = newStatusTable();
            using (IDbConnection connection = new DataAccess.DataBase().GetConnection())
            {
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    DataRow status = addStatus(statusTable, row["AcMastId"].ToString(), config, connection);
                    if (status != null)
                        copyStatus(status, row);
                }
            }
        }

        /// The loans of the condition (on LoanViewAll) and balance condition, with their status.
        public DataSet getLnStatusALL(string condiString, string balCondiString, string statusDate, string extraCondiString, string orderString,
            LnStatusConfig config, string locId, string yrStartDt, string bookBeginDT)
        {
            DataSet ds = new LoanMast().getLoanMastStatusByCondi(condiString + " AND " + extraCondiString, balCondiString, statusDate, orderString, yrStartDt);
            if (string.IsNullOrEmpty(config.lnStatusUpToDate))
                config.lnStatusUpToDate = statusDate;
            fillLoanStatus(ds, config, locId, bookBeginDT);
            return ds;
        }

        /// The loans of the party with a balance (balCondiString) on the date, with their status.
        public DataSet getLiabilityByPartyMastID(string partyMastId, string balCondiString, string toDt, string locId, string yrStartDt, string bookBeginDT)
        {
            DataSet ds = new LoanMast().statusByCondi("LoanViewAll.PartyMastId = @p1", balCondiString, toDt, null, partyMastId ?? string.Empty);
            LnStatusConfig config = new LnStatusConfig();
            config.lnStatusUpToDate = toDt;
            config.processInterest = false;
            fillLoanStatus(ds, config, locId, bookBeginDT);
            return ds;
        }

        /// The last action code of each loan of the condition (on AcParentId, AcMastId) by the date.
        public DataSet getLastLoanActionCodeList(string condiString, string date)
        {
            return ModuleDB.query(null, "SELECT A.AcMastId, A.AcParentId, A.LnActionCode FROM (SELECT VoLoanDet.AcSubId AS AcMastId,"
                + " VoLoanDet.AcHeadId AS AcParentId, VoLoanDet.ActionCode AS LnActionCode, ROW_NUMBER() OVER (PARTITION BY VoLoanDet.AcSubId"
                + " ORDER BY VoLoanDet.ActionDt DESC, VoLoanDet.EDt DESC) AS RowNo FROM VoLoanDet WHERE VoLoanDet.R = 0"
                + " AND VoLoanDet.ActionCode IS NOT NULL AND VoLoanDet.ActionDt <= @p0) A WHERE A.RowNo = 1 AND " + condiString, ModuleDB.date(date));
        }

        /// Adds to each head row (AcMastId) of the progress report the overdue (OD) and the
        /// interest due (TotIntDue) of its loans.
        public void fillLnAcHeadWiseProgressRepStatus(DataSet ds, string toDate, string locId, string yrStartDt, string bookBeginDT, bool processInterest)
        {
            LnStatusConfig config = new LnStatusConfig();
            config.lnStatusUpToDate = toDate;
            config.processInterest = processInterest;
            foreach (DataRow head in ds.Tables[0].Rows)
            {
                if (head["AcParentId"].ToString() != Constants.ACMASLOANSASSET)
                    continue;
                bool oneLocation = !string.IsNullOrEmpty(locId) && locId != "#ALL";
                DataSet loans = new LoanMast().statusByCondi("LoanViewAll.AcParentId = @p1" + (oneLocation ? " AND LoanViewAll.LocId = @p2" : string.Empty),
                    "LEDGBALANCE.BAL<>0", toDate, null, head["AcMastId"].ToString(), locId);
                fillLoanStatus(loans, config, locId, bookBeginDT);
                head["OD"] = loans.Tables[0].Rows.Count == 0 ? 0 : ModuleDB.dec(loans.Tables[0].Compute("SUM(TOTOD)", null));
                head["TotIntDue"] = loans.Tables[0].Rows.Count == 0 ? 0 : ModuleDB.dec(loans.Tables[0].Compute("SUM(TotalInt)", null));
            }
        }
    }
}
