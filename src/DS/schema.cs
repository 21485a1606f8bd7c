/*
 * Builds empty, typed ADO.NET DataTables for six tables: PaySalTrDet, RepItemMast, RepItemDet,
 * RepMast, RepDet and NoticeMast. Each public method creates a new DataTable under that name and
 * adds typed columns in a fixed order, each with its nullability and any default value. It then
 * makes the first column a single-column primary key and returns the table with no rows. The
 * methods share no state, so they can be called in any order and as often as needed, and each call
 * gives an independent table. All six tables start with the same seven columns (an ID, R, T, SlNo,
 * LocID, EDt, PhID) and all carry TNo.
 */
using System;
using System.Data;

namespace Mid.DS
{
    ///<summary>
    /// Purpose: 
    ///         1. Easily access the table names used by the class(es).
    ///         2. Prevent the need of hard coding the table name in various permissions.
    ///</summary>
    internal partial class Schema
    {
        //// PaySalTrDet
        public DataTable paySalTrDet()
        {
            //Creating table
            DataTable dataTable = new DataTable("PaySalTrDet");

            //Creating columns

            /////1. PaySalTrDetID
            DataColumn dataColumn = new DataColumn("PaySalTrDetID");
            // The ID column is a non-null string with no default, so every row needs an explicit
            // ID before it is added, and it becomes the primary key below. Type.GetType with a
            // full framework type name returns the same Type as typeof(string), so the column
            // holds strings only.
            dataColumn.DataType = System.Type.GetType("System.String");
            dataColumn.AllowDBNull = false;
            dataTable.Columns.Add(dataColumn);

            ///////2. R
            dataColumn = new DataColumn("R");
            // R is an Int16 column that refuses nulls but defaults to 0, so new rows get 0 without
            // the caller setting it. DataType is assigned before DefaultValue, so the DefaultValue
            // setter converts the int literal 0 to the declared type and stores a short 0.
            dataColumn.DataType = System.Type.GetType("System.Int16");
            dataColumn.AllowDBNull = false;
            dataColumn.DefaultValue = 0;
            dataTable.Columns.Add(dataColumn);

            ///////3. T
            dataColumn = new DataColumn("T");
            // T mirrors R: Int16, non-null, default 0. A value outside -32768..32767 is refused
            // when it is assigned to a row.
            dataColumn.DataType = System.Type.GetType("System.Int16");
            dataColumn.AllowDBNull = false;
            dataColumn.DefaultValue = 0;
            dataTable.Columns.Add(dataColumn);

            ///////4. SlNo
            dataColumn = new DataColumn("SlNo");
            // SlNo is Int32 rather than Int16 like R and T, so it accepts values above 32767. It
            // defaults to 0, so rows that never set it all share SlNo 0, and nothing here makes it
            // unique.
            dataColumn.DataType = System.Type.GetType("System.Int32");
            dataColumn.AllowDBNull = false;
            dataColumn.DefaultValue = 0;
            dataTable.Columns.Add(dataColumn);

            ///////5. LocID
            dataColumn = new DataColumn("LocID");
            // LocID, like EDt and PhID below, refuses nulls and has no default, so adding a row
            // without it fails with a NoNullAllowedException.
            dataColumn.DataType = System.Type.GetType("System.String");
            dataColumn.AllowDBNull = false;
            dataTable.Columns.Add(dataColumn);

            ///////6. EDt
            dataColumn = new DataColumn("EDt");
            // EDt has no default value, so it is not filled with the current time automatically
            // and callers must assign a DateTime themselves.
            dataColumn.DataType = System.Type.GetType("System.DateTime");
            dataColumn.AllowDBNull = false;
            dataTable.Columns.Add(dataColumn);

            ///////7. PhID
            dataColumn = new DataColumn("PhID");
            dataColumn.DataType = System.Type.GetType("System.String");
            dataColumn.AllowDBNull = false;
            dataTable.Columns.Add(dataColumn);

            ///////8. TNo
            dataColumn = new DataColumn("TNo");
            dataColumn.DataType = System.Type.GetType("System.String");
            dataColumn.AllowDBNull = false;
            // TNo defaults to an empty string rather than DBNull, so reading it from a fresh row
            // gives a string and a cast to string does not meet DBNull.
            dataColumn.DefaultValue = string.Empty;
            dataTable.Columns.Add(dataColumn);

            /////9. PayOrgEmpId
            dataColumn = new DataColumn("PayOrgEmpId");
            // PayOrgEmpId through AcSubId are required strings without defaults. Counting the ID,
            // LocID, EDt, PhID, these four, and Dt, BillmastId and DmdDt below, eleven columns
            // must be filled before Rows.Add succeeds.
            dataColumn.DataType = System.Type.GetType("System.String");
            dataColumn.AllowDBNull = false;
            dataTable.Columns.Add(dataColumn);

            ////10. PaySalDmdDetId
            dataColumn = new DataColumn("PaySalDmdDetId");
            dataColumn.DataType = System.Type.GetType("System.String");
            dataColumn.AllowDBNull = false;
            dataTable.Columns.Add(dataColumn);



            /////11. AcmastId
            dataColumn = new DataColumn("AcmastId");
            dataColumn.DataType = System.Type.GetType("System.String");
            dataColumn.AllowDBNull = false;
            dataTable.Columns.Add(dataColumn);

            /////12. AcSubId
            dataColumn = new DataColumn("AcSubId");
            dataColumn.DataType = System.Type.GetType("System.String");
            dataColumn.AllowDBNull = false;
            dataTable.Columns.Add(dataColumn);

            /////13. DmdElementCode
            dataColumn = new DataColumn("DmdElementCode");
            // Unlike the required string columns above it, DmdElementCode defaults to an empty
            // string, so a row may leave it unset.
            dataColumn.DataType = System.Type.GetType("System.String");
            dataColumn.AllowDBNull = false;
            dataColumn.DefaultValue = string.Empty;
            dataTable.Columns.Add(dataColumn);

            /////14. Dt
            dataColumn = new DataColumn("Dt");
            // Dt and DmdDt below are separate required DateTime columns with no defaults. Nothing
            // here relates their values to each other or to EDt.
            dataColumn.DataType = System.Type.GetType("System.DateTime");
            dataColumn.AllowDBNull = false;
            dataTable.Columns.Add(dataColumn);


            /////15. BillmastId
            dataColumn = new DataColumn("BillmastId");
            dataColumn.DataType = System.Type.GetType("System.String");
            dataColumn.AllowDBNull = false;
            dataTable.Columns.Add(dataColumn);


            /////16. Amount
            dataColumn = new DataColumn("Amount");
            // Amount is System.Decimal, so the default 0 is converted to a decimal zero. Decimal
            // stores base-10 fractions such as 0.10 exactly, unlike double.
            dataColumn.DataType = System.Type.GetType("System.Decimal");
            dataColumn.AllowDBNull = false;
            dataColumn.DefaultValue = 0;
            dataTable.Columns.Add(dataColumn);


            /////17. DmdDt
            dataColumn = new DataColumn("DmdDt");
            dataColumn.DataType = System.Type.GetType("System.DateTime");
            dataColumn.AllowDBNull = false;
            dataTable.Columns.Add(dataColumn);


            /////18. AmountType
            dataColumn = new DataColumn("AmountType");
            // AmountType is a small integer with default 0. The table accepts any Int16 value and
            // checks no narrower range.
            dataColumn.DataType = System.Type.GetType("System.Int16");
            dataColumn.AllowDBNull = false;
            dataColumn.DefaultValue = 0;
            dataTable.Columns.Add(dataColumn);


            /////19. TotDmd
            dataColumn = new DataColumn("TotDmd");
            // TotDmd is stored independently of Amount. No expression is set on it, so it is not
            // computed from other columns or rows.
            dataColumn.DataType = System.Type.GetType("System.Decimal");
            dataColumn.AllowDBNull = false;
            dataColumn.DefaultValue = 0;
            dataTable.Columns.Add(dataColumn);


            /////20. VomastId
            dataColumn = new DataColumn("VomastId");
            dataColumn.DataType = System.Type.GetType("System.String");
            // VomastId is the only column in this table that allows DBNull. With no default, a new
            // row holds DBNull here until it is assigned, so readers must check for DBNull before
            // casting to string.
            dataColumn.AllowDBNull = true;
            dataTable.Columns.Add(dataColumn);




            //Setting up a primary key
            DataColumn[] keys = new DataColumn[1];
            // The key column is looked up by name, so this string must find the column added
            // above. The collection lookup also accepts a case difference when only one column
            // matches.
            keys[0] = dataTable.Columns["PaySalTrDetID"];
            // Assigning PrimaryKey adds a unique constraint on the ID, so adding a second row with
            // an existing ID throws ConstraintException, and Rows.Find can locate a row by ID. It
            // also forces AllowDBNull to false, which the column already has.
            dataTable.PrimaryKey = keys;

            // Each call returns a new table with columns but no rows. The caller owns it, and
            // changes to it do not touch tables returned by other calls.
            return dataTable;
        }

        


