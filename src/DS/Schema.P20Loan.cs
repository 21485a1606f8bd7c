/*
 * Builds five empty in-memory table layouts, P20Loan1 through P20Loan5, each returned as a new
 * System.Data.DataTable. Every method follows the same sequence. It creates the named table and
 * adds a string key column named after the table plus "ID". It then adds the same eleven shared
 * columns (R, T, SlNo, LocID, EDt, PhID, TNo, P20MastId, PrintOrder, DescriptionID, Description),
 * followed by its own count and amount columns, and finally makes the key column the primary key.
 * The methods share no state, so they can be called in any order and any number of times, and each
 * call yields an independent table. P20Loan3 and P20Loan4 end up with identical column lists and
 * differ only in the table name and the key column name.
 */
using System;
using System.Data;
namespace Mid.DS
{
    partial class Schema
    {
        /// <summary>
        /// Returns the P20Loan1 layout with 20 columns: the key at index 0, the eleven shared
        /// columns at indexes 1 to 11, then eight balance columns (OpBalAmt, IssueAmt, IssueNo,
        /// RcvAmt, ClBalNo, ClBalAmt, OdAmt, OdNo) at indexes 12 to 19. Callers that read columns
        /// by position depend on this order.
        /// </summary>
        public DataTable p20Loan1()
        {
            // The table name is the one a DataSet uses to hold the table, and a DataSet refuses a
            // second table with the same name and namespace. A given DataSet can therefore hold
            // only one table from this method even though each call returns a new object.
            DataTable loan1 = new DataTable("P20Loan1");
            // The key column has no default. Because it becomes the primary key, every row must
            // carry a non-null value that no other row in the table uses. For example, adding two
            // rows whose key is "A" makes the second Rows.Add throw a ConstraintException.
            DataColumn dc = new DataColumn("P20Loan1ID");
            // Type.GetType with a full core type name such as "System.String" resolves to the same
            // type as typeof(string). Every column in this file takes its type this way.
            dc.DataType = System.Type.GetType("System.String");
            dc.AllowDBNull = false;
            loan1.Columns.Add(dc);
            // R is Int16, not nullable, and defaults to 0. A row made with NewRow already holds 0
            // here, so it passes the not-null rule even if the caller never assigns R.
            DataColumn drR = new DataColumn("R");
            drR.DataType = System.Type.GetType("System.Int16");
            drR.AllowDBNull = false;
            // DataType is assigned before DefaultValue so that the integer literal 0 is stored as
            // a value of the column's own type, here Int16. The same order is kept for every
            // defaulted column below.
            drR.DefaultValue = 0;
            loan1.Columns.Add(drR);

            DataColumn drT = new DataColumn("T");
            drT.DataType = System.Type.GetType("System.Int16");
            drT.AllowDBNull = false;
            drT.DefaultValue = 0;
            loan1.Columns.Add(drT);

            DataColumn drSlNo = new DataColumn("SlNo");
            // SlNo is the only Int32 column in the shared block. It can hold values up to
            // 2,147,483,647, whereas the Int16 columns stop at 32,767.
            drSlNo.DataType = System.Type.GetType("System.Int32");
            drSlNo.AllowDBNull = false;
            drSlNo.DefaultValue = 0;
            loan1.Columns.Add(drSlNo);

            // LocID is required and has no default, so NewRow leaves it as DBNull. Rows.Add then
            // throws NoNullAllowedException unless the caller has set it. EDt, PhID and P20MastId
            // behave the same way.
            DataColumn drLocID = new DataColumn("LocID");
            drLocID.DataType = System.Type.GetType("System.String");
            drLocID.AllowDBNull = false;
            loan1.Columns.Add(drLocID);

            // EDt is a required DateTime with no default value. A row cannot be added until it
            // holds an actual date and time.
            DataColumn drEDt = new DataColumn("EDt");
            drEDt.DataType = System.Type.GetType("System.DateTime");
            drEDt.AllowDBNull = false;
            loan1.Columns.Add(drEDt);

            // PhID is a required string and, like LocID, has no fallback value.
            DataColumn drPhID = new DataColumn("PhID");
            drPhID.DataType = System.Type.GetType("System.String");
            drPhID.AllowDBNull = false;
            loan1.Columns.Add(drPhID);

            // TNo is not nullable but defaults to the empty string. A new row therefore satisfies
            // the rule with "" instead of DBNull, and readers can treat it as a string without a
            // null check.
            DataColumn drTNo = new DataColumn("TNo");
            drTNo.DataType = System.Type.GetType("System.String");
            drTNo.AllowDBNull = false;
            drTNo.DefaultValue = string.Empty;
            loan1.Columns.Add(drTNo);

            // P20MastId must be supplied for each row. The table declares no relation or
            // foreign-key constraint on it, so it does not check the value against any other
            // table.
            DataColumn drP20MastId = new DataColumn("P20MastId");
            drP20MastId.DataType = System.Type.GetType("System.String");
            drP20MastId.AllowDBNull = false;
            loan1.Columns.Add(drP20MastId);

            // PrintOrder defaults to 0, so rows that never set it all share the same value and
            // tie. The DataTable does not sort its rows by this column; ordering only happens
            // where a reader sorts on it, for example through a DataView.
            DataColumn drPrintOrder = new DataColumn("PrintOrder");
            drPrintOrder.DataType = System.Type.GetType("System.Int16");
            drPrintOrder.AllowDBNull = false;
            drPrintOrder.DefaultValue = 0;
            loan1.Columns.Add(drPrintOrder);

            // DescriptionID is the only column in the table that allows DBNull, and a new row
            // starts with DBNull here. Casting that value straight to string throws
            // InvalidCastException, so readers should check IsNull first.
            DataColumn drDescriptionID = new DataColumn("DescriptionID");
            drDescriptionID.DataType = System.Type.GetType("System.String");
            drDescriptionID.AllowDBNull = true;
            loan1.Columns.Add(drDescriptionID);

            // Description defaults to the empty string, so it is never DBNull even when
            // DescriptionID is.
            DataColumn drDescription = new DataColumn("Description");
            drDescription.DataType = System.Type.GetType("System.String");
            drDescription.AllowDBNull = false;
            drDescription.DefaultValue = string.Empty;
            loan1.Columns.Add(drDescription);

            // OpBalAmt and the other Amt columns are Decimal with a default of 0. Sums of these
            // values keep exact decimal fractions: for example, 0.10 added ten times gives exactly
            // 1.00.
            DataColumn drOpBalAmt = new DataColumn("OpBalAmt");
            drOpBalAmt.DataType = System.Type.GetType("System.Decimal");
            drOpBalAmt.AllowDBNull = false;
            drOpBalAmt.DefaultValue = 0;
            loan1.Columns.Add(drOpBalAmt);

            // IssueAmt is a Decimal amount with default 0. It is paired with the Int16 count
            // IssueNo that follows.
            DataColumn drIssueAmt = new DataColumn("IssueAmt");
            drIssueAmt.DataType = System.Type.GetType("System.Decimal");
            drIssueAmt.AllowDBNull = false;
            drIssueAmt.DefaultValue = 0;
            loan1.Columns.Add(drIssueAmt);

            // IssueNo is Int16. Assigning a value outside -32,768 to 32,767, such as 40,000,
            // cannot be stored and the assignment throws.
            DataColumn drIssueNo = new DataColumn("IssueNo");
            drIssueNo.DataType = System.Type.GetType("System.Int16");
            drIssueNo.AllowDBNull = false;
            drIssueNo.DefaultValue = 0;
            loan1.Columns.Add(drIssueNo);

            // RcvAmt is a Decimal with default 0. Like every other amount here, the table does not
            // restrict it to be non-negative.
            DataColumn drRcvAmt = new DataColumn("RcvAmt");
            drRcvAmt.DataType = System.Type.GetType("System.Decimal");
            drRcvAmt.AllowDBNull = false;
            drRcvAmt.DefaultValue = 0;
            loan1.Columns.Add(drRcvAmt);

            // ClBalNo is an Int16 count with default 0, paired with the ClBalAmt amount below.
            DataColumn drClBalNo = new DataColumn("ClBalNo");
            drClBalNo.DataType = System.Type.GetType("System.Int16");
            drClBalNo.AllowDBNull = false;
            drClBalNo.DefaultValue = 0;
            loan1.Columns.Add(drClBalNo);

            // ClBalAmt has no Expression, so the table does not derive it from OpBalAmt, IssueAmt
            // or RcvAmt. Whatever fills the row must keep these values consistent.
            DataColumn drClBalAmt = new DataColumn("ClBalAmt");
            drClBalAmt.DataType = System.Type.GetType("System.Decimal");
            drClBalAmt.AllowDBNull = false;
            drClBalAmt.DefaultValue = 0;
            loan1.Columns.Add(drClBalAmt);

            // OdAmt is a Decimal with default 0, paired with the Int16 count OdNo.
            DataColumn drOdAmt = new DataColumn("OdAmt");
            drOdAmt.DataType = System.Type.GetType("System.Decimal");
            drOdAmt.AllowDBNull = false;
            drOdAmt.DefaultValue = 0;
            loan1.Columns.Add(drOdAmt);

            // OdNo is an Int16 count with default 0 and has the same range limit as IssueNo.
            DataColumn drOdNo = new DataColumn("OdNo");
            drOdNo.DataType = System.Type.GetType("System.Int16");
            drOdNo.AllowDBNull = false;
            drOdNo.DefaultValue = 0;
            loan1.Columns.Add(drOdNo);

            // A one-element array is built because PrimaryKey takes an array of columns. It is
            // filled by looking the key column up by name in the table's own collection.
            DataColumn[] pkDim1 = new DataColumn[1];
            pkDim1[0] = loan1.Columns["P20Loan1ID"];
            // Setting PrimaryKey adds a unique constraint on P20Loan1ID and enables lookups with
            // Rows.Find("someId"). The columns it names must already belong to this table, which
            // is why this step comes after the Columns.Add calls.
            loan1.PrimaryKey = pkDim1;
            return loan1;
        }

