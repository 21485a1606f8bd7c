/*
 * Builds the in-memory table layouts for the P20Loan6 to P20Loan10 and P20Trade row sets, each
 * method returning a fresh, empty DataTable with typed columns and a single-column string primary
 * key. The methods share no state, so every call gives an independent table and callers may fill
 * or discard it freely. Each table opens with the same nine columns (its own ID, then R, T, SlNo,
 * LocID, EDt, PhID, TNo and P20MastId). Most then add DescriptionID, Description and PrintOrder,
 * followed by paired Int16 and Decimal columns that differ per table. Only the ID, LocID, EDt,
 * PhID and P20MastId columns lack a default, so a caller must set these on each new row before
 * adding it.
 */
using System;
using System.Data;

namespace Mid.DS
{
    partial class Schema
    {
        
        /// <summary>
        /// Returns the P20Loan6 layout with the widest set of figures in the file: the shared
        /// leading columns, then Decimal totals, a percentage, and two runs of Int16 and Decimal
        /// columns. The table name passed to the constructor is the name a DataSet uses to find the
        /// table once it is added there.
        /// </summary>
        public DataTable p20Loan6()
        {
            // Columns are added in source order, so their ordinals follow it: P20Loan6ID is
            // ordinal 0 and R is ordinal 1, which matters to any code reading ItemArray or
            // indexing columns by position.
            DataTable dt = new DataTable("P20Loan6");

            // The key column has no DefaultValue and forbids DBNull, so a row added without an ID
            // fails with NoNullAllowedException; Type.GetType with a full System name resolves the
            // same type as typeof.
            DataColumn c = new DataColumn("P20Loan6ID"); c.DataType = System.Type.GetType("System.String"); c.AllowDBNull = false; dt.Columns.Add(c);
            // DataType is assigned before DefaultValue, so the int literal 0 is converted to the
            // Int16 type of the column rather than stored as an int.
            c = new DataColumn("R"); c.DataType = System.Type.GetType("System.Int16"); c.AllowDBNull = false; c.DefaultValue = 0; dt.Columns.Add(c);
            c = new DataColumn("T"); c.DataType = System.Type.GetType("System.Int16"); c.AllowDBNull = false; c.DefaultValue = 0; dt.Columns.Add(c);
            // SlNo is Int32 while most other whole-number columns here are Int16, so it holds
            // values above 32767 that the Int16 columns reject.
            c = new DataColumn("SlNo"); c.DataType = System.Type.GetType("System.Int32"); c.AllowDBNull = false; c.DefaultValue = 0; dt.Columns.Add(c);
            // LocID, EDt, PhID and P20MastId forbid DBNull but have no default, so each one must
            // be filled on every new row before Rows.Add succeeds.
            c = new DataColumn("LocID"); c.DataType = System.Type.GetType("System.String"); c.AllowDBNull = false; dt.Columns.Add(c);
            c = new DataColumn("EDt"); c.DataType = System.Type.GetType("System.DateTime"); c.AllowDBNull = false; dt.Columns.Add(c);
            c = new DataColumn("PhID"); c.DataType = System.Type.GetType("System.String"); c.AllowDBNull = false; dt.Columns.Add(c);
            // TNo and Description default to the empty string, so a row left unset there still
            // passes the not-null rule.
            c = new DataColumn("TNo"); c.DataType = System.Type.GetType("System.String"); c.AllowDBNull = false; c.DefaultValue = string.Empty; dt.Columns.Add(c);
            c = new DataColumn("P20MastId"); c.DataType = System.Type.GetType("System.String"); c.AllowDBNull = false; dt.Columns.Add(c);
            // DescriptionID is the only column in this table that accepts DBNull, so code reading
            // it must check for DBNull before casting to string.
            c = new DataColumn("DescriptionID"); c.DataType = System.Type.GetType("System.String"); c.AllowDBNull = true; dt.Columns.Add(c);
            c = new DataColumn("Description"); c.DataType = System.Type.GetType("System.String"); c.AllowDBNull = false; c.DefaultValue = string.Empty; dt.Columns.Add(c);
            // The Decimal columns default to 0, converted to Decimal, so sums over rows that never
            // set them add zero instead of meeting DBNull.
            c = new DataColumn("TotDmdAmt"); c.DataType = System.Type.GetType("System.Decimal"); c.AllowDBNull = false; c.DefaultValue = 0; dt.Columns.Add(c);
            c = new DataColumn("TotColAmt"); c.DataType = System.Type.GetType("System.Decimal"); c.AllowDBNull = false; c.DefaultValue = 0; dt.Columns.Add(c);
            c = new DataColumn("TotOdAmt"); c.DataType = System.Type.GetType("System.Decimal"); c.AllowDBNull = false; c.DefaultValue = 0; dt.Columns.Add(c);
            c = new DataColumn("DmdPercent"); c.DataType = System.Type.GetType("System.Decimal"); c.AllowDBNull = false; c.DefaultValue = 0; dt.Columns.Add(c);
            // EpClsNo is Int16 with default 0, so a value above 32767 cannot be stored in it.
            c = new DataColumn("EpClsNo"); c.DataType = System.Type.GetType("System.Int16"); c.AllowDBNull = false; c.DefaultValue = 0; dt.Columns.Add(c);
            c = new DataColumn("EpClsAmt"); c.DataType = System.Type.GetType("System.Decimal"); c.AllowDBNull = false; c.DefaultValue = 0; dt.Columns.Add(c);
            c = new DataColumn("PrintOrder"); c.DataType = System.Type.GetType("System.Int16"); c.AllowDBNull = false; c.DefaultValue = 0; dt.Columns.Add(c);
            
            // The six Decimal columns that follow are laid out in the same order as the six Int16
            // columns added after them, so the two runs line up one to one by name stem, DmdOdAmt
            // with DmdOdNo and so on.
            c = new DataColumn("DmdOdAmt"); c.DataType = System.Type.GetType("System.Decimal"); c.AllowDBNull = false; c.DefaultValue = 0; dt.Columns.Add(c);
            c = new DataColumn("DmdOdIntAmt"); c.DataType = System.Type.GetType("System.Decimal"); c.AllowDBNull = false; c.DefaultValue = 0; dt.Columns.Add(c);
            c = new DataColumn("TotdmdIntAmt"); c.DataType = System.Type.GetType("System.Decimal"); c.AllowDBNull = false; c.DefaultValue = 0; dt.Columns.Add(c);
            c = new DataColumn("ColOdAmt"); c.DataType = System.Type.GetType("System.Decimal"); c.AllowDBNull = false; c.DefaultValue = 0; dt.Columns.Add(c);
            c = new DataColumn("ColOdIntAmt"); c.DataType = System.Type.GetType("System.Decimal"); c.AllowDBNull = false; c.DefaultValue = 0; dt.Columns.Add(c);
            c = new DataColumn("TotColIntAmt"); c.DataType = System.Type.GetType("System.Decimal"); c.AllowDBNull = false; c.DefaultValue = 0; dt.Columns.Add(c);

            // These eight Int16 columns share the 32767 ceiling; code that fills them from larger
            // integer counts must keep within that range or the assignment fails.
            c = new DataColumn("DmdOdNo"); c.DataType = System.Type.GetType("System.Int16"); c.AllowDBNull = false; c.DefaultValue = 0; dt.Columns.Add(c);
            c = new DataColumn("DmdOdIntNo"); c.DataType = System.Type.GetType("System.Int16"); c.AllowDBNull = false; c.DefaultValue = 0; dt.Columns.Add(c);
            c = new DataColumn("TotDmdNo"); c.DataType = System.Type.GetType("System.Int16"); c.AllowDBNull = false; c.DefaultValue = 0; dt.Columns.Add(c);
            c = new DataColumn("TotdmdIntNo"); c.DataType = System.Type.GetType("System.Int16"); c.AllowDBNull = false; c.DefaultValue = 0; dt.Columns.Add(c);
            c = new DataColumn("ColOdNo"); c.DataType = System.Type.GetType("System.Int16"); c.AllowDBNull = false; c.DefaultValue = 0; dt.Columns.Add(c);
            c = new DataColumn("ColOdIntNo"); c.DataType = System.Type.GetType("System.Int16"); c.AllowDBNull = false; c.DefaultValue = 0; dt.Columns.Add(c);
            c = new DataColumn("TotColNo"); c.DataType = System.Type.GetType("System.Int16"); c.AllowDBNull = false; c.DefaultValue = 0; dt.Columns.Add(c);
            c = new DataColumn("TotColIntNo"); c.DataType = System.Type.GetType("System.Int16"); c.AllowDBNull = false; c.DefaultValue = 0; dt.Columns.Add(c);


            // Making P20Loan6ID the primary key also makes that column unique, so adding a second
            // row with an ID already present throws ConstraintException, and Rows.Find can look a
            // row up by its ID.
            dt.PrimaryKey = new DataColumn[] {  dt.Columns["P20Loan6ID"] };
            return dt;
        }