        //// RepItemMast

        public DataTable repItemMast()
        {
            //Creating table
            DataTable dataTable = new DataTable("RepItemMast");

            //Creating columns

            /////1. RepItemMastID
            DataColumn dataColumn = new DataColumn("RepItemMastID");
            // RepItemMast opens with the same seven leading columns as PaySalTrDet, with the same
            // types, nullability and defaults, followed by its own columns.
            dataColumn.DataType = System.Type.GetType("System.String");
            dataColumn.AllowDBNull = false;
            dataTable.Columns.Add(dataColumn);

            ///////2. R
            dataColumn = new DataColumn("R");
            dataColumn.DataType = System.Type.GetType("System.Int16");
            dataColumn.AllowDBNull = false;
            dataColumn.DefaultValue = 0;
            dataTable.Columns.Add(dataColumn);

            ///////3. T
            dataColumn = new DataColumn("T");
            dataColumn.DataType = System.Type.GetType("System.Int16");
            dataColumn.AllowDBNull = false;
            dataColumn.DefaultValue = 0;
            dataTable.Columns.Add(dataColumn);

            ///////4. SlNo
            dataColumn = new DataColumn("SlNo");
            dataColumn.DataType = System.Type.GetType("System.Int32");
            dataColumn.AllowDBNull = false;
            dataColumn.DefaultValue = 0;
            dataTable.Columns.Add(dataColumn);

            ///////5. LocID
            dataColumn = new DataColumn("LocID");
            dataColumn.DataType = System.Type.GetType("System.String");
            dataColumn.AllowDBNull = false;
            dataTable.Columns.Add(dataColumn);

            ///////6. EDt
            dataColumn = new DataColumn("EDt");
            dataColumn.DataType = System.Type.GetType("System.DateTime");
            dataColumn.AllowDBNull = false;
            dataTable.Columns.Add(dataColumn);

            ///////7. PhID
            dataColumn = new DataColumn("PhID");
            dataColumn.DataType = System.Type.GetType("System.String");
            dataColumn.AllowDBNull = false;
            dataTable.Columns.Add(dataColumn);

            ///////8. MID
            dataColumn = new DataColumn("MID");
            // MID is a required string with no default, whereas OID next to it may be null.
            dataColumn.DataType = System.Type.GetType("System.String");
            dataColumn.AllowDBNull = false;
            dataTable.Columns.Add(dataColumn);

            ///////9. OID
            dataColumn = new DataColumn("OID");
            dataColumn.DataType = System.Type.GetType("System.String");
            // OID, UCID, AID, SecID, RepMastId and InheritId are the nullable strings in this
            // table, and each starts as DBNull in a new row. UN, UC, AP, TNo, Name and Remark
            // default to empty strings and refuse nulls, so they can never hold DBNull.
            dataColumn.AllowDBNull = true;
            dataTable.Columns.Add(dataColumn);

            ////10. UN
            dataColumn = new DataColumn("UN");
            dataColumn.DataType = System.Type.GetType("System.String");
            dataColumn.AllowDBNull = false;
            dataColumn.DefaultValue = string.Empty;
            dataTable.Columns.Add(dataColumn);

            ////11. UCID
            dataColumn = new DataColumn("UCID");
            dataColumn.DataType = System.Type.GetType("System.String");
            dataColumn.AllowDBNull = true;
            dataTable.Columns.Add(dataColumn);

            ////12. UC
            dataColumn = new DataColumn("UC");
            dataColumn.DataType = System.Type.GetType("System.String");
            dataColumn.AllowDBNull = false;
            dataColumn.DefaultValue = string.Empty;
            dataTable.Columns.Add(dataColumn);

            ////13. AID
            dataColumn = new DataColumn("AID");
            dataColumn.DataType = System.Type.GetType("System.String");
            dataColumn.AllowDBNull = true;
            dataTable.Columns.Add(dataColumn);

            ////14. AP
            dataColumn = new DataColumn("AP");
            dataColumn.DataType = System.Type.GetType("System.String");
            dataColumn.AllowDBNull = false;
            dataColumn.DefaultValue = string.Empty;
            dataTable.Columns.Add(dataColumn);

            ////15. SecID
            dataColumn = new DataColumn("SecID");
            dataColumn.DataType = System.Type.GetType("System.String");
            dataColumn.AllowDBNull = true;
            dataTable.Columns.Add(dataColumn);

            ////16. TNo
            dataColumn = new DataColumn("TNo");
            dataColumn.DataType = System.Type.GetType("System.String");
            dataColumn.AllowDBNull = false;
            dataColumn.DefaultValue = string.Empty;
            dataTable.Columns.Add(dataColumn);

            ////17. Name
            dataColumn = new DataColumn("Name");
            dataColumn.DataType = System.Type.GetType("System.String");
            dataColumn.AllowDBNull = false;
            dataColumn.DefaultValue = string.Empty;
            dataTable.Columns.Add(dataColumn);

            ////18. Remark
            dataColumn = new DataColumn("Remark");
            dataColumn.DataType = System.Type.GetType("System.String");
            dataColumn.AllowDBNull = false;
            dataColumn.DefaultValue = string.Empty;
            dataTable.Columns.Add(dataColumn);

            ////19. RepMastId
            dataColumn = new DataColumn("RepMastId");
            // RepMastId is a plain nullable string. This method declares no relation to RepMast,
            // so its value is not checked against any RepMast key.
            dataColumn.DataType = System.Type.GetType("System.String");
            dataColumn.AllowDBNull = true;
            dataTable.Columns.Add(dataColumn);


            ////20. InheritId
            dataColumn = new DataColumn("InheritId");
            // InheritId is nullable too. A row may leave it DBNull, and nothing in the table
            // checks a value against other RepItemMast IDs.
            dataColumn.DataType = System.Type.GetType("System.String");
            dataColumn.AllowDBNull = true;
            dataTable.Columns.Add(dataColumn);

            //Setting up a primary key
            DataColumn[] keys = new DataColumn[1];
            // The primary key is RepItemMastID, so RepItemMast rows are unique by that string.
            // Rows.Find(id) returns null when no row matches.
            keys[0] = dataTable.Columns["RepItemMastID"];
            dataTable.PrimaryKey = keys;

            // A fresh, empty table is returned on every call.
            return dataTable;
        }

