/*
 * Maintenance writes on posted data. post runs one caller-built statement inside a read-committed
 * transaction. deleteTran looks up the parent voucher type of a sub-type through AllmastDB, builds
 * a WHERE filter from the sub-type, the location and an optional master ID, and hands it to one of
 * six deletion routines chosen by that parent type. Each routine creates a typed DataSet only to
 * enumerate its table names, deletes the matching rows from each child table through a subquery on
 * the master table, then deletes the master rows, all in one transaction that commits only if
 * every statement succeeds.
 */
using System;
using System.Data;

using BIL;
using DataAccess;
using Common;
using Deposit.DS;
using Inventory.DS;
using Loan.DS;
using Share.DS;
using Asset.DS;
using BillsCollection.DS;
using System.Data.Common;


namespace Mid.DAL
{
    class GeneralMaintenanceDB
    {

        /// <summary>
        /// Returns true after the statement commits; a failure is rethrown as an Exception whose
        /// message is UPDATION FAILED followed directly by the full text of the original exception,
        /// and the uncommitted transaction is disposed in finally.
        /// </summary>
        public bool post(string cmdUpDtString)
        {
            DataBase dataBase = new DataBase();
            IDbTransaction tran = null;

            try
            {
                using (IDbConnection dataConn = dataBase.GetConnection())
                {
                    tran = dataConn.BeginTransaction(IsolationLevel.ReadCommitted);
                    dataBase.ExecuteNonQuery(tran, CommandType.Text, cmdUpDtString);
                    tran.Commit();
                    return true;
                }
            }
            catch (Exception ex)
            {
                throw new Exception("UPDATION FAILED" + ex.ToString());
            }
            finally
            {
                if (tran != null)
                    tran.Dispose();
            }
        }
        /// <summary>
        /// To delete transactions from tables
        /// </summary>
        /// <param name="vctypesubid">Vctypesubid</param>
        /// <param name="locID">LocID</param>
        /// <param name="billmastid">Billmastid</param>
        /// <param name="opdelType">Opening balance filter type</param>
        public void deleteTran(string vctypesubid,string locID,string billmastid,int opdelType)
        {
            AllmastDB allmastDB = new AllmastDB();
            // The parent lookup receives vctypesubid before its quotes are doubled; escaping
            // happens afterwards and applies only to the values pasted into the filters.
            string vctypeid = allmastDB.getParentById(vctypesubid);

            vctypesubid = escapeSql(vctypesubid);
            locID = escapeSql(locID);
            billmastid = escapeSql(billmastid);

            // For example, vctypesubid A1, locID L1 and an empty billmastid give
            // Billmast.VcTypeSubId ='A1' AND Billmast.LocId ='L1'; a non-empty billmastid appends
            // a BillmastId test that narrows the deletion to that one master. A null locID
            // concatenates as nothing, giving LocId =''.
            string filterString = null;

            // A parent type that matches none of the cases falls through the switch, so nothing is
            // deleted and no error is raised.
            switch (vctypeid)
            {
                // These six parent types all go to deleteVoucherMidDsTran with a Billmast filter;
                // vctypeid is passed along so that #403 can add its extra tables.
                case "#8":
                case "#1":
                case "#2":
                case "#7":
                case "#30":
                case "#403":
                    {
                        filterString = "Billmast.VcTypeSubId ='" + vctypesubid + "' AND Billmast.LocId ='" + locID + "'";
                        if (!string.IsNullOrEmpty(billmastid))
                        {
                            filterString = filterString + " AND Billmast.BillmastId ='" + billmastid + "'";
                        }

                        // Only for parent type #30: opdelType 1 keeps masters whose MId equals
                        // #BLNOPBAL, 2 keeps only the others, and any other value adds no MId
                        // test.
                        if (vctypeid == "#30")
                        {
                            if (opdelType == 1)
                            {
                                filterString += " AND Billmast.MId ='#BLNOPBAL'";
                            }
                            else if (opdelType == 2)
                            {
                                filterString += " AND Billmast.MId <>'#BLNOPBAL'";
                            }
                        }

                        deleteVoucherMidDsTran(filterString, vctypeid);
                        break;
                    }
                case "#401":
                    {
                        // This type's masters are in ProvtrMast, so the filter uses that table's
                        // columns and the billmastid argument is compared with ProvtrMastId.
                        filterString = "ProvtrMast.VcTypeSubId ='" + vctypesubid + "' AND ProvtrMast.LocId ='" + locID + "'";
                        if (!string.IsNullOrEmpty(billmastid))
                        {
                            filterString = filterString + " AND ProvtrMast.ProvtrMastId ='" + billmastid + "'";
                        }

                        deleteAddLessYearEnd(filterString);
                        break;
                    }
                // Types #102, #26, #3 and #4/#28 build the same Billmast filter but use routines
                // whose DataSets list different child tables.
                case "#102":
                    {

                        filterString = "Billmast.VcTypeSubId ='" + vctypesubid + "' AND Billmast.LocId ='" + locID + "'";
                        if (!string.IsNullOrEmpty(billmastid))
                        {
                            filterString = filterString + " AND Billmast.BillmastId ='" + billmastid + "'";
                        }

                        deleteMemoVouchers(filterString);
                        break;
                    }
                case "#26":
                    {

                        filterString = "Billmast.VcTypeSubId ='" + vctypesubid + "' AND Billmast.LocId ='" + locID + "'";
                        if (!string.IsNullOrEmpty(billmastid))
                        {
                            filterString = filterString + " AND Billmast.BillmastId ='" + billmastid + "'";
                        }

                        deleteBranchRANDD(filterString);
                        break;
                    }
                case "#3":
                    {


                        filterString = "Billmast.VcTypeSubId ='" + vctypesubid + "' AND Billmast.LocId ='" + locID + "'";
                        if (!string.IsNullOrEmpty(billmastid))
                        {
                            filterString = filterString + " AND Billmast.BillmastId ='" + billmastid + "'";
                        }

                        deleteSalesBills(filterString);
                        break;
                    }
                case "#4":
                case "#28":
                    {


                        filterString = "Billmast.VcTypeSubId ='" + vctypesubid + "' AND Billmast.LocId ='" + locID + "'";
                        if (!string.IsNullOrEmpty(billmastid))
                        {
                            filterString = filterString + " AND Billmast.BillmastId ='" + billmastid + "'";
                        }

                        deletePurchaseBills(filterString);
                        break;
                    }

            }

        }
        /// <summary>
        /// Doubles single quotes so a value stays inside a quoted SQL literal, for example a'b
        /// becomes a''b; null is returned as null.
        /// </summary>
        private static string escapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
        private void deleteVoucherMidDsTran(string filterString, string vctypeId)
        // To delete Transactions which are done Via MidDss
        {

            // VoucherMidDS is never filled; only its table list matters, and that list decides
            // which tables receive a DELETE.
            DS.VoucherMidDS voucherMid = new DS.VoucherMidDS();

            DS.AssetTranTables assetTran = new DS.AssetTranTables();
            // Each helper below adds its own tables to voucherMid before the loop runs, so rows in
            // those tables tied to the deleted masters are removed in the same transaction; for
            // #403 the provtrmast and provtrdet schemas are added the same way.
            assetTran.addAssetTranTranTables(voucherMid);

            LimitCCLTable limitTable = new LimitCCLTable();
            limitTable.addLimitCCLTables(voucherMid);

            DS.StInstruTranTables stTran = new DS.StInstruTranTables();
            stTran.addStandingInstructionTranTablesToVoucherDS(voucherMid);

            DS.SALTranTables salDs = new DS.SALTranTables();
            salDs.addSalTranTranTables(voucherMid);

            DS.PaySalAdjTables paySalTbl = new DS.PaySalAdjTables();
            paySalTbl.addPaySalTrDetTables(voucherMid);

            if (vctypeId == "#403")
            {
                Common.Schema schema = new Common.Schema();
                
                voucherMid.Tables.Add(schema.provtrmast());
                voucherMid.Tables.Add(schema.provtrdet());
            }

            string strCommandStr = null;
            DataBase imgDB = new DataBase();
            IDbTransaction tran = null;
            try
            {
                using (IDbConnection ocon = imgDB.GetConnection())
                {
                    tran = ocon.BeginTransaction(IsolationLevel.ReadCommitted);
                    // Every table other than BILLMAST and LOGMAST, compared in upper case, gets
                    // DELETE ... WHERE BILLMASTID IN (subquery on BILLMAST), so each such table
                    // needs a BILLMASTID column or the statement fails and the whole deletion is
                    // left uncommitted.
                    foreach (DataTable tab3 in voucherMid.Tables)
                    {
                        switch (tab3.TableName.ToUpper())
                        {
                            case "BILLMAST":
                            // LOGMAST rows are not deleted by this or any of the routines below;
                            // BILLMAST is skipped here only because it is deleted separately after
                            // the loop.
                            case "LOGMAST":
                                strCommandStr = null;
                                break;
                            default:
                                strCommandStr = "DELETE FROM " + tab3.TableName + " WHERE BILLMASTID IN(SELECT BILLMASTID FROM BILLMAST WHERE " + filterString + ")";
                                break;
                        }
                        if (strCommandStr != null)
                        {
                            imgDB.ExecuteNonQuery(tran, CommandType.Text, strCommandStr);
                        }
                    }
                    // Master rows go last because every child DELETE finds its rows through the
                    // subquery on BILLMAST; deleting masters first would leave that subquery empty
                    // and the child rows in place.
                    strCommandStr = "DELETE FROM BILLMAST WHERE " + filterString;
                    imgDB.ExecuteNonQuery(tran, CommandType.Text, strCommandStr);
                    // Commit runs only after all statements succeed; on failure the exception is
                    // rethrown as DELETION FAILED followed by the original exception text, and the
                    // transaction is disposed in finally without a commit.
                    tran.Commit();
                }
            }
            catch (Exception ex)
            {
                throw new Exception("DELETION FAILED" + ex.ToString());
            }
            finally
            {
                if (tran != null)
                    tran.Dispose();
            }
        }
        //Year End
        private void deleteAddLessYearEnd(string filterString)
        {
            // ProvTrDS supplies only the table names; PROVTRMAST and LOGMAST are skipped in the
            // loop, each other table is cleared through PROVTRMASTID, and PROVTRMAST itself is
            // deleted after them so the subquery can still find the master IDs.
            Common.ProvTrDS provTran = new Common.ProvTrDS();

            string strCommandStr = null;
            DataBase imgDB = new DataBase();
            IDbTransaction tran = null;
            try
            {
                using (IDbConnection ocon = imgDB.GetConnection())
                {
                    tran = ocon.BeginTransaction(IsolationLevel.ReadCommitted);
                    foreach (DataTable tab3 in provTran.Tables)
                    {
                        switch (tab3.TableName.ToUpper())
                        {
                            case "PROVTRMAST":
                            case "LOGMAST":
                                strCommandStr = null;
                                break;
                            default:
                                strCommandStr = "DELETE FROM " + tab3.TableName + " WHERE PROVTRMASTID IN(SELECT PROVTRMASTID FROM PROVTRMAST WHERE " + filterString + ")";
                                break;
                        }
                        if (strCommandStr != null)
                        {
                            imgDB.ExecuteNonQuery(tran, CommandType.Text, strCommandStr);
                        }
                    }
                    imgDB.ExecuteNonQuery(tran, CommandType.Text, "DELETE FROM PROVTRMAST WHERE " + filterString);
                    tran.Commit();
                }
            }
            catch (Exception ex)
            {
                throw new Exception("DELETION FAILED" + ex.ToString());
            }
            finally
            {
                if (tran != null)
                    tran.Dispose();
            }
        }
        // Memo Vouchers
        private void deleteMemoVouchers(string filterString)
        {
            // Same pattern as the voucher routine, with MemoMidDS supplying the table list and
            // BILLMAST deleted last.
            DS.MemoMidDS memoDs = new Mid.DS.MemoMidDS();

            string strCommandStr = null;
            DataBase imgDB = new DataBase();
            IDbTransaction tran = null;
            try
            {
                using (IDbConnection ocon = imgDB.GetConnection())
                {
                    tran = ocon.BeginTransaction(IsolationLevel.ReadCommitted);
                    foreach (DataTable tab3 in memoDs.Tables)
                    {
                        switch (tab3.TableName.ToUpper())
                        {
                            case "BILLMAST":
                            case "LOGMAST":
                                strCommandStr = null;
                                break;
                            default:
                                strCommandStr = "DELETE FROM " + tab3.TableName + " WHERE BILLMASTID IN(SELECT BILLMASTID FROM BILLMAST WHERE " + filterString + ")";
                                break;
                        }
                        if (strCommandStr != null)
                        {
                            imgDB.ExecuteNonQuery(tran, CommandType.Text, strCommandStr);
                        }
                    }
                    imgDB.ExecuteNonQuery(tran, CommandType.Text, "DELETE FROM BILLMAST WHERE " + filterString);
                    tran.Commit();
                }
            }
            catch (Exception ex)
            {
                throw new Exception("DELETION FAILED" + ex.ToString());
            }
            finally
            {
                if (tran != null)
                    tran.Dispose();
            }
        }
        // R and D & Branch Bills/ Vouchers
        private void deleteBranchRANDD(string filterString)
        {
            // Common.VoucherDS supplies the table list here; BILLMAST and LOGMAST are skipped in
            // the loop and BILLMAST is removed last by the filter.
            Common.VoucherDS voucher2Db = new Common.VoucherDS();

            string strCommandStr = null;
            DataBase imgDB = new DataBase();
            IDbTransaction tran = null;
            try
            {
                using (IDbConnection ocon = imgDB.GetConnection())
                {
                    tran = ocon.BeginTransaction(IsolationLevel.ReadCommitted);
                    foreach (DataTable tab3 in voucher2Db.Tables)
                    {
                        switch (tab3.TableName.ToUpper())
                        {
                            case "BILLMAST":
                            case "LOGMAST":
                                strCommandStr = null;
                                break;
                            default:
                                strCommandStr = "DELETE FROM " + tab3.TableName + " WHERE BILLMASTID IN(SELECT BILLMASTID FROM BILLMAST WHERE " + filterString + ")";
                                break;
                        }
                        if (strCommandStr != null)
                        {
                            imgDB.ExecuteNonQuery(tran, CommandType.Text, strCommandStr);
                        }
                    }
                    imgDB.ExecuteNonQuery(tran, CommandType.Text, "DELETE FROM BILLMAST WHERE " + filterString);
                    tran.Commit();
                }
            }
            catch (Exception ex)
            {
                throw new Exception("DELETION FAILED" + ex.ToString());
            }
            finally
            {
                if (tran != null)
                    tran.Dispose();
            }
        }
        // Sales Bills
        private void deleteSalesBills(string filterString)
        {
            // TradeOUTDS supplies the table list for sales bills; each other table's rows are
            // removed by BILLMASTID before the matching BILLMAST rows.
            Inventory.DS.TradeOUTDS trdOutDs = new Inventory.DS.TradeOUTDS();

            string strCommandStr = null;
            DataBase imgDB = new DataBase();
            IDbTransaction tran = null;
            try
            {
                using (IDbConnection ocon = imgDB.GetConnection())
                {
                    tran = ocon.BeginTransaction(IsolationLevel.ReadCommitted);
                    foreach (DataTable tab3 in trdOutDs.Tables)
                    {
                        switch (tab3.TableName.ToUpper())
                        {
                            case "BILLMAST":
                            case "LOGMAST":
                                strCommandStr = null;
                                break;
                            default:
                                strCommandStr = "DELETE FROM " + tab3.TableName + " WHERE BILLMASTID IN(SELECT BILLMASTID FROM BILLMAST WHERE " + filterString + ")";
                                break;
                        }
                        if (strCommandStr != null)
                        {
                            imgDB.ExecuteNonQuery(tran, CommandType.Text, strCommandStr);
                        }
                    }
                    imgDB.ExecuteNonQuery(tran, CommandType.Text, "DELETE FROM BILLMAST WHERE " + filterString);
                    tran.Commit();
                }
            }
            catch (Exception ex)
            {
                throw new Exception("DELETION FAILED" + ex.ToString());
            }
            finally
            {
                if (tran != null)
                    tran.Dispose();
            }
        }
        // Purchase Bills
        private void deletePurchaseBills(string filterString)
        {
            // TradeINDS, used for both parent types #4 and #28, supplies the table list; the
            // child-first, master-last order is the same as in the other routines.
            Inventory.DS.TradeINDS ccmDs = new Inventory.DS.TradeINDS();

            string strCommandStr = null;
            DataBase imgDB = new DataBase();
            IDbTransaction tran = null;
            try
            {
                using (IDbConnection ocon = imgDB.GetConnection())
                {
                    tran = ocon.BeginTransaction(IsolationLevel.ReadCommitted);
                    foreach (DataTable tab3 in ccmDs.Tables)
                    {
                        switch (tab3.TableName.ToUpper())
                        {
                            case "BILLMAST":
                            case "LOGMAST":
                                strCommandStr = null;
                                break;
                            default:
                                strCommandStr = "DELETE FROM " + tab3.TableName + " WHERE BILLMASTID IN(SELECT BILLMASTID FROM BILLMAST WHERE " + filterString + ")";
                                break;
                        }
                        if (strCommandStr != null)
                        {
                            imgDB.ExecuteNonQuery(tran, CommandType.Text, strCommandStr);
                        }
                    }
                    strCommandStr = "DELETE FROM BILLMAST WHERE " + filterString;
                    imgDB.ExecuteNonQuery(tran, CommandType.Text, strCommandStr);
                    tran.Commit();
                }
            }
            catch (Exception ex)
            {
                throw new Exception("DELETION FAILED" + ex.ToString());
            }
            finally
            {
                if (tran != null)
                    tran.Dispose();
            }
        }
    }
}
