/*
 * Reads TDS data with ad hoc SQL text: account-to-control-head links, tax group and rate
 * properties, opening and deducted TDS totals, and statement listings. Each method builds one
 * command, opens a fresh DataBase connection only for the query, and returns a DataSet or a
 * scalar. The scalar totals turn a missing row or a NULL sum into 0. Quoted values go through
 * SqlQuote, while filter and order strings are inserted as given after WHERE or ORDER BY, so
 * callers must pass complete SQL fragments.
 */
using System;
using System.Data;
using DataAccess;
using Mid.DS;
using Common;

namespace Mid.DAL
{
    public class TdsDB
	{
        /// <summary>
        /// Doubles single quotes so a value can be placed inside a quoted SQL literal.
        /// </summary>
        private static string SqlQuote(string value)
        {
            // Null stays null. For example, O'Neil becomes O''Neil, which reads back as O'Neil
            // once placed inside quotes.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// This method will be used to get the List of control account linked to acmast 
        /// </summary>
        public DataSet getLinkedCtrlAcList(string acmastID)
        {
            // Returns one row per VoTDSAC link for the account, with its control head and effect
            // date.
            string commandText = "SELECT AcHeadId,EffectDt FROM VoTDSAC "+Settings.dbNoLockString+" WHERE AcmastId ='" + SqlQuote(acmastID) + "'";
            DataSet resultDataSet;
            DataBase oDataBase = new DataBase();
            using (IDbConnection cn = oDataBase.GetConnection())
            {
                resultDataSet = oDataBase.ExecuteDataset(cn, CommandType.Text, commandText);
            }
            return resultDataSet; 
        }

        /// <summary>
        /// This method will be used to get the ItVatGrpId linked to the acmast and achead 
        /// </summary>
        public string getItVatGrpID(string acmastid, string acheadId)
        {
            // ExecuteScalar gives the first column of the first matching row.
            string commandText = "select ItvatGrpid from VoTDSAC "+Settings.dbNoLockString+" where AcMastid = '" + SqlQuote(acmastid) + "' and AcHeadid='" + SqlQuote(acheadId) + "'";
            DataBase oDataBase = new DataBase();
            object id;
            using (IDbConnection cn = oDataBase.GetConnection())
            {
                id = oDataBase.ExecuteScalar(cn, CommandType.Text, commandText);
            }
            // No matching row gives String.Empty instead of null.
            return id == null ? string.Empty : id.ToString(); 
        }

        /// <summary>
        /// This method will be used to get the Total OpTDSInt from all deposits
        /// </summary>
        public Decimal getTotOpTDSIntInt(string filterstring, string baldate, string yrstartdt)
        {
            // Sums over deposits whose SubAcClBal closing balance, for baldate and the year start
            // with '#ALL' in both remaining arguments, is not zero. SUM has no ISNULL here, so no
            // matching rows yields DBNull, which the return maps to 0.
            string commandText = "SELECT SUM(OpTDSInt) AS OpTDSInt FROM DEPOSITVIEWALL "+Settings.dbNoLockString+" INNER JOIN AcOp "+Settings.dbNoLockString+
                                 " ON DEPOSITVIEWALL.Acmastid = ACOP.ACMASTID AND ACOP.R = 0 " + 
                                 " WHERE " + filterstring + " AND ISNULL("+Settings.dbFuncPfix+"SubAcClBal(DEPOSITVIEWALL.AcmastId,DEPOSITVIEWALL.AcParentId,'" + SqlQuote(baldate) + "','" + SqlQuote(yrstartdt) + "','#ALL','#ALL'),0) <>0";
            object val;
            DataBase oDataBase = new DataBase();
            using (IDbConnection cn = oDataBase.GetConnection())
            {
                val = oDataBase.ExecuteScalar(cn, CommandType.Text, commandText);
            }
            return val == null || val == DBNull.Value ? 0 : decimal.Parse(val.ToString());
        }

        /// <summary>
        /// This method will be used to get the Total OpTDSInt from all Party
        /// </summary>
        public Decimal getTotOpTDSInt(string filterString, string baldate, string yrstartdt)
        {
            // ISNULL around SUM makes the query return 0 itself when nothing matches. Rows with
            // zero OpTDSInt are skipped. The PartyMast join lets filterString test party columns.
            // Balances use the same SubAcClBal check as the deposit total.
            string commandText = "SELECT ISNULL(SUM(OpTDSInt),0) AS OpTDSInt FROM VoTDSOP "+Settings.dbNoLockString+" INNER JOIN PartyMast "+Settings.dbNoLockString+
                                 " ON VoTDSOP.PartyMastId = PartyMast.PartyMastid " +
                                 " WHERE " + filterString + " AND OpTDSInt <> 0 AND ISNULL(" + Settings.dbFuncPfix + "SubAcClBal(VoTDSOP.AcmastId,VoTDSOP.AcParentId,'" + SqlQuote(baldate) + "','" + SqlQuote(yrstartdt) + "','#ALL','#ALL'),0) <>0";
            object val;
            DataBase oDataBase = new DataBase();
            using (IDbConnection cn = oDataBase.GetConnection())
            {
                val = oDataBase.ExecuteScalar(cn, CommandType.Text, commandText);
            }
            return val == null || val == DBNull.Value ? 0 : decimal.Parse(val.ToString());
        }

        /// <summary>
        /// This method will be used to get the Total OpTDS from all party
        /// </summary>
        public Decimal getTotOpTDS(string filterString,string baldate,string yrstartdt)
        {
            // Same shape as the OpTDSInt party total, but it sums OpTDS and skips rows where OpTDS
            // is zero.
            string commandText = "SELECT ISNULL(SUM(OpTDS),0) AS OpTDS FROM VoTDSOP "+Settings.dbNoLockString+" INNER JOIN PartyMast "+Settings.dbNoLockString+
                                  " ON VoTDSOP.PartyMastId = PartyMast.PartyMastid " +
                                  " WHERE " + filterString + " AND OpTDS <> 0 AND ISNULL(" + Settings.dbFuncPfix + "SubAcClBal(VoTDSOP.AcmastId,VoTDSOP.AcParentId,'"+SqlQuote(baldate)+"','"+SqlQuote(yrstartdt)+"','#ALL','#ALL'),0) <>0";
            object val;
            DataBase oDataBase = new DataBase();
            using (IDbConnection cn = oDataBase.GetConnection())
            {
                val = oDataBase.ExecuteScalar(cn, CommandType.Text, commandText);
            }
            return val == null || val == DBNull.Value ? 0 : decimal.Parse(val.ToString());
        }

        /// <summary>
        /// This method will be used to get the TDS tax properties of the ItVatGrp 
        /// </summary>
        public DataSet getTDSTaxProperties(string itVatGrpId, string wefDt,string locID)
        {
            // TOP 1, together with the ORDER BY WefDt DESC added below, picks the latest '#TD'
            // detail effective on or before wefDt. Both the detail and its VatClass must have R =
            // 0 and T = 0.
            string commandText = "SELECT TOP 1 VatClass.TaxRate,VatClass.NPTaxRate,VatClass.inputTaxAcmastid, VatClass.inputTaxAcSubid, "+
                                 "VatClass.outputTaxAcmastid, VatClass.outputTaxAcsubid, ITVATGRPDET.VatClassID,ItVatGrpDet.ItVatGrpDetId"+
                                 " FROM ITVATGRPDET "+Settings.dbNoLockString+" INNER JOIN  VatClass "+Settings.dbNoLockString+
                                 " ON ITVATGRPDET.VatClassId = VatClass.VatClassId AND VatClass.R = 0 AND VatClass.T = 0 " +
                                 " WHERE ITVATGRPDET.R = 0 AND ITVATGRPDET.T = 0 AND ITVATGRPDET.ItVatGrpId = '" + SqlQuote(itVatGrpId) +
                                 "' AND ITVATGRPDET.VatClassHeadId ='#TD' AND ItVatGrpDet.WefDt <='" + SqlQuote(wefDt) + "'";
           
            DataSet resultDataSet;
            DataBase oDataBase = new DataBase();
            //first try for passed locationId
            using (IDbConnection cn = oDataBase.GetConnection())
            {
                // The first query is limited to the given location.
                resultDataSet = oDataBase.ExecuteDataset(cn, CommandType.Text, commandText + " AND ItVatGrpDet.LocId ='" + SqlQuote(locID) + "' ORDER BY ItVatGrpDet.WefDt DESC");
                //if nothn found, 2nd try for all
                if (resultDataSet == null || resultDataSet.Tables[0].Rows.Count == 0)
                {
                    // Runs only when the location gave no row; for example, a location with no TDS
                    // detail falls back to the '#ALL' rows. If both are empty, the returned
                    // DataSet holds an empty table.
                    resultDataSet = oDataBase.ExecuteDataset(cn, CommandType.Text, commandText + " AND ItVatGrpDet.LocId ='#ALL' ORDER BY ItVatGrpDet.WefDt DESC");
                }
            }
            return resultDataSet; 
        }

        /// <summary>
        /// This method will be used to TDSLinked Dr Amount
        /// </summary>
        public decimal getTotTDSAcLinkedDRAmount(string filterExpr)
        {
            // Nets DR minus CR across linked rows, joining AcSubId to the account and the account
            // to its party so filterExpr can test either. An empty match returns 0.
            string commandText = "SELECT SUM(DR-CR) AS AMOUNT FROM VoTDSLinked "+Settings.dbNoLockString+" INNER JOIN Acmast "+Settings.dbNoLockString+
                                 " ON VoTDSLinked.AcSubId = AcMast.AcMastId " +
                                 " INNER JOIN PartyMast "+Settings.dbNoLockString+" ON Acmast.PartyMastId = PartyMast.PartyMastid "+
                                 " WHERE " + filterExpr;
            object val;
            DataBase oDataBase = new DataBase();
            using (IDbConnection cn = oDataBase.GetConnection())
            {
                val = oDataBase.ExecuteScalar(cn, CommandType.Text, commandText);
            }
            return val == null || val == DBNull.Value ? 0 : decimal.Parse(val.ToString());
        }

        /// <summary>
        /// This method will be used to get the TDS deducted amount
        /// </summary>
        public decimal getTDSDeductedAmount(string filterExpr)
        {
            // Each side counts NULL as 0; for example, TDSCr 500 and TDSDr 120 give 380.
            string commandText = "SELECT SUM(ISNULL(TDSCr, 0) - ISNULL(TDSDr, 0)) AS AMT FROM VoTDS "+Settings.dbNoLockString+" WHERE " + filterExpr;
            object val;
            DataBase oDataBase = new DataBase();
            using (IDbConnection cn = oDataBase.GetConnection())
            {
                val = oDataBase.ExecuteScalar(cn, CommandType.Text, commandText);
            }
            return val == null || val == DBNull.Value ? 0 : decimal.Parse(val.ToString());   
        }

        /// <summary>
        /// This method will be used to get the list of TDS rates
        /// </summary>
        public DataSet getTDSRateList()
        {
            // UNION ALL lists each '#TD' class once with its TaxRate and again with NPTaxRate when
            // that is nonzero, both under taxrate. For example, rates 10 and 20 give two rows for
            // one class. This query carries no dbNoLockString.
            string commandText = "select vatclassid,taxrate from VatClass where VATparentid ='#TD' AND R = 0 " +
                 " UNION ALL select vatclassid,NPTaxRate as taxrate from VatClass where VATparentid ='#TD' AND R = 0 and NPTaxRate <> 0";
            DataSet resultDataSet;
            DataBase oDataBase = new DataBase();
            using (IDbConnection cn = oDataBase.GetConnection())
            {
                resultDataSet = oDataBase.ExecuteDataset(cn, CommandType.Text, commandText);
            }
            return resultDataSet; 
        }

        /// <summary>
        /// This method will be used to get last TDS Cr Rate 
        /// </summary>
        public decimal getLastTDSCrRate(string acsubid, string dt)
        {
            // Takes the rate of the most recent credit entry dated on or before dt. If none
            // exists, 0 is returned.
            string commandText = "select top 1 Rate from VoTDS where tdscr > 0 and AcSubid ='"+SqlQuote(acsubid)+"' AND DT <='"+SqlQuote(dt)+"' order by Dt desc";
            object val;
            DataBase oDataBase = new DataBase();
            using (IDbConnection cn = oDataBase.GetConnection())
            {
                val = oDataBase.ExecuteScalar(cn, CommandType.Text, commandText);
            }
            return val == null || val == DBNull.Value ? 0 : decimal.Parse(val.ToString());
        }

        /// <summary>
        /// This method will be used to get the TDS Details 
        /// </summary>
        public DataSet getTDSStatement(string filterString,string orderString,string clbaldate,string yrStartDt)
        {
            // The default orders by party, then by voucher date and number.
            if (string.IsNullOrEmpty(orderString))
            {
                orderString = "PartyMast.Pfix,PartyMast.Vcno,Partymast.Sfix,VoTDS.Dt,VoTDS.Pfix,VoTDS.Vcno,VoTDS.Sfix";
            }
            string commandText = "SELECT VoTDS.TdsDr, VoTDS.TdsCr, VoTDS.Dt, VoTDS.Account,PartyMast.Name,PartyMast.Pname, VoTDS.Prelation, VoTDS.BillmastId, VoTDS.Rate, " +
                                 "CASE WHEN VoTDS.PriPartyMastId IS NULL THEN VoTDS.PartyMastId ELSE VoTDS.PriPartyMastId END As PartyMastId, " +
                                 " PartyMast.PartyNo,PartyMast.PanNo,PartyMast.DoorNO,PartyMast.Add1,PartyMast.Add2,PartyMast.Add3, Partymast.post,Partymast.pincode, VoTDS.AcmastId, VoTDS.AcHeadId, VoTDS.AcSubId, VoTDS.OpDrCr, VoTDS.CurDrCr, " +
                                 "Account.Account AS AcParentName,Account.Pfix AS AcPfix, " +
                                 " Deposit.IntRate,Deposit.DpAmt,PartyMast.birthdt ";


            // The BAL column is added only when a closing balance date is given; yrStartDt is used
            // only in that case.
            if (!string.IsNullOrEmpty(clbaldate))
            {
                commandText += ",ISNULL(" + Settings.dbFuncPfix + "SubAcClBal(VoTDS.AcSubId,VoTDS.AcHeadId,'" + SqlQuote(clbaldate) + "','" + SqlQuote(yrStartDt) + "','#ALL','#ALL'),0) AS BAL "; 
            }

             // PartyMast is matched on PriPartyMastId when set and on PartyMastId otherwise, the
             // same choice as the selected PartyMastId, so party details match that id. The inner
             // join with Deposit drops TDS rows that have no deposit.
             commandText +=" FROM  VoTDS "+Settings.dbNoLockString+
                                  " INNER JOIN Account "+Settings.dbNoLockString+
                                  " ON VoTDS.AcHeadId = Account.AcMastId " +
                                  " INNER JOIN PartyMast "+Settings.dbNoLockString+
                                  " ON CASE WHEN VoTDS.PriPartyMastId IS NULL THEN VoTDS.PartyMastId ELSE VoTDS.PriPartyMastId END = PARTYMAST.PARTYMASTID " +
                                  " INNER JOIN Deposit ON VoTDS.ACSUBID = DEPOSIT.ACMASTID " +
                                  " WHERE " + filterString + " ORDER BY " + orderString; 
            
            DataSet resultDataSet;
            DataBase oDataBase = new DataBase();
            using (IDbConnection cn = oDataBase.GetConnection())
            {
                resultDataSet = oDataBase.ExecuteDataset(cn, CommandType.Text, commandText);
            }
            return resultDataSet; 
        }

        /// <summary>
        /// This method will be used to get the TDS statement
        /// </summary>
        public DataSet getTDSQuery(string filtersting)
        {
            // TDSAmt subtracts without ISNULL, so a NULL on either side gives NULL. Only rows
            // whose AcSubId matches a DepositViewAll account are kept.
            string commandText = "SELECT VoTDS.BillmastId,VoTDS.mid,VoTDS.BillNo, VoTDS.OpDrCr, VoTDS.CurDrCr, VoTDS.TdsCr-VoTDS.TdsDr AS TDSAmt, VoTDS.Dt, VoTDS.Account, " +
                                 "VoTDS.mid, VoTDS.VoFormType, VoTDS.Name,VoTDS.Rate, DepositViewAll.AcParentName, DepositViewAll.AcPfix, DepositViewAll.DpAmt, DepositViewAll.IntRate " +
                                 "FROM VoTDS INNER JOIN  DepositViewAll ON VoTDS.AcSubId = DepositViewAll.AcMastId " +
                                 " WHERE " + filtersting + " ORDER BY VoTDS.Dt,VoTDS.Pfix,VoTDS.Vcno,VoTDS.Sfix"; 
            
            DataSet resultDataSet;
            DataBase oDataBase = new DataBase();
            using (IDbConnection cn = oDataBase.GetConnection())
            {
                resultDataSet = oDataBase.ExecuteDataset(cn, CommandType.Text, commandText);
            }
            return resultDataSet;
        }
    }  
}