        //// RepItemDet

        public DataTable repItemDet()
        {
            //Creating table
            DataTable dataTable = new DataTable("RepItemDet");

            //Creating columns

            /////1. RepItemDetID
            DataColumn dataColumn = new DataColumn("RepItemDetID");
            // RepItemDet repeats the seven leading columns and TNo, then adds its own columns. Its
            // ID is required and becomes the key.
            dataColumn.DataType = System.Type.GetType("System.String");
            dataColumn.AllowDBNull = false;
            dataTable.Columns.Add(dataColumn);

            ///////2. R
            dataColumn = new DataColumn("R");
            dataColumn.DataType = System.Type.GetType("System.Int16");
            dataColumn.AllowDBNull = false;
            dataColumn.DefaultValue = 0;
            dataTable.Columns.Add(dataColumn);

            ///////3. T
            dataColumn = new DataColumn("T");
            dataColumn.DataType = System.Type.GetType("System.Int16");
            dataColumn.AllowDBNull = false;
            dataColumn.DefaultValue = 0;
            dataTable.Columns.Add(dataColumn);

            ///////4. SlNo
            dataColumn = new DataColumn("SlNo");
            dataColumn.DataType = System.Type.GetType("System.Int32");
            dataColumn.AllowDBNull = false;
            dataColumn.DefaultValue = 0;
            dataTable.Columns.Add(dataColumn);

            ///////5. LocID
            dataColumn = new DataColumn("LocID");
            dataColumn.DataType = System.Type.GetType("System.String");
            dataColumn.AllowDBNull = false;
            dataTable.Columns.Add(dataColumn);

            ///////6. EDt
            dataColumn = new DataColumn("EDt");
            dataColumn.DataType = System.Type.GetType("System.DateTime");
            dataColumn.AllowDBNull = false;
            dataTable.Columns.Add(dataColumn);

            ///////7. PhID
            dataColumn = new DataColumn("PhID");
            dataColumn.DataType = System.Type.GetType("System.String");
            dataColumn.AllowDBNull = false;
            dataTable.Columns.Add(dataColumn);

            ////8. TNo
            dataColumn = new DataColumn("TNo");
            dataColumn.DataType = System.Type.GetType("System.String");
            dataColumn.AllowDBNull = false;
            dataColumn.DefaultValue = string.Empty;
            dataTable.Columns.Add(dataColumn);


            

            

            /////9. RepItemMastID
            dataColumn = new DataColumn("RepItemMastID");
            // RepItemMastID is required here, with no nulls and no default, so every detail row
            // must carry a value. Here it is not the key, so many detail rows may share one value.
            dataColumn.DataType = System.Type.GetType("System.String");
            dataColumn.AllowDBNull = false;
            dataTable.Columns.Add(dataColumn);

            /////10. AcmastId
            dataColumn = new DataColumn("AcmastId");
            // AcmastId, AcHeadId and AcSubId are nullable here, while AcmastId and AcSubId refuse
            // nulls in PaySalTrDet. Code that copies values from this table into PaySalTrDet must
            // handle DBNull.
            dataColumn.DataType = System.Type.GetType("System.String");
            dataColumn.AllowDBNull = true;
            dataTable.Columns.Add(dataColumn);

            /////11. AcHeadId
            dataColumn = new DataColumn("AcHeadId");
            dataColumn.DataType = System.Type.GetType("System.String");
            dataColumn.AllowDBNull = true;
            dataTable.Columns.Add(dataColumn);

            /////12. AcSubId
            dataColumn = new DataColumn("AcSubId");
            dataColumn.DataType = System.Type.GetType("System.String");
            dataColumn.AllowDBNull = true;
            dataTable.Columns.Add(dataColumn);

            /////13. CalcOperator
            dataColumn = new DataColumn("CalcOperator");
            // CalcOperator is a free string defaulting to empty. The table accepts any text and
            // does not limit it to a set of operators.
            dataColumn.DataType = System.Type.GetType("System.String");
            dataColumn.AllowDBNull = false;
            dataColumn.DefaultValue = string.Empty;
            dataTable.Columns.Add(dataColumn);

            /////14. RepSourceType
            dataColumn = new DataColumn("RepSourceType");
            // RepSourceType is an Int16 defaulting to 0. NoticeMast declares a column with the
            // same name and type.
            dataColumn.DataType = System.Type.GetType("System.Int16");
            dataColumn.AllowDBNull = false;
            dataColumn.DefaultValue = 0;
            dataTable.Columns.Add(dataColumn);

            /////15. CalcRepMastId
            dataColumn = new DataColumn("CalcRepMastId");
            // CalcRepMastId and CalcRepDetId are nullable strings with no declared relation, so
            // they are stored as given without any lookup.
            dataColumn.DataType = System.Type.GetType("System.String");
            dataColumn.AllowDBNull = true;
            dataTable.Columns.Add(dataColumn);

            /////16. CalcRepDetId
            dataColumn = new DataColumn("CalcRepDetId");
            dataColumn.DataType = System.Type.GetType("System.String");
            dataColumn.AllowDBNull = true;
            dataTable.Columns.Add(dataColumn);

            /////17. RepNameId
            dataColumn = new DataColumn("RepNameId");
            // RepNameId is the last column and is nullable, which brings this table to seventeen
            // columns, fewer than any other table here.
            dataColumn.DataType = System.Type.GetType("System.String");
            dataColumn.AllowDBNull = true;
            dataTable.Columns.Add(dataColumn);            


            //Setting up a primary key
            DataColumn[] keys = new DataColumn[1];
            // Only RepItemDetID forms the key. RepItemMastID is not part of it, so uniqueness
            // depends on the detail ID alone.
            keys[0] = dataTable.Columns["RepItemDetID"];
            dataTable.PrimaryKey = keys;

            return dataTable;
        }
      



