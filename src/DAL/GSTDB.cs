/*
 * Runs aggregate SQL queries over Billmast, VOUCHER, Account, TaxAct and LocSec and returns each
 * result as a DataSet. Each method puts a caller-supplied filter predicate into a fixed query and
 * opens a connection from a new DataBase instance. It runs the query and returns the filled
 * DataSet after that connection is disposed. The credit methods sum vouchers with cr > 0 and the
 * debit methods sum vouchers with dr > 0, grouped either per account or per TaxAct code. The other
 * methods count bills or find vcno ranges per location and voucher type, and no state is kept
 * between calls.
 */
using System;
using DataAccess;
using System.Data;
using Mid.DS;
using Common;

namespace Mid.DAL
{
   internal class GSTDB
    {
       /// <summary>
       /// Sums cr, sgstamt and cgstamt per account over voucher lines with cr &gt; 0 whose account
       /// has a TaxActId, keeping only bills and vouchers with T = 0 and R = 0. filterCondiString
       /// follows a trailing AND, so it must be a non-empty SQL predicate over the joined tables.
       /// isnull makes an account whose rows all lack sgstamt or cgstamt total 0 rather than NULL.
       /// </summary>
       public DataSet getGSTOutPutSumAcWise(string filterCondiString)
        {
            // Settings.dbNoLockString is placed after every table name in the FROM and JOIN
            // clauses, so its text must be valid at that position.
            string strSQL = "select Account.AcMastId, Account.Account,Account.AccountK,sum(voucher.cr) as totcr , sum(isnull(sgstamt,0)) as TotSgst,sum(isnull(cgstamt,0)) as TotCgst  FROM Billmast " + Settings.dbNoLockString + " INNER JOIN VOUCHER " + Settings.dbNoLockString + " ON BILLMAST.BillmastId = voucher.BillMastId  INNER JOIN Account " + Settings.dbNoLockString + " ON VOUCHER.ACMASTID = ACCOUNT.ACMASTID  WHERE BILLMAST.T=0 AND BILLMAST.R=0 AND VOUCHER.R=0 AND VOUCHER.T=0 and VOUCHER.CR>0  AND Account.TaxActId IS NOT NULL AND " + filterCondiString + " GROUP BY ACCOUNT.AcMastId,Account.Account,Account.AccountK";
            DataSet dsPrint;
            DataBase dataBase = new DataBase();

            using (IDbConnection idbCon = dataBase.GetConnection())
            {
                dsPrint = dataBase.ExecuteDataset(idbCon, CommandType.Text, strSQL);
            }
            return dsPrint;
        }

