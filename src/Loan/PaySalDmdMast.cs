/*
 * Reads salary-demand data for a pay organisation. One query gives a demand's element rows with
 * their organisation. The other lists employees' sub-accounts on account heads that the
 * organisation's demands cover, with a balance as of the demand date. Both go through
 * ModuleDB.query with @p0 as their only parameter and keep no state between calls.
 */
using System.Data;

using Loan.DAL;

namespace Loan
{
    /// Salary demands: what a pay organisation deducts from its employees' salaries towards
    /// their accounts (PaySalDmdMast, its elements PaySalDmdDet, the employees PayOrgEmp).
    public class PaySalDmdMast
    {
        /// The elements of a demand with the organisation.
        public DataSet getPaySalDmdDetList(string paySalDmdMastId, IDbConnection connection)
        {
            // Only element rows with R = 0 are read, in RcptAdjOrder order. The inner join drops
            // any element whose master row is missing. The caller's connection is passed on here,
            // where the other query passes null.
            return ModuleDB.query(connection, "SELECT PaySalDmdDet.*, PaySalDmdMast.PayOrgMastId FROM PaySalDmdDet"
                + " INNER JOIN PaySalDmdMast ON PaySalDmdMast.PaySalDmdMastId = PaySalDmdDet.PaySalDmdMastId"
                + " WHERE PaySalDmdDet.PaySalDmdMastId = @p0 AND PaySalDmdDet.R = 0 ORDER BY PaySalDmdDet.RcptAdjOrder", paySalDmdMastId);
        }

        /// The employees' open sub-accounts (AcSubAll: the sub-account with its head, balance on the
        /// date, deposit instalment and cheque facility, share instalment) that the condition selects.
        public DataSet getPayDemandEmpMastList(string dmdDt, string filterCondiString, string orderString, string yrStartDt)
        {
            // AcSubAll builds each sub-account with its head and member number. InstAmt takes the
            // deposit instalment when present, else the loan's. Bal is credits less debits up to
            // dmdDt, so Cr 500 and Dr 200 give 300. The grouped PaySalDmdDet keeps one row per
            // organisation and head, with the smallest RcptAdjOrder. A sub-account therefore
            // appears once for each PayOrgEmp row of its party whose organisation demands its
            // head, and not at all otherwise. filterCondiString goes in as it is and cannot be
            // empty.
            return ModuleDB.query(null, "SELECT AcSubAll.*, PayOrgEmp.PayOrgEmpId, PayOrgEmp.PayOrgMastId, PayOrgEmp.EmpNo, PayOrgEmp.PayDeptId,"
                + " PayOrgEmp.PaySubDeptId, PaySalDmdDet.RcptAdjOrder FROM (SELECT Sub.AcMastId, Sub.AcParentId, Sub.LocID, Sub.Account, Sub.Name,"
                + " Sub.PartyMastId, Sub.AcOpenDt, ISNULL(Sub.IsClosed, 0) AS IsClosed, Hd.Account AS AcParentName, Hd.AcSuperId, Hd.AcActId,"
                + " Mem.Account AS MemberNo, MemHd.Pfix AS MemAcPfix, ISNULL(DepoMast.InstAmt, LoanMast.InstAmt) AS InstAmt,"
                + " ISNULL(DepoMast.InstPrd, 0) AS InstPrd, ISNULL(DepoMast.InstPrdType, 0) AS InstPrdType, ISNULL(ShareMast.PayInstAmt, 0) AS PayInstAmt,"
                + " ISNULL(DepoMast.IsCqFacilty, 0) AS IsCqFacilty,"
                + " ISNULL((SELECT SUM(ISNULL(Cr, 0) - ISNULL(Dr, 0)) FROM Voucher WHERE Voucher.AcSubId = Sub.AcMastId AND Voucher.AcMastId = Sub.AcParentId"
                + " AND Voucher.R = 0 AND Voucher.T = 0 AND Voucher.Dt <= @p0), 0) AS Bal"
                + " FROM AcMast Sub INNER JOIN AcMast Hd ON Hd.AcMastId = Sub.AcParentId"
                + " LEFT OUTER JOIN LoanMast ON LoanMast.AcMastId = Sub.AcMastId AND LoanMast.R = 0"
                + " LEFT OUTER JOIN DepoMast ON DepoMast.AcMastId = Sub.AcMastId AND DepoMast.R = 0"
                + " LEFT OUTER JOIN ShareMast ON ShareMast.AcMastId = Sub.AcMastId AND ShareMast.R = 0"
                + " LEFT OUTER JOIN PartyMast Party ON Party.PartyMastId = Sub.PartyMastId"
                + " LEFT OUTER JOIN AcMast Mem ON Mem.AcMastId = Party.MemId LEFT OUTER JOIN AcMast MemHd ON MemHd.AcMastId = Mem.AcParentId"
                + " WHERE Sub.R = 0) AcSubAll"
                + " INNER JOIN PayOrgEmp ON PayOrgEmp.PartyMastId = AcSubAll.PartyMastId AND PayOrgEmp.R = 0"
                + " INNER JOIN (SELECT PaySalDmdMast.PayOrgMastId, PaySalDmdDet.AcMastId, MIN(PaySalDmdDet.RcptAdjOrder) AS RcptAdjOrder FROM PaySalDmdDet"
                + " INNER JOIN PaySalDmdMast ON PaySalDmdMast.PaySalDmdMastId = PaySalDmdDet.PaySalDmdMastId WHERE PaySalDmdDet.R = 0 AND PaySalDmdMast.R = 0"
                + " GROUP BY PaySalDmdMast.PayOrgMastId, PaySalDmdDet.AcMastId) PaySalDmdDet"
                + " ON PaySalDmdDet.PayOrgMastId = PayOrgEmp.PayOrgMastId AND PaySalDmdDet.AcMastId = AcSubAll.AcParentId"
                + " WHERE " + filterCondiString
                + " ORDER BY " + (string.IsNullOrEmpty(orderString) ? "PayOrgEmp.EmpNo, PaySalDmdDet.RcptAdjOrder" : orderString), ModuleDB.date(dmdDt));
        }
    }
}