        //// RepMast

        public DataTable repMast()
        {
            //Creating table
            DataTable dataTable = new DataTable("RepMast");

            //Creating columns

            /////1. RepMastID
            DataColumn dataColumn = new DataColumn("RepMastID");
            // Apart from the ID column's name, RepMast's first eighteen columns, through Remark,
            // match RepItemMast's in order, type, nullability and default. Only the last two
            // columns differ.
            dataColumn.DataType = System.Type.GetType("System.String");
            dataColumn.AllowDBNull = false;
            dataTable.Columns.Add(dataColumn);

            ///////2. R
            dataColumn = new DataColumn("R");
            dataColumn.DataType = System.Type.GetType("System.Int16");
            dataColumn.AllowDBNull = false;
            dataColumn.DefaultValue = 0;
            dataTable.Columns.Add(dataColumn);

            ///////3. T
            dataColumn = new DataColumn("T");
            dataColumn.DataType = System.Type.GetType("System.Int16");
            dataColumn.AllowDBNull = false;
            dataColumn.DefaultValue = 0;
            dataTable.Columns.Add(dataColumn);

            ///////4. SlNo
            dataColumn = new DataColumn("SlNo");
            dataColumn.DataType = System.Type.GetType("System.Int32");
            dataColumn.AllowDBNull = false;
            dataColumn.DefaultValue = 0;
            dataTable.Columns.Add(dataColumn);

            ///////5. LocID
            dataColumn = new DataColumn("LocID");
            dataColumn.DataType = System.Type.GetType("System.String");
            dataColumn.AllowDBNull = false;
            dataTable.Columns.Add(dataColumn);

            ///////6. EDt
            dataColumn = new DataColumn("EDt");
            dataColumn.DataType = System.Type.GetType("System.DateTime");
            dataColumn.AllowDBNull = false;
            dataTable.Columns.Add(dataColumn);

            ///////7. PhID
            dataColumn = new DataColumn("PhID");
            dataColumn.DataType = System.Type.GetType("System.String");
            dataColumn.AllowDBNull = false;
            dataTable.Columns.Add(dataColumn);

            ///////8. MID
            dataColumn = new DataColumn("MID");
            dataColumn.DataType = System.Type.GetType("System.String");
            dataColumn.AllowDBNull = false;
            dataTable.Columns.Add(dataColumn);

            ///////9. OID
            dataColumn = new DataColumn("OID");
            dataColumn.DataType = System.Type.GetType("System.String");
            dataColumn.AllowDBNull = true;
            dataTable.Columns.Add(dataColumn);

            ////10. UN
            dataColumn = new DataColumn("UN");
            dataColumn.DataType = System.Type.GetType("System.String");
            dataColumn.AllowDBNull = false;
            dataColumn.DefaultValue = string.Empty;
            dataTable.Columns.Add(dataColumn);

            ////11. UCID
            dataColumn = new DataColumn("UCID");
            dataColumn.DataType = System.Type.GetType("System.String");
            dataColumn.AllowDBNull = true;
            dataTable.Columns.Add(dataColumn);

            ////12. UC
            dataColumn = new DataColumn("UC");
            dataColumn.DataType = System.Type.GetType("System.String");
            dataColumn.AllowDBNull = false;
            dataColumn.DefaultValue = string.Empty;
            dataTable.Columns.Add(dataColumn);

            ////13. AID
            dataColumn = new DataColumn("AID");
            dataColumn.DataType = System.Type.GetType("System.String");
            dataColumn.AllowDBNull = true;
            dataTable.Columns.Add(dataColumn);

            ////14. AP
            dataColumn = new DataColumn("AP");
            dataColumn.DataType = System.Type.GetType("System.String");
            dataColumn.AllowDBNull = false;
            dataColumn.DefaultValue = string.Empty;
            dataTable.Columns.Add(dataColumn);

            ////15. SecID
            dataColumn = new DataColumn("SecID");
            dataColumn.DataType = System.Type.GetType("System.String");
            dataColumn.AllowDBNull = true;
            dataTable.Columns.Add(dataColumn);

            ////16. TNo
            dataColumn = new DataColumn("TNo");
            dataColumn.DataType = System.Type.GetType("System.String");
            dataColumn.AllowDBNull = false;
            dataColumn.DefaultValue = string.Empty;
            dataTable.Columns.Add(dataColumn);

            ////17. Name
            dataColumn = new DataColumn("Name");
            dataColumn.DataType = System.Type.GetType("System.String");
            dataColumn.AllowDBNull = false;
            dataColumn.DefaultValue = string.Empty;
            dataTable.Columns.Add(dataColumn);

            ////18. Remark
            dataColumn = new DataColumn("Remark");
            dataColumn.DataType = System.Type.GetType("System.String");
            dataColumn.AllowDBNull = false;
            dataColumn.DefaultValue = string.Empty;
            dataTable.Columns.Add(dataColumn);

            ////19. RepOrder
            dataColumn = new DataColumn("RepOrder");
            // RepOrder is an Int16 defaulting to 0. A DataTable keeps rows in insertion order, so
            // sorting by RepOrder happens only when the rows are read, for example through a
            // DataView or Select with a sort string.
            dataColumn.DataType = System.Type.GetType("System.Int16");
            dataColumn.AllowDBNull = false;
            dataColumn.DefaultValue = 0;
            dataTable.Columns.Add(dataColumn);


            ////20. NameK
            dataColumn = new DataColumn("NameK");
            // NameK is a second non-null string beside Name, also defaulting to empty. The two
            // columns are independent, and neither is filled from the other.
            dataColumn.DataType = System.Type.GetType("System.String");
            dataColumn.AllowDBNull = false;
            dataColumn.DefaultValue = string.Empty;
            dataTable.Columns.Add(dataColumn);

            //Setting up a primary key
            DataColumn[] keys = new DataColumn[1];
            // Rows are unique by RepMastID, which is the column RepDet rows carry as their
            // required reference.
            keys[0] = dataTable.Columns["RepMastID"];
            dataTable.PrimaryKey = keys;

            return dataTable;
        }

