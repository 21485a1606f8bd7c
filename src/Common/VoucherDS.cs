using System.Data;

namespace Common
{
    /// A plain voucher, as receipts and disbursements and branch vouchers are kept: the bill, its
    /// extra details, narration, ledger lines, voucher heads, branch lines and the log.
    public class VoucherDS : DataSet
    {
        public VoucherDS()
        {
            Schema schema = new Schema();
            Tables.Add(schema.billMast());
            Tables.Add(schema.billExtra());
            Tables.Add(schema.narration());
            Tables.Add(schema.voucher());
            Tables.Add(schema.voMast());
            Tables.Add(schema.brVoDet());
            Tables.Add(schema.logmast());
        }
    }
}
