/*
 * Builds the account DataSet. The constructor names the DataSet and adds the typed AcMast and
 * AcmastK tables, then the AcExtra and LogMast tables from Common.Schema, then three detail tables
 * tied to the account by AcMastId. detailTable gives each detail table a string key named after
 * the table plus Id, the stamp columns that Common.Schema.addStamps adds, AcMastId and one string
 * column for each name passed. The AMC table then gets a date column and an integer column before
 * it is added. AcmastKDataTable sets up its own columns, key and defaults, and after the
 * DataTable's own row events it raises typed events that carry an AcmastKRow.
 */
using System.Data;

namespace Mid.DS
{
    /// The members of the typed DataSet that the generated fragment (Mkt_SubAcDS.cs) refers to and
    /// does not hold, and the constructor: an Mkt_ sub-account (AcMast, AcmastK, AcExtra) with its
    /// order, AMC and module details and the log of the change.
    public partial class Mkt_SubAcDS
    {
        public Mkt_SubAcDS()
        {
            // The DataSet name is set before any table is added; a DataSet uses this name as the
            // root element when it writes its XML and schema.
            DataSetName = "Mkt_SubAcDS";
            // AcExtra and LogMast come from the shared Schema, as SubAccountDS builds them. AcMast
            // and AcmastK are the typed tables declared here, where SubAccountDS uses plain ones.
            Common.Schema schema = new Common.Schema();
            Tables.Add(new AcMastDataTable());
            Tables.Add(new AcmastKDataTable());
            Tables.Add(schema.acExtra());
            Tables.Add(schema.logmast());
            // The order lines hold the party paid and the voucher's account, head and sub ids, all
            // as strings.
            Tables.Add(detailTable("Mkt_OrdDet", "PayToPartyID", "VoAcMastID", "VoAcHeadID", "VoAcSubID"));
            // The AMC table is kept in a variable because it needs non-string columns added before
            // it goes into the DataSet.
            DataTable amcTable = detailTable("Mkt_AmcDet", "ContractCode", "ConPartyID");
            // addColumns takes the type by its name. So StartDt and IsSubContract are typed, while
            // every column passed through detailTable is a string.
            Common.Schema.addColumns(amcTable, "System.DateTime", "StartDt");
            Common.Schema.addColumns(amcTable, "System.Int32", "IsSubContract");
            Tables.Add(amcTable);
            // The module table holds only the key, the stamps, AcMastId and ModuleID.
            Tables.Add(detailTable("Mkt_Module", "ModuleID"));
        }

        /// A detail table of the account: its key, the stamps, AcMastId and the columns named.
        private static DataTable detailTable(string tableName, params string[] columnNames)
        {
            // The key is the table name plus Id, so Mkt_OrdDet gets Mkt_OrdDetId.
            // SubAccountDS.Clear uses the same naming when it fills tableName + "Id".
            DataTable table = Common.Schema.newTable(tableName, tableName + "Id");
            Common.Schema.addStamps(table);
            // AcMastId ties each detail row to the account. Utility.FillLink sets it on every row
            // of each non-master table that has the column.
            Common.Schema.addColumns(table, "System.String", "AcMastId");
            Common.Schema.addColumns(table, "System.String", columnNames);
            return table;
        }

        public delegate void AcMastRowChangeEventHandler(object sender, AcMastRowChangeEvent e);

        /// <summary>
        /// AcmastKDataTable raises these events with itself as the sender and an
        /// AcmastKRowChangeEvent that carries the row and the action.
        /// </summary>
        public delegate void AcmastKRowChangeEventHandler(object sender, AcmastKRowChangeEvent e);