        /// <summary>
        /// Returns the P20Loan7 layout: the shared leading columns with description and PrintOrder,
        /// then five Int16 and Decimal pairs ending in OthrNo and OthrAmt.
        /// </summary>
        public DataTable p20Loan7()
        {
            DataTable dt = new DataTable("P20Loan7");

            // The key column is built the same way as in the other methods, with no default, so
            // each row needs an explicit P20Loan7ID.
            DataColumn c = new DataColumn("P20Loan7ID"); c.DataType = System.Type.GetType("System.String"); c.AllowDBNull = false; dt.Columns.Add(c);
            c = new DataColumn("R"); c.DataType = System.Type.GetType("System.Int16"); c.AllowDBNull = false; c.DefaultValue = 0; dt.Columns.Add(c);
            c = new DataColumn("T"); c.DataType = System.Type.GetType("System.Int16"); c.AllowDBNull = false; c.DefaultValue = 0; dt.Columns.Add(c);
            c = new DataColumn("SlNo"); c.DataType = System.Type.GetType("System.Int32"); c.AllowDBNull = false; c.DefaultValue = 0; dt.Columns.Add(c);
            c = new DataColumn("LocID"); c.DataType = System.Type.GetType("System.String"); c.AllowDBNull = false; dt.Columns.Add(c);
            c = new DataColumn("EDt"); c.DataType = System.Type.GetType("System.DateTime"); c.AllowDBNull = false; dt.Columns.Add(c);
            c = new DataColumn("PhID"); c.DataType = System.Type.GetType("System.String"); c.AllowDBNull = false; dt.Columns.Add(c);
            c = new DataColumn("TNo"); c.DataType = System.Type.GetType("System.String"); c.AllowDBNull = false; c.DefaultValue = string.Empty; dt.Columns.Add(c);
            c = new DataColumn("P20MastId"); c.DataType = System.Type.GetType("System.String"); c.AllowDBNull = false; dt.Columns.Add(c);
            c = new DataColumn("DescriptionID"); c.DataType = System.Type.GetType("System.String"); c.AllowDBNull = true; dt.Columns.Add(c);
            c = new DataColumn("Description"); c.DataType = System.Type.GetType("System.String"); c.AllowDBNull = false; c.DefaultValue = string.Empty; dt.Columns.Add(c);
            c = new DataColumn("PrintOrder"); c.DataType = System.Type.GetType("System.Int16"); c.AllowDBNull = false; c.DefaultValue = 0; dt.Columns.Add(c);
            
            // Each Int16 column here is directly followed by its Decimal partner, MenNo then
            // MenAmt and so on, so the pairs sit at adjacent ordinals; nothing in the table
            // computes TotNo or TotAmt from the others, so callers must fill them.
            c = new DataColumn("MenNo"); c.DataType = System.Type.GetType("System.Int16"); c.AllowDBNull = false; c.DefaultValue = 0; dt.Columns.Add(c);
            c = new DataColumn("MenAmt"); c.DataType = System.Type.GetType("System.Decimal"); c.AllowDBNull = false; c.DefaultValue = 0; dt.Columns.Add(c);
            c = new DataColumn("WMenNo"); c.DataType = System.Type.GetType("System.Int16"); c.AllowDBNull = false; c.DefaultValue = 0; dt.Columns.Add(c);
            c = new DataColumn("WMenAmt"); c.DataType = System.Type.GetType("System.Decimal"); c.AllowDBNull = false; c.DefaultValue = 0; dt.Columns.Add(c);
            c = new DataColumn("MixedNo"); c.DataType = System.Type.GetType("System.Int16"); c.AllowDBNull = false; c.DefaultValue = 0; dt.Columns.Add(c);
            c = new DataColumn("MixedAmt"); c.DataType = System.Type.GetType("System.Decimal"); c.AllowDBNull = false; c.DefaultValue = 0; dt.Columns.Add(c);
            c = new DataColumn("TotNo"); c.DataType = System.Type.GetType("System.Int16"); c.AllowDBNull = false; c.DefaultValue = 0; dt.Columns.Add(c);
            c = new DataColumn("TotAmt"); c.DataType = System.Type.GetType("System.Decimal"); c.AllowDBNull = false; c.DefaultValue = 0; dt.Columns.Add(c);
            c = new DataColumn("OthrNo"); c.DataType = System.Type.GetType("System.Int16"); c.AllowDBNull = false; c.DefaultValue = 0; dt.Columns.Add(c);
            c = new DataColumn("OthrAmt"); c.DataType = System.Type.GetType("System.Decimal"); c.AllowDBNull = false; c.DefaultValue = 0; dt.Columns.Add(c);
            


            // As in the other tables, the ID column becomes the unique lookup key used by
            // Rows.Find.
            dt.PrimaryKey = new DataColumn[] { dt.Columns["P20Loan7ID"] };
            return dt;
        }