        /// <summary>
        /// Returns the P20Loan2 layout with 28 columns: the key, the eleven shared columns, then
        /// sixteen columns in No/Amt pairs. The first eight cover St and Mt crossed with Agri and
        /// NAgri, and the last eight repeat those same names with a Cur prefix. Every No column is
        /// Int16 and every Amt column is Decimal, and all of them default to 0.
        /// </summary>
        public DataTable p20Loan2()
        {
            // Apart from this name and the key column name, the first twelve columns repeat the
            // P20Loan1 definitions exactly, including their types, defaults and nullability.
            DataTable loan2 = new DataTable("P20Loan2");
            DataColumn dc = new DataColumn("P20Loan2ID");
            dc.DataType = System.Type.GetType("System.String");
            dc.AllowDBNull = false;
            loan2.Columns.Add(dc);
            // As in P20Loan1, R defaults to 0, so a new row already satisfies its not-null rule.
            DataColumn drR = new DataColumn("R");
            drR.DataType = System.Type.GetType("System.Int16");
            drR.AllowDBNull = false;
            drR.DefaultValue = 0;
            loan2.Columns.Add(drR);

            DataColumn drT = new DataColumn("T");
            drT.DataType = System.Type.GetType("System.Int16");
            drT.AllowDBNull = false;
            drT.DefaultValue = 0;
            loan2.Columns.Add(drT);

            DataColumn drSlNo = new DataColumn("SlNo");
            drSlNo.DataType = System.Type.GetType("System.Int32");
            drSlNo.AllowDBNull = false;
            drSlNo.DefaultValue = 0;
            loan2.Columns.Add(drSlNo);

            // LocID, EDt, PhID and P20MastId again have no default. Each must be set before a row
            // can be added to this table.
            DataColumn drLocID = new DataColumn("LocID");
            drLocID.DataType = System.Type.GetType("System.String");
            drLocID.AllowDBNull = false;
            loan2.Columns.Add(drLocID);

            DataColumn drEDt = new DataColumn("EDt");
            drEDt.DataType = System.Type.GetType("System.DateTime");
            drEDt.AllowDBNull = false;
            loan2.Columns.Add(drEDt);

            DataColumn drPhID = new DataColumn("PhID");
            drPhID.DataType = System.Type.GetType("System.String");
            drPhID.AllowDBNull = false;
            loan2.Columns.Add(drPhID);

            DataColumn drTNo = new DataColumn("TNo");
            drTNo.DataType = System.Type.GetType("System.String");
            drTNo.AllowDBNull = false;
            drTNo.DefaultValue = string.Empty;
            loan2.Columns.Add(drTNo);

            DataColumn drP20MastId = new DataColumn("P20MastId");
            drP20MastId.DataType = System.Type.GetType("System.String");
            drP20MastId.AllowDBNull = false;
            loan2.Columns.Add(drP20MastId);

            DataColumn drPrintOrder = new DataColumn("PrintOrder");
            drPrintOrder.DataType = System.Type.GetType("System.Int16");
            drPrintOrder.AllowDBNull = false;
            drPrintOrder.DefaultValue = 0;
            loan2.Columns.Add(drPrintOrder);

            // DescriptionID is again the only nullable column in this table.
            DataColumn drDescriptionID = new DataColumn("DescriptionID");
            drDescriptionID.DataType = System.Type.GetType("System.String");
            drDescriptionID.AllowDBNull = true;
            loan2.Columns.Add(drDescriptionID);

            DataColumn drDescription = new DataColumn("Description");
            drDescription.DataType = System.Type.GetType("System.String");
            drDescription.AllowDBNull = false;
            drDescription.DefaultValue = string.Empty;
            loan2.Columns.Add(drDescription);

            // StAgriNo begins the first block of four count/amount pairs. Each count is Int16 and
            // each amount is Decimal, both defaulting to 0, so a freshly made row reads as all
            // zeros.
            DataColumn drStAgriNo = new DataColumn("StAgriNo");
            drStAgriNo.DataType = System.Type.GetType("System.Int16");
            drStAgriNo.AllowDBNull = false;
            drStAgriNo.DefaultValue = 0;
            loan2.Columns.Add(drStAgriNo);

            DataColumn drStAgriAmt = new DataColumn("StAgriAmt");
            drStAgriAmt.DataType = System.Type.GetType("System.Decimal");
            drStAgriAmt.AllowDBNull = false;
            drStAgriAmt.DefaultValue = 0;
            loan2.Columns.Add(drStAgriAmt);

            // The NAgri pairs follow the Agri pairs. The fixed order StAgri, StNAgri, MtAgri,
            // MtNAgri matters only to code that reads columns by position.
            DataColumn drStNAgriNo = new DataColumn("StNAgriNo");
            drStNAgriNo.DataType = System.Type.GetType("System.Int16");
            drStNAgriNo.AllowDBNull = false;
            drStNAgriNo.DefaultValue = 0;
            loan2.Columns.Add(drStNAgriNo);

            DataColumn drStNAgriAmt = new DataColumn("StNAgriAmt");
            drStNAgriAmt.DataType = System.Type.GetType("System.Decimal");
            drStNAgriAmt.AllowDBNull = false;
            drStNAgriAmt.DefaultValue = 0;
            loan2.Columns.Add(drStNAgriAmt);

            // The Mt pairs use the same types, defaults and nullability as the St pairs above.
            DataColumn drMtAgriNo = new DataColumn("MtAgriNo");
            drMtAgriNo.DataType = System.Type.GetType("System.Int16");
            drMtAgriNo.AllowDBNull = false;
            drMtAgriNo.DefaultValue = 0;
            loan2.Columns.Add(drMtAgriNo);

            DataColumn drMtAgriAmt = new DataColumn("MtAgriAmt");
            drMtAgriAmt.DataType = System.Type.GetType("System.Decimal");
            drMtAgriAmt.AllowDBNull = false;
            drMtAgriAmt.DefaultValue = 0;
            loan2.Columns.Add(drMtAgriAmt);

            DataColumn drMtNAgriNo = new DataColumn("MtNAgriNo");
            drMtNAgriNo.DataType = System.Type.GetType("System.Int16");
            drMtNAgriNo.AllowDBNull = false;
            drMtNAgriNo.DefaultValue = 0;
            loan2.Columns.Add(drMtNAgriNo);

            DataColumn drMtNAgriAmt = new DataColumn("MtNAgriAmt");
            drMtNAgriAmt.DataType = System.Type.GetType("System.Decimal");
            drMtNAgriAmt.AllowDBNull = false;
            drMtNAgriAmt.DefaultValue = 0;
            loan2.Columns.Add(drMtNAgriAmt);

            // The Cur-prefixed block mirrors the previous eight columns name for name. It is a
            // separate set of columns, and nothing in the table links, copies or totals values
            // between the two blocks.
            DataColumn drCurStAgriNo = new DataColumn("CurStAgriNo");
            drCurStAgriNo.DataType = System.Type.GetType("System.Int16");
            drCurStAgriNo.AllowDBNull = false;
            drCurStAgriNo.DefaultValue = 0;
            loan2.Columns.Add(drCurStAgriNo);

            DataColumn drCurStAgriAmt = new DataColumn("CurStAgriAmt");
            drCurStAgriAmt.DataType = System.Type.GetType("System.Decimal");
            drCurStAgriAmt.AllowDBNull = false;
            drCurStAgriAmt.DefaultValue = 0;
            loan2.Columns.Add(drCurStAgriAmt);

            // CurStNAgriNo is Int16, so it carries the same 32,767 upper bound as every other No
            // column.
            DataColumn drCurStNAgriNo = new DataColumn("CurStNAgriNo");
            drCurStNAgriNo.DataType = System.Type.GetType("System.Int16");
            drCurStNAgriNo.AllowDBNull = false;
            drCurStNAgriNo.DefaultValue = 0;
            loan2.Columns.Add(drCurStNAgriNo);

            DataColumn drCurStNAgriAmt = new DataColumn("CurStNAgriAmt");
            drCurStNAgriAmt.DataType = System.Type.GetType("System.Decimal");
            drCurStNAgriAmt.AllowDBNull = false;
            drCurStNAgriAmt.DefaultValue = 0;
            loan2.Columns.Add(drCurStNAgriAmt);

            // The CurMt pairs close the table. CurMtNAgriAmt, at index 27, is the last column.
            DataColumn drCurMtAgriNo = new DataColumn("CurMtAgriNo");
            drCurMtAgriNo.DataType = System.Type.GetType("System.Int16");
            drCurMtAgriNo.AllowDBNull = false;
            drCurMtAgriNo.DefaultValue = 0;
            loan2.Columns.Add(drCurMtAgriNo);

            DataColumn drCurMtAgriAmt = new DataColumn("CurMtAgriAmt");
            drCurMtAgriAmt.DataType = System.Type.GetType("System.Decimal");
            drCurMtAgriAmt.AllowDBNull = false;
            drCurMtAgriAmt.DefaultValue = 0;
            loan2.Columns.Add(drCurMtAgriAmt);

            DataColumn drCurMtNAgriNo = new DataColumn("CurMtNAgriNo");
            drCurMtNAgriNo.DataType = System.Type.GetType("System.Int16");
            drCurMtNAgriNo.AllowDBNull = false;
            drCurMtNAgriNo.DefaultValue = 0;
            loan2.Columns.Add(drCurMtNAgriNo);

            DataColumn drCurMtNAgriAmt = new DataColumn("CurMtNAgriAmt");
            drCurMtNAgriAmt.DataType = System.Type.GetType("System.Decimal");
            drCurMtNAgriAmt.AllowDBNull = false;
            drCurMtNAgriAmt.DefaultValue = 0;
            loan2.Columns.Add(drCurMtNAgriAmt);


            // The primary key is set on P20Loan2ID only after all 28 columns are in place, and it
            // rejects duplicate or null keys just as in P20Loan1.
            DataColumn[] pkDim1 = new DataColumn[1];
            pkDim1[0] = loan2.Columns["P20Loan2ID"];
            loan2.PrimaryKey = pkDim1;
            return loan2;
        }
        /// <summary>
        /// Returns the P20Loan3 layout with 20 columns: the key, the eleven shared columns, and
        /// only the eight St/Mt Agri/NAgri count/amount pairs. These are the same definitions as
        /// the first block of P20Loan2, without the Cur-prefixed block.
        /// </summary>
        public DataTable p20Loan3()
        {
            // The table is named P20Loan3 and its key column P20Loan3ID, so tables from different
            // methods can sit side by side in one DataSet.
            DataTable loan3 = new DataTable("P20Loan3");
            DataColumn dc = new DataColumn("P20Loan3ID");
            dc.DataType = System.Type.GetType("System.String");
            dc.AllowDBNull = false;
            loan3.Columns.Add(dc);
            DataColumn drR = new DataColumn("R");
            drR.DataType = System.Type.GetType("System.Int16");
            drR.AllowDBNull = false;
            drR.DefaultValue = 0;
            loan3.Columns.Add(drR);

            DataColumn drT = new DataColumn("T");
            drT.DataType = System.Type.GetType("System.Int16");
            drT.AllowDBNull = false;
            drT.DefaultValue = 0;
            loan3.Columns.Add(drT);

            DataColumn drSlNo = new DataColumn("SlNo");
            drSlNo.DataType = System.Type.GetType("System.Int32");
            drSlNo.AllowDBNull = false;
            drSlNo.DefaultValue = 0;
            loan3.Columns.Add(drSlNo);

            // LocID is required with no default here as well, so a new row is not accepted until
            // the caller assigns it.
            DataColumn drLocID = new DataColumn("LocID");
            drLocID.DataType = System.Type.GetType("System.String");
            drLocID.AllowDBNull = false;
            loan3.Columns.Add(drLocID);

            DataColumn drEDt = new DataColumn("EDt");
            drEDt.DataType = System.Type.GetType("System.DateTime");
            drEDt.AllowDBNull = false;
            loan3.Columns.Add(drEDt);

            DataColumn drPhID = new DataColumn("PhID");
            drPhID.DataType = System.Type.GetType("System.String");
            drPhID.AllowDBNull = false;
            loan3.Columns.Add(drPhID);

            DataColumn drTNo = new DataColumn("TNo");
            drTNo.DataType = System.Type.GetType("System.String");
            drTNo.AllowDBNull = false;
            drTNo.DefaultValue = string.Empty;
            loan3.Columns.Add(drTNo);

            DataColumn drP20MastId = new DataColumn("P20MastId");
            drP20MastId.DataType = System.Type.GetType("System.String");
            drP20MastId.AllowDBNull = false;
            loan3.Columns.Add(drP20MastId);

            DataColumn drPrintOrder = new DataColumn("PrintOrder");
            drPrintOrder.DataType = System.Type.GetType("System.Int16");
            drPrintOrder.AllowDBNull = false;
            drPrintOrder.DefaultValue = 0;
            loan3.Columns.Add(drPrintOrder);

            // DescriptionID again allows DBNull while Description below defaults to "", so the two
            // columns need different null handling when read.
            DataColumn drDescriptionID = new DataColumn("DescriptionID");
            drDescriptionID.DataType = System.Type.GetType("System.String");
            drDescriptionID.AllowDBNull = true;
            loan3.Columns.Add(drDescriptionID);

            DataColumn drDescription = new DataColumn("Description");
            drDescription.DataType = System.Type.GetType("System.String");
            drDescription.AllowDBNull = false;
            drDescription.DefaultValue = string.Empty;
            loan3.Columns.Add(drDescription);

            // From here on, the eight count/amount columns repeat the P20Loan2 definitions in the
            // same order, starting at index 12.
            DataColumn drStAgriNo = new DataColumn("StAgriNo");
            drStAgriNo.DataType = System.Type.GetType("System.Int16");
            drStAgriNo.AllowDBNull = false;
            drStAgriNo.DefaultValue = 0;
            loan3.Columns.Add(drStAgriNo);

            DataColumn drStAgriAmt = new DataColumn("StAgriAmt");
            drStAgriAmt.DataType = System.Type.GetType("System.Decimal");
            drStAgriAmt.AllowDBNull = false;
            drStAgriAmt.DefaultValue = 0;
            loan3.Columns.Add(drStAgriAmt);

            DataColumn drStNAgriNo = new DataColumn("StNAgriNo");
            drStNAgriNo.DataType = System.Type.GetType("System.Int16");
            drStNAgriNo.AllowDBNull = false;
            drStNAgriNo.DefaultValue = 0;
            loan3.Columns.Add(drStNAgriNo);

            DataColumn drStNAgriAmt = new DataColumn("StNAgriAmt");
            drStNAgriAmt.DataType = System.Type.GetType("System.Decimal");
            drStNAgriAmt.AllowDBNull = false;
            drStNAgriAmt.DefaultValue = 0;
            loan3.Columns.Add(drStNAgriAmt);

            // The Mt pairs take indexes 16 to 19, so MtNAgriAmt is the final column of this table.
            DataColumn drMtAgriNo = new DataColumn("MtAgriNo");
            drMtAgriNo.DataType = System.Type.GetType("System.Int16");
            drMtAgriNo.AllowDBNull = false;
            drMtAgriNo.DefaultValue = 0;
            loan3.Columns.Add(drMtAgriNo);

            DataColumn drMtAgriAmt = new DataColumn("MtAgriAmt");
            drMtAgriAmt.DataType = System.Type.GetType("System.Decimal");
            drMtAgriAmt.AllowDBNull = false;
            drMtAgriAmt.DefaultValue = 0;
            loan3.Columns.Add(drMtAgriAmt);

            DataColumn drMtNAgriNo = new DataColumn("MtNAgriNo");
            drMtNAgriNo.DataType = System.Type.GetType("System.Int16");
            drMtNAgriNo.AllowDBNull = false;
            drMtNAgriNo.DefaultValue = 0;
            loan3.Columns.Add(drMtNAgriNo);

            DataColumn drMtNAgriAmt = new DataColumn("MtNAgriAmt");
            drMtNAgriAmt.DataType = System.Type.GetType("System.Decimal");
            drMtNAgriAmt.AllowDBNull = false;
            drMtNAgriAmt.DefaultValue = 0;
            loan3.Columns.Add(drMtNAgriAmt);
           
            // The key is set last, as in the other methods, and gives P20Loan3 a unique constraint
            // and Rows.Find lookup on P20Loan3ID.
            DataColumn[] pkDim1 = new DataColumn[1];
            pkDim1[0] = loan3.Columns["P20Loan3ID"];
            loan3.PrimaryKey = pkDim1;
            return loan3;
        }
        /// <summary>
        /// Returns the P20Loan4 layout. Its column names, types, defaults and order match P20Loan3
        /// exactly except for the key column, named P20Loan4ID. Code that moves data between the
        /// two by column name must map that one key column and can copy every other column
        /// directly.
        /// </summary>
        public DataTable p20Loan4()
        {
            // Apart from this table name and the key column name, every definition below is the
            // same as in p20Loan3.
            DataTable loan4 = new DataTable("P20Loan4");
            DataColumn dc = new DataColumn("P20Loan4ID");
            dc.DataType = System.Type.GetType("System.String");
            dc.AllowDBNull = false;
            loan4.Columns.Add(dc);
            DataColumn drR = new DataColumn("R");
            drR.DataType = System.Type.GetType("System.Int16");
            drR.AllowDBNull = false;
            drR.DefaultValue = 0;
            loan4.Columns.Add(drR);

            DataColumn drT = new DataColumn("T");
            drT.DataType = System.Type.GetType("System.Int16");
            drT.AllowDBNull = false;
            drT.DefaultValue = 0;
            loan4.Columns.Add(drT);

            DataColumn drSlNo = new DataColumn("SlNo");
            drSlNo.DataType = System.Type.GetType("System.Int32");
            drSlNo.AllowDBNull = false;
            drSlNo.DefaultValue = 0;
            loan4.Columns.Add(drSlNo);

            // LocID has no default and must be assigned before Rows.Add. The same holds for EDt,
            // PhID and P20MastId below.
            DataColumn drLocID = new DataColumn("LocID");
            drLocID.DataType = System.Type.GetType("System.String");
            drLocID.AllowDBNull = false;
            loan4.Columns.Add(drLocID);

            DataColumn drEDt = new DataColumn("EDt");
            drEDt.DataType = System.Type.GetType("System.DateTime");
            drEDt.AllowDBNull = false;
            loan4.Columns.Add(drEDt);

            DataColumn drPhID = new DataColumn("PhID");
            drPhID.DataType = System.Type.GetType("System.String");
            drPhID.AllowDBNull = false;
            loan4.Columns.Add(drPhID);

            DataColumn drTNo = new DataColumn("TNo");
            drTNo.DataType = System.Type.GetType("System.String");
            drTNo.AllowDBNull = false;
            drTNo.DefaultValue = string.Empty;
            loan4.Columns.Add(drTNo);

            DataColumn drP20MastId = new DataColumn("P20MastId");
            drP20MastId.DataType = System.Type.GetType("System.String");
            drP20MastId.AllowDBNull = false;
            loan4.Columns.Add(drP20MastId);

            DataColumn drPrintOrder = new DataColumn("PrintOrder");
            drPrintOrder.DataType = System.Type.GetType("System.Int16");
            drPrintOrder.AllowDBNull = false;
            drPrintOrder.DefaultValue = 0;
            loan4.Columns.Add(drPrintOrder);

            // DescriptionID remains the only column here that accepts DBNull.
            DataColumn drDescriptionID = new DataColumn("DescriptionID");
            drDescriptionID.DataType = System.Type.GetType("System.String");
            drDescriptionID.AllowDBNull = true;
            loan4.Columns.Add(drDescriptionID);

            DataColumn drDescription = new DataColumn("Description");
            drDescription.DataType = System.Type.GetType("System.String");
            drDescription.AllowDBNull = false;
            drDescription.DefaultValue = string.Empty;
            loan4.Columns.Add(drDescription);

            // The eight St/Mt count/amount columns again default to 0. A row that sets none of
            // them reads as zero counts and zero amounts, not as missing values.
            DataColumn drStAgriNo = new DataColumn("StAgriNo");
            drStAgriNo.DataType = System.Type.GetType("System.Int16");
            drStAgriNo.AllowDBNull = false;
            drStAgriNo.DefaultValue = 0;
            loan4.Columns.Add(drStAgriNo);

            DataColumn drStAgriAmt = new DataColumn("StAgriAmt");
            drStAgriAmt.DataType = System.Type.GetType("System.Decimal");
            drStAgriAmt.AllowDBNull = false;
            drStAgriAmt.DefaultValue = 0;
            loan4.Columns.Add(drStAgriAmt);

            DataColumn drStNAgriNo = new DataColumn("StNAgriNo");
            drStNAgriNo.DataType = System.Type.GetType("System.Int16");
            drStNAgriNo.AllowDBNull = false;
            drStNAgriNo.DefaultValue = 0;
            loan4.Columns.Add(drStNAgriNo);

            DataColumn drStNAgriAmt = new DataColumn("StNAgriAmt");
            drStNAgriAmt.DataType = System.Type.GetType("System.Decimal");
            drStNAgriAmt.AllowDBNull = false;
            drStNAgriAmt.DefaultValue = 0;
            loan4.Columns.Add(drStNAgriAmt);

            DataColumn drMtAgriNo = new DataColumn("MtAgriNo");
            drMtAgriNo.DataType = System.Type.GetType("System.Int16");
            drMtAgriNo.AllowDBNull = false;
            drMtAgriNo.DefaultValue = 0;
            loan4.Columns.Add(drMtAgriNo);

            DataColumn drMtAgriAmt = new DataColumn("MtAgriAmt");
            drMtAgriAmt.DataType = System.Type.GetType("System.Decimal");
            drMtAgriAmt.AllowDBNull = false;
            drMtAgriAmt.DefaultValue = 0;
            loan4.Columns.Add(drMtAgriAmt);

            DataColumn drMtNAgriNo = new DataColumn("MtNAgriNo");
            drMtNAgriNo.DataType = System.Type.GetType("System.Int16");
            drMtNAgriNo.AllowDBNull = false;
            drMtNAgriNo.DefaultValue = 0;
            loan4.Columns.Add(drMtNAgriNo);

            // MtNAgriAmt at index 19 is the last column, matching its position in P20Loan3.
            DataColumn drMtNAgriAmt = new DataColumn("MtNAgriAmt");
            drMtNAgriAmt.DataType = System.Type.GetType("System.Decimal");
            drMtNAgriAmt.AllowDBNull = false;
            drMtNAgriAmt.DefaultValue = 0;
            loan4.Columns.Add(drMtNAgriAmt);
           
            // The primary key on P20Loan4ID adds the unique constraint. Because the key is a
            // string, values that differ only in letter case are compared according to the table's
            // CaseSensitive setting, which this code leaves at its default.
            DataColumn[] pkDim1 = new DataColumn[1];
            pkDim1[0] = loan4.Columns["P20Loan4ID"];
            loan4.PrimaryKey = pkDim1;
            return loan4;
        }

