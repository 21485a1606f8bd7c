/*
 * Builds a DataSet whose constructor adds twenty tables from Common.Schema and then billmastDet
 * from Schema, 21 in all. The order of the Add calls fixes each table's index in Tables.
 * StInstruTranTables.addStandingInstructionTranTablesToVoucherDS can append four more, but only
 * once per instance, because table names must be unique.
 */
using System.Data;
using Common;
using Midas;
namespace Mid.DS
{
    public partial class VoucherMidDS : DataSet
    {
        public VoucherMidDS()
        {
            Common.Schema baseSchema = new Common.Schema();
            Tables.Add(baseSchema.billMast());
            Tables.Add(baseSchema.billExtra());
            Tables.Add(baseSchema.narration());
            Tables.Add(baseSchema.voucher());
            Tables.Add(baseSchema.logmast());
            Tables.Add(baseSchema.acRefMast());
            Tables.Add(baseSchema.acRefDet());
            Tables.Add(baseSchema.voMast());
            Tables.Add(baseSchema.voDepoDet());
            Tables.Add(baseSchema.voInsuDet());
            Tables.Add(baseSchema.voRentDet());
            Tables.Add(baseSchema.voShareDet());
            Tables.Add(baseSchema.voLoanDet());
            Tables.Add(baseSchema.voLnUsedDet());
            Tables.Add(baseSchema.brVoDet());
            Tables.Add(baseSchema.cQTrack());
            Tables.Add(baseSchema.pmcDet());
            Tables.Add(baseSchema.dispTrack());
            Tables.Add(baseSchema.voDepoRef());
            Tables.Add(baseSchema.voTDSDet());
           
            // billmastDet comes from the unqualified Schema type and is added after every
            // Common.Schema table.
            Schema midSchema = new Schema();
            Tables.Add(midSchema.billmastDet());
          
          
        }
        
    }
}