       /// <summary>
       /// Gives the same totals as getGSTOutPutSumAcWise, but the join to TaxAct (with TaxAct.R =
       /// 0) rolls accounts up by tax code. For example, two accounts with totcr 100 and 50 under
       /// one TaxActId give a single row with totcr 150.
       /// </summary>
       public DataSet getGSTOutPutSumSAcWise(string filterCondiString)
       {
           string strSQL = "select Account.TaxActId, TaxAct.TaxCode, sum(voucher.cr) as totcr , sum(isnull(sgstamt,0)) as TotSgst,sum(isnull(cgstamt,0)) as TotCgst  FROM Billmast " + Settings.dbNoLockString + " INNER JOIN VOUCHER " + Settings.dbNoLockString + " ON BILLMAST.BillmastId = voucher.BillMastId  INNER JOIN Account " + Settings.dbNoLockString + " ON VOUCHER.ACMASTID = ACCOUNT.ACMASTID  INNER JOIN TaxAct " + Settings.dbNoLockString + " ON ACCOUNT.TAXACTID = TAXACT.TAXACTID  WHERE BILLMAST.T=0 AND BILLMAST.R=0 AND VOUCHER.R=0 AND VOUCHER.T=0 and TAXACT.R = 0 AND VOUCHER.CR>0  AND Account.TaxActId IS NOT NULL AND " + filterCondiString + " GROUP BY ACCOUNT.TAXACTID,TAXACT.TAXCODE";
           DataSet dsPrint;
           DataBase dataBase = new DataBase();

           using (IDbConnection idbCon = dataBase.GetConnection())
           {
               dsPrint = dataBase.ExecuteDataset(idbCon, CommandType.Text, strSQL);
           }
           return dsPrint;
       }

      
        /// <summary>
        /// Returns two tables in one DataSet. TOTBILLS holds the lowest and highest vcno per
        /// location and voucher type ('#1' or '#7'). TOTGSTBILLS counts the bills in those groups
        /// that have a credited voucher line posted to a VATCLASS output-tax account with
        /// VATparentid '#CG' or '#SG'. filterString is placed in both queries; in the second it
        /// sits inside the subquery.
        /// </summary>
        public DataSet getGSTOutputDocs(string filterString)
        {
            string strSQL = "select billmast.LocId,LocSec.Name,Billmast.VctypeId,min(billmast.vcno) minVcno,max(billmast.vcno) as maxvcno from billmast inner join locsec on billmast.LocId = locsec.LocSecId  where billmast.r=0 and billmast.t=0 and billmast.VcTypeId IN('#1','#7') and " + filterString + " group by billmast.LocId,LocSec.name,bILLMAST.VcTypeId order by billmast.LocId";
            string strGSTBillsSql = "select billmast.LocId,LocSEc.Name, Billmast.VctypeId,count(BILLMAST.billmastid) as TotGstNo  from billmast inner join locsec on billmast.LocId = locsec.LocSecId where billmast.r=0 and billmast.t=0 and billmast.VcTypeId IN ('#1','#7')  and billmast.BillmastId in(select BILLMAST.billmastid from voucher INNER JOIN Billmast ON BILLMAST.BILLMASTID = VOUCHER.BILLMASTID  INNER JOIN VATCLASS ON VOUCHER.ACMASTID = VATCLASS.OUTPUTTAXACMASTID  where Billmast.R=0 and Billmast.T=0 and voucher.r=0 and voucher.t=0 and Voucher.VcTypeId IN ('#1','#7')  and Voucher.cr >0 and VATCLASS.VATparentid IN('#CG','#SG') AND VatClass.outputTaxAcmastid IS NOT NULL and " + filterString + ") group by billmast.LocId ,LocSec.Name, Billmast.VctypeId";
            
            DataSet dsBills = new DataSet();
            DataBase dataBase = new DataBase();

            using (IDbConnection idbCon = dataBase.GetConnection())
            {
                // Both fills run one after the other on the same connection, and both queries
                // group on LocId and VctypeId, so rows of the two tables can be matched.
                dataBase.FillDataset(idbCon, CommandType.Text, strSQL, dsBills, new string[] { "TOTBILLS" });
                dataBase.FillDataset(idbCon, CommandType.Text, strGSTBillsSql, dsBills, new string[] { "TOTGSTBILLS" });
            }
            return dsBills;
        }

        /// <summary>
        /// Mirrors getGSTOutPutSumAcWise for debits: it keeps lines with Dr &gt; 0 and returns
        /// totdr.
        /// </summary>
        public DataSet getGSTInPutSumAcWise(string filterCondiString)
        {
            string strSQL = "select Account.AcMastId, Account.Account,Account.AccountK,sum(voucher.dr) as totdr , sum(isnull(sgstamt,0)) as TotSgst,sum(isnull(cgstamt,0)) as TotCgst  FROM Billmast " + Settings.dbNoLockString + " INNER JOIN VOUCHER " + Settings.dbNoLockString + " ON BILLMAST.BillmastId = voucher.BillMastId  INNER JOIN Account " + Settings.dbNoLockString + " ON VOUCHER.ACMASTID = ACCOUNT.ACMASTID  WHERE BILLMAST.T=0 AND BILLMAST.R=0 AND VOUCHER.R=0 AND VOUCHER.T=0 and VOUCHER.Dr>0  AND Account.TaxActId IS NOT NULL AND " + filterCondiString + " GROUP BY ACCOUNT.AcMastId,Account.Account,Account.AccountK";
            DataSet dsPrint;
            DataBase dataBase = new DataBase();

            using (IDbConnection idbCon = dataBase.GetConnection())
            {
                dsPrint = dataBase.ExecuteDataset(idbCon, CommandType.Text, strSQL);
            }
            return dsPrint;
        }