        /// <summary>
        /// Returns the P20Loan8 layout, which has the same columns in the same order as P20Loan7
        /// and differs only in the table name and the name of its key column.
        /// </summary>
        public DataTable p20Loan8()
        {
            DataTable dt = new DataTable("P20Loan8");

            // Because only the key name differs from P20Loan7, code that copies rows between the
            // two tables by ordinal maps every column except this key, whose name changes.
            DataColumn c = new DataColumn("P20Loan8ID"); c.DataType = System.Type.GetType("System.String"); c.AllowDBNull = false; dt.Columns.Add(c);
            c = new DataColumn("R"); c.DataType = System.Type.GetType("System.Int16"); c.AllowDBNull = false; c.DefaultValue = 0; dt.Columns.Add(c);
            c = new DataColumn("T"); c.DataType = System.Type.GetType("System.Int16"); c.AllowDBNull = false; c.DefaultValue = 0; dt.Columns.Add(c);
            c = new DataColumn("SlNo"); c.DataType = System.Type.GetType("System.Int32"); c.AllowDBNull = false; c.DefaultValue = 0; dt.Columns.Add(c);
            c = new DataColumn("LocID"); c.DataType = System.Type.GetType("System.String"); c.AllowDBNull = false; dt.Columns.Add(c);
            c = new DataColumn("EDt"); c.DataType = System.Type.GetType("System.DateTime"); c.AllowDBNull = false; dt.Columns.Add(c);
            c = new DataColumn("PhID"); c.DataType = System.Type.GetType("System.String"); c.AllowDBNull = false; dt.Columns.Add(c);
            c = new DataColumn("TNo"); c.DataType = System.Type.GetType("System.String"); c.AllowDBNull = false; c.DefaultValue = string.Empty; dt.Columns.Add(c);
            c = new DataColumn("P20MastId"); c.DataType = System.Type.GetType("System.String"); c.AllowDBNull = false; dt.Columns.Add(c);
            c = new DataColumn("DescriptionID"); c.DataType = System.Type.GetType("System.String"); c.AllowDBNull = true; dt.Columns.Add(c);
            c = new DataColumn("Description"); c.DataType = System.Type.GetType("System.String"); c.AllowDBNull = false; c.DefaultValue = string.Empty; dt.Columns.Add(c);
            c = new DataColumn("PrintOrder"); c.DataType = System.Type.GetType("System.Int16"); c.AllowDBNull = false; c.DefaultValue = 0; dt.Columns.Add(c);
            
            
            // The same five Int16 and Decimal pairs as P20Loan7, each defaulting to zero; none of
            // the totals is a DataColumn expression, so each must be set by the caller.
            c = new DataColumn("MenNo"); c.DataType = System.Type.GetType("System.Int16"); c.AllowDBNull = false; c.DefaultValue = 0; dt.Columns.Add(c);
            c = new DataColumn("MenAmt"); c.DataType = System.Type.GetType("System.Decimal"); c.AllowDBNull = false; c.DefaultValue = 0; dt.Columns.Add(c);
            c = new DataColumn("WMenNo"); c.DataType = System.Type.GetType("System.Int16"); c.AllowDBNull = false; c.DefaultValue = 0; dt.Columns.Add(c);
            c = new DataColumn("WMenAmt"); c.DataType = System.Type.GetType("System.Decimal"); c.AllowDBNull = false; c.DefaultValue = 0; dt.Columns.Add(c);
            c = new DataColumn("MixedNo"); c.DataType = System.Type.GetType("System.Int16"); c.AllowDBNull = false; c.DefaultValue = 0; dt.Columns.Add(c);
            c = new DataColumn("MixedAmt"); c.DataType = System.Type.GetType("System.Decimal"); c.AllowDBNull = false; c.DefaultValue = 0; dt.Columns.Add(c);
            c = new DataColumn("TotNo"); c.DataType = System.Type.GetType("System.Int16"); c.AllowDBNull = false; c.DefaultValue = 0; dt.Columns.Add(c);
            c = new DataColumn("TotAmt"); c.DataType = System.Type.GetType("System.Decimal"); c.AllowDBNull = false; c.DefaultValue = 0; dt.Columns.Add(c);
            c = new DataColumn("OthrNo"); c.DataType = System.Type.GetType("System.Int16"); c.AllowDBNull = false; c.DefaultValue = 0; dt.Columns.Add(c);
            c = new DataColumn("OthrAmt"); c.DataType = System.Type.GetType("System.Decimal"); c.AllowDBNull = false; c.DefaultValue = 0; dt.Columns.Add(c);
            

            // The single-column key makes P20Loan8ID unique within the table, so duplicate IDs
            // throw ConstraintException on add.
            dt.PrimaryKey = new DataColumn[] { dt.Columns["P20Loan8ID"] };
            return dt;
        }