        /// <summary>
        /// Returns the P20Loan5 layout with 22 columns: the key, the eleven shared columns, then
        /// five No/Amt pairs named TotOd, TotReg, TotArb, TotDcre and TotEp. Each No column is
        /// Int16, each Amt column is Decimal, and all of them default to 0.
        /// </summary>
        public DataTable p20Loan5()
        {
            // The shared columns below keep the same definitions as in the other four tables, so
            // code that reads only those twelve columns by name works on any of the five tables.
            DataTable loan5 = new DataTable("P20Loan5");
            DataColumn dc = new DataColumn("P20Loan5ID");
            dc.DataType = System.Type.GetType("System.String");
            dc.AllowDBNull = false;
            loan5.Columns.Add(dc);
            DataColumn drR = new DataColumn("R");
            drR.DataType = System.Type.GetType("System.Int16");
            drR.AllowDBNull = false;
            drR.DefaultValue = 0;
            loan5.Columns.Add(drR);

            DataColumn drT = new DataColumn("T");
            drT.DataType = System.Type.GetType("System.Int16");
            drT.AllowDBNull = false;
            drT.DefaultValue = 0;
            loan5.Columns.Add(drT);

            DataColumn drSlNo = new DataColumn("SlNo");
            drSlNo.DataType = System.Type.GetType("System.Int32");
            drSlNo.AllowDBNull = false;
            drSlNo.DefaultValue = 0;
            loan5.Columns.Add(drSlNo);

            // LocID is required with no default here too, so an unset LocID makes Rows.Add fail.
            DataColumn drLocID = new DataColumn("LocID");
            drLocID.DataType = System.Type.GetType("System.String");
            drLocID.AllowDBNull = false;
            loan5.Columns.Add(drLocID);

            DataColumn drEDt = new DataColumn("EDt");
            drEDt.DataType = System.Type.GetType("System.DateTime");
            drEDt.AllowDBNull = false;
            loan5.Columns.Add(drEDt);

            DataColumn drPhID = new DataColumn("PhID");
            drPhID.DataType = System.Type.GetType("System.String");
            drPhID.AllowDBNull = false;
            loan5.Columns.Add(drPhID);

            DataColumn drTNo = new DataColumn("TNo");
            drTNo.DataType = System.Type.GetType("System.String");
            drTNo.AllowDBNull = false;
            drTNo.DefaultValue = string.Empty;
            loan5.Columns.Add(drTNo);

            DataColumn drP20MastId = new DataColumn("P20MastId");
            drP20MastId.DataType = System.Type.GetType("System.String");
            drP20MastId.AllowDBNull = false;
            loan5.Columns.Add(drP20MastId);

            DataColumn drPrintOrder = new DataColumn("PrintOrder");
            drPrintOrder.DataType = System.Type.GetType("System.Int16");
            drPrintOrder.AllowDBNull = false;
            drPrintOrder.DefaultValue = 0;
            loan5.Columns.Add(drPrintOrder);

            // DescriptionID may be DBNull, and every other column is non-nullable with or without
            // a default.
            DataColumn drDescriptionID = new DataColumn("DescriptionID");
            drDescriptionID.DataType = System.Type.GetType("System.String");
            drDescriptionID.AllowDBNull = true;
            loan5.Columns.Add(drDescriptionID);

            DataColumn drDescription = new DataColumn("Description");
            drDescription.DataType = System.Type.GetType("System.String");
            drDescription.AllowDBNull = false;
            drDescription.DefaultValue = string.Empty;
            loan5.Columns.Add(drDescription);

            // TotOdNo opens the five Tot pairs. Each count directly precedes its amount, so count
            // columns sit at even indexes 12 to 20 and amounts at odd indexes 13 to 21.
            DataColumn drTotOdNo = new DataColumn("TotOdNo");
            drTotOdNo.DataType = System.Type.GetType("System.Int16");
            drTotOdNo.AllowDBNull = false;
            drTotOdNo.DefaultValue = 0;
            loan5.Columns.Add(drTotOdNo);

            DataColumn drTotOdAmt = new DataColumn("TotOdAmt");
            drTotOdAmt.DataType = System.Type.GetType("System.Decimal");
            drTotOdAmt.AllowDBNull = false;
            drTotOdAmt.DefaultValue = 0;
            loan5.Columns.Add(drTotOdAmt);

            // The TotReg pair follows the same Int16/Decimal pattern with 0 defaults.
            DataColumn drTotRegNo = new DataColumn("TotRegNo");
            drTotRegNo.DataType = System.Type.GetType("System.Int16");
            drTotRegNo.AllowDBNull = false;
            drTotRegNo.DefaultValue = 0;
            loan5.Columns.Add(drTotRegNo);

            DataColumn drTotRegAmt = new DataColumn("TotRegAmt");
            drTotRegAmt.DataType = System.Type.GetType("System.Decimal");
            drTotRegAmt.AllowDBNull = false;
            drTotRegAmt.DefaultValue = 0;
            loan5.Columns.Add(drTotRegAmt);

            // TotArbNo is Int16 like every other count, so it shares the 32,767 limit.
            DataColumn drTotArbNo = new DataColumn("TotArbNo");
            drTotArbNo.DataType = System.Type.GetType("System.Int16");
            drTotArbNo.AllowDBNull = false;
            drTotArbNo.DefaultValue = 0;
            loan5.Columns.Add(drTotArbNo);

            DataColumn drTotArbAmt = new DataColumn("TotArbAmt");
            drTotArbAmt.DataType = System.Type.GetType("System.Decimal");
            drTotArbAmt.AllowDBNull = false;
            drTotArbAmt.DefaultValue = 0;
            loan5.Columns.Add(drTotArbAmt);

            // The TotDcre pair uses exactly the same definitions as the other Tot pairs.
            DataColumn drTotDcreNo = new DataColumn("TotDcreNo");
            drTotDcreNo.DataType = System.Type.GetType("System.Int16");
            drTotDcreNo.AllowDBNull = false;
            drTotDcreNo.DefaultValue = 0;
            loan5.Columns.Add(drTotDcreNo);

            DataColumn drTotDcreAmt = new DataColumn("TotDcreAmt");
            drTotDcreAmt.DataType = System.Type.GetType("System.Decimal");
            drTotDcreAmt.AllowDBNull = false;
            drTotDcreAmt.DefaultValue = 0;
            loan5.Columns.Add(drTotDcreAmt);

            // The TotEp pair closes the table. TotEpAmt at index 21 is the last column.
            DataColumn drTotEpNo = new DataColumn("TotEpNo");
            drTotEpNo.DataType = System.Type.GetType("System.Int16");
            drTotEpNo.AllowDBNull = false;
            drTotEpNo.DefaultValue = 0;
            loan5.Columns.Add(drTotEpNo);

            // None of the Tot columns has an Expression, so the table does not sum them from other
            // rows or tables. The values come from whatever code fills the row.
            DataColumn drTotEpAmt = new DataColumn("TotEpAmt");
            drTotEpAmt.DataType = System.Type.GetType("System.Decimal");
            drTotEpAmt.AllowDBNull = false;
            drTotEpAmt.DefaultValue = 0;
            loan5.Columns.Add(drTotEpAmt);            

            // Setting the key last, on P20Loan5ID, finishes the table the same way as the other
            // four methods, giving it a unique constraint and Rows.Find lookup.
            DataColumn[] pkDim1 = new DataColumn[1];
            pkDim1[0] = loan5.Columns["P20Loan5ID"];
            loan5.PrimaryKey = pkDim1;
            return loan5;
        }
    }
}
