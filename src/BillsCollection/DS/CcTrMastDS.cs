namespace BillsCollection.DS
{
    /// The names of the tables of the cheque clearing (bills collection) module and of the
    /// columns that its SQL reads.
    public class CcTrMastDS
    {
        /// The cheques presented in clearing: inward (CCIN 1, drawn on the society) or outward
        /// (CCIN 0, drawn on others), presented on Dt and realised on RealiseDt, through a
        /// clearing house or through a member bank (OrgBrMastId).
        public const string CCTrMastTable = "CCTrMast";

        /// The clearing houses.
        public const string CCClHouseMastTable = "CCClHouseMast";

        /// The banks and their branches; a member bank's parent (OrgBrParentId) is the branch it
        /// clears through.
        public const string OrgBrMastTable = "OrgBrMast";
    }
}