        /// <summary>
        /// Returns the P20Loan9 layout, which unlike the other tables here has no DescriptionID,
        /// Description or PrintOrder columns.
        /// </summary>
        public DataTable p20Loan9()
        {
            DataTable dt = new DataTable("P20Loan9");

            
            // Code shared with the other tables that reads Description or PrintOrder by name gets
            // an ArgumentException on rows of this table, since those columns are not added here.
            DataColumn c = new DataColumn("P20Loan9ID"); c.DataType = System.Type.GetType("System.String"); c.AllowDBNull = false; dt.Columns.Add(c);
            c = new DataColumn("R"); c.DataType = System.Type.GetType("System.Int16"); c.AllowDBNull = false; c.DefaultValue = 0; dt.Columns.Add(c);
            c = new DataColumn("T"); c.DataType = System.Type.GetType("System.Int16"); c.AllowDBNull = false; c.DefaultValue = 0; dt.Columns.Add(c);
            c = new DataColumn("SlNo"); c.DataType = System.Type.GetType("System.Int32"); c.AllowDBNull = false; c.DefaultValue = 0; dt.Columns.Add(c);
            c = new DataColumn("LocID"); c.DataType = System.Type.GetType("System.String"); c.AllowDBNull = false; dt.Columns.Add(c);
            c = new DataColumn("EDt"); c.DataType = System.Type.GetType("System.DateTime"); c.AllowDBNull = false; dt.Columns.Add(c);
            c = new DataColumn("PhID"); c.DataType = System.Type.GetType("System.String"); c.AllowDBNull = false; dt.Columns.Add(c);
            c = new DataColumn("TNo"); c.DataType = System.Type.GetType("System.String"); c.AllowDBNull = false; c.DefaultValue = string.Empty; dt.Columns.Add(c);
            c = new DataColumn("P20MastId"); c.DataType = System.Type.GetType("System.String"); c.AllowDBNull = false; dt.Columns.Add(c);

            // After the nine shared columns come Int16 and Decimal figures; IssueNo and IssueAmt
            // are added as the first pair, starting at ordinal 9.
            c = new DataColumn("IssueNo"); c.DataType = System.Type.GetType("System.Int16"); c.AllowDBNull = false; c.DefaultValue = 0; dt.Columns.Add(c);
            c = new DataColumn("IssueAmt"); c.DataType = System.Type.GetType("System.Decimal"); c.AllowDBNull = false; c.DefaultValue = 0; dt.Columns.Add(c);
            
            c = new DataColumn("TotIssueNo"); c.DataType = System.Type.GetType("System.Int16"); c.AllowDBNull = false; c.DefaultValue = 0; dt.Columns.Add(c);
            c = new DataColumn("TotLimitAmt"); c.DataType = System.Type.GetType("System.Decimal"); c.AllowDBNull = false; c.DefaultValue = 0; dt.Columns.Add(c);
            
            c = new DataColumn("TotBalAmt"); c.DataType = System.Type.GetType("System.Decimal"); c.AllowDBNull = false; c.DefaultValue = 0; dt.Columns.Add(c);
            
            // BalssueNo is spelled as it stands here, and lookups by name must use the same
            // spelling, since column name matching needs an exact name apart from case.
            c = new DataColumn("BalssueNo"); c.DataType = System.Type.GetType("System.Int16"); c.AllowDBNull = false; c.DefaultValue = 0; dt.Columns.Add(c);
            c = new DataColumn("PacsIssueNo"); c.DataType = System.Type.GetType("System.Int16"); c.AllowDBNull = false; c.DefaultValue = 0; dt.Columns.Add(c);
            c = new DataColumn("PrevIssueNo"); c.DataType = System.Type.GetType("System.Int16"); c.AllowDBNull = false; c.DefaultValue = 0; dt.Columns.Add(c);
            c = new DataColumn("PrevIssueAmt"); c.DataType = System.Type.GetType("System.Decimal"); c.AllowDBNull = false; c.DefaultValue = 0; dt.Columns.Add(c);

            
            // P20Loan9ID is the only key column, so it alone decides whether two rows clash.
            dt.PrimaryKey = new DataColumn[] { dt.Columns["P20Loan9ID"] };
            return dt;
        }

