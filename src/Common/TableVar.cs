/*
 * Gives master-table codes and column names as string constants, one nested class per table;
 * nothing here runs or holds state.
 */
namespace Common
{
    /// Column names and codes of the master tables, one nested class a table.
    public class TableVar
    {
        /// Super ids (Account.AcSuperId), upper case.
        public class Account
        {
            /// <summary>
            /// Each super id begins with '#', which sets it apart from a column name.
            /// </summary>
            public const string SuperIdDepositLiability = "#ACMASDEPOSITLIABILITIES";
            public const string SuperIdInvestments = "#ACMASINVESTMENTS";
            public const string SuperIdInvInDeposits = "#ACMASINVINDEPOSITS";
            public const string SuperIdInvInShares = "#ACMASINVINSHARES";
        }

        /// Account kinds (Account.AcActId).
        public class AccountAct
        {
            /// <summary>
            /// The account kind codes also begin with '#'.
            /// </summary>
            public const string Fd = "#FD";
            public const string CumlativeFD = "#CC";
            public const string Rd = "#RD";
            public const string Fud = "#FUD";
            public const string Ifd = "#IFD";
            public const string Icc = "#ICC";
            public const string Ird = "#IRD";
        }

        /// <summary>
        /// Column names of DepoMast; each value equals its constant's name, so it can index a
        /// DataRow directly.
        /// </summary>
        public class DepoMast
        {
            public const string MatDt = "MatDt";
            public const string IntFromDt = "IntFromDt";
            public const string IsCqFacilty = "IsCqFacilty";
            public const string DpUnitRate = "DpUnitRate";
        }

        public class VoAssetDet
        {
            public const string AssetAtId = "AssetAtId";
        }
    }
}
