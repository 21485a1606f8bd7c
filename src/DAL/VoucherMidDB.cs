/*
 * Saves vouchers kept in BillMast and related tables, and runs the read queries for them. post
 * runs inside a transaction that the caller owns. It numbers the voucher, rejects duplicate
 * numbers and fills in reference numbers on the in-memory rows. It then saves the dataset and
 * applies follow-up updates chosen by VoFormType and the first BillExtra row, such as closing
 * accounts through updatecloseFlag or marking XMLlog, DigiTran, CfMast or AcExtra rows.
 * postEntryMode opens and commits its own transaction instead. The query methods build SQL text
 * from caller conditions or from values passed through escapeSql, and return a DataSet or a
 * scalar.
 */
using System;
using System.Data;
using Mid.DS;
using DataAccess;
using Common;
using Deposit;



namespace Mid.DAL
{
    /// <summary>
    /// The class has no fields, so instances carry no state between calls. Each query opens and
    /// disposes its own connection unless the caller passes one in.
    /// </summary>
    public class VoucherMidDB
    {        
        /// <summary>
        /// Saves a voucher within the caller's transaction and runs the follow-up updates. It never
        /// commits or rolls back: any exception propagates so the caller can abandon tran. BillMast
        /// must hold the voucher header in row 0. The BrVodet, VoMast, AcRefMast, AcRefDet and
        /// BillExtra tables are always read, and LogMast is read when errordata has rows. Returns
        /// true whenever it finishes without throwing.
        /// </summary>
        public bool post(VoucherMidDS voucherMidDS, EntryEnum entry, IDbTransaction tran, DataBase database, ErrorData errordata)
        {
            try
            {
                // One NomastDB supplies both the new number and the duplicate check, and both work
                // on the same BillMast row.
                NomastDB nomastDB = new NomastDB();

                // Runs before the numbering and reference-number steps change any rows. It is
                // keyed by the BillMast table and its BillmastId column.
                database.TrackUpdate(voucherMidDS, entry, tran, VoucherMidDS.BillMastTable, VoucherMidDS.BillmastTableColumns.BillmastId);

                // An empty BillMast table throws here, before anything is written.
                DataRow aDataRow = voucherMidDS.Tables["BillMast"].Rows[0];

                // Only a new voucher gets a fresh number; edits and cancels keep the BillNo
                // already on the row. The column name is passed as the literal "BillNO".
                if (entry == EntryEnum.AddNew)
                {
                    nomastDB.createNewTransactionNumber(aDataRow, "BillNO", VoucherMidDS.BillmastTableColumns.Dt, tran, database);
                }

                // The check runs for every entry type, so a manually changed number on an edit is
                // still tested. A false result aborts the post with "Duplicate Number" before
                // anything is saved.
                if (!nomastDB.validateDuplicateTransactionManualNumber(aDataRow, voucherMidDS.Tables["BillMast"], VoucherMidDS.BillmastTableColumns.BillNo, VoucherMidDS.BillmastTableColumns.Dt, tran, database))
                {
                    throw new Exception("Duplicate Number");
                }


                // Both reference-number steps run after numbering, so they copy the final BillNo.
                // They run before UpdateDataset so the new RefNo values are saved along with
                // everything else.
                setOriginRefNo(voucherMidDS);
                setRefNo(voucherMidDS);

                // The error messages are joined, each followed by a separator, into the first
                // LogMast row. For messages "A" and "B", LogDesc becomes "A|B|". A null errordata
                // or an empty error table leaves LogDesc unchanged.
                if (errordata != null && errordata.Tables[0].Rows.Count > 0)
                {
                    string errString = string.Empty;
                    foreach (DataRow dr in errordata.Tables[0].Rows)
                    {
                        errString = errString + dr["ErrorMsg"].ToString() + "|";
                    }
                    voucherMidDS.Tables["LogMast"].Rows[0]["LogDesc"] = errString;
                }

                // Writes the dataset's changes inside tran, keyed by BillMast and BillmastId, so
                // the save shares the caller's commit or rollback.
                database.UpdateDataset(voucherMidDS, entry, tran, VoucherMidDS.BillMastTable, VoucherMidDS.BillmastTableColumns.BillmastId);


                // UpdateDataForHO follows UpdateDataset with the same table and key, inside the
                // same transaction.
                database.UpdateDataForHO(voucherMidDS, entry, tran, VoucherMidDS.BillMastTable, VoucherMidDS.BillmastTableColumns.BillMastId);

                SubAccountDB saDB = new SubAccountDB();

                // EdT is normalised once by Utility.CleanDateTime. The result is reused as the Edt
                // stamp on every account, CfMast and AcExtra row changed below.
                string strEdt = Utility.CleanDateTime(aDataRow["EdT"].ToString());
                string sqlStr;
                // int.Parse throws on a non-numeric VoFormType; a DBNull value becomes an empty
                // string and also throws, aborting the post. Only the values 1 and 22 trigger
                // extra work here; any other value goes straight to the BillExtra handling.
                int voFormType = int.Parse(voucherMidDS.Tables["BillMast"].Rows[0][VoucherMidDS.BillmastTableColumns.VoFormType].ToString());
                if (voFormType == 1)
                {
                    // Closes the sub-accounts found on voucher lines whose VoTrTypeId is
                    // '#ACCLOSE', that carry a non-zero debit or credit, and whose R is null or 0.
                    updatecloseFlag(database, entry, tran, strEdt, aDataRow[VoucherMidDS.BillmastTableColumns.BillmastId].ToString(), voucherMidDS.Tables["Voucher"], "VoTrTypeId ='#ACCLOSE' AND  (cr <> 0 OR dr <> 0) AND (R IS NULL OR R = 0)");
                }
                else if (voFormType == 22)
                {
                    // Stores this voucher's BillmastId in RevBillmastId of the DigiTran row whose
                    // ExtCode equals the voucher's FactTableId. If no row matches, nothing changes
                    // and no error is raised.
                    sqlStr = "UPDATE DIGITRAN SET RevBillmastId ='" + escapeSql(voucherMidDS.Tables["Billmast"].Rows[0][VoucherMidDS.BillmastTableColumns.BillmastId]) + "' WHERE " +
                                "ExtCode ='" + escapeSql(voucherMidDS.Tables["BillMast"].Rows[0]["FactTableId"]) + "'";
                    database.ExecuteNonQuery(tran, CommandType.Text, sqlStr);
                }

                // Only the first BillExtra row is consulted. With no rows, the method returns true
                // straight after the form-type step.
                if(voucherMidDS.Tables["BillExtra"].Rows.Count!=0)
                { 
                    DataRow aBillExtraRow = voucherMidDS.Tables["BillExtra"].Rows[0];
                    
                    // When the voucher refers to another bill, that bill's XMLlog row gets R and T
                    // set to 0 on Cancel and to 2 for every other entry type. This way a cancel
                    // reverses what the earlier add or edit wrote.
                    if (aBillExtraRow["RefBillmastId"] != DBNull.Value)
                    {
                        if (entry == EntryEnum.Cancel)
                        {
                            sqlStr = "UPDATE XMLlog SET R = 0,T = 0 WHERE FactId ='" + escapeSql(voucherMidDS.Tables["BillExtra"].Rows[0]["RefBillmastId"]) + "'";                            
                        }
                        else
                        {
                            sqlStr = "UPDATE XMLlog SET R = 2,T = 2 WHERE FactId ='" + escapeSql(voucherMidDS.Tables["BillExtra"].Rows[0]["RefBillmastId"]) + "'";
                        }

                        // When IsPDataInSameDB is 0, the XMLlog update runs in a second database
                        // named after the current one plus "_P"; for "Acc" that is "Acc_P". The
                        // name read here is restored afterwards, so the later updates in this
                        // method run against the original database.
                        string currDatabase = tran.Connection.Database;
                        if (Settings.softwareInfo.IsPDataInSameDB == 0)
                        {
                            // ChangeDatabase acts on the connection that tran belongs to, so the
                            // statement below still runs inside the same transaction.
                            tran.Connection.ChangeDatabase(currDatabase + "_P");
                        }
                        database.ExecuteNonQuery(tran, CommandType.Text, sqlStr);

                        // Runs whether or not a switch happened, setting the connection back to
                        // the name saved before the update.
                        tran.Connection.ChangeDatabase(currDatabase);
                    }



                    // The column is tested as "reportid" and read as "ReportId". DataRow lookup by
                    // name falls back to a case-insensitive match, so both reach the same column.
                    if(aBillExtraRow["reportid"]!=DBNull.Value)
                    {                        
                        string strReportId = aBillExtraRow["ReportId"].ToString();
                        // Only report id "#VT24" has follow-up work. IsExpired then decides
                        // between closing a CfMast record and updating an AcExtra record.
                        if(strReportId == "#VT24")
                        {
                            // int.Parse needs IsExpired to hold a number; a null value throws and
                            // aborts the post.
                            if(int.Parse(aBillExtraRow["IsExpired"].ToString()) == 1)
                            {
                                // Loads the CfMast record named by RefId. Rows[0] assumes the
                                // lookup returned it.
                                CFMast cfMast = new CFMast();
                                DataSet dsCFMast = cfMast.getCFMastByID(aBillExtraRow["RefId"].ToString());

                                // Edt is stamped on every entry type. IsClosed is 1 for add or
                                // edit and 0 for cancel or any other entry.
                                dsCFMast.Tables[0].Rows[0]["Edt"] = strEdt;
                                if (entry == EntryEnum.AddNew || entry == EntryEnum.Edit)
                                {
                                    dsCFMast.Tables[0].Rows[0]["IsClosed"] = 1;
                                }
                                else
                                {
                                    dsCFMast.Tables[0].Rows[0]["IsClosed"] = 0;
                                }
                                // Renaming the table makes its name match the "CfMast" passed to
                                // UpdateDataForHO below.
                                dsCFMast.Tables[0].TableName = "CfMast";
                                // The CfMast change is written inside tran, then passed to
                                // UpdateDataForHO with CfMastId as the key.
                                database.updateDataSetDirect(dsCFMast, entry, tran);
                                database.UpdateDataForHO(dsCFMast, entry, tran, "CfMast", "CfMastId");

                                // After the CfMast update, this closes the sub-accounts on voucher
                                // lines posted to its CfAcmastId account, using the same line
                                // conditions as for form type 1.
                                updatecloseFlag(database, entry, tran, strEdt, aDataRow[VoucherMidDS.BillmastTableColumns.BillmastId].ToString(), voucherMidDS.Tables["Voucher"], "AcmastId ='" + dsCFMast.Tables[0].Rows[0]["CfAcmastId"] + "' AND  (cr <> 0 OR dr <> 0) AND (R IS NULL OR R = 0)");
                            }
                            else
                            {
                                // Otherwise the AcExtra row of the ConAcmastid account is updated.
                                // Rows[0] assumes that row exists.
                                DataSet dsExtra = saDB.getAcExtaRowByAcMastID(aBillExtraRow["ConAcmastid"].ToString());
                                DataRow aDepositExtraRow = dsExtra.Tables[0].Rows[0];
                                aDepositExtraRow[AcExtraDS.AcExtraTableColumns.Edt] = strEdt;
                                // Add or edit sets ActiveType to 9 and stores this voucher's id on
                                // the row. That stored link is what a later cancel of the same
                                // voucher recognises.
                                if (entry == EntryEnum.AddNew || entry == EntryEnum.Edit)
                                {
                                    aDepositExtraRow[AcExtraDS.AcExtraTableColumns.ActiveType] = 9;
                                    aDepositExtraRow[AcExtraDS.AcExtraTableColumns.BillmastId] = aDataRow[VoucherMidDS.BillmastTableColumns.BillmastId];
                                }
                                else
                                {
                                    aDepositExtraRow[AcExtraDS.AcExtraTableColumns.ActiveType] = 0;
                                    // The link is cleared only if it still points at this voucher.
                                    // For example, when cancelling B1, a row that now holds B2
                                    // keeps B2.
                                    if (!aDepositExtraRow.IsNull(AcExtraDS.AcExtraTableColumns.BillmastId) && aDepositExtraRow[AcExtraDS.AcExtraTableColumns.BillmastId].Equals(aDataRow[VoucherMidDS.BillmastTableColumns.BillmastId]))
                                    {
                                        aDepositExtraRow[AcExtraDS.AcExtraTableColumns.Billmastid] = DBNull.Value;
                                    }
                                }
                                // The table is renamed to the AcExtra table name, so
                                // updateDataSetDirect and UpdateDataForHO see the expected name.
                                dsExtra.Tables[0].TableName = AcExtraDS.AcExtraTable;
                                database.updateDataSetDirect(dsExtra, entry, tran);
                                database.UpdateDataForHO(dsExtra, entry, tran, AcExtraDS.AcExtraTable, AcExtraDS.AcExtraTableColumns.AcExtraID);
                            }
                        }              
                    }
                }
                return true;
            }
            catch (Exception e)
            {
                // Rethrows so the failure reaches the caller, which still holds tran and decides
                // what to do with it.
                throw e;
            }
        }

