/*
 * Reads and writes TDSDocM records through the DataBase helper. post checks for a duplicate party
 * and financial-year entry inside one ReadCommitted transaction, then runs the prepare, track,
 * update and HO update steps before committing. The query methods build SQL text or a
 * stored-procedure command, open their own connection, and return a DataSet or a single answer.
 * Several methods take caller-built SQL predicates and append them after an AND, so those strings
 * must use the table names that appear in each query.
 */
#region

using System;
using System.Data;
using System.Data.Common;
using Common;
using DataAccess;
using Mid.DS;

#endregion

namespace Mid.DAL
{
    /// <summary>
    /// Holds no state; each method creates its own DataBase helper, except validateDuplicateParty,
    /// which uses the helper and transaction its caller supplies.
    /// </summary>
    internal class TDSDocMDB
    {

        //=========Purpose : BULK POSTING INTO THIS TABLE
        //===================================================================

        public bool post(TDSDocMDS tDSDocMDS, EntryEnum entry)
        {
            DataBase myData = new DataBase();
            // tran is declared outside the try so the finally block can dispose it whether the
            // commit ran or an exception left the transaction uncommitted.
            IDbTransaction tran = null;
            try
            {
                // The connection is disposed when the using block ends, which happens before the
                // finally block disposes the transaction.
                using (IDbConnection con = myData.GetConnection())
                {
                    //Begin the transaction for post
                    tran = con.BeginTransaction(IsolationLevel.ReadCommitted);

                    // validate duplicate Party
                    if (!validateDuplicateParty(tDSDocMDS.Tables["TDSDocM"].Rows[0],
                        entry, tran, myData))
                        throw new Exception("Form received details already found ," +
                            " in this financial period,Duplicate entry not allowed, VERIFY");


                    //Prepare the table for updation.
                    myData.prepareDsForUpdation(tDSDocMDS, "TDSDocM", entry);
                    //Track Updation region
                    myData.TrackUpdate(tDSDocMDS, entry, tran, "TDSDocM", "TDSDocMId");

                    //commit the update
                    myData.UpdateDataset(tDSDocMDS, entry, tran, "TDSDocM", "TDSDocMId");

                    //HO UPDATION REGION
                    myData.UpdateDataForHO(tDSDocMDS, entry, tran, "TDSDocM", "TDSDocMId");

                    // Commit is reached only after the duplicate check and every update step
                    // succeed; on any throw the transaction is disposed without a commit.
                    tran.Commit();
                    // Failure never returns false; it always surfaces as an exception, so true is
                    // the only return value.
                    return true;
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (tran != null)
                    tran.Dispose();
            }
        }

        /// <summary>
        /// Fills the caller's dataset by matching the TDSDocMId column against the given id, on a
        /// plain connection with no transaction.
        /// </summary>
        public void fillByID(TDSDocMDS tDSDocMDS, string tDSDocMId)
        {
            DataBase myData = new DataBase();
            using (IDbConnection con = myData.GetConnection())
            {
                myData.FillDatasetByID(tDSDocMDS, con, "TDSDocMId",
                    tDSDocMId);
            }
        }

        //=========Purpose : VALIDATE WHETHER IF FORM PARTY IS ALREADY SENT
        //===================================================================

        public bool validateDuplicateParty(DataRow tdsDocMRow, EntryEnum entry,
                IDbTransaction tran, DataBase dataBase)
        {
            // Starts valid, so when no live row matches the party and period, the entry is
            // accepted.
            bool isValid = true;
            // Matches the same party and the exact same financial-year start and end dates. The
            // party id goes through sqlQuote and the dates through CleanDate before they are
            // placed inside quoted literals.
            string filterExpr = "TDSDocM.PartyMastId ='" + sqlQuote(tdsDocMRow["PartyMastId"].ToString()) +
                "' AND TDSDocM.FYSdt ='" + Common.Utility.CleanDate(tdsDocMRow["FYSdt"].ToString()) +
                "' AND TDSDocM.FYEdt = '" + Common.Utility.CleanDate(tdsDocMRow["FYEdt"].ToString()) + "'";

            // Runs on the caller's transaction, so the lookup happens inside the same unit of work
            // as the later writes in post.
            string tdsDocMID = getTDSDocMID(filterExpr, tran, dataBase);

            // A null or empty id means no row with R = 0 matched.
            if (tdsDocMID != null && tdsDocMID != string.Empty)
            {
                // For a new entry, any existing match counts as a duplicate.
                if (entry == EntryEnum.Add)
                {
                    isValid = false;
                }
                else
                {
                    // For an edit, a match is allowed only when it is the row being edited. For
                    // example, editing id A and finding A is valid, but finding B is rejected.
                    if (tdsDocMID != tdsDocMRow["TDSDocMId"].ToString())
                    {
                        isValid = false;
                    }
                }
            }
            return isValid;
        }

        /// <summary>
        /// Returns the scalar result cast to string, so a query that finds nothing yields null for
        /// the caller's check. Only rows with R = 0 are considered.
        /// </summary>
        private string getTDSDocMID(string filterExpr, IDbTransaction tran, DataBase dataBase)
        {
            string strSql = "SELECT TDSDocM.TDSDocMId " +
                " FROM TDSDocM " + Settings.dbNoLockString +
                " WHERE TDSDocM.R = 0 AND " + filterExpr;

            return (string)dataBase.ExecuteScalar(tran, CommandType.Text, strSql);
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal, for example
        /// O'Neil becomes O''Neil. A null input comes back as null.
        /// </summary>
        private static string sqlQuote(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }


        /// <summary>
        /// Returns the list with party number, name and form type name, newest Dt first. The inner
        /// joins drop any document whose party or form type row is missing, and the filterstring is
        /// appended as given.
        /// </summary>
        public DataSet getTDSDocMList(string filterstring)
        {
            string strSql = "SELECT TDSDocM.TDSDocMID, " +
                                "TDSDocM.UN, " +
                                "TDSDocM.UC, " +
                                "TDSDocM.PartyMastId, " +
                                "TDSDocM.Dt, " +
                                "TDSDocM.FormType, " +
                                "PartyMast.PartyNo, " +
                                "PartyMast.Name, " +
                                "TDSFormType.TDSFormTypeName,TDSDocM.FYSdt,TDSDocM.FYEdt " +
                                " FROM TDSDocM " + Settings.dbNoLockString +
                                " INNER JOIN PartyMast " + Settings.dbNoLockString +
                                " ON TDSDocM.PartyMastId = PartyMast.PartyMastId " +
                                " INNER JOIN TDSFormType ON TDSDocM.FormType = TDSFormType.IntCode " +
                                " WHERE TDSDocM.R = 0 AND TDSDocM.T = 0 " +
                                " AND Partymast.R = 0 " +
                                " AND " + filterstring + " ORDER BY TDSDocM.Dt DESC";

            DataBase myData = new DataBase();
            // The connection is not in a using block, so the try/finally disposes it even when
            // ExecuteDataset throws.
            IDbConnection myCon = myData.GetConnection();
            DataSet myDataSet;
            try
            {
                myDataSet = myData.ExecuteDataset(myCon, CommandType.Text, strSql);
            }
            finally
            {
                if (myCon != null)
                    myCon.Dispose();
            }

            return myDataSet;
        }

        /// <summary>
        /// Returns every column of the row with this id, with no R or T filter, so rows with any R
        /// or T value come back.
        /// </summary>
        public DataSet getentityproperty(string tDSDocMId)
        {

            string strSql = "SELECT TDSDocM.* FROM TDSDocM " + Settings.dbNoLockString +
            " WHERE TDSDocMId = '" + sqlQuote(tDSDocMId) + "'";
            DataBase myData = new DataBase();
            IDbConnection myCon = myData.GetConnection();
            DataSet myDataSet;
            try
            {
                myDataSet = myData.ExecuteDataset(myCon, CommandType.Text, strSql);
            }
            finally
            {
                if (myCon != null)
                    myCon.Dispose();
            }

            return myDataSet;
        }

        //=========Purpose : CHECK WHETHER IF SUBMITTED FORM IS FORM-16/16-A
        //===================================================================
        public bool isFormReceived(string filterExpr)
        {
            // Reads the formtype of the matching row and reports whether it is one of three form
            // codes.
            bool isFormReceived;
            string strSql = "select formtype from TDSDocM " + Settings.dbNoLockString +
                " WHERE TDSDocM.R = 0 AND TDSDocM.T = 0 AND " + filterExpr;
            object objTDS;

            DataBase myData = new DataBase();
            using (IDbConnection myCon = myData.GetConnection())
            {
                objTDS = myData.ExecuteScalar(myCon, CommandType.Text, strSql);
            }

            // A missing row or a NULL becomes 0 and is then compared like any other code. Text
            // that is not an integer makes int.Parse throw.
            int formType = objTDS == null || objTDS == DBNull.Value ? 0 : int.Parse(objTDS.ToString());

            // True only for Form16, Form16A or Form24Q; every other code, including the 0 fallback
            // unless it equals one of these, gives false.
            if ((formType == (int)TDSFormEnum.Form16) || (formType == (int)TDSFormEnum.Form16A)
                || (formType == (int)TDSFormEnum.Form24Q))
                isFormReceived = true;
            else
                isFormReceived = false;

            return isFormReceived;
        }


        //=========Purpose : GET BASIC DETAILS -- COMMON TO BOTH FORM-16-A/16
        //===================================================================

        public DataSet getTDSFormReceivedList(string filterExpr)
        {
            // Joins each live document to its PartyList details and orders by date, then Pfix,
            // Vcno and Sfix. It selects the same columns as the comparison list plus birthdt.
            string strSql = "SELECT TDSDocM.TDSDocMID, TDSDocM.PartyMastId, TDSDocM.Dt, TDSDocM.FormType, " +
                "TDSDocM.FYSdt, TDSDocM.FYEdt, PartyList.MemberNo, PartyList.Name, PartyList.Pname, PartyList.Add1, " +
                "PartyList.PartyNo, PartyList.Add2, PartyList.Add3, PartyList.DoorNo, PartyList.POST, PartyList.Prelation, " +
                "PartyList.MemHdPfix,  PartyList.MemShortAc, PartyList.Pincode, PartyList.PanNo, PartyList.MobileNo, " +
                "PartyList.ResPhoneNo, PartyList.OfficePhoneNo,PartyList.birthdt " +
                " FROM " +
                "TDSDocM " + Settings.dbNoLockString +
                " INNER JOIN PartyList " + Settings.dbNoLockString +
                " ON TDSDocM.PartyMastId = PartyList.PartyMastId " +
                " WHERE TDSDocM.R = 0 AND TDSDocM.T = 0 AND " + filterExpr +
                " ORDER BY TDSDocM.Dt,PartyList.Pfix," +
                "PartyList.Vcno,PartyList.Sfix";

            DataBase myData = new DataBase();
            IDbConnection myCon = myData.GetConnection();
            DataSet myDataSet;
            try
            {
                myDataSet = myData.ExecuteDataset(myCon, CommandType.Text, strSql);
            }
            finally
            {
                if (myCon != null)
                    myCon.Dispose();
            }

            return myDataSet;
        }

        //=========Purpose : GET COMPARISON DETAILS OF FORM-16-A NOT IN 16
        //===================================================================
        public DataSet getTDSFormComparisonList(string filterExpr, string compareFilterExpr)
        {
            // Returns rows matching filterExpr whose party has no live row matching
            // compareFilterExpr. For example, if one filter picks one form type and the other
            // picks a second, the result holds parties with only the first. Under SQL NOT IN
            // rules, a NULL PartyMastId in the subquery makes the outer condition never true.
            string strSql = "SELECT TDSDocM.TDSDocMID, TDSDocM.PartyMastId, TDSDocM.Dt, TDSDocM.FormType, " +
                "TDSDocM.FYSdt, TDSDocM.FYEdt, PartyList.MemberNo, PartyList.Name, PartyList.Pname, PartyList.Add1, " +
                "PartyList.PartyNo, PartyList.Add2, PartyList.Add3, PartyList.DoorNo, PartyList.POST, PartyList.Prelation, " +
                "PartyList.MemHdPfix,  PartyList.MemShortAc, PartyList.Pincode, PartyList.PanNo, PartyList.MobileNo, " +
                "PartyList.ResPhoneNo, PartyList.OfficePhoneNo " +
                "FROM TDSDocM " + Settings.dbNoLockString +
                " INNER JOIN PartyList " + Settings.dbNoLockString +
                " ON TDSDocM.PartyMastId = PartyList.PartyMastId " +
                " WHERE TDSDocM.R = 0 AND TDSDocM.T = 0 " +
                " AND " + filterExpr + " AND TDSDocM.PartyMastId NOT IN" +
                "(SELECT TDSDocM.PartyMastId FROM TDSDocM " + Settings.dbNoLockString +
                " WHERE TDSDocM.R = 0 AND TDSDocM.T = 0 AND " +
                compareFilterExpr + ") ORDER BY TDSDocM.Dt,PartyList.Pfix,PartyList.Vcno,PartyList.Sfix";

            DataBase myData = new DataBase();
            IDbConnection myCon = myData.GetConnection();
            DataSet myDataSet;
            try
            {
                myDataSet = myData.ExecuteDataset(myCon, CommandType.Text, strSql);
            }
            finally
            {
                if (myCon != null)
                    myCon.Dispose();
            }

            return myDataSet;
        }

        /// <summary>
        /// Calls the getTDSFormBasicDetails stored procedure with seven parameters on a connection
        /// that is disposed after the call.
        /// </summary>
        public DataSet getITBasicDetails(string filtercondistring, int formtype, string fdt, string tdt, string yrstartdt, string yrenddt,string prvYrstartdt)
        {
            DataBase galDb = new DataBase();
            DataSet dataset = null;
            using (IDbConnection cnn = galDb.GetConnection())
            {
                DbCommand dcmd = galDb.getStoredProcCommand(@"[getTDSFormBasicDetails]");
                dcmd.CommandType = CommandType.StoredProcedure;
                galDb.addInParameter(dcmd, "@wheremastcondi", DbType.String, filtercondistring);
                galDb.addInParameter(dcmd, "@fdt", DbType.DateTime, fdt);
                galDb.addInParameter(dcmd, "@tdt", DbType.DateTime, tdt);
                // formtype is sent as a 16-bit value, so codes must lie within the Int16 range.
                galDb.addInParameter(dcmd, "@formtype", DbType.Int16, formtype);
                galDb.addInParameter(dcmd, "@yrstartdt", DbType.DateTime, yrstartdt);
                galDb.addInParameter(dcmd, "@yrenddt", DbType.DateTime, yrenddt);
                // The date arguments are passed as strings under DbType.DateTime, so their text
                // must convert to a date when the command runs.
                galDb.addInParameter(dcmd, "@PvYrStartDt", DbType.DateTime, prvYrstartdt);
                try
                {
                    dataset = galDb.ExecuteDataset(cnn, dcmd);
                }
                catch (Exception ex)
                {
                    // Rethrows a plain Exception carrying only the message; the original exception
                    // type is not passed on.
                    throw new Exception(ex.Message);
                }

            }

            return dataset;
        }

        /// <summary>
        /// Returns, for each party, the declared income from TDSDocM.Amount and CurPaidInt.
        /// CurPaidInt is the sum of voucher Dr minus Cr for the account in the query, limited by
        /// the bill date range. For example, lines of Dr 500 and Cr 100 give 400. The deposit owner
        /// is PriPartyMastId when it is not null, otherwise partymastid. filtercondistring applies
        /// only inside the CurIntSum subquery, while the outer query repeats the date,
        /// financial-year and form type limits. The inner join drops parties with no summed
        /// vouchers.
        /// </summary>
        public DataSet getITIncomeDetails(string filtercondistring, int formtype, string fdt, string tdt, string yrstartdt, string yrenddt)
        {
            string strSql = "select PartyAll.PartyNo,PartyAll.OccupationName,TDSDocM.Amount AS DeclaredIncome,CurIntSum.CurPaidInt " +
                " from PartyAll " +
                " inner join TDSDocM  on PartyAll.PartyMastId = TDSDocM.PartyMastId " +
                " inner join " +
                " (SELECT TdsDocM.PartyMastId, SUM(voucher.Dr-voucher.Cr) AS CurPaidInt " +
                " FROM         Billmast INNER JOIN  " +
                " voucher ON Billmast.BillmastId = voucher.BillMastId " +
                " INNER JOIN DepositViewAll  ON Voucher.AcSubId = DepositViewAll.AcMastId " +
                " INNER JOIN TDSDocM ON " +
                " CASE WHEN DepositViewAll.PriPartyMastId is not null THEN DepositViewAll.PriPartyMastId ELSE DepositViewAll.partymastid END " +
                " = TdsDocM.PartyMastId " +
                " WHERE Billmast.R = 0 AND Billmast.T = 0 AND TDSDocM.R= 0 AND TDSDocM.T = 0 AND VOUCHER.R =0 AND VOUCHER.T =0 AND voucher.acmastid ='#1101' " +
                " AND Billmast.Dt >='" + sqlQuote(fdt) + "' AND Billmast.Dt <='" + sqlQuote(tdt) + "'" +
                " AND TDSDocM.FysDt >='" + sqlQuote(yrstartdt) + "' AND TDSDocM.FyEDt <='" + sqlQuote(yrenddt) + "'" +
                " AND TDSDocM.DT >='" + sqlQuote(fdt) + "' AND TDSDocM.Dt <='" + sqlQuote(tdt) + "' AND " + filtercondistring + " GROUP BY TdsDocM.PartyMastId) AS CurIntSum " +
                " ON PartyAll.PartyMastId = CurIntSum.PartyMastId " +
                " where TDSDocM.R = 0 and TDSDocM.FormType =" + formtype +
                " and TDSDocM.Dt >='" + sqlQuote(fdt) + "' AND TDSDocM.Dt <='" + sqlQuote(tdt) + "'" + " AND TDSDocM.FYSdt >='" + sqlQuote(yrstartdt) + "' AND TDSDocM.FYEdt <='" + sqlQuote(yrenddt) + "'" +
                " ORDER BY PartyAll.PartyNo";

            DataBase myData = new DataBase();
            IDbConnection myCon = myData.GetConnection();
            DataSet myDataSet;
            try
            {
                myDataSet = myData.ExecuteDataset(myCon, CommandType.Text, strSql);
            }
            finally
            {
                if (myCon != null)
                    myCon.Dispose();
            }

            return myDataSet;
        }
    }
}
