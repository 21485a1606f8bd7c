using System.Data;

namespace Mid.DS
{
    public partial class VoucherMidDS
    {
        /// Empties the tables and leaves a blank BillExtra row with a new id, ready for a new
        /// voucher (whose BillMast row the caller adds; FillLink links the two).
        public new void Clear()
        {
            base.Clear();
            DataRow row = Tables["BillExtra"].NewRow();
            row["BillExtraId"] = BusinessRules.BusinessHelper.NewPrimaryID("BillExtra");
            Tables["BillExtra"].Rows.Add(row);
        }
    }
}
