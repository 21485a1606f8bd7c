/*
 * Brings the AcRefDet table of a dataset into line with an in-memory list of child entries for one
 * voucher, keyed by VoMastId. prepareAcRefDet works in three steps. It clears PostFlag on the
 * voucher's stored rows, sets it again on each row it updates or creates from a child, and then
 * deletes the rows still unmarked. VAcRefDetChild holds the per-row values, and VAcRefDetChildRows
 * is the typed list the loop walks.
 */
using System;
using System.Data;
using BusinessRules;

namespace Mid
{

    public class VAcRefDet
    {
        /// <summary>
        /// Key that scopes both the first select and the final delete. It is also written into each
        /// row, with an empty value stored as DBNull.
        /// </summary>
        public string voMastID;
        public string dt;

        public VAcRefDetChildRows vAcRefDetChildRows = new VAcRefDetChildRows();

        /// <summary>
        /// Works on the passed vAcRefDet, not on this instance's fields. For example, with rows A,
        /// B and C stored for the voucher and children A and D, A is updated, D is added under a
        /// new id, and B and C are deleted.
        /// </summary>
        public void prepareAcRefDet(DataSet myParaDS, VAcRefDet vAcRefDet)
        {
            // First setting flag to false for all posted row either to be modified or deleted...
            DataRow myDataRow;
            DataRow[] rowsToDelete = myParaDS.Tables["AcRefDet"].Select("VoMastId ='" + vAcRefDet.voMastID + "'");
            if (rowsToDelete.Length > 0)
            {
                foreach (DataRow R in rowsToDelete)
                {
                    // Deleted rows are skipped, since ADO.NET throws when a field of a deleted row
                    // is written.
                    if (R.RowState == DataRowState.Deleted) { }
                    else R["PostFlag"] = 0;
                }
            }
            if (vAcRefDet != null)
            {
                foreach (VAcRefDetChild vAcRefDetChild in vAcRefDet.vAcRefDetChildRows)
                {
                    // Rows.Find needs a primary key on AcRefDet. A child whose id is not found
                    // gets a new row with a freshly generated id, not the child's own id.
                    myDataRow = myParaDS.Tables["AcRefDet"].Rows.Find(vAcRefDetChild.acRefDetId);
                    if (myDataRow == null)
                    {
                        myDataRow = myParaDS.Tables["AcRefDet"].NewRow();
                        myDataRow["acRefDetId"] = BusinessHelper.NewPrimaryID("AcRefDet");
                        myParaDS.Tables["AcRefDet"].Rows.Add(myDataRow);
                    }
                    // Marking the row keeps it out of the delete at the end.
                    myDataRow["PostFlag"] = 1;
                    if (string.IsNullOrEmpty(vAcRefDet.voMastID)) myDataRow["VoMastId"] = DBNull.Value;
                    else myDataRow["VoMastId"] = vAcRefDet.voMastID;

                    if (string.IsNullOrEmpty(vAcRefDet.dt)) myDataRow["dt"] = DBNull.Value;
                    else myDataRow["dt"] = vAcRefDet.dt;
                    if (string.IsNullOrEmpty(vAcRefDetChild.acRefMastid)) myDataRow["acRefMastid"] = DBNull.Value;
                    else myDataRow["acRefMastid"] = vAcRefDetChild.acRefMastid;
                    if (string.IsNullOrEmpty(vAcRefDetChild.acMastId)) myDataRow["acMastId"] = DBNull.Value;
                    else myDataRow["acMastId"] = vAcRefDetChild.acMastId;
                    if (string.IsNullOrEmpty(vAcRefDetChild.acSubId)) myDataRow["acSubId"] = DBNull.Value;
                    else myDataRow["acSubId"] = vAcRefDetChild.acSubId;
                    // Amount columns are copied as they are, zero included; only the string
                    // columns map an empty value to DBNull.
                    myDataRow["dr"] = vAcRefDetChild.dr;
                    myDataRow["cr"] = vAcRefDetChild.cr;

                    myDataRow["TDSDr"] = vAcRefDetChild.tDSDr;
                    myDataRow["TDSCr"] = vAcRefDetChild.tDSCr;

                    myDataRow["SurChargeDr"] = vAcRefDetChild.surChargeDr;
                    myDataRow["SurChargeCr"] = vAcRefDetChild.SurChargeCr;

                    myDataRow["CessDr"] = vAcRefDetChild.cessDr;
                    myDataRow["CessCr"] = vAcRefDetChild.cessCr;

                    if (string.IsNullOrEmpty(vAcRefDetChild.voucherid)) myDataRow["voucherid"] = DBNull.Value;
                    else myDataRow["voucherid"] = vAcRefDetChild.voucherid;
                    myDataRow["refType"] = vAcRefDetChild.refType;
                    if (string.IsNullOrEmpty(vAcRefDetChild.acHeadId)) myDataRow["acHeadId"] = DBNull.Value;
                    else myDataRow["acHeadId"] = vAcRefDetChild.acHeadId;
                    if (string.IsNullOrEmpty(vAcRefDetChild.conAcmastId)) myDataRow["conAcmastId"] = DBNull.Value;
                    else myDataRow["conAcmastId"] = vAcRefDetChild.conAcmastId;
                }
            }
            // Now removing all the remaining rows, because they were not changed.
            rowsToDelete = myParaDS.Tables["AcRefDet"].Select("VomastId ='" + vAcRefDet.voMastID + "' And PostFlag = 0");
            // Only rows the loop did not touch are still at PostFlag 0, so these are the ones
            // removed.
            if (rowsToDelete.Length > 0) SmUtils.TableHelper.deleteRows(rowsToDelete);
        }
    }

    /// <summary>
    /// Values for one AcRefDet row. acRefDetId is used only to find an existing row.
    /// </summary>
    public class VAcRefDetChild
    {
        public string acRefDetId;
        public string acRefMastid;
        public string acMastId;
        public string acSubId;
        public decimal dr;
        public decimal cr;
        public decimal surChargeDr;
        public decimal SurChargeCr;
        public decimal cessDr;
        public decimal cessCr;
        public decimal tDSDr;
        public decimal tDSCr;
        public string voucherid;
        public int refType;
        public string acHeadId;
        public string conAcmastId;
    }

    /// <summary>
    /// Typed wrapper over CollectionBase. Add stores an item, and the read-only indexer casts it
    /// back to VAcRefDetChild.
    /// </summary>
    public class VAcRefDetChildRows : System.Collections.CollectionBase
    {
        public virtual void Add(VAcRefDetChild vAcRefDetChild)
        {
            List.Add(vAcRefDetChild);
        }

        public virtual VAcRefDetChild this[int Index]
        {
            get
            {
                return (VAcRefDetChild)List[Index];
            }
        }
    }
}
