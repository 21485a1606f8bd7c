namespace Mid.DAL
{

    using System;
    using System.Data;


    using DataAccess;

    using Common;

    public class MidAccountDB
    {
        //This method is used to get only party accounts for Other Asset Account & Liability Account module.
        //This method exclude the Account of Deposit, Loans, Share Capital, Funds

        public DataSet getPartyOtherAssetLiabiltyAcList()
        {
            DataBase db = new DataBase();

            string strSql = "SELECT  AcMastId, Account, Type, AcSuperId, BalSheet, AcActId, LinkSub, HasSubAc, Accountk," +
                "Pfix AS Acpfix,AcParentId, AcparentName, AcparentNameK, Accountk,DrCr " + 
                " FROM Account " + Settings.dbNoLockString + " WHERE T = 0 AND " +
                "AcSuperId <> '#ACMASDEPOSITLIABILITIES' AND " +
                " AcSuperId <> '#ACMASLOANSASSET' AND " +
                "AcSuperId <> '#ACMASSHARECAPITAL' AND " +
                "AcSuperId <> '#ACMASFUNDS' AND " +
                " (HasSubAc = 1 OR LinkSub = 1) " +
                "AND BalSheet = 1";
            IDbConnection conn = db.GetConnection();
            try
            {
                return db.ExecuteDataset(conn, CommandType.Text, strSql);
            }
            finally
            {
                if (conn != null) conn.Dispose();
            }
        }

    }

}