        public partial class AcMastDataTable
        {
            private global::System.Data.DataColumn columnAcMastId;
            private global::System.Data.DataColumn columnTNO;
            private global::System.Data.DataColumn columnSlNo;
            private global::System.Data.DataColumn columnAccount;
            private global::System.Data.DataColumn columnType;
            private global::System.Data.DataColumn columnBalSheet;
            private global::System.Data.DataColumn columnAcSuperId;
            private global::System.Data.DataColumn columnAcActId;
            private global::System.Data.DataColumn columnAcParentId;
            private global::System.Data.DataColumn columnHasSubAc;
            private global::System.Data.DataColumn columnLinkSub;
            private global::System.Data.DataColumn columnInveffect;
            private global::System.Data.DataColumn columnPfix;
            private global::System.Data.DataColumn columnVcno;
            private global::System.Data.DataColumn columnSfix;
            private global::System.Data.DataColumn columnPartyMastId;
            private global::System.Data.DataColumn columnName;
            private global::System.Data.DataColumn columnPname;
            private global::System.Data.DataColumn columnDoorNo;
            private global::System.Data.DataColumn columnAdd1;
            private global::System.Data.DataColumn columnAdd2;
            private global::System.Data.DataColumn columnAdd3;
            private global::System.Data.DataColumn columnPost;
            private global::System.Data.DataColumn columnPinCode;
            private global::System.Data.DataColumn columnVillageId;
            private global::System.Data.DataColumn columnAreaId;
            private global::System.Data.DataColumn columnOccupationId;
            private global::System.Data.DataColumn columnDesignationId;
            private global::System.Data.DataColumn columnLocId;
            private global::System.Data.DataColumn columnAccountk;
            private global::System.Data.DataColumn columnUID;
            private global::System.Data.DataColumn columnUCID;
            private global::System.Data.DataColumn columnisvatHead;
            private global::System.Data.DataColumn columnvatClassId;
            private global::System.Data.DataColumn columnR;
            private global::System.Data.DataColumn columnT;
            private global::System.Data.DataColumn columnBID;
            private global::System.Data.DataColumn columnAcOpenDt;
            private global::System.Data.DataColumn columnUN;
            private global::System.Data.DataColumn columnUC;
            private global::System.Data.DataColumn columnAP;
            private global::System.Data.DataColumn columnAID;
            private global::System.Data.DataColumn columnEDT;
            private global::System.Data.DataColumn columnBillToBill;
            private global::System.Data.DataColumn columnQuickAdd;
            private global::System.Data.DataColumn columnShrinkType;
            private global::System.Data.DataColumn columnPrintOrder;
            private global::System.Data.DataColumn columnCDT;
            private global::System.Data.DataColumn columnSecId;
            private global::System.Data.DataColumn columnTinNo;
            private global::System.Data.DataColumn columnCstNo;
            private global::System.Data.DataColumn columnEccNo;
            private global::System.Data.DataColumn columnContactperson;
            private global::System.Data.DataColumn columnTaxNo;
            private global::System.Data.DataColumn columnfaxNo;
            private global::System.Data.DataColumn columnEmail;
            private global::System.Data.DataColumn columnmid;
            private global::System.Data.DataColumn columnPartyRefType;
            private global::System.Data.DataColumn columnPrelation;
            private global::System.Data.DataColumn columnCasteId;
            private global::System.Data.DataColumn columnMobileNo;
            private global::System.Data.DataColumn columnResPhoneCode;
            private global::System.Data.DataColumn columnResPhoneNo;
            private global::System.Data.DataColumn columnOfficePhoneCode;
            private global::System.Data.DataColumn columnOfficePhoneNo;
            private global::System.Data.DataColumn columnBirthDt;
            private global::System.Data.DataColumn columnCategoryId;
            private global::System.Data.DataColumn columnsalute;
            private global::System.Data.DataColumn columnNoEntryType;
            private global::System.Data.DataColumn columnRefAcmastId;
            private global::System.Data.DataColumn columnRefAcSubId;
            private global::System.Data.DataColumn columnisFromCenter;
            private global::System.Data.DataColumn columnNoLocid;
            private global::System.Data.DataColumn columnsex;
            private global::System.Data.DataColumn columnGrade;
            private global::System.Data.DataColumn columnKindId;
            private global::System.Data.DataColumn columnPhId;
            private global::System.Data.DataColumn columnAddToParty;
            private global::System.Data.DataColumn columnIsClosed;
            private global::System.Data.DataColumn columnDrCr;
            private global::System.Data.DataColumn columnPzero;
            private global::System.Data.DataColumn columnBillMastId;
            private global::System.Data.DataColumn columnPinMastId;
            private global::System.Data.DataColumn columnPanNo;
            private global::System.Data.DataColumn columnNomastId;
            private global::System.Data.DataColumn columnMobileCode;

