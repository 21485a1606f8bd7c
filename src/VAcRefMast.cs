/*
 * Applies the same flag-and-delete pass to the AcRefMast table for one voucher. Rows of that
 * VoMastId first lose their PostFlag, each VAcRefMastChild then updates or creates a row and marks
 * it, and rows left unmarked are deleted. billDt from the parent object is copied into every row.
 */
using System;
using System.Data;
using BusinessRules;

namespace Mid
{

    public class VAcRefMast
    {
        public string voMastID;
        public string billDt;

        public VAcRefMastChildRows vAcRefMastChildRows = new VAcRefMastChildRows();

        /// <summary>
        /// Example: stored rows X and Y with a single child X leave X updated and Y deleted. An
        /// empty child list deletes every undeleted row of the voucher.
        /// </summary>
        public void prepareAcRefMast(DataSet myParaDS, VAcRefMast vAcRefMast)
        {
            // First setting flag to false for all posted row either to be modified or deleted...
            DataRow myDataRow;
            DataRow[] rowsToDelete = myParaDS.Tables["AcRefMast"].Select("VoMastId ='" + vAcRefMast.voMastID + "'");
            if (rowsToDelete.Length > 0)
            {
                foreach (DataRow R in rowsToDelete)
                {
                    // Already deleted rows are left alone, because writing to them would throw.
                    if (R.RowState == DataRowState.Deleted) { }
                    else R["PostFlag"] = 0;
                }
            }
            if (vAcRefMast != null)
            {
                foreach (VAcRefMastChild vAcRefMastChild in vAcRefMast.vAcRefMastChildRows)
                {
                    // A child id not present in the table leads to a new row with a generated
                    // AcRefMastId.
                    myDataRow = myParaDS.Tables["AcRefMast"].Rows.Find(vAcRefMastChild.acRefMastId);
                    if (myDataRow == null)
                    {
                        myDataRow = myParaDS.Tables["AcRefMast"].NewRow();
                        myDataRow["AcRefMastId"] = BusinessHelper.NewPrimaryID("AcRefMast");
                        myParaDS.Tables["AcRefMast"].Rows.Add(myDataRow);
                    }
                    myDataRow["PostFlag"] = 1;
                    if (string.IsNullOrEmpty(vAcRefMast.voMastID)) myDataRow["VoMastId"] = DBNull.Value;
                    else myDataRow["VoMastId"] = vAcRefMast.voMastID;
                    if (string.IsNullOrEmpty(vAcRefMast.billDt)) myDataRow["billDt"] = DBNull.Value;
                    else myDataRow["billDt"] = vAcRefMast.billDt;
                    if (string.IsNullOrEmpty(vAcRefMastChild.acmastId)) myDataRow["AcmastId"] = DBNull.Value;
                    else myDataRow["AcmastId"] = vAcRefMastChild.acmastId;
                    if (string.IsNullOrEmpty(vAcRefMastChild.acHeadId)) myDataRow["acHeadId"] = DBNull.Value;
                    else myDataRow["acHeadId"] = vAcRefMastChild.acHeadId;
                    if (string.IsNullOrEmpty(vAcRefMastChild.acSubId)) myDataRow["acSubId"] = DBNull.Value;
                    else myDataRow["acSubId"] = vAcRefMastChild.acSubId;
                    // refNo differs from the other strings here: a blank value is stored as an
                    // empty string, not DBNull.
                    if (string.IsNullOrEmpty(vAcRefMastChild.refNo)) myDataRow["refNo"] = String.Empty;
                    else myDataRow["refNo"] = vAcRefMastChild.refNo;
                    if (string.IsNullOrEmpty(vAcRefMastChild.voucherid)) myDataRow["voucherid"] = DBNull.Value;
                    else myDataRow["voucherid"] = vAcRefMastChild.voucherid;
                }
            }
            // Now removing all the remaining rows, because they were not changed.
            rowsToDelete = myParaDS.Tables["AcRefMast"].Select("VomastId ='" + vAcRefMast.voMastID + "' And PostFlag = 0");
            if (rowsToDelete.Length > 0) SmUtils.TableHelper.deleteRows(rowsToDelete);
        }
    }

    /// <summary>
    /// Per-row values. acRefMastId locates an existing row, and prepareAcRefMast copies acmastId,
    /// acHeadId, acSubId, refNo and voucherid into it.
    /// </summary>
    public class VAcRefMastChild
    {
        public string acRefMastId;
        public string acmastId;
        public string acHeadId;
        public string acSubId;
        public string refNo;
        public string dueDt;
        public string voucherid; 
        public string conAcmastId;
    }

    /// <summary>
    /// Typed list walked by prepareAcRefMast. Add and the read-only indexer work with
    /// VAcRefMastChild items.
    /// </summary>
    public class VAcRefMastChildRows : System.Collections.CollectionBase
    {
        public virtual void Add(VAcRefMastChild vAcRefMastChild)
        {
            List.Add(vAcRefMastChild);
        }

        public virtual VAcRefMastChild this[int Index]
        {
            get
            {
                return (VAcRefMastChild)List[Index];
            }
        }
    }
}