        //// RepDet

        public DataTable repDet()
        {
            //Creating table
            DataTable dataTable = new DataTable("RepDet");

            //Creating columns

            /////1. RepDetID
            DataColumn dataColumn = new DataColumn("RepDetID");
            // RepDet begins with the seven leading columns and TNo, then refers to a RepMast row
            // through RepMastID.
            dataColumn.DataType = System.Type.GetType("System.String");
            dataColumn.AllowDBNull = false;
            dataTable.Columns.Add(dataColumn);

            ///////2. R
            dataColumn = new DataColumn("R");
            dataColumn.DataType = System.Type.GetType("System.Int16");
            dataColumn.AllowDBNull = false;
            dataColumn.DefaultValue = 0;
            dataTable.Columns.Add(dataColumn);

            ///////3. T
            dataColumn = new DataColumn("T");
            dataColumn.DataType = System.Type.GetType("System.Int16");
            dataColumn.AllowDBNull = false;
            dataColumn.DefaultValue = 0;
            dataTable.Columns.Add(dataColumn);

            ///////4. SlNo
            dataColumn = new DataColumn("SlNo");
            dataColumn.DataType = System.Type.GetType("System.Int32");
            dataColumn.AllowDBNull = false;
            dataColumn.DefaultValue = 0;
            dataTable.Columns.Add(dataColumn);

            ///////5. LocID
            dataColumn = new DataColumn("LocID");
            dataColumn.DataType = System.Type.GetType("System.String");
            dataColumn.AllowDBNull = false;
            dataTable.Columns.Add(dataColumn);

            ///////6. EDt
            dataColumn = new DataColumn("EDt");
            dataColumn.DataType = System.Type.GetType("System.DateTime");
            dataColumn.AllowDBNull = false;
            dataTable.Columns.Add(dataColumn);

            ///////7. PhID
            dataColumn = new DataColumn("PhID");
            dataColumn.DataType = System.Type.GetType("System.String");
            dataColumn.AllowDBNull = false;
            dataTable.Columns.Add(dataColumn);


            ////8. TNo
            dataColumn = new DataColumn("TNo");
            dataColumn.DataType = System.Type.GetType("System.String");
            dataColumn.AllowDBNull = false;
            dataColumn.DefaultValue = string.Empty;
            dataTable.Columns.Add(dataColumn);

            /////9. RepMastID
            dataColumn = new DataColumn("RepMastID");
            // RepMastID is required here, so every RepDet row must hold a value. No relation is
            // declared, so that value is not checked against RepMast.
            dataColumn.DataType = System.Type.GetType("System.String");
            dataColumn.AllowDBNull = false;
            dataTable.Columns.Add(dataColumn);

            /////10. RepItemMastId
            dataColumn = new DataColumn("RepItemMastId");
            // RepItemMastId is nullable, so a detail row can exist without any RepItemMast
            // reference.
            dataColumn.DataType = System.Type.GetType("System.String");
            dataColumn.AllowDBNull = true;
            dataTable.Columns.Add(dataColumn);

            /////11. Description
            dataColumn = new DataColumn("Description");
            dataColumn.DataType = System.Type.GetType("System.String");
            dataColumn.AllowDBNull = false;
            dataColumn.DefaultValue = string.Empty;
            dataTable.Columns.Add(dataColumn);

            /////12. IsBold
            dataColumn = new DataColumn("IsBold");
            // IsBold and IsOwnRepItem below are Int16 rather than Boolean and default to 0. Any
            // short value is accepted, so code that reads them as flags cannot rely on only 0 and
            // 1 being stored.
            dataColumn.DataType = System.Type.GetType("System.Int16");
            dataColumn.AllowDBNull = false;
            dataColumn.DefaultValue = 0;
            dataTable.Columns.Add(dataColumn);

            /////13. IsOwnRepItem
            dataColumn = new DataColumn("IsOwnRepItem");
            dataColumn.DataType = System.Type.GetType("System.Int16");
            dataColumn.AllowDBNull = false;
            dataColumn.DefaultValue = 0;
            dataTable.Columns.Add(dataColumn);

            /////14. PrintOrder
            dataColumn = new DataColumn("PrintOrder");
            // PrintOrder is numeric (Int16), but PrintSlNo below is a string. Sorting by PrintSlNo
            // is therefore textual, so "10" sorts before "9".
            dataColumn.DataType = System.Type.GetType("System.Int16");
            dataColumn.AllowDBNull = false;
            dataColumn.DefaultValue = 0;
            dataTable.Columns.Add(dataColumn);

            /////15. PrintSlNo
            dataColumn = new DataColumn("PrintSlNo");
            dataColumn.DataType = System.Type.GetType("System.String");
            dataColumn.AllowDBNull = false;
            dataColumn.DefaultValue = string.Empty;
            dataTable.Columns.Add(dataColumn);

            /////16. Pname
            dataColumn = new DataColumn("Pname");
            dataColumn.DataType = System.Type.GetType("System.String");
            dataColumn.AllowDBNull = false;
            dataColumn.DefaultValue = string.Empty;
            dataTable.Columns.Add(dataColumn);

            /////17. ParentId
            dataColumn = new DataColumn("ParentId");
            // ParentId is a nullable string that starts as DBNull. No self-relation is defined, so
            // a non-null value is not checked against existing RepDetID values.
            dataColumn.DataType = System.Type.GetType("System.String");
            dataColumn.AllowDBNull = true;
            dataTable.Columns.Add(dataColumn);

            /////18. RepItemBaseId
            dataColumn = new DataColumn("RepItemBaseId");
            dataColumn.DataType = System.Type.GetType("System.String");
            dataColumn.AllowDBNull = true;
            dataTable.Columns.Add(dataColumn);

            /////19. Flag
            dataColumn = new DataColumn("Flag");
            // Flag is an Int16 defaulting to 0, limited only by the Int16 range.
            dataColumn.DataType = System.Type.GetType("System.Int16");
            dataColumn.AllowDBNull = false;
            dataColumn.DefaultValue = 0;
            dataTable.Columns.Add(dataColumn);

            /////20. DescriptionK
            dataColumn = new DataColumn("DescriptionK");
            // DescriptionK is a separate non-null string beside Description, defaulting to empty,
            // just as NameK sits beside Name in RepMast.
            dataColumn.DataType = System.Type.GetType("System.String");
            dataColumn.AllowDBNull = false;
            dataColumn.DefaultValue = string.Empty;
            dataTable.Columns.Add(dataColumn);

            //Setting up a primary key
            DataColumn[] keys = new DataColumn[1];
            // The key is RepDetID alone, so two rows may share RepMastID and PrintOrder but never
            // an ID.
            keys[0] = dataTable.Columns["RepDetID"];
            dataTable.PrimaryKey = keys;

            return dataTable;
        }