            /// <summary>
            /// These are the typed counterparts of the table's changing, changed, deleting and
            /// deleted row events.
            /// </summary>
            public event AcMastRowChangeEventHandler AcMastRowChanging;

            public event AcMastRowChangeEventHandler AcMastRowChanged;

            public event AcMastRowChangeEventHandler AcMastRowDeleting;

            public event AcMastRowChangeEventHandler AcMastRowDeleted;

            public AcMastDataTable()
            {
                // Setting the name here lets a DataSet that adds this table find it as
                // Tables["AcMast"].
                TableName = "AcMast";
                // InitClass runs between BeginInit and EndInit, the DataTable's bracket for
                // initialisation.
                BeginInit();
                InitClass();
                EndInit();
            }
        }

        public partial class AcmastKDataTable
        {
            /// The columns in the order of the fields; AcMastKId is the key.
            private void InitClass()
            {
                // addColumn adds the column and returns it, so each field is set in the same step
                // that adds its column.
                columnAcMastKId = addColumn("AcMastKId", typeof(string));
                columnAcMastId = addColumn("AcMastId", typeof(string));
                columnPartyMastId = addColumn("PartyMastId", typeof(string));
                columnNameK = addColumn("NameK", typeof(string));
                columnPNameK = addColumn("PNameK", typeof(string));
                columnDoorNoK = addColumn("DoorNoK", typeof(string));
                columnAdd1K = addColumn("Add1K", typeof(string));
                columnAdd2K = addColumn("Add2K", typeof(string));
                columnAdd3K = addColumn("Add3K", typeof(string));
                columnPostK = addColumn("PostK", typeof(string));
                columnLang = addColumn("Lang", typeof(string));
                columnR = addColumn("R", typeof(short));
                columnT = addColumn("T", typeof(short));
                columnBID = addColumn("BID", typeof(string));
                columnSlNo = addColumn("SlNo", typeof(int));
                columnLocId = addColumn("LocId", typeof(string));
                columnEDT = addColumn("EDT", typeof(global::System.DateTime));
                columnPhId = addColumn("PhId", typeof(string));
                columnTno = addColumn("Tno", typeof(string));
                columnSaluteK = addColumn("SaluteK", typeof(string));
                // The final true makes AcMastKId the table's primary key. Rows.Find then works on
                // it, and adding a second row with the same id raises a constraint error.
                Constraints.Add(new UniqueConstraint("Constraint1", new DataColumn[] { columnAcMastKId }, true));
                columnAcMastKId.AllowDBNull = false;
                // The stamps start as the database has them.
                columnR.DefaultValue = (short)0;
                // The defaults are cast to short to match the type of R and T. A row made by
                // NewRow therefore starts with R 0 (the value the queries in this document read as
                // live), T 0, SlNo 0 and an empty Tno.
                columnT.DefaultValue = (short)0;
                columnSlNo.DefaultValue = 0;
                columnTno.DefaultValue = string.Empty;
            }

            /// Takes the columns back from the table after it was read from a stream.
            internal void InitVars()
            {
                // Each column is found by name, so the column order in the stream does not matter.
                // A column that the stream lacks leaves its field null.
                columnAcMastKId = Columns["AcMastKId"];
                columnAcMastId = Columns["AcMastId"];
                columnPartyMastId = Columns["PartyMastId"];
                columnNameK = Columns["NameK"];
                columnPNameK = Columns["PNameK"];
                columnDoorNoK = Columns["DoorNoK"];
                columnAdd1K = Columns["Add1K"];
                columnAdd2K = Columns["Add2K"];
                columnAdd3K = Columns["Add3K"];
                columnPostK = Columns["PostK"];
                columnLang = Columns["Lang"];
                columnR = Columns["R"];
                columnT = Columns["T"];
                columnBID = Columns["BID"];
                columnSlNo = Columns["SlNo"];
                columnLocId = Columns["LocId"];
                columnEDT = Columns["EDT"];
                columnPhId = Columns["PhId"];
                columnTno = Columns["Tno"];
                columnSaluteK = Columns["SaluteK"];
            }

