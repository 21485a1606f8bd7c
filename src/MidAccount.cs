/*
 * Passes the account list request straight to MidAccountDB and returns its data set unchanged.
 */
using System.Data;
using Common;
using BusinessRules;
using SmUtils;
using Mid.DS;
using Mid.DAL;



namespace Mid
{ 
    public class MidAccount
    {
      


        public DataSet getPartyOtherAssetLiabiltyAcList()
        {
            MidAccountDB midb = new MidAccountDB();
            return midb.getPartyOtherAssetLiabiltyAcList();
        }
    }
}