        //// NoticeMast

        public DataTable noticeMast()
        {
            //Creating table
            DataTable dataTable = new DataTable("NoticeMast");

            //Creating columns

            /////1. NoticeMastID
            DataColumn dataColumn = new DataColumn("NoticeMastID");
            // NoticeMast has twenty-five columns, the most of the six tables, and like the others
            // it is keyed on its first column.
            dataColumn.DataType = System.Type.GetType("System.String");
            dataColumn.AllowDBNull = false;
            dataTable.Columns.Add(dataColumn);

            ///////2. R
            dataColumn = new DataColumn("R");
            dataColumn.DataType = System.Type.GetType("System.Int16");
            dataColumn.AllowDBNull = false;
            dataColumn.DefaultValue = 0;
            dataTable.Columns.Add(dataColumn);

            ///////3. T
            dataColumn = new DataColumn("T");
            dataColumn.DataType = System.Type.GetType("System.Int16");
            dataColumn.AllowDBNull = false;
            dataColumn.DefaultValue = 0;
            dataTable.Columns.Add(dataColumn);

            ///////4. SlNo
            dataColumn = new DataColumn("SlNo");
            dataColumn.DataType = System.Type.GetType("System.Int32");
            dataColumn.AllowDBNull = false;
            dataColumn.DefaultValue = 0;
            dataTable.Columns.Add(dataColumn);

            ///////5. LocID
            dataColumn = new DataColumn("LocID");
            dataColumn.DataType = System.Type.GetType("System.String");
            dataColumn.AllowDBNull = false;
            dataTable.Columns.Add(dataColumn);

            ///////6. EDt
            dataColumn = new DataColumn("EDt");
            dataColumn.DataType = System.Type.GetType("System.DateTime");
            dataColumn.AllowDBNull = false;
            dataTable.Columns.Add(dataColumn);

            ///////7. PhID
            dataColumn = new DataColumn("PhID");
            dataColumn.DataType = System.Type.GetType("System.String");
            dataColumn.AllowDBNull = false;
            dataTable.Columns.Add(dataColumn);

            ///////8. MID
            dataColumn = new DataColumn("MID");
            dataColumn.DataType = System.Type.GetType("System.String");
            dataColumn.AllowDBNull = false;
            dataTable.Columns.Add(dataColumn);

            ///////9. UID
            dataColumn = new DataColumn("UID");
            // RepItemMast and RepMast have OID in this position, while NoticeMast has UID, also a
            // nullable string.
            dataColumn.DataType = System.Type.GetType("System.String");
            dataColumn.AllowDBNull = true;
            dataTable.Columns.Add(dataColumn);

            ////10. UN
            dataColumn = new DataColumn("UN");
            dataColumn.DataType = System.Type.GetType("System.String");
            dataColumn.AllowDBNull = false;
            dataColumn.DefaultValue = string.Empty;
            dataTable.Columns.Add(dataColumn);

            ////11. UCID
            dataColumn = new DataColumn("UCID");
            dataColumn.DataType = System.Type.GetType("System.String");
            dataColumn.AllowDBNull = true;
            dataTable.Columns.Add(dataColumn);

            ////12. UC
            dataColumn = new DataColumn("UC");
            dataColumn.DataType = System.Type.GetType("System.String");
            dataColumn.AllowDBNull = false;
            dataColumn.DefaultValue = string.Empty;
            dataTable.Columns.Add(dataColumn);

            ////13. AID
            dataColumn = new DataColumn("AID");
            dataColumn.DataType = System.Type.GetType("System.String");
            dataColumn.AllowDBNull = true;
            dataTable.Columns.Add(dataColumn);

            ////14. AP
            dataColumn = new DataColumn("AP");
            dataColumn.DataType = System.Type.GetType("System.String");
            dataColumn.AllowDBNull = false;
            dataColumn.DefaultValue = string.Empty;
            dataTable.Columns.Add(dataColumn);

            ////15. TNo
            dataColumn = new DataColumn("TNo");
            // TNo comes before SecID here, the reverse of their order in RepItemMast and RepMast,
            // so code that reads columns by ordinal cannot be shared across these tables.
            dataColumn.DataType = System.Type.GetType("System.String");
            dataColumn.AllowDBNull = false;
            dataColumn.DefaultValue = string.Empty;
            dataTable.Columns.Add(dataColumn);

            ////16. SecID
            dataColumn = new DataColumn("SecID");
            dataColumn.DataType = System.Type.GetType("System.String");
            dataColumn.AllowDBNull = true;
            dataTable.Columns.Add(dataColumn);

            ////17. Name
            dataColumn = new DataColumn("Name");
            dataColumn.DataType = System.Type.GetType("System.String");
            dataColumn.AllowDBNull = false;
            dataColumn.DefaultValue = string.Empty;
            dataTable.Columns.Add(dataColumn);

            ////18. NoticeActId
            dataColumn = new DataColumn("NoticeActId");
            // NoticeActId is nullable with no declared relation, so a new notice row holds DBNull
            // here until it is assigned.
            dataColumn.DataType = System.Type.GetType("System.String");
            dataColumn.AllowDBNull = true;
            dataTable.Columns.Add(dataColumn);

            ////19. RepName
            dataColumn = new DataColumn("RepName");
            dataColumn.DataType = System.Type.GetType("System.String");
            dataColumn.AllowDBNull = false;
            dataColumn.DefaultValue = string.Empty;
            dataTable.Columns.Add(dataColumn);

            ////20. GpIntwlPrd
            dataColumn = new DataColumn("GpIntwlPrd");
            // GpIntwlPrd and GpIntwlPrdType are Int16 columns defaulting to 0. A value outside
            // -32768..32767, such as 40000, is rejected when it is assigned to a row.
            dataColumn.DataType = System.Type.GetType("System.Int16");
            dataColumn.AllowDBNull = false;
            dataColumn.DefaultValue = 0;
            dataTable.Columns.Add(dataColumn);


            ////21. GpIntwlPrdType
            dataColumn = new DataColumn("GpIntwlPrdType");
            dataColumn.DataType = System.Type.GetType("System.Int16");
            dataColumn.AllowDBNull = false;
            dataColumn.DefaultValue = 0;
            dataTable.Columns.Add(dataColumn);

            ////22. IsGap
            dataColumn = new DataColumn("IsGap");
            // IsGap, like IsBold in RepDet, is an Int16 defaulting to 0 rather than a Boolean, so
            // any short value is accepted.
            dataColumn.DataType = System.Type.GetType("System.Int16");
            dataColumn.AllowDBNull = false;
            dataColumn.DefaultValue = 0;
            dataTable.Columns.Add(dataColumn);

            ////23. RepSourceType
            dataColumn = new DataColumn("RepSourceType");
            dataColumn.DataType = System.Type.GetType("System.Int16");
            dataColumn.AllowDBNull = false;
            dataColumn.DefaultValue = 0;
            dataTable.Columns.Add(dataColumn);
           
            ////24. LayoutType
            dataColumn = new DataColumn("LayoutType");
            dataColumn.DataType = System.Type.GetType("System.Int16");
            dataColumn.AllowDBNull = false;
            dataColumn.DefaultValue = 0;
            dataTable.Columns.Add(dataColumn);

            ////25. RepXLayoutID
            dataColumn = new DataColumn("RepXLayoutID");
            // RepXLayoutID is nullable, so a row may have no value here whatever LayoutType holds,
            // and the table does not tie the two together.
            dataColumn.DataType = System.Type.GetType("System.String");
            dataColumn.AllowDBNull = true;
            dataTable.Columns.Add(dataColumn);


            //Setting up a primary key
            DataColumn[] keys = new DataColumn[1];
            // NoticeMastID becomes the unique key, so duplicate IDs throw ConstraintException when
            // the row is added.
            keys[0] = dataTable.Columns["NoticeMastID"];
            dataTable.PrimaryKey = keys;

            // As with the other methods, the caller gets a new empty table and fills it row by
            // row.
            return dataTable;
        }


    }   //end Schema

}   //end namespace
