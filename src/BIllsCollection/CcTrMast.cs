using System;
using System.Data;

using DataAccess;

namespace BIllsCollection
{
    /// The cheques presented in clearing (CCTrMast rows) and their totals for a day: inward
    /// (CCIN 1) or outward (CCIN 0), opened (presented, Dt) or realised (RealiseDt).
    public class CcTrMast
    {
        /// The inward cheques presented on the day: one row, Amount.
        public DataSet getInWardOpenSummary(string dt)
        {
            return summary(1, "Dt", dt);
        }

        /// The inward cheques realised on the day.
        public DataSet getInwardRealiseSummary(string dt)
        {
            return summary(1, "RealiseDt", dt);
        }

        /// The outward cheques presented on the day.
        public DataSet getOutwardOpenSummary(string dt)
        {
            return summary(0, "Dt", dt);
        }

        /// The outward cheques realised on the day.
        public DataSet getOutwardRealiseSummary(string dt)
        {
            return summary(0, "RealiseDt", dt);
        }

        /// The inward cheques presented on the day through the clearing house itself (not
        /// through a member bank).
        public decimal GetTotClINAmountByClHouseMastId(string dt, string ccClHouseMastId)
        {
            return houseTotal(1, dt, ccClHouseMastId);
        }

        /// The outward cheques presented on the day through the clearing house itself.
        public decimal GetTotClOUTAmountByClHouseMastId(string dt, string ccClHouseMastId)
        {
            return houseTotal(0, dt, ccClHouseMastId);
        }

        /// The member banks that clear through the bank branch (their OrgBrMastId).
        public DataSet getSubMembersList(string orgBrMastId)
        {
            return DataBase.Query(null, null, "SELECT OrgBrMastId, Name FROM OrgBrMast WHERE R = 0 AND OrgBrParentId = @p0 ORDER BY Name", orgBrMastId);
        }

        /// The inward cheques of the member bank presented on the day, per account they are
        /// posted to (Amount, AcMastID, ACHEADID, AcSubID).
        public DataSet getSubMembersClearingINAmt(string dt, string orgBrMastId)
        {
            return memberTotal(1, dt, orgBrMastId);
        }

        /// The outward cheques of the member bank presented on the day, per account.
        public DataSet getSubMembersClearingOUTAmt(string dt, string orgBrMastId)
        {
            return memberTotal(0, dt, orgBrMastId);
        }

        private decimal houseTotal(int ccIn, string dt, string ccClHouseMastId)
        {
            return Convert.ToDecimal(DataBase.Query(null, null, "SELECT ISNULL(SUM(Amount), 0) FROM CCTrMast"
                + " WHERE R = 0 AND T = 0 AND CCIN = @p0 AND Dt = @p1 AND CCClHouseMastId = @p2 AND OrgBrMastId IS NULL",
                ccIn, DateTime.Parse(dt), ccClHouseMastId).Tables[0].Rows[0][0]);
        }

        private DataSet memberTotal(int ccIn, string dt, string orgBrMastId)
        {
            return DataBase.Query(null, null, "SELECT SUM(Amount) AS Amount, AcMastId AS AcMastID, AcHeadId AS ACHEADID, AcSubId AS AcSubID FROM CCTrMast"
                + " WHERE R = 0 AND T = 0 AND CCIN = @p0 AND Dt = @p1 AND OrgBrMastId = @p2 GROUP BY AcMastId, AcHeadId, AcSubId",
                ccIn, DateTime.Parse(dt), orgBrMastId);
        }

        /// The total (Amount) of the inward or outward cheques of the day by the date column.
        private DataSet summary(int ccIn, string dateColumn, string dt)
        {
            return DataBase.Query(null, null, "SELECT SUM(Amount) AS Amount FROM CCTrMast"
                + " WHERE R = 0 AND T = 0 AND CCIN = @p0 AND " + dateColumn + " = @p1", ccIn, DateTime.Parse(dt));
        }
    }
}