            /// <summary>
            /// Columns.Add appends the column, so the order of the addColumn calls is the order of
            /// the columns.
            /// </summary>
            private DataColumn addColumn(string columnName, global::System.Type type)
            {
                // The column has no expression and uses MappingType.Element, so it is written to
                // XML as a child element of the row.
                DataColumn column = new DataColumn(columnName, type, null, MappingType.Element);
                Columns.Add(column);
                return column;
            }

            /// <summary>
            /// The rows this table creates come from this builder, so each one is an AcmastKRow.
            /// The casts in the event overrides below rely on that.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new AcmastKRow(builder);
            }

            /// <summary>
            /// This reports the same row type that NewRowFromBuilder builds; the two must agree.
            /// </summary>
            protected override global::System.Type GetRowType()
            {
                return typeof(AcmastKRow);
            }

            /// Each raises the typed event after the untyped one, when a handler is attached.
            protected override void OnRowChanged(DataRowChangeEventArgs e)
            {
                // The base call comes first, so handlers of the untyped RowChanged event run
                // before the typed ones.
                base.OnRowChanged(e);
                // The typed event is raised only when a handler is attached. e.Action passes on
                // whether the row was added, changed or committed.
                if (AcmastKRowChanged != null) AcmastKRowChanged(this, new AcmastKRowChangeEvent((AcmastKRow)e.Row, e.Action));
            }

            protected override void OnRowChanging(DataRowChangeEventArgs e)
            {
                base.OnRowChanging(e);
                if (AcmastKRowChanging != null) AcmastKRowChanging(this, new AcmastKRowChangeEvent((AcmastKRow)e.Row, e.Action));
            }

            protected override void OnRowDeleted(DataRowChangeEventArgs e)
            {
                base.OnRowDeleted(e);
                if (AcmastKRowDeleted != null) AcmastKRowDeleted(this, new AcmastKRowChangeEvent((AcmastKRow)e.Row, e.Action));
            }

            protected override void OnRowDeleting(DataRowChangeEventArgs e)
            {
                base.OnRowDeleting(e);
                // A handler that throws here stops the delete before the row is marked deleted.
                if (AcmastKRowDeleting != null) AcmastKRowDeleting(this, new AcmastKRowChangeEvent((AcmastKRow)e.Row, e.Action));
            }
        }

        public partial class AcMastRow : DataRow
        {
            /// <summary>
            /// The constructor is internal, so rows are made only through the table's builder and
            /// not by callers.
            /// </summary>
            internal AcMastRow(DataRowBuilder builder) : base(builder)
            {
            }
        }

        public partial class AcmastKRow : DataRow
        {
            internal AcmastKRow(DataRowBuilder builder) : base(builder)
            {
            }
        }

        /// <summary>
        /// This carries the row and the action to typed handlers. Only the constructor sets them,
        /// since both setters are private.
        /// </summary>
        public class AcMastRowChangeEvent : global::System.EventArgs
        {
            public AcMastRowChangeEvent(AcMastRow row, DataRowAction action)
            {
                Row = row;
                Action = action;
            }

            public AcMastRow Row { get; private set; }

            public DataRowAction Action { get; private set; }
        }

        public class AcmastKRowChangeEvent : global::System.EventArgs
        {
            public AcmastKRowChangeEvent(AcmastKRow row, DataRowAction action)
            {
                Row = row;
                Action = action;
            }

            public AcmastKRow Row { get; private set; }

            public DataRowAction Action { get; private set; }
        }
    }
}
