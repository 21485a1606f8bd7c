using System.Data;

namespace Loan.DS
{
    ///<summary>
    /// Table definitions of the loan module's interest amendment: IntAmend (the amendment) and
    /// IntTran (its rates, one row per account or element). Built with the column helpers of
    /// Common.Schema; db/schema.sql creates the same tables.
    ///</summary>
    public class Schema
    {
        //// IntAmend
        public DataTable intAmend()
        {
            DataTable dataTable = Common.Schema.newTable("IntAmend", "IntAmendId");
            Common.Schema.addMasterStamps(dataTable);
            Common.Schema.addColumns(dataTable, "System.String", "AmendTypeId", "RefNo");
            Common.Schema.addColumns(dataTable, "System.DateTime", "Dt");
            return dataTable;
        }

        //// IntTran
        public DataTable intTran()
        {
            DataTable dataTable = Common.Schema.newTable("IntTran", "IntTranId");
            Common.Schema.addStamps(dataTable);
            Common.Schema.addColumns(dataTable, "System.String", "IntAmendId", "AcParentId", "AcMastId", "ElementId");
            Common.Schema.addColumns(dataTable, "System.DateTime", "WefDt");
            Common.Schema.addColumns(dataTable, "System.Decimal", "IntRate");
            return dataTable;
        }
    }
}
