using System.Data;

using Common;

namespace Inventory.DS
{
    /// A purchase bill as the books keep it: the bill, its extra details, narration, ledger
    /// lines, voucher heads and the log.
    public class TradeINDS : DataSet
    {
        public TradeINDS()
        {
            Schema schema = new Schema();
            Tables.Add(schema.billMast());
            Tables.Add(schema.billExtra());
            Tables.Add(schema.narration());
            Tables.Add(schema.voucher());
            Tables.Add(schema.voMast());
            Tables.Add(schema.logmast());
        }
    }
}
