/*
 * Attaches the PaySalTrDet table to a caller's DataSet and appends eight extra columns to it.
 * addPaySalTrDetTables does both steps in one call. addPaySalTrDetDummyCols can also be used on
 * its own, on a table that is already present.
 */
using System;
using System.Data;

namespace Mid.DS
{
    public class PaySalAdjTables
    {   
        public void addPaySalTrDetTables(DataSet sourceDataSet)
        {   
            Schema schema = new Schema();

            sourceDataSet.Tables.Add(schema.paySalTrDet());            
            // The lookup by name assumes paySalTrDet() names its table PaySalTrDet; if it does
            // not, the indexer yields null and the call below fails.
            addPaySalTrDetDummyCols(sourceDataSet.Tables["PaySalTrDet"]);
        }

        /// <summary>
        /// Adding a column whose name the table already has throws DuplicateNameException, so this
        /// can run only once per table. Rows already in the table take each new column's default.
        /// </summary>
        public void addPaySalTrDetDummyCols(DataTable dtbl)
        {   
            DataColumn dCol;            
                   

            dCol = new DataColumn("EmpNo");
            dCol.DataType = System.Type.GetType("System.String");
            dCol.AllowDBNull = true;
            dtbl.Columns.Add(dCol);

            dCol = new DataColumn("Name");
            dCol.DataType = System.Type.GetType("System.String");
            dCol.AllowDBNull = true;
            dtbl.Columns.Add(dCol);

            dCol = new DataColumn("AcParentName");
            dCol.DataType = System.Type.GetType("System.String");
            dCol.AllowDBNull = true;
            dtbl.Columns.Add(dCol);

            dCol = new DataColumn("Account");
            dCol.DataType = System.Type.GetType("System.String");
            dCol.AllowDBNull = true;
            dtbl.Columns.Add(dCol);

            dCol = new DataColumn("AcSuperId");
            dCol.DataType = System.Type.GetType("System.String");
            dCol.AllowDBNull = true;
            dtbl.Columns.Add(dCol);   


            // This is the only non-null column added here; because it defaults to 0, rows that
            // never set it still pass the constraint.
            dCol = new DataColumn("RcptAdjOrder");
            dCol.DataType = System.Type.GetType("System.Int16");
            dCol.AllowDBNull = false;
            dCol.DefaultValue = 0;
            dtbl.Columns.Add(dCol);

            dCol = new DataColumn("PayDeptId");
            dCol.DataType = System.Type.GetType("System.String");
            dCol.AllowDBNull = true;
            dtbl.Columns.Add(dCol);

            dCol = new DataColumn("PaySubDeptId");
            dCol.DataType = System.Type.GetType("System.String");
            dCol.AllowDBNull = true;
            dtbl.Columns.Add(dCol);            
        }
      
    }
}
