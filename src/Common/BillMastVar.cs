/*
 * Gives the BillMast column names as constants that code uses instead of literals.
 */
namespace Common
{
    /// Column names of BillMast.
    public class BillMastVar
    {
        public const string BillMastID = "BillMastId";
        public const string Dt = "Dt";
        public const string FactTableID = "FactTableId";
    }
}
