using System.Data;

namespace Common
{
    /// The cash-credit limit tables that a voucher sanctioning or changing a loan's limit writes:
    /// LimitCCLMast, the limit of the loan account (AcMastId), and LimitCCLDet, its amount from
    /// each effective date.
    public class LimitCCLTable
    {
        /// Adds LimitCCLMast and LimitCCLDet to the voucher DataSet.
        public void addLimitCCLTables(DataSet voucherDS)
        {
            DataTable mast = Schema.newTable("LimitCCLMast", "LimitCCLMastId");
            Schema.addMasterStamps(mast);
            Schema.addColumns(mast, "System.String", "BillMastId", "AcMastId");
            Schema.addColumns(mast, "System.DateTime", "Dt");
            Schema.addColumns(mast, "System.Decimal", "Amount");
            voucherDS.Tables.Add(mast);

            DataTable det = Schema.newTable("LimitCCLDet", "LimitCCLDetId");
            Schema.addStamps(det);
            Schema.addColumns(det, "System.String", "LimitCCLMastId", "BillMastId", "AcMastId");
            Schema.addColumns(det, "System.DateTime", "EffectDt");
            Schema.addColumns(det, "System.Decimal", "Amount");
            voucherDS.Tables.Add(det);
        }
    }
}