        /// <summary>
        /// Returns the P20Loan10 layout: the shared leading columns with description and
        /// PrintOrder, then five Decimal columns and no Int16 figure columns.
        /// </summary>
        public DataTable p20Loan10()
        {
            DataTable dt = new DataTable("P20Loan10");

            DataColumn c = new DataColumn("P20Loan10ID"); c.DataType = System.Type.GetType("System.String"); c.AllowDBNull = false; dt.Columns.Add(c);
            c = new DataColumn("R"); c.DataType = System.Type.GetType("System.Int16"); c.AllowDBNull = false; c.DefaultValue = 0; dt.Columns.Add(c);
            c = new DataColumn("T"); c.DataType = System.Type.GetType("System.Int16"); c.AllowDBNull = false; c.DefaultValue = 0; dt.Columns.Add(c);
            c = new DataColumn("SlNo"); c.DataType = System.Type.GetType("System.Int32"); c.AllowDBNull = false; c.DefaultValue = 0; dt.Columns.Add(c);
            c = new DataColumn("LocID"); c.DataType = System.Type.GetType("System.String"); c.AllowDBNull = false; dt.Columns.Add(c);
            c = new DataColumn("EDt"); c.DataType = System.Type.GetType("System.DateTime"); c.AllowDBNull = false; dt.Columns.Add(c);
            c = new DataColumn("PhID"); c.DataType = System.Type.GetType("System.String"); c.AllowDBNull = false; dt.Columns.Add(c);
            c = new DataColumn("TNo"); c.DataType = System.Type.GetType("System.String"); c.AllowDBNull = false; c.DefaultValue = string.Empty; dt.Columns.Add(c);
            c = new DataColumn("P20MastId"); c.DataType = System.Type.GetType("System.String"); c.AllowDBNull = false; dt.Columns.Add(c);
            c = new DataColumn("DescriptionID"); c.DataType = System.Type.GetType("System.String"); c.AllowDBNull = true; dt.Columns.Add(c);
            c = new DataColumn("Description"); c.DataType = System.Type.GetType("System.String"); c.AllowDBNull = false; c.DefaultValue = string.Empty; dt.Columns.Add(c);
            c = new DataColumn("PrintOrder"); c.DataType = System.Type.GetType("System.Int16"); c.AllowDBNull = false; c.DefaultValue = 0; dt.Columns.Add(c);
            
            // All five figure columns are Decimal with default 0, so a row added with only the
            // required string and date columns set already holds zeros for every amount.
            c = new DataColumn("TotIssueAmt"); c.DataType = System.Type.GetType("System.Decimal"); c.AllowDBNull = false; c.DefaultValue = 0; dt.Columns.Add(c);
            c = new DataColumn("TotRcvdAmt"); c.DataType = System.Type.GetType("System.Decimal"); c.AllowDBNull = false; c.DefaultValue = 0; dt.Columns.Add(c);
            c = new DataColumn("TotBalAmt"); c.DataType = System.Type.GetType("System.Decimal"); c.AllowDBNull = false; c.DefaultValue = 0; dt.Columns.Add(c);
            c = new DataColumn("TotOdAmt"); c.DataType = System.Type.GetType("System.Decimal"); c.AllowDBNull = false; c.DefaultValue = 0; dt.Columns.Add(c);
            c = new DataColumn("TotOpBalAmt"); c.DataType = System.Type.GetType("System.Decimal"); c.AllowDBNull = false; c.DefaultValue = 0; dt.Columns.Add(c);
            

            // The ID column becomes the key, so each P20Loan10ID may appear only once in the
            // table.
            dt.PrimaryKey = new DataColumn[] { dt.Columns["P20Loan10ID"] };
            return dt;
        }

