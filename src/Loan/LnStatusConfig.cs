namespace Loan
{
    /// What a loan status is computed for: the dates it runs up to and the parts it takes in.
    public class LnStatusConfig
    {
        /// The status date; empty for today.
        public string lnStatusUpToDate;
        /// The date interest is computed up to; empty for the status date.
        public string lnIntUpToDate;
        /// The day before the demand, collection and balance period opens.
        public string lnDcbFromDate;
        /// The period slab set that the overdue days are placed in (showLnODPeriodSlab).
        public string prdSlabTrID;
        public bool processInterest = true;
        public bool processOtherCharges = true;
        /// Adds the loan's last action code (LnActionCode).
        public bool showLnAction;
        /// Adds the overdue period slab (PRDSLABID, PRDSLABNAME, PRDSLABSLNO, PRDSLABSUBID, PRDSLABSUBNAME).
        public bool showLnODPeriodSlab;
    }
}