        /// <summary>
        /// Reassigns account closure for one voucher. First it reopens every AcMast row that names
        /// billmastID: Billmastid is cleared, IsClosed set to 0 and Edt stamped. Then, for add or
        /// edit only, it closes each sub-account found on the filtered voucher lines. Example: a
        /// voucher that closed X and Y and is edited to close only X reopens both and then closes X
        /// again. On cancel, both simply stay reopened.
        /// </summary>
        private void updatecloseFlag(DataBase database, EntryEnum entry, IDbTransaction tran, string strEdt, string billmastID, DataTable vouchertbl,string strfilterExpr)
        {
            DataSetHelper dsHelper = new DataSetHelper();

            // Voucher lines matching strfilterExpr are grouped by AcmastId, AcHeadId and AcSubId.
            // A sub-account posted on three lines with the same ids therefore yields one row and
            // is written once.
            DataTable vouchersummarytbl = dsHelper.SelectGroupByInto("VoucherSummary",
                vouchertbl, 
                "SUM(Cr) Cr,SUM(Dr) Dr,AcmastId,AcHeadId,AcSubId,Billmastid,LocId,SecId,R",
                strfilterExpr,
                "AcmastId,AcHeadId,AcSubId");


            SubAccountDB saDB = new SubAccountDB();
            // The reset set is every AcMast row currently linked to this voucher, fetched before
            // any new closing is applied.
            DataSet d = saDB.getAcMastRowByBillMastID(billmastID);

            // The table is renamed so the rows can be addressed by the AcMast table name below and
            // when saving.
            d.Tables[0].TableName = AcMastDS.AcMastTable;

            // Every linked row is stamped with strEdt, including the ones that will not be closed
            // again.
            foreach (DataRow dr in d.Tables[AcMastDS.AcMastTable].Rows)
            {
                dr[AcMastDS.AcMastTableColumns.Billmastid] = DBNull.Value;
                dr[AcMastDS.AcMastTableColumns.IsClosed] = 0;
                dr[AcMastDS.AcMastTableColumns.Edt] = strEdt;
            }
            // The reset rows are saved before the closing loop. A closing write to the same
            // account therefore comes later in the transaction and wins.
            database.updateDataSetDirect(d, entry, tran);
            database.UpdateDataForHO(d, entry, tran, AcMastDS.AcMastTable, AcMastDS.AcMastTableColumns.AcMastID);

            // Cancel and any other entry type stop after the reset, leaving the accounts open.
            if (entry == EntryEnum.AddNew || entry == EntryEnum.Edit)
            {
                foreach (DataRow drVoucher in vouchersummarytbl.Rows)
                {
                    // Grouped rows without an AcSubId have nothing to close and are skipped.
                    if (drVoucher[VoucherMidDS.VoucherTableColumns.AcSubId] != null && drVoucher[VoucherMidDS.VoucherTableColumns.AcSubId] != DBNull.Value)
                    {
                        // Each sub-account is loaded and saved on its own. An AcSubId that appears
                        // under several AcMastId or AcHeadId groups is therefore written once per
                        // group.
                        d = saDB.getAcMastRowByAcMastID(drVoucher[VoucherMidDS.VoucherTableColumns.AcSubId].ToString());
                        d.Tables[0].TableName = AcMastDS.AcMastTable;

                        foreach (DataRow dr in d.Tables[AcMastDS.AcMastTable].Rows)
                        {
                            // The billmastID stored here is what getAcMastRowByBillMastID finds on
                            // the next edit or cancel of this voucher. That lookup is how those
                            // later calls reopen the account.
                            dr[AcMastDS.AcMastTableColumns.Billmastid] = billmastID;
                            dr[AcMastDS.AcMastTableColumns.IsClosed] = 1;
                            dr[AcMastDS.AcMastTableColumns.Edt] = strEdt;
                        }                        
                        database.updateDataSetDirect(d, entry, tran);
                        database.UpdateDataForHO(d, entry, tran, AcMastDS.AcMastTable, AcMastDS.AcMastTableColumns.AcMastID);
                    }
                }
            }
        }
        
