/*
 * Holds the column names of the VoMast table as string constants, so code that reads or writes
 * VoMast rows can use a constant instead of literal text.
 */
namespace Common
{
    /// Column names of VoMast.
    public class VoMastVar
    {
        public const string VoMastID = "VoMastId";
        public const string AcMastID = "AcMastId";
        public const string AcHeadID = "AcHeadId";
        public const string AcSubID = "AcSubId";
        public const string VoTrTypeID = "VoTrTypeId";
        public const string ElementID = "ElementId";
        /// <summary>
        /// VoucherVar.Dr gives the debit value of this column as the text "1".
        /// </summary>
        public const string DRCRType = "DrCrType";
        public const string Amount = "Amount";
        public const string Dt = "Dt";
        public const string UptoIntDt = "UptoIntDt";
        public const string LocID = "LocId";
        public const string PhID = "PhId";
        public const string EDt = "EDt";
    }
}