        /// <summary>
        /// Returns the P20Trade layout, which keeps the same leading columns, description and
        /// PrintOrder as the loan tables, then five Decimal amount columns.
        /// </summary>
        public DataTable p20Trade()
        {
            DataTable dt = new DataTable("P20Trade");

            DataColumn c = new DataColumn("P20TradeID"); c.DataType = System.Type.GetType("System.String"); c.AllowDBNull = false; dt.Columns.Add(c);
            c = new DataColumn("R"); c.DataType = System.Type.GetType("System.Int16"); c.AllowDBNull = false; c.DefaultValue = 0; dt.Columns.Add(c);
            c = new DataColumn("T"); c.DataType = System.Type.GetType("System.Int16"); c.AllowDBNull = false; c.DefaultValue = 0; dt.Columns.Add(c);
            c = new DataColumn("SlNo"); c.DataType = System.Type.GetType("System.Int32"); c.AllowDBNull = false; c.DefaultValue = 0; dt.Columns.Add(c);
            c = new DataColumn("LocID"); c.DataType = System.Type.GetType("System.String"); c.AllowDBNull = false; dt.Columns.Add(c);
            c = new DataColumn("EDt"); c.DataType = System.Type.GetType("System.DateTime"); c.AllowDBNull = false; dt.Columns.Add(c);
            c = new DataColumn("PhID"); c.DataType = System.Type.GetType("System.String"); c.AllowDBNull = false; dt.Columns.Add(c);
            c = new DataColumn("TNo"); c.DataType = System.Type.GetType("System.String"); c.AllowDBNull = false; c.DefaultValue = string.Empty; dt.Columns.Add(c);
            c = new DataColumn("P20MastId"); c.DataType = System.Type.GetType("System.String"); c.AllowDBNull = false; dt.Columns.Add(c);
            c = new DataColumn("DescriptionID"); c.DataType = System.Type.GetType("System.String"); c.AllowDBNull = true; dt.Columns.Add(c);
            c = new DataColumn("Description"); c.DataType = System.Type.GetType("System.String"); c.AllowDBNull = false; c.DefaultValue = string.Empty; dt.Columns.Add(c);
            c = new DataColumn("PrintOrder"); c.DataType = System.Type.GetType("System.Int16"); c.AllowDBNull = false; c.DefaultValue = 0; dt.Columns.Add(c);

            // The five amounts are stored independently; BalAmt is not computed from InAmt, OutAmt
            // or OpAmt, so whatever fills the row must keep them consistent.
            c = new DataColumn("InAmt"); c.DataType = System.Type.GetType("System.Decimal"); c.AllowDBNull = false; c.DefaultValue = 0; dt.Columns.Add(c);
            c = new DataColumn("OutAmt"); c.DataType = System.Type.GetType("System.Decimal"); c.AllowDBNull = false; c.DefaultValue = 0; dt.Columns.Add(c);
            c = new DataColumn("BalAmt"); c.DataType = System.Type.GetType("System.Decimal"); c.AllowDBNull = false; c.DefaultValue = 0; dt.Columns.Add(c);
            c = new DataColumn("OpAmt"); c.DataType = System.Type.GetType("System.Decimal"); c.AllowDBNull = false; c.DefaultValue = 0; dt.Columns.Add(c);
            c = new DataColumn("OtherAmt"); c.DataType = System.Type.GetType("System.Decimal"); c.AllowDBNull = false; c.DefaultValue = 0; dt.Columns.Add(c);
           
            // As in every method here, the key is set after all columns exist because it refers to
            // P20TradeID through the Columns collection by name.
            dt.PrimaryKey = new DataColumn[] { dt.Columns["P20TradeID"] };
            return dt;
        }
    }
}