        /// <summary>
        /// Saves a voucher in a transaction that this method owns. It sets entry-mode flags from
        /// billTypeSecurity and prepares BillMast for the entry type. Unless cancelling, it numbers
        /// the voucher and checks for duplicates. It then writes through UpdateDataset and
        /// UpdateDataForHO and commits. Unlike post, it runs none of the follow-up account, XMLlog,
        /// DigiTran, CfMast or AcExtra updates.
        /// </summary>
        public bool postEntryMode(VoucherMidDS voucherMidDS, EntryEnum entry, int billTypeSecurity)
        {
            IDbTransaction myTransaction = null;
            // This method creates its own DataBase helper, connection and transaction, whereas
            // post receives them from the caller.
            DataBase database = new DataBase();

            try
            {
                // The flags are filled in before prepareDsForUpdation, so the prepared rows
                // already carry them.
                Utility.fillEntryModeFlag(voucherMidDS, billTypeSecurity);

                // Prepares the BillMast rows for the given entry type before any database work
                // starts.
                database.prepareDsForUpdation(voucherMidDS, "BillMast", entry);
                using (IDbConnection myConnection = database.GetConnection())
                {
                    // Uses read-committed isolation. Every statement below shares this transaction
                    // until Commit.
                    myTransaction = myConnection.BeginTransaction(IsolationLevel.ReadCommitted);
                    // Here numbering runs for edits as well, not only for new entries as in post.
                    // What happens to an existing number is decided inside NomastDB.
                    if (!(entry == EntryEnum.Cancel))
                    {
                        NomastDB nomastDB = new NomastDB();
                        nomastDB.createNewTransactionNumber(voucherMidDS.Tables[VoucherMidDS.BillMastTable].Rows[0], VoucherMidDS.BillmastTableColumns.BillNo, VoucherMidDS.BillmastTableColumns.Dt, myTransaction, database);


                        if (!nomastDB.validateDuplicateTransactionManualNumber(voucherMidDS.Tables[VoucherMidDS.BillMastTable].Rows[0], voucherMidDS.Tables["BillMast"], VoucherMidDS.BillmastTableColumns.BillNo, VoucherMidDS.BillmastTableColumns.Dt, myTransaction, database))
                        {
                            throw new Exception("Duplicate Number");
                        }
                    }

                    // This UpdateDataset overload receives no table or key names, unlike the call
                    // in post.
                    database.UpdateDataset(voucherMidDS, entry, myTransaction);

                    database.UpdateDataForHO(voucherMidDS, entry, myTransaction, "BillMast", VoucherMidDS.BillmastTableColumns.BillMastId);
                    // Commit is the last step. An exception anywhere before it skips the commit,
                    // and the finally block disposes the uncommitted transaction.
                    myTransaction.Commit();
                    return true;
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                // myTransaction is still null if GetConnection or BeginTransaction failed, so
                // Dispose is only called on a transaction that was actually started.
                if (myTransaction != null)
                {
                    myTransaction.Dispose();
                }
            }
        }
        
        /// <summary>
        /// Gives each qualifying BrVodet row a reference made of prefix + BillNo + "/" + the SlNo
        /// of its VoMast row. Example: prefix " rc ", BillNo "15 " and SlNo 3 give "RC15/3". The
        /// prefix and BillNo are trimmed and upper-cased; SlNo is appended unchanged.
        /// </summary>
        private void setOriginRefNo(VoucherMidDS voucherMidDS)
        {
            // Only rows with both BrVoType and BrDivEntryType equal to 0 get a reference. If none
            // qualify, the prefix is not even looked up.
            DataRow[] creditDrs = voucherMidDS.Tables["BrVodet"].Select("BrVoType =0 And BrDivEntryType = 0");

            if (creditDrs.Length > 0)
            {
                BillSetDB billSetDB = new BillSetDB();

                // The prefix comes from BillSetDB for the voucher's VcTypeSubId. If that lookup
                // returns null, the Trim call below throws.
                string Refno = billSetDB.getVcPfix(voucherMidDS.Tables["Billmast"].Rows[0]["VcTypeSubId"].ToString());
                // Trimming both parts keeps padding out of the middle of the reference; "RC " +
                // "15" would otherwise give "RC 15".
                Refno = Refno.Trim() + voucherMidDS.Tables["Billmast"].Rows[0]["BillNo"].ToString().Trim();
                Refno = Refno.ToUpper();

                DataRow[] drTmp = creditDrs;
                foreach (DataRow dr in drTmp)
                {
                    // Deleted rows are skipped because reading their current values throws.
                    if (dr.RowState == DataRowState.Deleted)
                    {
                        continue;
                    }
                    else
                    {
                        // Rows.Find searches the VoMast table's primary key, which must be set on
                        // that table. A row whose VomastId has no match keeps its old RefNo.
                        DataRow voMastRow = voucherMidDS.Tables[VoucherMidDS.VomastTable].Rows.Find(dr[VoucherMidDS.BrVodetTableColumns.VomastId]);
                        if (voMastRow != null)
                        {
                            // The reference is overwritten even if the row already had one, so a
                            // renumbered voucher refreshes every qualifying line.
                            dr[VoucherMidDS.BrVodetTableColumns.RefNo] = Refno + "/" + voMastRow[VoucherMidDS.VomastTableColumns.SlNo].ToString();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copies the voucher's BillNo into RefNo on every non-deleted AcRefMast and AcRefDet row
        /// with RefType 4. Both tables are written through the AcRefMast column-name constant.
        /// </summary>
        private void setRefNo(VoucherMidDS voucherMidDS)
        {
            DataRow[] refMastDrs = voucherMidDS.Tables["AcRefMast"].Select("RefType = 4");
            if (refMastDrs.Length > 0)
            {
                foreach (DataRow refmastRow in refMastDrs)
                {
                    if (refmastRow.RowState == DataRowState.Deleted)
                    {
                        continue;
                    }
                    // BillNo is copied as it stands, including DBNull when the header has no
                    // number.
                    refmastRow[AcRefMastDS.AcRefMastTableColumns.RefNo] = voucherMidDS.Tables[VoucherMidDS.BillMastTable].Rows[0][VoucherMidDS.BillmastTableColumns.BillNo];
                }
            }
            // The same filter and copy are repeated for the AcRefDet rows.
            refMastDrs = voucherMidDS.Tables["AcRefDet"].Select("RefType = 4");
            if (refMastDrs.Length > 0)
            {
                foreach (DataRow refmastRow in refMastDrs)
                {
                    if (refmastRow.RowState == DataRowState.Deleted)
                    {
                        continue;
                    }
                    refmastRow[AcRefMastDS.AcRefMastTableColumns.RefNo] = voucherMidDS.Tables[VoucherMidDS.BillMastTable].Rows[0][VoucherMidDS.BillmastTableColumns.BillNo];
                }
            }
        }

        /// <summary>
        /// Prepares a value for use inside a single-quoted SQL literal by doubling each quote, so
        /// O'Neil becomes O''Neil. A null value yields an empty string.
        /// </summary>
        private static string escapeSql(object value)
        {
            return value == null ? string.Empty : value.ToString().Replace("'", "''");
        }

        /// <summary>
        /// Loads the voucher tables for one BillmastId into the typed dataset over a short-lived
        /// connection.
        /// </summary>
        public void fillByID(VoucherMidDS voucherMidDS,string billmastID)
        {
            DataBase database = new DataBase();
            using (IDbConnection myconnection = database.GetConnection())
            {
                // The connection is disposed when the using block ends, so the filled tables are
                // left as disconnected data.
                database.FillDatasetByID(voucherMidDS, myconnection, VoucherMidDS.BillmastTableColumns.BillmastId, billmastID);
            }
        }

        /// <summary>
        /// Performs the same load as fillByID, but into any DataSet, so a caller can fill a
        /// separate copy.
        /// </summary>
        public void fillByCloneBillMastID(DataSet ds, string billmastID)
        {
            DataBase database = new DataBase();
            using (IDbConnection myconnection = database.GetConnection())
            {
                database.FillDatasetByID(ds, myconnection, VoucherMidDS.BillmastTableColumns.BillmastId, billmastID);
            }
        }

        /// <summary>
        /// Lists vouchers with R equal to 0 that also satisfy dCondi. dCondi is inserted verbatim
        /// after AND and must be a complete SQL condition.
        /// </summary>
        public DataSet getByCondi(string dCondi)
        {
            string strSql = " SELECT " + VoucherMidDS.BillMastTable + "." + VoucherMidDS.BillmastTableColumns.BillmastId + ", " + VoucherMidDS.BillMastTable + "." + VoucherMidDS.BillmastTableColumns.BillNo + "," +
                "" + VoucherMidDS.BillMastTable + "." + VoucherMidDS.BillmastTableColumns.VcNo + "," + VoucherMidDS.BillMastTable + "." + VoucherMidDS.BillmastTableColumns.Dt + ", " +
                "" + VoucherMidDS.BillMastTable + "." + VoucherMidDS.BillmastTableColumns.TotDr + ", " + VoucherMidDS.BillMastTable + "." + VoucherMidDS.BillmastTableColumns.TotCr + " " +
                "FROM " + VoucherMidDS.BillMastTable + " " + Settings.dbNoLockString + " " +
                "WHERE " + VoucherMidDS.BillMastTable + "." + VoucherMidDS.BillmastTableColumns.R + " = 0 AND " + dCondi;

            // Sorts on TNO descending only; rows that share a TNO come back in no fixed order.
            strSql = strSql + " ORDER BY billmast.TNO DESC ";
            DataBase database = new DataBase();
            DataSet ds;
            // This method and the other queries below use the same pattern: the connection lives
            // only for the one call, and the returned DataSet outlives it.
            using (IDbConnection myconnection = database.GetConnection())
            {
                ds = database.ExecuteDataset(myconnection, CommandType.Text, strSql);
            }
            return ds;
        }

        /// <summary>
        /// Returns VctypeId, VcTypeSubId and mid for one voucher. The table is empty when the id is
        /// unknown or the voucher's R is not 0.
        /// </summary>
        public DataSet getentityproperty(string billmastID)
        {
            string strSql = "SELECT " + VoucherMidDS.BillMastTable + "." + VoucherMidDS.BillmastTableColumns.VctypeId + ", " +
           "" + VoucherMidDS.BillMastTable + "." + VoucherMidDS.BillmastTableColumns.VcTypeSubId + "," +
           "" + VoucherMidDS.BillMastTable + "." + VoucherMidDS.BillmastTableColumns.mid +" "+
            "FROM " + VoucherMidDS.BillMastTable + " " + Settings.dbNoLockString + " " +
            "WHERE (" + VoucherMidDS.BillMastTable + "." + VoucherMidDS.BillmastTableColumns.R + " = 0) " +
            " AND " + VoucherMidDS.BillMastTable + "." + VoucherMidDS.BillmastTableColumns.BillmastId + " ='" + escapeSql(billmastID) + "'";

            DataBase database = new DataBase();
            DataSet ds;
            using (IDbConnection myconnection = database.GetConnection())
            {
                ds = database.ExecuteDataset(myconnection, CommandType.Text, strSql);
            }
            return ds;
        }

        /// <summary>
        /// Lists the PmcDet sub-accounts of a voucher, with Account and Name from AcSub. PmcDet
        /// rows with R 0 whose AcSubId has no AcSub row are dropped by the inner join.
        /// </summary>
        public DataSet getPmcDetSubNoValuelistByBillmastId(string billmastID)
        {
            DataBase database = new DataBase();
          
            string strSql = " SELECT " + AcSubDS.AcSubTable + "." + AcSubDS.AcSubTableColumns.Account + "," + AcSubDS.AcSubTable + "." + AcSubDS.AcSubTableColumns.Name + ","+
                ""+PmcDetDS.PmcDetTable +"."+PmcDetDS.PmcDetTableColumns.AcmastId +","+PmcDetDS.PmcDetTable+"."+PmcDetDS.PmcDetTableColumns.acheadid+", "+
                "" + PmcDetDS.PmcDetTable + "." + PmcDetDS.PmcDetTableColumns.AcSubId +"  FROM " + AcSubDS.AcSubTable + " " + Settings.dbNoLockString +
                " INNER JOIN "+PmcDetDS.PmcDetTable +" " + Settings.dbNoLockString +
                " ON " + AcSubDS.AcSubTable + "." + AcSubDS.AcSubTableColumns.AcMastId + " = " + PmcDetDS.PmcDetTable + "." + PmcDetDS.PmcDetTableColumns.AcSubId +
                "  WHERE pmcdet.R = 0 AND " + PmcDetDS.PmcDetTable + "." + PmcDetDS.PmcDetTableColumns.BillMastId + " = '" + escapeSql(billmastID) + "'"; 
            
            DataSet ds;
            using (IDbConnection myconnection = database.GetConnection())
            {
                ds = database.ExecuteDataset(myconnection, CommandType.Text, strSql);
            }
            return ds;
        }

        /// <summary>
        /// paraCondition forms the whole WHERE clause. Unlike most of the list queries, no R test
        /// is added, so the caller decides which states to include. Rows are sorted by DT, PFIX,
        /// VCNO, SFIX.
        /// </summary>
        public DataSet getVoucherList(string paraCondition)
        {
            DataBase database = new DataBase();
            string strSql = "SELECT " + VoucherMidDS.BillMastTable + "." + VoucherMidDS.BillmastTableColumns.BillmastId + "," +
                "" + VoucherMidDS.BillMastTable + "." + VoucherMidDS.BillmastTableColumns.Dt + ", " +
                "" + VoucherMidDS.BillMastTable + "." + VoucherMidDS.BillmastTableColumns.BillNo + ", " +
                "" + VoucherMidDS.BillMastTable + "." + VoucherMidDS.BillmastTableColumns.RefNo + ", " +
                "" + VoucherMidDS.BillMastTable + "." + VoucherMidDS.BillmastTableColumns.TotDr + " " +
                "FROM " + VoucherMidDS.BillMastTable + " " + Settings.dbNoLockString + " " +
                "WHERE " + paraCondition +
                " ORDER BY DT,PFIX,VCNO,SFIX ";

            DataSet ds;
            using (IDbConnection myconnection = database.GetConnection())
            {
                ds = database.ExecuteDataset(myconnection, CommandType.Text, strSql);
            }
            return ds;
        }

        /// <summary>
        /// Returns voucher lines whose CCMastID matches, together with the VotrtypeId of their
        /// VoMast row. Voucher R and T and VoMast R must all be 0. Because VoMast's R is tested in
        /// the WHERE clause, lines without a VoMast row are dropped, just as with an inner join.
        /// </summary>
        public DataSet getVoucherDetailsbyccMastID(string ccMastID)
        {
            DataBase database = new DataBase();
            string strSql = "SELECT " + VoucherMidDS.VoucherTable + "."+VoucherMidDS.VoucherTableColumns.BillmastId+"," + VoucherMidDS.VoucherTable + "." + VoucherMidDS.VoucherTableColumns.Dt + "," +
                "" + VoucherMidDS.VoucherTable + "." + VoucherMidDS.VoucherTableColumns.AcMastId + "," + VoucherMidDS.VoucherTable + "." + VoucherMidDS.VoucherTableColumns.AcHeadId + "," +
                "" + VoucherMidDS.VoucherTable + "." + VoucherMidDS.VoucherTableColumns.AcSubId + "," + VoucherMidDS.VoucherTable + "." + VoucherMidDS.VoucherTableColumns.Dr + "," +
                "" + VoucherMidDS.VoucherTable + "." + VoucherMidDS.VoucherTableColumns.Cr + "," + VoucherMidDS.VoucherTable + "." + VoucherMidDS.VoucherTableColumns.ccTrId + "," +
                "" + VoucherMidDS.VoucherTable + "." + VoucherMidDS.VoucherTableColumns.CCMastID + "," + VoucherMidDS.VomastTable + "." + VoucherMidDS.VomastTableColumns.VotrtypeId + 
                "  FROM " + VoucherMidDS.VoucherTable + " " + Settings.dbNoLockString + " " +
                "left join " + VoucherMidDS.VomastTable + " " + Settings.dbNoLockString + " on "+VoucherMidDS.VoucherTable +"."+VoucherMidDS.VoucherTableColumns.VomastId +
                " = "+VoucherMidDS.VomastTable+"."+VoucherMidDS.VomastTableColumns.VomastId +" "+
                " WHERE " + VoucherMidDS.VoucherTable + "." + VoucherMidDS.VoucherTableColumns.R + " = 0 and "+VoucherMidDS.VoucherTable +"."+VoucherMidDS.VoucherTableColumns.T +" = 0 and "+VoucherMidDS.VomastTable+"."+VoucherMidDS.VomastTableColumns.R +" = 0 AND " +
                "" + VoucherMidDS.VoucherTable + "." + VoucherMidDS.VoucherTableColumns.CCMastID + " ='" + escapeSql(ccMastID) + "'";
            

            DataSet ds;
            using (IDbConnection myconnection = database.GetConnection())
            {
                ds = database.ExecuteDataset(myconnection, CommandType.Text, strSql);
            }
            return ds;
        }

        /// <summary>
        /// Selects the same columns with the same state tests as getVoucherDetailsbyccMastID, but
        /// by voucher type and a single date. strDt is compared as text with Dt, so it must be in a
        /// form the database converts to that date.
        /// </summary>
        public DataSet getVoucherDetailsbyVcTypeID(string strVcTypeID,string strDt)
        {
            DataBase database = new DataBase();
            string strSql = "SELECT " + VoucherMidDS.VoucherTable + "." + VoucherMidDS.VoucherTableColumns.BillmastId + "," + VoucherMidDS.VoucherTable + "." + VoucherMidDS.VoucherTableColumns.Dt + "," +
                "" + VoucherMidDS.VoucherTable + "." + VoucherMidDS.VoucherTableColumns.AcMastId + "," + VoucherMidDS.VoucherTable + "." + VoucherMidDS.VoucherTableColumns.AcHeadId + "," +
                "" + VoucherMidDS.VoucherTable + "." + VoucherMidDS.VoucherTableColumns.AcSubId + "," + VoucherMidDS.VoucherTable + "." + VoucherMidDS.VoucherTableColumns.Dr + "," +
                "" + VoucherMidDS.VoucherTable + "." + VoucherMidDS.VoucherTableColumns.Cr + "," + VoucherMidDS.VoucherTable + "." + VoucherMidDS.VoucherTableColumns.ccTrId + "," +
                "" + VoucherMidDS.VoucherTable + "." + VoucherMidDS.VoucherTableColumns.CCMastID + "," + VoucherMidDS.VomastTable + "." + VoucherMidDS.VomastTableColumns.VotrtypeId +
                "  FROM " + VoucherMidDS.VoucherTable + " " + Settings.dbNoLockString + " " +
                "left join " + VoucherMidDS.VomastTable + " " + Settings.dbNoLockString + " on " + VoucherMidDS.VoucherTable + "." + VoucherMidDS.VoucherTableColumns.VomastId +
                " = " + VoucherMidDS.VomastTable + "." + VoucherMidDS.VomastTableColumns.VomastId + " " +
                " WHERE " + VoucherMidDS.VoucherTable + "." + VoucherMidDS.VoucherTableColumns.R + " = 0 and " + VoucherMidDS.VoucherTable + "." + VoucherMidDS.VoucherTableColumns.T + " = 0 and " + VoucherMidDS.VomastTable + "." + VoucherMidDS.VomastTableColumns.R + " = 0 AND " +
                "" + VoucherMidDS.VoucherTable + "." + VoucherMidDS.VoucherTableColumns.VcTypeId + " ='" + escapeSql(strVcTypeID) + "' and "+
                VoucherMidDS.VoucherTable+".Dt = '"+escapeSql(strDt) +"'";


            DataSet ds;
            using (IDbConnection myconnection = database.GetConnection())
            {
                ds = database.ExecuteDataset(myconnection, CommandType.Text, strSql);
            }
            return ds;
        }

        /// <summary>
        /// Returns every column of the voucher lines with R 0 and the given ccTrId; T is not tested
        /// here.
        /// </summary>
        public DataSet getVoucherDetailsbyccTrID(string ccTrID)
        {
            DataBase database = new DataBase();
            string strSql = "SELECT " + VoucherMidDS.VoucherTable + ".*"  +
                 "  FROM " + VoucherMidDS.VoucherTable + " " + Settings.dbNoLockString + " " +
                " WHERE (" + VoucherMidDS.VoucherTable + "." + VoucherMidDS.VoucherTableColumns.R + " = 0) " + 
                " AND " + VoucherMidDS.VoucherTable + "." + VoucherMidDS.VoucherTableColumns.ccTrId + " ='" + escapeSql(ccTrID) + "'";


            DataSet ds;
            using (IDbConnection myconnection = database.GetConnection())
            {
                ds = database.ExecuteDataset(myconnection, CommandType.Text, strSql);
            }
            return ds;
        }


        /// <summary>
        /// Totals TotDr for one voucher type and date over BillMast rows with R and T both 0. With
        /// no matching rows, SQL SUM gives NULL, so the single result row holds DBNull rather than
        /// 0.
        /// </summary>
        public DataSet getSummaryByVcTypeID(string strVcTypeId,string dt)
        {
            DataBase database = new DataBase();

            string strSql = "";

            strSql = "select sum(TotDr )as TotDr from billmast " + Settings.dbNoLockString + " where vctypeid = '" + escapeSql(strVcTypeId) + "' AND dt = '" + escapeSql(dt) + "' and billmast." + VoucherMidDS.BillmastTableColumns.R + "=0 and BillMast.t =0 ";

                      
            DataSet ds;
            using (IDbConnection myconnection = database.GetConnection())
            {
                ds = database.ExecuteDataset(myconnection, CommandType.Text, strSql);
            }
            return ds;            
        }

        /// <summary>
        /// Loads the StiRefExe table for a voucher, keyed by its Billmastid column. The remaining
        /// arguments are passed through to FillDatasetByID unchanged.
        /// </summary>
        public void fillTableByID(VoucherMidDS voucherMidDS, string billmastID)
        {
            DataBase database = new DataBase();

            using (IDbConnection myconnection = database.GetConnection())
            {
                database.FillDatasetByID(voucherMidDS, myconnection, StiRefExeDS.StiRefExeTableColumns.Billmastid, billmastID, 1, StiRefExeDS.StiRefExeTable);                
            }
        }

        /// <summary>
        /// Returns the latest Dt among a sub-account's voucher lines with R and T both 0.
        /// </summary>
        public string getLastTranDate(string acSubID,string excludeBillmastId)
        {
            string selectQuery = "SELECT MAX(Dt) As Dt FROM Voucher " + Settings.dbNoLockString + " WHERE "+VoucherMidDS.VoucherTableColumns.R+" = 0 AND "+VoucherMidDS.VoucherTableColumns.T+" = 0 AND "+VoucherMidDS.VoucherTableColumns.AcSubId +" ='"+escapeSql(acSubID)+"'";

            // Only null turns the exclusion off. Any other value, even an empty string, adds a
            // condition that leaves out that voucher's lines, so a voucher being edited need not
            // count itself.
            if (excludeBillmastId != null)
            {
                selectQuery = selectQuery + " AND "+VoucherMidDS.VoucherTableColumns.Billmastid+"<>'"+escapeSql(excludeBillmastId)+"'";
            }


            DataBase database = new DataBase();
            object result;
            using (IDbConnection myconnection = database.GetConnection())
            {
                result = database.ExecuteScalar(myconnection, CommandType.Text, selectQuery);
            }

            // MAX over no rows is NULL, so an empty string means the account has no such lines.
            // Otherwise the result's ToString text is returned.
            if (result == null || result == DBNull.Value)
            {
                return string.Empty; ;
            }
            return result.ToString();
        }

        /// <summary>
        /// Returns at most one Voucher row with R and T both 0 that meets filterCondiString. The
        /// query has no ORDER BY, so it does not fix which matching row that is.
        /// </summary>
        public DataSet getLastTranRow(string filterCondiString)
        {
            string selectQuery = "SELECT  TOP 1 * FROM "+VoucherMidDS.VoucherTable+" WHERE "+VoucherMidDS.VoucherTableColumns.R +" =0 AND "+VoucherMidDS.VoucherTableColumns.T+" = 0"+
                " AND " + filterCondiString;

            DataBase database = new DataBase();
            DataSet ds;
            using (IDbConnection myconnection = database.GetConnection())
            {
                ds = database.ExecuteDataset(myconnection, CommandType.Text, selectQuery);
            }
            return ds;
        }

        /// <summary>
        /// Builds print rows for PmcDet lines, each joined to its BillMast header and its AcSub
        /// account. Lines are limited to BillMast R and T 0 and PmcDet R 0, plus filterCondiString.
        /// Lines without a header or an AcSub match are dropped by the inner joins. Rows are sorted
        /// by AcSub Pfix, Vcno, Sfix.
        /// </summary>
        public DataSet getPDATranPrintData(string filterCondiString)
        {
            string selectQuery = "SELECT " + VoucherMidDS.BillMastTable + ".BillmastId, " + VoucherMidDS.BillMastTable + ".Dt, " + VoucherMidDS.BillMastTable + ".BillNo, " +
                "" + VoucherMidDS.BillMastTable + ".RefNo, " + VoucherMidDS.BillMastTable + ".UN, " + VoucherMidDS.BillMastTable + ".UC, " +
                "" + VoucherMidDS.PmcDetTable + ".Dr, "+VoucherMidDS.PmcDetTable +".Cr, " + VoucherMidDS.PmcDetTable + ".CollectionDt, " +
                "" + VoucherMidDS.PmcDetTable + ".AcmastId, " + VoucherMidDS.PmcDetTable + ".AcHeadid," + VoucherMidDS.PmcDetTable + ".AcSubId, " +
                "" + VoucherMidDS.AcSubTable + ".Account, " + VoucherMidDS.AcSubTable + ".Name,"+VoucherMidDS.AcSubTable +".AcParentName, "+VoucherMidDS.AcSubTable +".AcPfix " +
                "FROM " + VoucherMidDS.PmcDetTable + " " +
                "INNER JOIN " + VoucherMidDS.BillMastTable + " ON " + VoucherMidDS.PmcDetTable + ".BillMastId = " + VoucherMidDS.BillMastTable + ".BillmastId " +
                "INNER JOIN " + VoucherMidDS.AcSubTable + " ON " + VoucherMidDS.PmcDetTable + ".AcSubId = " + VoucherMidDS.AcSubTable + ".AcMastId " +
                " WHERE " + VoucherMidDS.BillMastTable + ".R = 0 AND "+VoucherMidDS.BillMastTable+".T = 0 AND "+VoucherMidDS.PmcDetTable+".R = 0 AND " + filterCondiString +
                " ORDER BY "+VoucherMidDS.AcSubTable+".Pfix,"+VoucherMidDS.AcSubTable+".Vcno,"+VoucherMidDS.AcSubTable+".Sfix ";
                

            DataBase database = new DataBase();
            DataSet ds;
            using (IDbConnection myconnection = database.GetConnection())
            {
                ds = database.ExecuteDataset(myconnection, CommandType.Text, selectQuery);
            }
            return ds;
        }

        /// <summary>
        /// Returns one VoMast row by id, with R and T both 0. It adds the Account names as
        /// AcParentName and AcParentNameK, plus the AcSub Account and Name. Account is
        /// inner-joined, so a VoMast row without an Account match returns nothing. AcSub is
        /// outer-joined, so its columns are null when AcSubId has no match.
        /// </summary>
        public DataSet getVomastProperties(string vomastID)
        {
            DataBase database = new DataBase();

            string fillQuery = "SELECT VoMast."+VoMastDS.VoMastTableColumns.VoMastId+", VoMast."+VoMastDS.VoMastTableColumns.BillMastId+", " +
                "VoMast."+VoMastDS.VoMastTableColumns.AcMastId+", VoMast."+VoMastDS.VoMastTableColumns.AcHeadId+", VoMast."+VoMastDS.VoMastTableColumns.AcSubId+", " +
                "VoMast."+VoMastDS.VoMastTableColumns.VoTrTypeId+", VoMast."+VoMastDS.VoMastTableColumns.VoTrTypeSubID+", VoMast."+VoMastDS.VoMastTableColumns.Amount+", " +
                "VoMast."+VoMastDS.VoMastTableColumns.DrCrType+", VoMast."+VoMastDS.VoMastTableColumns.Dt+", VoMast."+VoMastDS.VoMastTableColumns.UptoIntdt+"," +
                "VoMast."+VoMastDS.VoMastTableColumns.Remark+", VoMast."+VoMastDS.VoMastTableColumns.BmrNo+", VoMast."+VoMastDS.VoMastTableColumns.BmrDt+", " +
                "VoMast."+VoMastDS.VoMastTableColumns.AcSubBal+", VoMast."+VoMastDS.VoMastTableColumns.FillFlag+", " +
                "VoMast."+VoMastDS.VoMastTableColumns.DiffAmount+", VoMast."+VoMastDS.VoMastTableColumns.ElementId+", " +
                "VoMast."+VoMastDS.VoMastTableColumns.IsClosed+", VoMast."+VoMastDS.VoMastTableColumns.StinstTrID+", VoMast."+VoMastDS.VoMastTableColumns.StiRefExeID+", " +
                "VoMast."+VoMastDS.VoMastTableColumns.SInstTrType+", VoMast."+VoMastDS.VoMastTableColumns.IsSecuirtyOut+", " +
                "Account."+AccountDS.AccountTableColumns.Account+" As AcParentName, Account."+AccountDS.AccountTableColumns.Accountk+" AcParentNameK, AcSub."+AcSubDS.AcSubTableColumns.Account+", AcSub."+AcSubDS.AcSubTableColumns.Name+" " +
                "FROM VoMast " + Settings.dbNoLockString + " " +
                "INNER JOIN Account " + Settings.dbNoLockString + " ON VoMast."+VoMastDS.VoMastTableColumns.AcMastId+" = Account."+AccountDS.AccountTableColumns.AcMastId+" " +
                "LEFT OUTER JOIN AcSub " + Settings.dbNoLockString + " ON VoMast."+VoMastDS.VoMastTableColumns.AcSubId+" = AcSub."+AcSubDS.AcSubTableColumns.AcMastId+" " +
                "WHERE Vomast."+VoMastDS.VoMastTableColumns.R+" = 0 AND Vomast."+VoMastDS.VoMastTableColumns.T+" = 0 AND " +
                "VoMast."+VoMastDS.VoMastTableColumns.VomastId+"='" + escapeSql(vomastID) + "'";

            
            DataSet ds;
            using (IDbConnection myconnection = database.GetConnection())
            {
                ds = database.ExecuteDataset(myconnection, CommandType.Text, fillQuery);
            }
            return ds;
        }

          /// <summary>
          /// Returns the id of the newest voucher with r and t both 0 that meets filterString. Rows
          /// are ordered by dt, then tno, then CDT, all descending, and an empty string is returned
          /// when nothing matches.
          /// </summary>
          public string getLastBillmastID(string filterString)
        {
            string selectQuery = "select top 1 billmastid  from billmast  where r=0 and t= 0 and " + filterString + " order by dt desc,tno desc, CDT desc";

            DataBase database = new DataBase();
            object result;
            using (IDbConnection myconnection = database.GetConnection())
            {
                result = database.ExecuteScalar(myconnection, CommandType.Text, selectQuery);
            }

            if (result == null || result == DBNull.Value)
            {
                return string.Empty; ;
            }
            return result.ToString();
        }


        /// <summary>
        /// Counts joined rows, not distinct bills, so a BillMast with two qualifying VoDepoDet
        /// lines counts as 2. A line counts only if its DR is above 0, it has the given VoDepoRefID
        /// and VoDepoDet R 0, its BillMast has R and T 0, and the voucher type is '#2' or '#7'.
        /// </summary>
        public int getTotDrAcTransactionsByVoDepoRefID(string voDepoRefID)
        {
            string strSql = "SELECT COUNT(*) AS TotRec " + 
                            " FROM " + VoucherMidDS.BillMastTable + " " + Settings.dbNoLockString + 
                            " INNER JOIN "+VoucherMidDS.VoDepoDetTable+" "+Settings.dbNoLockString+
                            " ON "+VoucherMidDS.BillMastTable+"."+VoucherMidDS.BillmastTableColumns.BillmastId +" = "+VoucherMidDS.VoDepoDetTable+"."+VoucherMidDS.VoDepoDetTableColumns.BillMastId+" AND VoDepoDet."+VoucherMidDS.VoDepoDetTableColumns.R +" = 0 " + 

                            " WHERE "+VoucherMidDS.BillMastTable+"."+VoucherMidDS.BillMastTableColumns.R +" = 0 AND "+VoucherMidDS.BillMastTable+"."+VoucherMidDS.BillMastTableColumns.T +" = 0 " +
                            " AND "+VoucherMidDS.VoDepoDetTable+"."+VoucherMidDS.VoDepoDetTableColumns.DR +" >0 AND "+VoucherMidDS.VoDepoDetTable+"."+VoucherMidDS.VoDepoDetTableColumns.VoDepoRefID +" ='" + escapeSql(voDepoRefID) +"'"+
                            " AND " + VoucherMidDS.BillMastTable + "." + VoucherMidDS.VoucherTableColumns.VctypeId + " IN('#2', '#7')";
                            
            DataBase database = new DataBase();
            object count;
            using (IDbConnection myconnection = database.GetConnection())
            {
                count = database.ExecuteScalar(myconnection, CommandType.Text, strSql);
            }
            // A null or DBNull result is reported as 0; anything else is parsed as an int.
            return (count == null || count == DBNull.Value) ? 0 : int.Parse(count.ToString());
        }



        /// <summary>
        /// Returns voucher headers joined to their BillExtra rows, with R and T 0 on both, plus
        /// filterCondistring. A voucher without a BillExtra row is left out, and a voucher with
        /// several appears once per row.
        /// </summary>
        public DataSet getVoucherMastStatus(string filterCondistring)
        {
            string strSql = "SELECT " + VoucherMidDS.BillMastTable + "." + VoucherMidDS.BillmastTableColumns.BillmastId + ", " +
                 "" + VoucherMidDS.BillMastTable + "." + VoucherMidDS.BillmastTableColumns.BillNo + "," +
                "" + VoucherMidDS.BillMastTable + "." + VoucherMidDS.BillmastTableColumns.VcNo + "," + VoucherMidDS.BillMastTable + "." + VoucherMidDS.BillmastTableColumns.Dt + "," +
                "" + VoucherMidDS.BillMastTable + "." + VoucherMidDS.BillmastTableColumns.TotDr + "," + VoucherMidDS.BillMastTable + "." + VoucherMidDS.BillmastTableColumns.TotCr +
                " FROM " + VoucherMidDS.BillMastTable + " " + Settings.dbNoLockString +
                "  INNER JOIN " + VoucherMidDS.BillExtraTable + " " + Settings.dbNoLockString +
                " ON " + VoucherMidDS.BillMastTable + "." + VoucherMidDS.BillmastTableColumns.Billmastid + " = " + VoucherMidDS.BillExtraTable + "." + VoucherMidDS.BillExtraTableColumns.Billmastid +
                " WHERE Billmast." + VoucherMidDS.BillMastTableColumns.R + " = 0 AND Billmast." + VoucherMidDS.BillMastTableColumns.T + " = 0 AND Billextra." + VoucherMidDS.BillExtraTableColumns.R + " = 0 " +
                " AND BillExtra." + VoucherMidDS.BillExtraTableColumns.T + " = 0 AND " + filterCondistring;

            DataBase database = new DataBase();
            DataSet ds;
            using (IDbConnection myconnection = database.GetConnection())
            {
                ds = database.ExecuteDataset(myconnection, CommandType.Text, strSql);
            }
            return ds;            
        }

        /// <summary>
        /// Lists voucher lines with R 0 whose voucher id belongs to a BillMast row with r 2. Each
        /// line comes with header fields and the type name from VoucherBillTypeGrp, which is null
        /// when no group matches.
        /// </summary>
        public DataSet getInvalidDeletedRecList(string filterString)
        {
            string query = "SELECT "+
                VoucherMidDS.VoucherTable+"."+VoucherMidDS.VoucherTableColumns.BillmastId +","+VoucherMidDS.BillMastTable+"."+VoucherMidDS.BillMastTableColumns.Dt +" As Date,"+VoucherMidDS.BillMastTable+"."+VoucherMidDS.BillMastTableColumns.BillNo +", "+
                "VoucherBillTypeGrp." + VoucherBillType.VoucherBillTypeTableColumns.Name +" as VctypeName,  billmast.un,billmast.ap,"+VoucherMidDS.VoucherTable +"."+VoucherMidDS.VoucherTableColumns.LocId +","+
                VoucherMidDS.VoucherTable + "." + VoucherMidDS.VoucherTableColumns.Dr + "," + VoucherMidDS.VoucherTable + "." + VoucherMidDS.VoucherTableColumns.Cr +
                "," + VoucherMidDS.BillMastTable + "." + VoucherMidDS.BillMastTableColumns.Mid + " ";

                query = query+" from billmast inner join "+VoucherMidDS.VoucherTable+
                " on "+VoucherMidDS.BillMastTable +"."+VoucherMidDS.BillMastTableColumns.BillmastId +" = "+VoucherMidDS.VoucherTable+"."+VoucherMidDS.VoucherTableColumns.BillmastId +" "+
                " left outer join VoucherBillTypeGrp ON " + VoucherMidDS.BillMastTable + "." + VoucherMidDS.BillMastTableColumns.VctypeId + " = VoucherBillTypeGrp." + VoucherBillType.VoucherBillTypeTableColumns.VoucherbilltypeId + " " +
                " where " + VoucherMidDS.VoucherTable + "." + VoucherMidDS.VoucherTableColumns.R + "= 0 and " + VoucherMidDS.VoucherTable + "." + VoucherMidDS.VoucherTableColumns.BillmastId +
                " in (select billmast."+VoucherMidDS.BillMastTableColumns.BillmastId +" from billmast where r=2 )" ;

            // A null filterString adds nothing; any other value is appended with AND and must be
            // valid SQL.
            if (filterString != null)
            {
                query = query + " AND " + filterString;
            }

            query = query + " order by "+VoucherMidDS.BillMastTable+"."+VoucherMidDS.BillMastTableColumns.Dt +","+VoucherMidDS.BillMastTable+"."+VoucherMidDS.BillMastTableColumns.Pfix +","+VoucherMidDS.BillMastTable+"."+VoucherMidDS.BillMastTableColumns.VcNo +","+VoucherMidDS.BillMastTable+"."+VoucherMidDS.BillMastTableColumns.Sfix;

            DataBase database = new DataBase();
            DataSet ds;
            using (IDbConnection myconnection = database.GetConnection())
            {
                ds = database.ExecuteDataset(myconnection, CommandType.Text, query); 
            }
            return ds;
        }

        /// <summary>
        /// Lists vouchers with R 0 that meet filterCondiSTring, adding the subtype name, AskPayMode
        /// and IsEnbPmode from VoucherBillType, Name from BillAdd and account fields from AcSub.
        /// The inner join drops vouchers whose VcTypeSubId has no VoucherBillType row. BillAdd is
        /// outer-joined and limited to R 0 in its ON clause, so a voucher with several such BillAdd
        /// rows appears once per row. Rows are sorted by Dt, TNO, Pfix, VcNo, Sfix.
        /// </summary>
        public DataSet getPostPendingList(string filterCondiSTring)
        {
            string query = "SELECT " + VoucherMidDS.BillMastTable + "." + VoucherMidDS.BillMastTableColumns.BillmastId + ", " + 
               "" + VoucherMidDS.BillMastTable + "." + VoucherMidDS.BillMastTableColumns.BillNo + ", "+
               "" + VoucherMidDS.BillMastTable + "." + VoucherMidDS.BillMastTableColumns.TotDr + "," +
               "" + VoucherMidDS.BillMastTable + "." + VoucherMidDS.BillMastTableColumns.VcNo + "" + 
               "," + VoucherMidDS.BillMastTable + "." + VoucherMidDS.BillMastTableColumns.VctypeId + "" +
               "," + VoucherMidDS.BillMastTable + "." + VoucherMidDS.BillMastTableColumns.VcTypeSubId + ","+
               "" + VoucherMidDS.BillAddTable + "." + VoucherMidDS.BillAddTableColumns.Name + "," +
               "" + VoucherMidDS.BillMastTable + "." + VoucherMidDS.BillmastTableColumns.Mid + "," + 
               "" + VoucherBillType.VoucherBillTypeTable + "." + VoucherBillType.VoucherBillTypeTableColumns.Name + " AS VcSubTypeName, "+
               "" + VoucherBillType.VoucherBillTypeTable + "." + VoucherBillType.VoucherBillTypeTableColumns.AskPayMode + ","+
               "" + VoucherBillType.VoucherBillTypeTable + "." + VoucherBillType.VoucherBillTypeTableColumns.IsEnbPmode + "," + 
                " " + AcSubDS.AcSubTable + "." + AcSubDS.AcSubTableColumns.AcPfix + "," + AcSubDS.AcSubTable + "." + AcSubDS.AcSubTableColumns.Account + ", " + AcSubDS.AcSubTable + "." + AcSubDS.AcSubTableColumns.PartyNo + ", " + AcSubDS.AcSubTable + "." + AcSubDS.AcSubTableColumns.MemberNo + " ," +
                "" + VoucherMidDS.BillMastTable + "." + VoucherMidDS.BillmastTableColumns.AcMastId + ","+
                "" + VoucherMidDS.BillMastTable + "." + VoucherMidDS.BillmastTableColumns.AcSubId + 
                " FROM " + VoucherMidDS.BillMastTable + " " + Settings.dbNoLockString + " " +
                " INNER JOIN " + VoucherBillType.VoucherBillTypeTable + " " + Settings.dbNoLockString + " ON " + VoucherMidDS.BillMastTable + "." + VoucherMidDS.BillmastTableColumns.VcTypeSubId + " = " + VoucherBillType.VoucherBillTypeTable + "." + VoucherBillType.VoucherBillTypeTableColumns.VoucherbilltypeId + " " +
               " LEFT OUTER JOIN " + VoucherMidDS.BillAddTable + " " + Settings.dbNoLockString + " ON " + VoucherMidDS.BillMastTable + "." + VoucherMidDS.BillmastTableColumns.BillmastId + " = " + VoucherMidDS.BillAddTable + "." + VoucherMidDS.BillAddTableColumns.BillMastId + " AND " + VoucherMidDS.BillAddTable + "." + VoucherMidDS.BillAddTableColumns.R + " =0 " +
               " LEFT OUTER JOIN " + AcSubDS.AcSubTable + " ON " + VoucherMidDS.BillMastTable + "." + VoucherMidDS.BillmastTableColumns.AcSubId + " = " + AcSubDS.AcSubTable + "." + AcSubDS.AcSubTableColumns.AcMastId + " " +
               " WHERE " + VoucherMidDS.BillMastTable + "." + VoucherMidDS.BillmastTableColumns.R + " =0 AND " + filterCondiSTring +
               " ORDER BY " + VoucherMidDS.BillMastTable + "." + VoucherMidDS.BillMastTableColumns.Dt + "," + VoucherMidDS.BillMastTable + "." + VoucherMidDS.BillmastTableColumns.TNO + "," + VoucherMidDS.BillMastTable + "." + VoucherMidDS.BillMastTableColumns.Pfix + "," + VoucherMidDS.BillMastTable + "." + VoucherMidDS.BillmastTableColumns.VcNo + "," + VoucherMidDS.BillMastTable + "." + VoucherMidDS.BillMastTableColumns.Sfix;

            DataBase database = new DataBase();
            DataSet ds;
            using (IDbConnection myconnection = database.GetConnection())
            {
                ds = database.ExecuteDataset(myconnection, CommandType.Text, query); 
            }
            return ds;

        }


        /// <summary>
        /// Uses the same columns, joins and order as getPostPendingList. It also leaves out any
        /// voucher whose id appears as RefBillmastId on a Billmastdet row with R 0.
        /// </summary>
        public DataSet getPostPendingListForAll(string filterCondiSTring)
        {
            string query = "SELECT " + VoucherMidDS.BillMastTable + "." + VoucherMidDS.BillMastTableColumns.BillmastId + ", " +
               "" + VoucherMidDS.BillMastTable + "." + VoucherMidDS.BillMastTableColumns.BillNo + ", " +
               "" + VoucherMidDS.BillMastTable + "." + VoucherMidDS.BillMastTableColumns.TotDr + "," +
               "" + VoucherMidDS.BillMastTable + "." + VoucherMidDS.BillMastTableColumns.VcNo + "" +
               "," + VoucherMidDS.BillMastTable + "." + VoucherMidDS.BillMastTableColumns.VctypeId + "" +
               "," + VoucherMidDS.BillMastTable + "." + VoucherMidDS.BillMastTableColumns.VcTypeSubId + "," +
               "" + VoucherMidDS.BillAddTable + "." + VoucherMidDS.BillAddTableColumns.Name + "," +
               "" + VoucherMidDS.BillMastTable + "." + VoucherMidDS.BillmastTableColumns.Mid + "," +
               "" + VoucherBillType.VoucherBillTypeTable + "." + VoucherBillType.VoucherBillTypeTableColumns.Name + " AS VcSubTypeName, " +
               "" + VoucherBillType.VoucherBillTypeTable + "." + VoucherBillType.VoucherBillTypeTableColumns.AskPayMode + "," +
               "" + VoucherBillType.VoucherBillTypeTable + "." + VoucherBillType.VoucherBillTypeTableColumns.IsEnbPmode + "," +
                " " + AcSubDS.AcSubTable + "." + AcSubDS.AcSubTableColumns.AcPfix + "," + AcSubDS.AcSubTable + "." + AcSubDS.AcSubTableColumns.Account + ", " + AcSubDS.AcSubTable + "." + AcSubDS.AcSubTableColumns.PartyNo + ", " + AcSubDS.AcSubTable + "." + AcSubDS.AcSubTableColumns.MemberNo + " ," +
                "" + VoucherMidDS.BillMastTable + "." + VoucherMidDS.BillmastTableColumns.AcMastId + "," +
                "" + VoucherMidDS.BillMastTable + "." + VoucherMidDS.BillmastTableColumns.AcSubId +
                " FROM " + VoucherMidDS.BillMastTable + " " + Settings.dbNoLockString + " " +
                " INNER JOIN " + VoucherBillType.VoucherBillTypeTable + " " + Settings.dbNoLockString + " ON " + VoucherMidDS.BillMastTable + "." + VoucherMidDS.BillmastTableColumns.VcTypeSubId + " = " + VoucherBillType.VoucherBillTypeTable + "." + VoucherBillType.VoucherBillTypeTableColumns.VoucherbilltypeId + " " +
               " LEFT OUTER JOIN " + VoucherMidDS.BillAddTable + " " + Settings.dbNoLockString + " ON " + VoucherMidDS.BillMastTable + "." + VoucherMidDS.BillmastTableColumns.BillmastId + " = " + VoucherMidDS.BillAddTable + "." + VoucherMidDS.BillAddTableColumns.BillMastId + " AND " + VoucherMidDS.BillAddTable + "." + VoucherMidDS.BillAddTableColumns.R + " =0 " +
               " LEFT OUTER JOIN " + AcSubDS.AcSubTable + " ON " + VoucherMidDS.BillMastTable + "." + VoucherMidDS.BillmastTableColumns.AcSubId + " = " + AcSubDS.AcSubTable + "." + AcSubDS.AcSubTableColumns.AcMastId + " " +
               " WHERE " + VoucherMidDS.BillMastTable + "." + VoucherMidDS.BillmastTableColumns.R + " =0 AND " + filterCondiSTring + 
               " AND " + VoucherMidDS.BillMastTable + "." + VoucherMidDS.BillmastTableColumns.BillmastId + " NOT IN(Select "+VoucherMidDS.BillmastdetTableColumns.RefBillmastId +" FROM "+VoucherMidDS.BillmastdetTable+" WHERE "+VoucherMidDS.BillmastdetTableColumns.R +" = 0) "+
               " ORDER BY " + VoucherMidDS.BillMastTable + "." + VoucherMidDS.BillMastTableColumns.Dt + "," + VoucherMidDS.BillMastTable + "." + VoucherMidDS.BillmastTableColumns.TNO + "," + VoucherMidDS.BillMastTable + "." + VoucherMidDS.BillMastTableColumns.Pfix + "," + VoucherMidDS.BillMastTable + "." + VoucherMidDS.BillmastTableColumns.VcNo + "," + VoucherMidDS.BillMastTable + "." + VoucherMidDS.BillMastTableColumns.Sfix;

            DataBase database = new DataBase();
            DataSet ds;
            using (IDbConnection myconnection = database.GetConnection())
            {
                ds = database.ExecuteDataset(myconnection, CommandType.Text, query); 
            }
            return ds;

        }

        /// <summary>
        /// Like getPostPendingList, but VcNo, VcTypeSubId, AcMastId and AcSubId are left out of the
        /// output. Results are restricted to subtypes with AskPayMode 1 and vouchers whose T is -1.
        /// </summary>
        public DataSet getPostedList(string filterCondiSTring)
        {
            string query = "SELECT " + VoucherMidDS.BillMastTable + "." + VoucherMidDS.BillMastTableColumns.BillmastId + ", " +
               "" + VoucherMidDS.BillMastTable + "." + VoucherMidDS.BillMastTableColumns.BillNo + ", " +
               "" + VoucherMidDS.BillMastTable + "." + VoucherMidDS.BillMastTableColumns.TotDr + "," +
               "" + VoucherMidDS.BillMastTable + "." + VoucherMidDS.BillMastTableColumns.VctypeId + "" + "," +
               "" + VoucherMidDS.BillAddTable + "." + VoucherMidDS.BillAddTableColumns.Name + "," +
               "" + VoucherMidDS.BillMastTable + "." + VoucherMidDS.BillmastTableColumns.Mid + "," + 
               "" + VoucherBillType.VoucherBillTypeTable + "." + VoucherBillType.VoucherBillTypeTableColumns.Name + " AS VcSubTypeName, " +
               "" + VoucherBillType.VoucherBillTypeTable + "." + VoucherBillType.VoucherBillTypeTableColumns.AskPayMode + "," +
               "" + VoucherBillType.VoucherBillTypeTable + "." + VoucherBillType.VoucherBillTypeTableColumns.IsEnbPmode + "," +                
               " " + AcSubDS.AcSubTable + "."+AcSubDS.AcSubTableColumns.AcPfix +","+AcSubDS.AcSubTable+"."+AcSubDS.AcSubTableColumns.Account +", "+AcSubDS.AcSubTable+"."+AcSubDS.AcSubTableColumns.PartyNo+", "+AcSubDS.AcSubTable+"."+AcSubDS.AcSubTableColumns.MemberNo +
                " FROM " + VoucherMidDS.BillMastTable + " " + Settings.dbNoLockString + " " +
                " INNER JOIN " + VoucherBillType.VoucherBillTypeTable + " " + Settings.dbNoLockString + " ON " + VoucherMidDS.BillMastTable + "." + VoucherMidDS.BillmastTableColumns.VcTypeSubId + " = " + VoucherBillType.VoucherBillTypeTable + "." + VoucherBillType.VoucherBillTypeTableColumns.VoucherbilltypeId + " " +
               " LEFT OUTER JOIN " + VoucherMidDS.BillAddTable + " " + Settings.dbNoLockString + " ON " + VoucherMidDS.BillMastTable + "." + VoucherMidDS.BillmastTableColumns.BillmastId + " = " + VoucherMidDS.BillAddTable + "." + VoucherMidDS.BillAddTableColumns.BillMastId + " AND " + VoucherMidDS.BillAddTable + "." + VoucherMidDS.BillAddTableColumns.R + " =0 " +
               " LEFT OUTER JOIN " + AcSubDS.AcSubTable + " ON " + VoucherMidDS.BillMastTable + "." + VoucherMidDS.BillmastTableColumns.AcSubId + " = " + AcSubDS.AcSubTable + "." + AcSubDS.AcSubTableColumns.AcMastId + " " +
               " WHERE "+VoucherBillType.VoucherBillTypeTable+"."+VoucherBillType.VoucherBillTypeTableColumns.AskPayMode +" = 1 and "+ VoucherMidDS.BillMastTable + "." + VoucherMidDS.BillmastTableColumns.R + " =0 " +
               " and "+VoucherMidDS.BillMastTable+"."+VoucherMidDS.BillmastTableColumns.T +" = -1 AND " + filterCondiSTring + 
               " ORDER BY " + VoucherMidDS.BillMastTable + "." + VoucherMidDS.BillMastTableColumns.Dt + "," + VoucherMidDS.BillMastTable + "." + VoucherMidDS.BillmastTableColumns.TNO + "," + VoucherMidDS.BillMastTable + "." + VoucherMidDS.BillMastTableColumns.Pfix + "," + VoucherMidDS.BillMastTable + "." + VoucherMidDS.BillmastTableColumns.VcNo + "," + VoucherMidDS.BillMastTable + "." + VoucherMidDS.BillMastTableColumns.Sfix;

            DataBase database = new DataBase();
            DataSet ds;
            using (IDbConnection myconnection = database.GetConnection())
            {
                ds = database.ExecuteDataset(myconnection, CommandType.Text, query);
            }
            return ds;
        }

        /// <summary>
        /// Returns the same output as getPostedList, but without the AskPayMode and T conditions,
        /// so any voucher with R 0 that meets the filter is returned.
        /// </summary>
        public DataSet getPostedAllVchList(string filterCondiSTring)
        {
            string query = "SELECT " + VoucherMidDS.BillMastTable + "." + VoucherMidDS.BillMastTableColumns.BillmastId + ", " +
              "" + VoucherMidDS.BillMastTable + "." + VoucherMidDS.BillMastTableColumns.BillNo + ", " +
              "" + VoucherMidDS.BillMastTable + "." + VoucherMidDS.BillMastTableColumns.TotDr + "," +
              "" + VoucherMidDS.BillMastTable + "." + VoucherMidDS.BillMastTableColumns.VctypeId + "" + "," +
              "" + VoucherMidDS.BillAddTable + "." + VoucherMidDS.BillAddTableColumns.Name + "," +
               "" + VoucherMidDS.BillMastTable + "." + VoucherMidDS.BillmastTableColumns.Mid + "," +
              "" + VoucherBillType.VoucherBillTypeTable + "." + VoucherBillType.VoucherBillTypeTableColumns.Name + " AS VcSubTypeName, " +
              "" + VoucherBillType.VoucherBillTypeTable + "." + VoucherBillType.VoucherBillTypeTableColumns.AskPayMode + "," +
              "" + VoucherBillType.VoucherBillTypeTable + "." + VoucherBillType.VoucherBillTypeTableColumns.IsEnbPmode + "," +
               " " + AcSubDS.AcSubTable + "." + AcSubDS.AcSubTableColumns.AcPfix + "," + AcSubDS.AcSubTable + "." + AcSubDS.AcSubTableColumns.Account + ", " + AcSubDS.AcSubTable + "." + AcSubDS.AcSubTableColumns.PartyNo + ", " + AcSubDS.AcSubTable + "." + AcSubDS.AcSubTableColumns.MemberNo +
               " FROM " + VoucherMidDS.BillMastTable + " " + Settings.dbNoLockString + " " +
               " INNER JOIN " + VoucherBillType.VoucherBillTypeTable + " " + Settings.dbNoLockString + " ON " + VoucherMidDS.BillMastTable + "." + VoucherMidDS.BillmastTableColumns.VcTypeSubId + " = " + VoucherBillType.VoucherBillTypeTable + "." + VoucherBillType.VoucherBillTypeTableColumns.VoucherbilltypeId + " " +
              " LEFT OUTER JOIN " + VoucherMidDS.BillAddTable + " " + Settings.dbNoLockString + " ON " + VoucherMidDS.BillMastTable + "." + VoucherMidDS.BillmastTableColumns.BillmastId + " = " + VoucherMidDS.BillAddTable + "." + VoucherMidDS.BillAddTableColumns.BillMastId + " AND " + VoucherMidDS.BillAddTable + "." + VoucherMidDS.BillAddTableColumns.R + " =0 " +
               " LEFT OUTER JOIN " + AcSubDS.AcSubTable + " ON " + VoucherMidDS.BillMastTable + "." + VoucherMidDS.BillmastTableColumns.AcSubId + " = " + AcSubDS.AcSubTable + "." + AcSubDS.AcSubTableColumns.AcMastId + " " +
               " WHERE " + VoucherMidDS.BillMastTable + "." + VoucherMidDS.BillmastTableColumns.R + " =0 AND " + filterCondiSTring +
               " ORDER BY " + VoucherMidDS.BillMastTable + "." + VoucherMidDS.BillMastTableColumns.Dt + "," + VoucherMidDS.BillMastTable + "." + VoucherMidDS.BillmastTableColumns.TNO + "," + VoucherMidDS.BillMastTable + "." + VoucherMidDS.BillMastTableColumns.Pfix + "," + VoucherMidDS.BillMastTable + "." + VoucherMidDS.BillMastTableColumns.VcNo + "," + VoucherMidDS.BillMastTable + "." + VoucherMidDS.BillMastTableColumns.Sfix;

            DataBase database = new DataBase();
            DataSet ds;
            using (IDbConnection myconnection = database.GetConnection())
            {
                ds = database.ExecuteDataset(myconnection, CommandType.Text, query);
            }
            return ds;
        }


        /// <summary>
        /// Returns R and T for one voucher without filtering on them, so callers can read the state
        /// of a voucher in any state. The table is empty when the id is unknown.
        /// </summary>
        public DataSet getRandTState(string billmastID)
        {
            string query = "SELECT "+VoucherMidDS.BillMastTableColumns.R +","+VoucherMidDS.BillMastTableColumns.T +" FROM "+VoucherMidDS.BillMastTable+" "+Settings.dbNoLockString+" "+
                " WHERE "+VoucherMidDS.BillMastTableColumns.BillmastId+" ='"+escapeSql(billmastID)+"'";

            
            DataBase database = new DataBase();
            DataSet ds;
            using (IDbConnection myconnection = database.GetConnection())
            {
                ds = database.ExecuteDataset(myconnection, CommandType.Text, query); 
            }
            return ds;
        }


        /// <summary>
        /// Counts BillMast rows that meet filterString, which forms the whole WHERE clause; no R or
        /// T test is added.
        /// </summary>
        public int getTotVouchers(string filterString)
        {
            string strSql = "select count(billmastid) from billmast where " + filterString;
            object obj;
            DataBase database = new DataBase();
            using (IDbConnection myConnection = database.GetConnection())
            {
                obj = database.ExecuteScalar(myConnection, CommandType.Text, strSql);
            }
            // A null result becomes 0; otherwise the count is parsed as an int.
            return obj == null ? 0 : int.Parse(obj.ToString());

        }


        /// <summary>
        /// Sums Dr over voucher lines with R and T both 0 and VctypeID '#2' that meet filerString.
        /// With both connection and transaction null, it opens its own connection. With only a
        /// transaction, it runs inside that transaction and sees its uncommitted rows. When a
        /// connection is given, that connection is used and mytran is ignored.
        /// </summary>
        public decimal getTotCashDr(string filerString, IDbConnection myconnection, IDbTransaction mytran)
        {
            string strSql = "select SUM(DR) AS TOTDR from Voucher " + Settings.dbNoLockString +
                            " WHERE R = 0 AND T = 0 AND VctypeID ='#2' AND " + filerString;
            object obj;
            DataBase database = new DataBase();
            if (myconnection == null && mytran == null)
            {
                using (IDbConnection conn = database.GetConnection())
                {
                    obj = database.ExecuteScalar(conn, CommandType.Text, strSql);
                }
            }
            else
            {
                if (myconnection == null)
                {
                    obj = database.ExecuteScalar(mytran, CommandType.Text, strSql);
                }
                else
                {
                    obj = database.ExecuteScalar(myconnection, CommandType.Text, strSql);
                }
            }

            // SUM over no matching lines is NULL, which is reported here as 0.
            return (obj == null || obj == DBNull.Value) ? 0 : decimal.Parse(obj.ToString());
        }
        
        
        /// <summary>
        /// The credit counterpart of getTotCashDr: it sums Cr over '#1' voucher lines, with the
        /// same choice between its own connection, the transaction and a given connection. The
        /// alias TOTDR has no effect, since only the scalar is read.
        /// </summary>
        public decimal getTotCashCr(string filerString, IDbConnection myconnection, IDbTransaction mytran)
        {
            string strSql = "select SUM(CR) AS TOTDR from Voucher " + Settings.dbNoLockString +
            " WHERE R = 0 AND T = 0 AND VctypeID ='#1' AND " + filerString;

            object obj;
            DataBase database = new DataBase();
            if(myconnection == null && mytran == null)
            { 
                using (IDbConnection conn = database.GetConnection())
                {
                    obj = database.ExecuteScalar(conn, CommandType.Text, strSql);
                }
            }
            else
            {
                if(myconnection == null)
                {
                    obj = database.ExecuteScalar(mytran, CommandType.Text, strSql);   
                }
                else
                {
                    obj = database.ExecuteScalar(myconnection, CommandType.Text, strSql); 
                }
            }            
            
            return (obj == null || obj == DBNull.Value) ? 0 : decimal.Parse(obj.ToString());
        }


        /// <summary>
        /// Sums Cr over '#1' voucher lines whose AcMastId equals AcHeadId and whose AcSub row has R
        /// and T both 0. Lines without a matching AcSub row are dropped by the inner join.
        /// Connection handling is the same as in getTotCashDr.
        /// </summary>
        public decimal getTotCashCrPartyWise(string filerString, IDbConnection myconnection, IDbTransaction mytran)
        {
            string strSql = "select SUM("+VoucherMidDS.VoucherTable +"."+VoucherMidDS.VoucherTableColumns.Cr +") AS TOTCR from Voucher " + Settings.dbNoLockString +
                " inner join "+AcSubDS.AcSubTable +" on "+VoucherMidDS.VoucherTable+"."+VoucherMidDS.VoucherTableColumns.AcSubId +" = "+AcSubDS.AcSubTable+"."+AcSubDS.AcSubTableColumns.AcMastId +" "+
            " WHERE "+VoucherMidDS.VoucherTable+"."+ VoucherMidDS.VoucherTableColumns.R + " = 0 AND "+VoucherMidDS.VoucherTable+"."+VoucherMidDS.VoucherTableColumns.T +" = 0 " +
                " AND "+VoucherMidDS.VoucherTable+"."+VoucherMidDS.VoucherTableColumns.VctypeId +" ='#1'"+
                " AND "+VoucherMidDS.VoucherTable+"."+VoucherMidDS.VoucherTableColumns.AcMastId +"="+VoucherMidDS.VoucherTable+"."+VoucherMidDS.VoucherTableColumns.AcHeadId +
                " and "+AcSubDS.AcSubTable+"."+AcSubDS.AcSubTableColumns.R +" = 0 and "+AcSubDS.AcSubTable+"."+AcSubDS.AcSubTableColumns.T +"=0 and " + filerString;

            object obj;
            DataBase database = new DataBase();
            if (myconnection == null && mytran == null)
            {
                using (IDbConnection conn = database.GetConnection())
                {
                    obj = database.ExecuteScalar(conn, CommandType.Text, strSql);
                }
            }
            else
            {
                if (myconnection == null)
                {
                    obj = database.ExecuteScalar(mytran, CommandType.Text, strSql);
                }
                else
                {
                    obj = database.ExecuteScalar(myconnection, CommandType.Text, strSql);
                }
            }

            return (obj == null || obj == DBNull.Value) ? 0 : decimal.Parse(obj.ToString());
        }

        /// <summary>
        /// The debit counterpart of getTotCashCrPartyWise, for '#2' lines, with the same AcMastId =
        /// AcHeadId and AcSub conditions.
        /// </summary>
        public decimal getTotCashDrPartyWise(string filerString, IDbConnection myconnection, IDbTransaction mytran)
        {
            string strSql = "select SUM(" + VoucherMidDS.VoucherTable + "." + VoucherMidDS.VoucherTableColumns.Dr + ") AS TOTDR from Voucher " + Settings.dbNoLockString +
                " inner join " + AcSubDS.AcSubTable + " on " + VoucherMidDS.VoucherTable + "." + VoucherMidDS.VoucherTableColumns.AcSubId + " = " + AcSubDS.AcSubTable + "." + AcSubDS.AcSubTableColumns.AcMastId + " " +
            " WHERE " + VoucherMidDS.VoucherTable + "." + VoucherMidDS.VoucherTableColumns.R + " = 0 AND " + VoucherMidDS.VoucherTable + "." + VoucherMidDS.VoucherTableColumns.T + " = 0 " +
                " AND " + VoucherMidDS.VoucherTable + "." + VoucherMidDS.VoucherTableColumns.VctypeId + " ='#2'" +
                " AND " + VoucherMidDS.VoucherTable + "." + VoucherMidDS.VoucherTableColumns.AcMastId + "=" + VoucherMidDS.VoucherTable + "." + VoucherMidDS.VoucherTableColumns.AcHeadId +
                " and " + AcSubDS.AcSubTable + "." + AcSubDS.AcSubTableColumns.R + " = 0 and " + AcSubDS.AcSubTable + "." + AcSubDS.AcSubTableColumns.T + "=0 and " + filerString;

            object obj;
            DataBase database = new DataBase();
            if (myconnection == null && mytran == null)
            {
                using (IDbConnection conn = database.GetConnection())
                {
                    obj = database.ExecuteScalar(conn, CommandType.Text, strSql);
                }
            }
            else
            {
                if (myconnection == null)
                {
                    obj = database.ExecuteScalar(mytran, CommandType.Text, strSql);
                }
                else
                {
                    obj = database.ExecuteScalar(myconnection, CommandType.Text, strSql);
                }
            }

            return (obj == null || obj == DBNull.Value) ? 0 : decimal.Parse(obj.ToString());
        }


        /// <summary>
        /// Like getTotCashCrPartyWise, but without the AcMastId = AcHeadId condition, so lines
        /// posted under any head count as long as their AcSub row has R and T 0.
        /// </summary>
        public decimal getTotCashCrCtrlAcPartyWise(string filerString, IDbConnection myconnection, IDbTransaction mytran)
        {
            string strSql = "select SUM(" + VoucherMidDS.VoucherTable + "." + VoucherMidDS.VoucherTableColumns.Cr + ") AS TOTCR from Voucher " + Settings.dbNoLockString +
                " inner join " + AcSubDS.AcSubTable + " on " + VoucherMidDS.VoucherTable + "." + VoucherMidDS.VoucherTableColumns.AcSubId + " = " + AcSubDS.AcSubTable + "." + AcSubDS.AcSubTableColumns.AcMastId + " " +
            " WHERE " + VoucherMidDS.VoucherTable + "." + VoucherMidDS.VoucherTableColumns.R + " = 0 AND " + VoucherMidDS.VoucherTable + "." + VoucherMidDS.VoucherTableColumns.T + " = 0 " +
                " AND " + VoucherMidDS.VoucherTable + "." + VoucherMidDS.VoucherTableColumns.VctypeId + " ='#1'" +                 
                " and " + AcSubDS.AcSubTable + "." + AcSubDS.AcSubTableColumns.R + " = 0 and " + AcSubDS.AcSubTable + "." + AcSubDS.AcSubTableColumns.T + "=0 and " + filerString;

            object obj;
            DataBase database = new DataBase();
            if (myconnection == null && mytran == null)
            {
                using (IDbConnection conn = database.GetConnection())
                {
                    obj = database.ExecuteScalar(conn, CommandType.Text, strSql);
                }
            }
            else
            {
                if (myconnection == null)
                {
                    obj = database.ExecuteScalar(mytran, CommandType.Text, strSql);
                }
                else
                {
                    obj = database.ExecuteScalar(myconnection, CommandType.Text, strSql);
                }
            }

            return (obj == null || obj == DBNull.Value) ? 0 : decimal.Parse(obj.ToString());
        }

        /// <summary>
        /// Sums dr over voloandet rows with r 0 and elementid '#INT-REBATE' for one voucher,
        /// returning 0 when there are none.
        /// </summary>
        public decimal getRebateAmountByBillmastId(string billmastId)
        {
            string strSql = "select sum(dr) from voloandet where r = 0 and elementid = '#INT-REBATE' and billmastid ='"+escapeSql(billmastId)+"'";

            object obj;
            DataBase database = new DataBase();
            
            using (IDbConnection conn = database.GetConnection())
            {
                obj = database.ExecuteScalar(conn, CommandType.Text, strSql);
            }
            return (obj == null || obj == DBNull.Value) ? 0 : decimal.Parse(obj.ToString());
        }

        /// <summary>
        /// Runs a statement built by the caller on its own connection, outside any transaction, and
        /// returns true on success. On failure it throws a new Exception carrying only the message,
        /// so the original exception's type and stack trace are not attached.
        /// </summary>
        public bool UpdateLineNarration(string updteString)
        {
            DataBase database = new DataBase();
            try
            {
                using (IDbConnection conn = database.GetConnection())
                {
                    database.ExecuteNonQuery(conn, CommandType.Text, updteString);
                }
                return true;
            }
            catch(Exception e)
            {                
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// Passes a null connection, so the other overload opens and disposes its own.
        /// </summary>
        public DataSet getVoMastSetByBillmastID(string billmastid)
        {
            return getVoMastSetByBillmastID(billmastid, null);
        }

        /// <summary>
        /// Returns the header type fields and each VoMast line of one voucher. Only VoMast's R and
        /// T are tested, so lines come back even when the BillMast row's own R is not 0. A null
        /// myconnection opens and disposes a private connection; a given connection is used as it
        /// is.
        /// </summary>
        public DataSet getVoMastSetByBillmastID(string billmastid, IDbConnection myconnection)
        {
            string strSql = "SELECT Billmast."+VoucherMidDS.BillmastTableColumns.VctypeId+", Billmast."+VoucherMidDS.BillmastTableColumns.VcTypeSubId+","+ 
                "Billmast."+ VoucherMidDS.BillmastTableColumns.mid +","+
                "Billmast."+  VoucherMidDS.BillmastTableColumns.VoFormType +"," +
                ""+VoucherMidDS.VomastTable+"."+VoucherMidDS.VomastTableColumns.AcMastId +","+VoucherMidDS.VomastTable+"."+VoucherMidDS.VomastTableColumns.AcHeadId +","+VoucherMidDS.VomastTable+"."+VoucherMidDS.VomastTableColumns.AcSubid +"," +
                ""+VoucherMidDS.VomastTable+"."+VoucherMidDS.VomastTableColumns.VoTrTypeId +","+VoucherMidDS.VomastTable+"."+VoucherMidDS.VomastTableColumns.VoTrTypeSubID +", "+VoucherMidDS.VomastTable+"."+VoucherMidDS.VomastTableColumns.Amount +"," +
                ""+VoucherMidDS.VomastTable+"."+VoucherMidDS.VomastTableColumns.DrCrType +","+VoucherMidDS.VomastTable+"."+VoucherMidDS.VomastTableColumns.ElementId +","+VoucherMidDS.VomastTable+"."+VoucherMidDS.VomastTableColumns.LocId +" " +
                "FROM "+VoucherMidDS.BillMastTable+" "+
                "INNER JOIN "+VoucherMidDS.VomastTable+" ON BILLMAST."+VoucherMidDS.BillmastTableColumns.BillmastId +" = VOMAST."+VoucherMidDS.VomastTableColumns.BillmastId +" " +
                "WHERE "+VoucherMidDS.VomastTable+"."+VoucherMidDS.VomastTableColumns.R +" = 0 AND "+VoucherMidDS.VomastTable+"."+VoucherMidDS.VomastTableColumns.T +" = 0 " +
                "AND BILLMAST."+VoucherMidDS.BillmastTableColumns.BillmastId +" ='"+escapeSql(billmastid) +"'";

            DataSet ds;
            DataBase database = new DataBase();
            if (myconnection == null)
            {
                using (IDbConnection conn = database.GetConnection())
                {
                    ds = database.ExecuteDataset(conn, CommandType.Text, strSql);
                }
            }
            else
            {
                ds = database.ExecuteDataset(myconnection, CommandType.Text, strSql);
            }

            return ds;

        }

        /// <summary>
        /// Looks up the billmastid stored on a DigiTran row with r and t 0 for an external code. A
        /// null result becomes an empty string. A given connection is used instead of opening a new
        /// one.
        /// </summary>
        public string getBillmastIDByExtCode(string extcode, IDbConnection myconnection)
        {
            string strSql = "select billmastid from DigiTran " + Settings.dbNoLockString + " where r=0 and t=0 and ExtCode ='" + escapeSql(extcode) + "'";
            object obj;
            DataBase database = new DataBase();
            if (myconnection == null)
            {
                using (IDbConnection conn = database.GetConnection())
                {
                    obj = database.ExecuteScalar(conn, CommandType.Text, strSql);
                }
            }
            else
            {
                obj = database.ExecuteScalar(myconnection, CommandType.Text, strSql);
            }

            return obj == null ? string.Empty : obj.ToString();
        }


    }
}
