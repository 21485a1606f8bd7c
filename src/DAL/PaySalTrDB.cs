/*
 * Saves payroll salary transactions held under a Billmast header and reads them back for lists,
 * demand lists and adjustments. post numbers new bills, rejects a duplicate manual number and
 * writes the dataset. In the same transaction it then marks the bill's XMLLog rows with R = 2 on
 * delete, or inserts a serialized copy of xmlLogDS otherwise. When
 * Settings.softwareInfo.IsPDataInSameDB is 0, XMLLog statements run in a database named like the
 * current one plus _P, and post switches the connection back afterwards. The read methods each
 * open their own connection and run one text query. Several of them append caller-built conditions
 * as given.
 */
using System;
using System.Data;
using Mid.DS;
using Mid.BO;
using DataAccess;
using SmUtils;
using Common;

namespace Mid.DAL
{
    class PaySalTrDB
    {
        /// <summary>
        /// Doubles single quotes for use inside a quoted SQL literal; a null input returns null.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// xmlLogDS may be null or hold no tables. In that case a non-delete post writes no XMLLog
        /// row, and a delete ignores it.
        /// </summary>
        public bool post(PaySalTrDS paySalTrDS, EntryEnum entry,DataSet xmlLogDS)
        {

            DataBase dataBase = new DataBase();
            IDbTransaction transaction = null;
            // NomastDB does the numbering and the duplicate check using the same DataBase and
            // transaction as the save, so a rollback also undoes any number it assigned.
            NomastDB nomastDB = new NomastDB();
            try
            {
                using (IDbConnection connection = dataBase.GetConnection())
                {
                    transaction = connection.BeginTransaction(IsolationLevel.ReadCommitted);

                    //when posting the record, if the no is empty then automatically number has to be assigned.
                    DataRow billMastDR = paySalTrDS.Tables["Billmast"].Rows[0];
                    // Only new entries get a number. createNewTransactionNumber is given the
                    // BillNO and Dt column names of the first Billmast row, so an edit keeps the
                    // number it already has.
                    if (entry == EntryEnum.New)
                    {
                        nomastDB.createNewTransactionNumber(billMastDR, "BillNO", "Dt", transaction, dataBase);
                    }
                    
                    //Validate the manual number.  
                    if (!nomastDB.validateDuplicateTransactionManualNumber(billMastDR, paySalTrDS.Tables["BillMast"], "BillNo", "Dt", transaction, dataBase))
                    {
                        // The duplicate check runs for every entry type, including edits and
                        // deletes. A duplicate aborts post with this message before any Billmast
                        // row is written.
                        throw new Exception("Duplicate Number");
                    }

                    // Preparation, tracking, the dataset update and the head-office update run in
                    // this order on the Billmast table keyed by BillMastId, all under the one
                    // transaction.
                    dataBase.prepareDsForUpdation(paySalTrDS, "Billmast", entry);
                    dataBase.TrackUpdate(paySalTrDS, entry, transaction, "BillMast", "BillMastId");
                    dataBase.UpdateDataset(paySalTrDS,entry, transaction, "BillMast", "BillMastId");
                    dataBase.UpdateDataForHO(paySalTrDS,entry, transaction, "BillMast", "BillMastId");
                    // Saved before any database switch so the connection can be pointed back at
                    // the main database after the XMLLog statement.
                    string dbName =connection.Database;

                    if (entry == EntryEnum.Delete)
                    {
                        //mark the xmllog entries of the transaction as deleted
                        string updateQry = "UPDATE XMLlog SET R = 2 WHERE FactId ='" + EscapeSql(billMastDR["BillmastId"].ToString()) + "'";



                        // With IsPDataInSameDB equal to 0, the connection switches to the database
                        // named like the current one with _P appended, so Pay becomes Pay_P. The
                        // statement still runs under the same transaction.
                        if (Settings.softwareInfo.IsPDataInSameDB==0)
                        connection.ChangeDatabase(dbName + "_P");
                        dataBase.ExecuteNonQuery(transaction, CommandType.Text, updateQry);

                        // When no switch happened, this just reselects the current database, so it
                        // can run in both cases.
                        connection.ChangeDatabase(dbName);
                    }
                    else
                    {
                        if (xmlLogDS != null &&  xmlLogDS.Tables.Count != 0)
                        {

                            // The log dataset, including its schema, is written to a temporary
                            // file and read back as one string, which becomes the XmlDs value.
                            string tempFile = System.IO.Path.GetTempFileName();
                            xmlLogDS.WriteXml(tempFile,XmlWriteMode.WriteSchema);
                            string oid = string.Empty;
                            // OID comes from the first Billmast row's oid column when the table
                            // has one, otherwise from its uid column.
                            if (paySalTrDS.Tables["Billmast"].Columns.Contains("oid"))
                                oid = paySalTrDS.Tables["Billmast"].Rows[0]["oid"].ToString();
                            else
                                oid = paySalTrDS.Tables["Billmast"].Rows[0]["uid"].ToString();
                            // Each text field is quote-escaped, EDt goes through
                            // Utility.CleanDateTime, and the XML text goes through
                            // Utility.CleanString. The new XMLlogID comes from
                            // BusinessHelper.NewPrimaryID with the XMLLOG key, and FactTblName is
                            // always Billmast.
                            string xmlLogInsQry = "INSERT INTO XMLLog " +
                    " ( XMLlogID, LocID, EDt, PhID, TNo, FactId, Mid, UcId, Aid, Ap, UN, Uc, Bid,OID,FactTblName" +
                    ",XmlDs) VALUES ( '" + BusinessRules.BusinessHelper.NewPrimaryID("XMLLOG")
                            + "', '" + EscapeSql(billMastDR["LocId"].ToString()) + "', '" + Utility.CleanDateTime(billMastDR["EDt"].ToString()) +
                            "', '" + EscapeSql(billMastDR["Phid"].ToString()) + "', '" + EscapeSql(billMastDR["TNo"].ToString()) + "', '" + EscapeSql(billMastDR["BillmastId"].ToString()) + "', '" + EscapeSql(billMastDR["Mid"].ToString()) + "', '" +
            EscapeSql(billMastDR["UcId"].ToString()) + "', '" + EscapeSql(billMastDR["Aid"].ToString()) + "', '" + EscapeSql(billMastDR["Ap"].ToString()) + "', '" + EscapeSql(billMastDR["UN"].ToString()) + "', '" + EscapeSql(billMastDR["UC"].ToString()) + "', '" + EscapeSql(billMastDR["Bid"].ToString()) + "', '"+EscapeSql(oid)+"'," +
                            "'Billmast', '" + Utility.CleanString(System.IO.File.OpenText(tempFile).ReadToEnd()) + "')";

                            if (Settings.softwareInfo.IsPDataInSameDB == 0)
                                connection.ChangeDatabase(dbName + "_P");
                            dataBase.ExecuteNonQuery(transaction, CommandType.Text, xmlLogInsQry);
                            connection.ChangeDatabase(dbName);
                        }
                    }

                    // One commit covers the bill rows and the XMLLog change. If either part
                    // throws, neither is committed and the transaction is disposed in finally.
                    transaction.Commit();
                    
                    return true;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (transaction != null)
                    transaction.Dispose();
            }
        }

        /// <summary>
        /// Fills the caller's dataset in place from the bill whose BillMastId matches.
        /// </summary>
        public void fillByID(PaySalTrDS paySalTrDS, string billMastID)
        {
            DataBase dataBase = new DataBase();
            using (IDbConnection connection = dataBase.GetConnection())
            {
                dataBase.FillDatasetByID(paySalTrDS, connection, "BillMastId", billMastID);
            }
        }

        public DataSet getPaySalTrTranByBillmastID(string billmastID)
        {
            // Inner joins drop any detail row whose AcSubId has no AcSubAll row or whose
            // PayOrgEmpId has no PayOrgEmp row. Only detail rows of this bill with R and T both 0
            // are returned.
            string pendingTranQry = "SELECT PaySalTrDet.PaySalTrDetID, AcSubAll.Account, " +
                                    "AcSubAll.Name, AcSubAll.AcParentName, AcSubAll.MemAcPfix,AcSubAll.MemberNo,PayOrgEmp.EmpNo, PayOrgEmp.PayDeptId," +
                                    "PayOrgEmp.PaySubDeptId " +
                                    " FROM " +

                                    "PaySalTrDet INNER JOIN " +
                                    "AcSubAll ON PaySalTrDet.AcSubId = AcSubAll.AcMastId INNER JOIN " +
                                    "PayOrgEmp ON PaySalTrDet.PayOrgEmpId = PayOrgEmp.PayOrgEmpID " +

                                    " WHERE " +
                                    "PaySalTrDet.BillmastId ='" + EscapeSql(billmastID) + "'" + " AND PaySalTrDet.R = 0 AND PaySalTrDet.T = 0";
            DataSet tranDS;

            DataBase dataBase = new DataBase();
            using (IDbConnection connection = dataBase.GetConnection())
            {
                tranDS = dataBase.ExecuteDataset(connection, CommandType.Text, pendingTranQry);
            }

            return tranDS;
        }

        public DataSet getPaySalTrDetList(string filterCondiString)
        {
            // Filters on R = 0 only and returns T as a column, so bills with any T value are
            // listed, highest TNO first. filterCondiString must be a complete boolean expression
            // because it follows an AND.
            string selectCommand = "SELECT Billmast.BillmastId, Billmast.BillNo,Billmast.VcNo, Billmast.Dt, " +
                                   "Billmast.TotDr, Billmast.TotCr,Billmast.RefNo,BillMast.T " +

                                   " FROM Billmast  " + Settings.dbNoLockString +

                                   " WHERE Billmast.R = 0 AND " +
                                   filterCondiString +
                                   " ORDER BY billmast.TNO DESC ";

            DataSet transactionList;
            DataBase dataBase = new DataBase();
            using (IDbConnection connection = dataBase.GetConnection())
            {
                transactionList = dataBase.ExecuteDataset(connection, CommandType.Text, selectCommand);
            }
            return transactionList;
        }

        public DataSet getLast10PaySalTrDetList(string filterCondiString)
        {
            // Same query as getPaySalTrDetList, but TOP 10 applies after the descending TNO sort,
            // giving the ten bills with the highest TNO.
            string selectCommand = "SELECT TOP 10 Billmast.BillmastId, Billmast.BillNo,Billmast.VcNo, Billmast.Dt, " +
                                   "Billmast.TotDr, Billmast.TotCr,Billmast.RefNo,BillMast.T " +

                                   " FROM Billmast  " + Settings.dbNoLockString +

                                   " WHERE Billmast.R = 0 AND " +
                                   filterCondiString +
                                   " ORDER BY billmast.TNO DESC ";

            DataSet transactionList;
            DataBase dataBase = new DataBase();
            using (IDbConnection connection = dataBase.GetConnection())
            {
                transactionList = dataBase.ExecuteDataset(connection, CommandType.Text, selectCommand);
            }
            return transactionList;
        }

        public DataSet getPayDemandList(string filterCondiString, string orderCondiString)
        {
            // Amount is returned twice, the second time as TotDmd. Every join is inner, so a
            // detail row appears only when its account, employee, demand detail, department,
            // sub-department, designation and AllMast column row all exist. Employee, demand
            // detail and AllMast rows must also have R = 0, and accounts with IsClosed set are
            // left out. orderCondiString is placed after ORDER BY as given, so it must be a valid
            // sort list.
            string selectCommand = "SELECT Billmast.BillmastId, Billmast.BillNo, Billmast.Dt, Billmast.RefNo, " +
                                   " PaySalTrDet.PaySalTrDetID, PaySalTrDet.DmdElementCode, " +
                                   " PaySalTrDet.Amount, PaySalTrDet.Amount AS TotDmd, PaySalTrDet.DmdDt, PaySalTrDet.PayOrgEmpId,  " +
                                   " PaySalTrDet.PaySalDmdDetId, PaySalTrDet.AcmastId, PaySalTrDet.AcSubId,  " +
                                    " PaySalTrDet.AmountType,PaySalTrDet.DmdElementCode," +
                                   "AcSubAll.Account, " +
                                   "AcSubAll.Name, " +
                                   "AcSubAll.PartyNo , AcSubAll.MemAcPfix,AcSubAll.MemberNo,AcSubAll.MemShortAc, AcSubAll.AcPfix, " +
                                   "AcSubAll.AcParentName,AcSubAll.AcSuperId,AcSubAll.AcActId, " +
                                   "PayOrgEmp.EmpNo , AcSubAll.OrgAcNo,AcSubAll.OrgMastId,AcSubAll.OrgBrMastId,AcSubAll.PFNo , PayOrgEmp.PayDeptId, " +
                                   " PayOrgEmp.PaySubDeptId, PayOrgEmp.DesignationId, PayOrgEmp.PayOrgMastID, PayOrgEmp.PrintOrdName,PayOrgEmp.MetalNo, " +
                                   "PaySalDmdDet.RcptAdjOrder , PaySalDmdDet.PrintOrder , " +
                                   " PayDepartMent.Name As PayDepartMentName, PayDepartMent.PayDeptOrder, " +
                                   " PaySubDepartMent.Name As PaySubDepartMentName, PaySubDepartMent.PaySubDeptOrder, " +
                                   " Designation.Name AS EmpDesignationName, PaySalDmdDet.PaySalDmdColId,AllMast.Name AS DmdColName " +

                                   " FROM Billmast  " + Settings.dbNoLockString +

                                   " INNER JOIN  PaySalTrDet " + Settings.dbNoLockString + " ON Billmast.BillmastId = PaySalTrDet.BillmastId AND PaySalTrDet.R = 0 " +
                                   "INNER JOIN  AcSubAll " + Settings.dbNoLockString + " ON PaySalTrDet.AcSubId = AcSubAll.AcMastId " +
                                   "INNER JOIN  PayOrgEmp " + Settings.dbNoLockString + " ON PaySalTrDet.PayOrgEmpId = PayOrgEmp.PayOrgEmpID  AND PayOrgEmp.R = 0 " +
                                   "INNER JOIN  PaySalDmdDet " + Settings.dbNoLockString + " ON PaySalTrDet.PaySalDmdDetId = PaySalDmdDet.PaySalDmdDetID  AND PaySalDmdDet.R = 0 " +
                                   "INNER JOIN  PayDepartMent " + Settings.dbNoLockString + " ON PayOrgEmp.PayDeptId = PayDepartMent.PayDepartMentiD " +
                                   "INNER JOIN  PaySubDepartMent " + Settings.dbNoLockString + " ON PayOrgEmp.PaySubDeptId = PaySubDepartMent.PaySubDepartMentID " +
                                   "INNER JOIN  Designation " + Settings.dbNoLockString + " ON PayOrgEmp.DesignationId = Designation.DesignationId " +
                                   "INNER JOIN  Allmast " + Settings.dbNoLockString + " ON PaySalDmdDet.PaySalDmdColId = AllMast.AllMastId  AND AllMast.R = 0" +
                                   " WHERE AcSubAll.IsClosed = 0 AND " +
                                   filterCondiString +
                                   " ORDER BY " +
                                   orderCondiString;
            DataSet tranDS;

            DataBase dataBase = new DataBase();
            using (IDbConnection connection = dataBase.GetConnection())
            {
                tranDS = dataBase.ExecuteDataset(connection, CommandType.Text, selectCommand);
            }
            return tranDS;
        }
        public DataSet getAdjPendingPayTrList(string filterString)
        {
            // Lists bills that no BillExtra row with R and T both 0 refers to through
            // RefBillmastId. The left join to BillExtra_1 leaves RefBillmastId null only when no
            // such reference exists, and HAVING keeps just those groups. If bill B's BillExtra row
            // points at bill A, then A is dropped and B stays unless something points at B.
            string selectCommand = "SELECT Billmast.BillmastId, Billmast.BillNo " +

                                   " FROM Billmast INNER JOIN " +
                                   "BillExtra ON Billmast.BillmastId = BillExtra.BillMastId LEFT OUTER JOIN " +
                                   "BillExtra BillExtra_1 ON Billmast.BillmastId = BillExtra_1.RefBillmastId AND " +
                                   " BillExtra_1.R = 0 AND BillExtra_1.T = 0 " +

                                   " WHERE Billmast.R = 0 AND Billmast.T = 0 " +
                                   " AND " + filterString+
                                   " GROUP BY Billmast.BillmastId, Billmast.BillNo ,BillExtra_1.RefBillmastId " +
                                   " HAVING BillExtra_1.RefBillmastId is null ";

            DataSet tranDS;

            DataBase dataBase = new DataBase();
            using (IDbConnection connection = dataBase.GetConnection())
            {
                tranDS = dataBase.ExecuteDataset(connection, CommandType.Text, selectCommand);
            }
            return tranDS;
        }

        public DataSet getLastXMLLog(string factID)
        {
            // Returns the most recent XMLLog row for the FactId by CDT. R is not filtered, so a
            // row set to R = 2 by a delete can still be returned.
            string selectCmd = "SELECT TOP 1 * FROM XMLlog " +
                                 " WHERE FACTID ='" + EscapeSql(factID) + "'" +
                                 " ORDER BY CDT DESC";
            DataSet XMLlogDS;

            DataBase dataBase = new DataBase();
            using (IDbConnection connection = dataBase.GetConnection())
            {
                // Switches to the _P database under the same IsPDataInSameDB rule that post uses.
                // The connection is disposed at the end of the using block without switching back.
                if (Settings.softwareInfo.IsPDataInSameDB ==0)
                connection.ChangeDatabase(connection.Database + "_P");

                XMLlogDS = dataBase.ExecuteDataset(connection, CommandType.Text, selectCmd);
            }

            return XMLlogDS;
        }

        public DataSet getPaySalAdjTrTranListByBillMastID(string billMastID)
        {
            // Reads AcSub rather than AcSubAll and left-joins AllMast for the employee's
            // sub-department name. An employee with no matching AllMast row still appears, with a
            // null PaySubDeptName.
            string selectQry = "SELECT PaySalTrDet.PaySalTrDetID, PaySalTrDet.BillmastId, " +
                                "PaySalTrDet.AmountType, PayOrgEmp.PayOrgEmpId," +
                                "PayOrgEmp.EmpNo,  AcSub.Account, AcSub.Name, " +
                                " AcSub.AcParentName,  PaySalTrDet.DmdElementCode, " +
                                "PaySalTrDet.TotDmd, PaySalTrDet.Amount,PaySalDmdDet.RcptAdjOrder , allMast.Name as PaySubDeptName ," +
                                " AcSub.MemHdPfix, AcSub.MemberNo " +
                               " FROM " +
                               "PaySalTrDet " + Settings.dbNoLockString + " INNER JOIN " +
                               "PayOrgEmp " + Settings.dbNoLockString + " ON PaySalTrDet.PayOrgEmpId = PayOrgEmp.PayOrgEmpID INNER JOIN " +
                               "AcSub " + Settings.dbNoLockString + " ON PaySalTrDet.AcSubId = AcSub.AcMastId INNER JOIN " +
                               "PaySalDmdDet " + Settings.dbNoLockString + " ON PaySalTrDet.PaySalDmdDetID = PaySalDmdDet.PaySalDmdDetID  AND PaySalDmdDet.R = 0 " +
                                "Left Join Allmast on PayOrgEmp.PaySubDeptID = allmast.AllmastID " +

                               " WHERE " +
                               "PaySalTrDet.R = 0 AND PaySalTrDet.T = 0 AND " +
                               "PaySalTrDet.BillmastId ='" + EscapeSql(billMastID) + "'";

            DataSet tranDS;

            DataBase dataBase = new DataBase();
            using (IDbConnection connection = dataBase.GetConnection())
            {
                tranDS = dataBase.ExecuteDataset(connection, CommandType.Text, selectQry);
            }

            return tranDS;
        }

        public DataSet getPaySalTrDetListByBillmastID(string billmastID)
        {
            // Returns every column of this bill's detail rows that have R and T both 0, with no
            // joins.
            string selectCommand = "SELECT  PaySalTrDet.* " +
                                    " FROM PaySalTrDet " + Settings.dbNoLockString +
                                    " WHERE (R = 0) AND (T = 0) AND (BillmastId = '" + EscapeSql(billmastID) + "')";
            DataSet tranDS;

            DataBase dataBase = new DataBase();
            using (IDbConnection connection = dataBase.GetConnection())
            {
                tranDS = dataBase.ExecuteDataset(connection, CommandType.Text, selectCommand);
            }
            return tranDS;
        }

        public string getLastPaySalTrBillmastID(string filterString)
        {
            // Takes the newest bill that has a BillExtra row with R = 0, sorted by date, then TNO,
            // then CDT, all descending. TNO and CDT only break ties between bills on the same
            // date.
            string selectCmd = "select top 1 billmast.billmastid " +

                                    "from billmast " + Settings.dbNoLockString +
                                    " INNER JOIN BillExtra " + Settings.dbNoLockString +
                                       " ON Billmast.Billmastid = BillExtra.BillmastId AND BillExtra.R = 0 " +
                                    "where Billmast.r=0 and Billmast.t= 0 and " + filterString +
                                    " order by Billmast.dt desc,Billmast.tno desc, Billmast.CDT desc";
            object result;

            DataBase dataBase = new DataBase();
            using (IDbConnection connection = dataBase.GetConnection())
            {
                result = dataBase.ExecuteScalar(connection, CommandType.Text, selectCmd);
            }

            // Returns an empty string when no row matches or when the value is DBNull.
            return result != null && result != DBNull.Value ? result.ToString() : string.Empty;
        }
        public DataSet getPayDmdColListById(string strPayDmdMastId)
        {
            // distinct folds together rows that the joins repeat. The columns come back in
            // PrintOrder, with the demand master's field type and name repeated on each row.
            string queryStr = " select distinct AllMast.Name, PaySalDmdMast.PaySalDmdMastID,PaySalDmdMast.PMFieldType,PaySalDmdMast.PMFieldName, " +
                                    " PaySalDmdDet.PaySalDmdColId, PaySalDmdDet.PrintOrder, RcptAdjOrder from paysaldmdmast " +
                                    " inner join PaySalDmdDet on PaySalDmdDet.PaySalDmdMastID = PaySalDmdMast.PaySalDmdMastID" +

                                      " inner join AllMast on PaySalDmdDet.PaySalDmdColId = AllMast.AllMastId " +
                                    " where PaySalDmdMast.R=0 and PaySalDmdMast.PaySalDmdMastID='" + EscapeSql(strPayDmdMastId) + "'" +
                                    " order by PaySalDmdDet.PrintOrder ";


            DataBase dataBase = new DataBase();

            DataSet dmdCoDS;
            using (IDbConnection connection = dataBase.GetConnection())
            {
                dmdCoDS = dataBase.ExecuteDataset(connection, CommandType.Text, queryStr);
            }

            return dmdCoDS;

        }
        //This function return the primary key fieldname of payrollDemand record by passing the PaySalDmdMastId.
        public string getPayDmdPKFielNameById(string strPayDmdMastId)
        {
            // Only a PaySalDmdMast row with R = 0 is read.
            string queryStr = " select PaySalDmdMast.PMFieldName from paysaldmdmast " +
                                    " where PaySalDmdMast.R=0 and PaySalDmdMast.PaySalDmdMastID='" + EscapeSql(strPayDmdMastId) + "'";


            DataBase dataBase = new DataBase();
            object ret;
            using (IDbConnection connection = dataBase.GetConnection())
            {
                ret = dataBase.ExecuteScalar(connection, CommandType.Text, queryStr);
            }

            // A DBNull PMFieldName converts to an empty string through ToString.
            return ret.ToString();

        }
    }
}
