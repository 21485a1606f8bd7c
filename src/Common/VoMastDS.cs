/*
 * Gives the VoMast table name and its column names as constants, so DataTable and DataRow lookups
 * use the same spellings as the SQL.
 */
namespace Common
{
    /// The name of the VoMast table (one row per account a voucher moves, over its Voucher
    /// lines) and of its columns, as the SQL names them.
    public class VoMastDS
    {
        public const string VoMastTable = "VoMast";

        public class VoMastTableColumns
        {
            public const string VoMastId = "VoMastId";
            /// <summary>
            /// This differs from VoMastId only in the case of one letter; a DataColumnCollection
            /// lookup falls back to a case-insensitive match, so either finds the column.
            /// </summary>
            public const string VomastId = "VomastId";
            public const string BillMastId = "BillMastId";
            public const string AcMastId = "AcMastId";
            public const string AcHeadId = "AcHeadId";
            public const string AcSubId = "AcSubId";
            public const string VoTrTypeId = "VoTrTypeId";
            public const string VoTrTypeSubID = "VoTrTypeSubID";
            public const string Amount = "Amount";
            public const string DrCrType = "DrCrType";
            public const string Dt = "Dt";
            public const string UptoIntdt = "UptoIntdt";
            public const string Remark = "Remark";
            public const string BmrNo = "BmrNo";
            public const string BmrDt = "BmrDt";
            public const string AcSubBal = "AcSubBal";
            public const string FillFlag = "FillFlag";
            public const string DiffAmount = "DiffAmount";
            public const string ElementId = "ElementId";
            public const string IsClosed = "IsClosed";
            public const string StinstTrID = "StinstTrID";
            /// <summary>
            /// Holds the id of a row in the StiRefExe table (see StiRefExeDS).
            /// </summary>
            public const string StiRefExeID = "StiRefExeID";
            public const string SInstTrType = "SInstTrType";
            public const string IsSecuirtyOut = "IsSecuirtyOut";
            /// <summary>
            /// Shown queries keep only rows with R = 0.
            /// </summary>
            public const string R = "R";
            /// <summary>
            /// Utility sets this to -1 for entry mode (pending authorisation) or to -2 for
            /// single-window entry.
            /// </summary>
            public const string T = "T";
        }
    }
}
