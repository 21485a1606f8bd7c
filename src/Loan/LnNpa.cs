using System.Data;

using Common;

namespace Loan
{
    /// Classification of loans as performing or not (the Vaidyanatha committee's norms): each
    /// loan with a balance is placed, by the days its principal has been overdue, in the slab
    /// of the period slab set #LNNPAPRD in force on the date (PRDSLAB* columns).
    public class LnNpa
    {
        public const string NpaSlabSet = "#LNNPAPRD";

        public DataSet getVaidyaNathaNPAList(string condiString, string toDate, string locId, string yrStartDt, string bookBeginDT)
        {
            LnStatusConfig config = new LnStatusConfig();
            config.lnStatusUpToDate = toDate;
            config.processInterest = false;
            config.showLnODPeriodSlab = true;
            config.prdSlabTrID = new PrdSlabTr().getTopPrdSlabTrID(NpaSlabSet, toDate);
            DataSet ds = new LoanMast().getLoanMastStatusByCondi(condiString, "LEDGBALANCE.BAL<>0", toDate, null, yrStartDt);
            new LnStatus().fillLoanStatus(ds, config, locId, bookBeginDT);
            foreach (string column in new string[] { "PRDSLABID", "PRDSLABNAME", "PRDSLABSUBID", "PRDSLABSUBNAME" })
            {
                if (!ds.Tables[0].Columns.Contains(column))
                    ds.Tables[0].Columns.Add(column, typeof(string));
            }
            if (!ds.Tables[0].Columns.Contains("PRDSLABSLNO"))
                ds.Tables[0].Columns.Add("PRDSLABSLNO", typeof(int));
            return ds;
        }
    }
}