       /// <summary>
       /// Mirrors getGSTOutPutSumSAcWise for debits, giving one totdr row per TaxActId and TaxCode.
       /// </summary>
       public DataSet getGSTInPutSumSAcWise(string filterCondiString)
       {
           string strSQL = "select Account.TaxActId, TaxAct.TaxCode, sum(voucher.dr) as totdr , sum(isnull(sgstamt,0)) as TotSgst,sum(isnull(cgstamt,0)) as TotCgst  FROM Billmast " + Settings.dbNoLockString + " INNER JOIN VOUCHER " + Settings.dbNoLockString + " ON BILLMAST.BillmastId = voucher.BillMastId  INNER JOIN Account " + Settings.dbNoLockString + " ON VOUCHER.ACMASTID = ACCOUNT.ACMASTID  INNER JOIN TaxAct " + Settings.dbNoLockString + " ON ACCOUNT.TAXACTID = TAXACT.TAXACTID  WHERE BILLMAST.T=0 AND BILLMAST.R=0 AND VOUCHER.R=0 AND VOUCHER.T=0 and TAXACT.R = 0 AND VOUCHER.DR>0  AND Account.TaxActId IS NOT NULL AND " + filterCondiString + " GROUP BY ACCOUNT.TAXACTID,TAXACT.TAXCODE";
           DataSet dsPrint;
           DataBase dataBase = new DataBase();

           using (IDbConnection idbCon = dataBase.GetConnection())
           {
               dsPrint = dataBase.ExecuteDataset(idbCon, CommandType.Text, strSQL);
           }
           return dsPrint;
       }
       /// <summary>
       /// Returns the same vcno range as TOTBILLS in getGSTOutputDocs, but without the LocSec join,
       /// so no location name comes back. The unqualified r and t resolve because billmast is the
       /// only table here.
       /// </summary>
       public DataSet getGSTMinAndMaxTrans(string filterCondiString)
       {
           string strSQL = "select Billmast.VcTypeId, billmast.LocId,min(billmast.vcno) minVcno,max(billmast.vcno) as maxvcno  from billmast " + Settings.dbNoLockString + " where r=0 and t=0 and billmast.VcTypeId IN('#1','#7') and " + filterCondiString + " group by Billmast.VcTypeId,billmast.LocId";
           DataSet dsPrint;
           DataBase dataBase = new DataBase();

           using (IDbConnection idbCon = dataBase.GetConnection())
           {
               dsPrint = dataBase.ExecuteDataset(idbCon, CommandType.Text, strSQL);
           }
           return dsPrint;
       }
       /// <summary>
       /// Counts, per voucher type and location, the bills with at least one voucher line (cr &gt;
       /// 0) posted to an account in gstAcmastIDList. That list goes inside IN(...) as given, so it
       /// must be a non-empty, comma-separated list of SQL literals.
       /// </summary>
       public DataSet getGSTTotTrans(string filterCondiString,string gstAcmastIDList)
       {
           // Reuses the bill filter on the voucher subquery by renaming the table. Replace is
           // case-sensitive, so "BILLMAST.LocId = 'X'" becomes "VOUCHER.LocId = 'X'", while
           // lower-case "billmast.LocId" is left unchanged.
           string voucherFilterCondi = filterCondiString.Replace("BILLMAST", "VOUCHER");
           string strSQL = "select Billmast.VcTypeId,Billmast.LocId, count(billmastid) as TotGSTTrans from" +
                                " billmast " + Settings.dbNoLockString + " where r=0 and t=0 and billmast.VcTypeId IN('#1','#7') and " + filterCondiString + " and billmast.BillmastId in(select billmastid from voucher " +
                                                                                                                Settings.dbNoLockString + " where r=0 and t=0 and VcTypeId IN('#1','#7') and cr >0 and " + voucherFilterCondi + " AND acmastid in(" + gstAcmastIDList + ")) " + " group by billmast.vCTYPEID,bILLMAST.LocId";

           DataSet dsPrint;
           DataBase dataBase = new DataBase();

           using (IDbConnection idbCon = dataBase.GetConnection())
           {
               dsPrint = dataBase.ExecuteDataset(idbCon, CommandType.Text, strSQL);
           }
           return dsPrint;
       }

             
    }

}
