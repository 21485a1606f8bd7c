/*
 * Defines two typed tables nested in the Mkt_SubAcDS DataSet: AcMastDataTable, an account record
 * with names, addresses, phone numbers and ledger settings, and AcmastKDataTable, a smaller table
 * keyed back to an AcMastId. For AcMastDataTable, InitClass builds the full column schema and its
 * rules, and NewAcMastRow gets its typed rows from NewRow through NewRowFromBuilder. Its On*
 * overrides let the base table do its own handling first and then pass the same change on to the
 * typed events. GetTypedTableSchema describes the table for XML serialization and makes sure the
 * DataSet's own schema is present in the shared XmlSchemaSet. AcmastKDataTable sets its name,
 * wraps its column setup in BeginInit/EndInit, and can take its table-level settings from an
 * untyped table or restore its state from serialized data.
 */
namespace Mid.DS {
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    public partial class Mkt_SubAcDS : global::System.Data.DataSet {
        /// <summary>
        ///Represents the strongly named DataTable class.
        ///</summary>
        public partial class AcMastDataTable : global::System.Data.TypedTableBase<AcMastRow> {
            /// <summary>
            /// Builds every column in one pass: each DataColumn gets a name, a CLR type, no
            /// expression and MappingType.Element, so each value is written as its own child XML
            /// element. The order of the Add calls fixes the column ordinals, so moving a line here
            /// shifts positional access such as ItemArray. After all columns exist, the method adds
            /// the primary key and then sets the null and length rules, because those calls refer
            /// to column fields that must already be assigned.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            private void InitClass() {
                // AcMastId is a string column and becomes the table's primary key below, with at
                // most 40 characters, so rows can be looked up with Rows.Find on this value.
                this.columnAcMastId = new global::System.Data.DataColumn("AcMastId", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAcMastId);
                this.columnTNO = new global::System.Data.DataColumn("TNO", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTNO);
                // SlNo is an int column, and int, short, decimal and DateTime columns hold DBNull
                // until they are set; SlNo is later marked non-null, so a value must be given
                // before the row is added.
                this.columnSlNo = new global::System.Data.DataColumn("SlNo", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSlNo);
                this.columnAccount = new global::System.Data.DataColumn("Account", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAccount);
                // Type and BalSheet are int columns that are marked as required further down.
                this.columnType = new global::System.Data.DataColumn("Type", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnType);
                this.columnBalSheet = new global::System.Data.DataColumn("BalSheet", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnBalSheet);
                this.columnAcSuperId = new global::System.Data.DataColumn("AcSuperId", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAcSuperId);
                this.columnAcActId = new global::System.Data.DataColumn("AcActId", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAcActId);
                this.columnAcParentId = new global::System.Data.DataColumn("AcParentId", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAcParentId);
                this.columnHasSubAc = new global::System.Data.DataColumn("HasSubAc", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnHasSubAc);
                this.columnLinkSub = new global::System.Data.DataColumn("LinkSub", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnLinkSub);
                // Inveffect is a short, not an int, so the value assigned to it must be a short;
                // another numeric type has to be convertible or the assignment throws.
                this.columnInveffect = new global::System.Data.DataColumn("Inveffect", typeof(short), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnInveffect);
                this.columnPfix = new global::System.Data.DataColumn("Pfix", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPfix);
                this.columnVcno = new global::System.Data.DataColumn("Vcno", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnVcno);
                this.columnSfix = new global::System.Data.DataColumn("Sfix", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSfix);
                this.columnPartyMastId = new global::System.Data.DataColumn("PartyMastId", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPartyMastId);
                this.columnName = new global::System.Data.DataColumn("Name", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnName);
                this.columnPname = new global::System.Data.DataColumn("Pname", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPname);
                this.columnDoorNo = new global::System.Data.DataColumn("DoorNo", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDoorNo);
                this.columnAdd1 = new global::System.Data.DataColumn("Add1", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAdd1);
                this.columnAdd2 = new global::System.Data.DataColumn("Add2", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAdd2);
                this.columnAdd3 = new global::System.Data.DataColumn("Add3", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAdd3);
                this.columnPost = new global::System.Data.DataColumn("Post", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPost);
                this.columnPinCode = new global::System.Data.DataColumn("PinCode", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPinCode);
                this.columnVillageId = new global::System.Data.DataColumn("VillageId", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnVillageId);
                this.columnAreaId = new global::System.Data.DataColumn("AreaId", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAreaId);
                this.columnOccupationId = new global::System.Data.DataColumn("OccupationId", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnOccupationId);
                this.columnDesignationId = new global::System.Data.DataColumn("DesignationId", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDesignationId);
                this.columnLocId = new global::System.Data.DataColumn("LocId", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnLocId);
                this.columnAccountk = new global::System.Data.DataColumn("Accountk", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAccountk);
                this.columnUID = new global::System.Data.DataColumn("UID", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnUID);
                this.columnUCID = new global::System.Data.DataColumn("UCID", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnUCID);
                this.columnisvatHead = new global::System.Data.DataColumn("isvatHead", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnisvatHead);
                this.columnvatClassId = new global::System.Data.DataColumn("vatClassId", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnvatClassId);
                // R and T are short columns; both are marked as required further down.
                this.columnR = new global::System.Data.DataColumn("R", typeof(short), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnR);
                this.columnT = new global::System.Data.DataColumn("T", typeof(short), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnT);
                this.columnBID = new global::System.Data.DataColumn("BID", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnBID);
                // AcOpenDt gets no AllowDBNull setting below, so it may stay DBNull, while the
                // other DateTime columns EDT and CDT are required.
                this.columnAcOpenDt = new global::System.Data.DataColumn("AcOpenDt", typeof(global::System.DateTime), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAcOpenDt);
                this.columnUN = new global::System.Data.DataColumn("UN", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnUN);
                this.columnUC = new global::System.Data.DataColumn("UC", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnUC);
                this.columnAP = new global::System.Data.DataColumn("AP", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAP);
                this.columnAID = new global::System.Data.DataColumn("AID", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAID);
                this.columnEDT = new global::System.Data.DataColumn("EDT", typeof(global::System.DateTime), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnEDT);
                this.columnBillToBill = new global::System.Data.DataColumn("BillToBill", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnBillToBill);
                this.columnQuickAdd = new global::System.Data.DataColumn("QuickAdd", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnQuickAdd);
                this.columnShrinkType = new global::System.Data.DataColumn("ShrinkType", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnShrinkType);
                // PrintOrder is the only decimal column and is required.
                this.columnPrintOrder = new global::System.Data.DataColumn("PrintOrder", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPrintOrder);
                this.columnCDT = new global::System.Data.DataColumn("CDT", typeof(global::System.DateTime), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCDT);
                this.columnSecId = new global::System.Data.DataColumn("SecId", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSecId);
                this.columnTinNo = new global::System.Data.DataColumn("TinNo", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTinNo);
                this.columnCstNo = new global::System.Data.DataColumn("CstNo", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCstNo);
                this.columnEccNo = new global::System.Data.DataColumn("EccNo", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnEccNo);
                this.columnContactperson = new global::System.Data.DataColumn("Contactperson", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnContactperson);
                this.columnTaxNo = new global::System.Data.DataColumn("TaxNo", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTaxNo);
                this.columnfaxNo = new global::System.Data.DataColumn("faxNo", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnfaxNo);
                this.columnEmail = new global::System.Data.DataColumn("Email", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnEmail);
                this.columnmid = new global::System.Data.DataColumn("mid", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnmid);
                this.columnPartyRefType = new global::System.Data.DataColumn("PartyRefType", typeof(short), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPartyRefType);
                this.columnPrelation = new global::System.Data.DataColumn("Prelation", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPrelation);
                this.columnCasteId = new global::System.Data.DataColumn("CasteId", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCasteId);
                this.columnMobileNo = new global::System.Data.DataColumn("MobileNo", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMobileNo);
                this.columnResPhoneCode = new global::System.Data.DataColumn("ResPhoneCode", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnResPhoneCode);
                this.columnResPhoneNo = new global::System.Data.DataColumn("ResPhoneNo", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnResPhoneNo);
                this.columnOfficePhoneCode = new global::System.Data.DataColumn("OfficePhoneCode", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnOfficePhoneCode);
                this.columnOfficePhoneNo = new global::System.Data.DataColumn("OfficePhoneNo", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnOfficePhoneNo);
                // BirthDt is a DateTime with no rule set below, so a row may leave it empty.
                this.columnBirthDt = new global::System.Data.DataColumn("BirthDt", typeof(global::System.DateTime), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnBirthDt);
                this.columnCategoryId = new global::System.Data.DataColumn("CategoryId", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCategoryId);
                this.columnsalute = new global::System.Data.DataColumn("salute", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnsalute);
                this.columnNoEntryType = new global::System.Data.DataColumn("NoEntryType", typeof(short), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnNoEntryType);
                this.columnRefAcmastId = new global::System.Data.DataColumn("RefAcmastId", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefAcmastId);
                this.columnRefAcSubId = new global::System.Data.DataColumn("RefAcSubId", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefAcSubId);
                this.columnisFromCenter = new global::System.Data.DataColumn("isFromCenter", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnisFromCenter);
                this.columnNoLocid = new global::System.Data.DataColumn("NoLocid", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnNoLocid);
                this.columnsex = new global::System.Data.DataColumn("sex", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnsex);
                this.columnGrade = new global::System.Data.DataColumn("Grade", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnGrade);
                this.columnKindId = new global::System.Data.DataColumn("KindId", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnKindId);
                this.columnPhId = new global::System.Data.DataColumn("PhId", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPhId);
                this.columnAddToParty = new global::System.Data.DataColumn("AddToParty", typeof(short), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAddToParty);
                this.columnIsClosed = new global::System.Data.DataColumn("IsClosed", typeof(short), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnIsClosed);
                this.columnDrCr = new global::System.Data.DataColumn("DrCr", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDrCr);
                this.columnPzero = new global::System.Data.DataColumn("Pzero", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPzero);
                this.columnBillMastId = new global::System.Data.DataColumn("BillMastId", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnBillMastId);
                this.columnPinMastId = new global::System.Data.DataColumn("PinMastId", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPinMastId);
                this.columnPanNo = new global::System.Data.DataColumn("PanNo", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPanNo);
                this.columnNomastId = new global::System.Data.DataColumn("NomastId", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnNomastId);
                this.columnMobileCode = new global::System.Data.DataColumn("MobileCode", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMobileCode);
                // Makes AcMastId the primary key: the true argument marks this UniqueConstraint as
                // the key. Adding a second row with an AcMastId already in the table throws a
                // ConstraintException, and a key column cannot hold null.
                this.Constraints.Add(new global::System.Data.UniqueConstraint("Constraint1", new global::System.Data.DataColumn[] {
                                this.columnAcMastId}, true));
                // From here on, each AllowDBNull = false means a row that still has DBNull in that
                // column is rejected when it is added to the table, because this method sets no
                // DefaultValue to fill the gap.
                this.columnAcMastId.AllowDBNull = false;
                // Unique repeats what the primary key constraint above already enforces for
                // AcMastId.
                this.columnAcMastId.Unique = true;
                // MaxLength applies to string values: for example, assigning a 41-character string
                // to AcMastId throws, while 40 characters are accepted.
                this.columnAcMastId.MaxLength = 40;
                // TNO must be present and has at most 30 characters.
                this.columnTNO.AllowDBNull = false;
                this.columnTNO.MaxLength = 30;
                this.columnSlNo.AllowDBNull = false;
                this.columnAccount.AllowDBNull = false;
                this.columnAccount.MaxLength = 50;
                this.columnType.AllowDBNull = false;
                this.columnBalSheet.AllowDBNull = false;
                // Columns that get only a MaxLength, like AcSuperId, AcActId and AcParentId, may
                // stay null; only their length is checked.
                this.columnAcSuperId.MaxLength = 40;
                this.columnAcActId.MaxLength = 40;
                this.columnAcParentId.MaxLength = 40;
                this.columnHasSubAc.AllowDBNull = false;
                this.columnLinkSub.AllowDBNull = false;
                this.columnInveffect.AllowDBNull = false;
                // Pfix and Sfix are required strings of at most 15 characters each, while Vcno
                // between them is a required int.
                this.columnPfix.AllowDBNull = false;
                this.columnPfix.MaxLength = 15;
                this.columnVcno.AllowDBNull = false;
                this.columnSfix.AllowDBNull = false;
                this.columnSfix.MaxLength = 15;
                this.columnPartyMastId.MaxLength = 40;
                // The name and address columns Name, Pname, DoorNo, Add1 through Add3, Post and
                // PinCode are all required; a blank address line must be stored as an empty
                // string, not left as DBNull.
                this.columnName.AllowDBNull = false;
                this.columnName.MaxLength = 50;
                this.columnPname.AllowDBNull = false;
                this.columnPname.MaxLength = 50;
                this.columnDoorNo.AllowDBNull = false;
                this.columnDoorNo.MaxLength = 50;
                this.columnAdd1.AllowDBNull = false;
                this.columnAdd1.MaxLength = 40;
                this.columnAdd2.AllowDBNull = false;
                this.columnAdd2.MaxLength = 40;
                this.columnAdd3.AllowDBNull = false;
                this.columnAdd3.MaxLength = 40;
                this.columnPost.AllowDBNull = false;
                this.columnPost.MaxLength = 50;
                this.columnPinCode.AllowDBNull = false;
                this.columnPinCode.MaxLength = 40;
                this.columnVillageId.MaxLength = 40;
                this.columnAreaId.MaxLength = 40;
                this.columnOccupationId.MaxLength = 40;
                this.columnDesignationId.MaxLength = 40;
                // LocId is required, unlike the other 40-character id columns around it.
                this.columnLocId.AllowDBNull = false;
                this.columnLocId.MaxLength = 40;
                this.columnAccountk.AllowDBNull = false;
                this.columnAccountk.MaxLength = 50;
                this.columnUID.MaxLength = 40;
                this.columnUCID.MaxLength = 40;
                this.columnisvatHead.AllowDBNull = false;
                this.columnvatClassId.MaxLength = 40;
                this.columnR.AllowDBNull = false;
                this.columnT.AllowDBNull = false;
                this.columnBID.MaxLength = 40;
                // UN, UC and AP are required strings of at most 20 characters.
                this.columnUN.AllowDBNull = false;
                this.columnUN.MaxLength = 20;
                this.columnUC.AllowDBNull = false;
                this.columnUC.MaxLength = 20;
                this.columnAP.AllowDBNull = false;
                this.columnAP.MaxLength = 20;
                this.columnAID.MaxLength = 40;
                // EDT and CDT are required DateTime values, and BillToBill, QuickAdd, ShrinkType
                // and PrintOrder are required too.
                this.columnEDT.AllowDBNull = false;
                this.columnBillToBill.AllowDBNull = false;
                this.columnQuickAdd.AllowDBNull = false;
                this.columnShrinkType.AllowDBNull = false;
                this.columnPrintOrder.AllowDBNull = false;
                this.columnCDT.AllowDBNull = false;
                this.columnSecId.MaxLength = 40;
                // TinNo and CstNo are limited to 30 characters and may be null; EccNo allows 40.
                this.columnTinNo.MaxLength = 30;
                this.columnCstNo.MaxLength = 30;
                this.columnEccNo.MaxLength = 40;
                this.columnContactperson.AllowDBNull = false;
                this.columnContactperson.MaxLength = 50;
                this.columnTaxNo.MaxLength = 50;
                this.columnfaxNo.MaxLength = 50;
                // Email and mid must be present even when the party has none, so callers store an
                // empty string there.
                this.columnEmail.AllowDBNull = false;
                this.columnEmail.MaxLength = 50;
                this.columnmid.AllowDBNull = false;
                this.columnmid.MaxLength = 40;
                this.columnPartyRefType.AllowDBNull = false;
                this.columnPrelation.AllowDBNull = false;
                this.columnPrelation.MaxLength = 10;
                this.columnCasteId.MaxLength = 40;
                // All phone fields are required: the code parts allow 15 characters and the number
                // parts allow 50.
                this.columnMobileNo.AllowDBNull = false;
                this.columnMobileNo.MaxLength = 50;
                this.columnResPhoneCode.AllowDBNull = false;
                this.columnResPhoneCode.MaxLength = 15;
                this.columnResPhoneNo.AllowDBNull = false;
                this.columnResPhoneNo.MaxLength = 50;
                this.columnOfficePhoneCode.AllowDBNull = false;
                this.columnOfficePhoneCode.MaxLength = 15;
                this.columnOfficePhoneNo.AllowDBNull = false;
                this.columnOfficePhoneNo.MaxLength = 50;
                this.columnCategoryId.MaxLength = 40;
                this.columnsalute.AllowDBNull = false;
                this.columnsalute.MaxLength = 10;
                // NoEntryType, isFromCenter and PartyRefType must be given even though they are
                // plain flag or type values.
                this.columnNoEntryType.AllowDBNull = false;
                this.columnRefAcmastId.MaxLength = 40;
                this.columnRefAcSubId.MaxLength = 40;
                this.columnisFromCenter.AllowDBNull = false;
                this.columnNoLocid.MaxLength = 40;
                this.columnsex.AllowDBNull = false;
                this.columnsex.MaxLength = 10;
                this.columnGrade.AllowDBNull = false;
                this.columnGrade.MaxLength = 10;
                this.columnKindId.MaxLength = 40;
                // PhId is required, unlike most 40-character id columns in this table.
                this.columnPhId.AllowDBNull = false;
                this.columnPhId.MaxLength = 40;
                this.columnIsClosed.AllowDBNull = false;
                this.columnDrCr.AllowDBNull = false;
                this.columnPzero.AllowDBNull = false;
                this.columnPzero.MaxLength = 10;
                this.columnBillMastId.MaxLength = 40;
                this.columnPinMastId.MaxLength = 40;
                // PanNo is required with at most 30 characters; NomastId below it is optional.
                this.columnPanNo.AllowDBNull = false;
                this.columnPanNo.MaxLength = 30;
                this.columnNomastId.MaxLength = 40;
                // MobileCode is the last rule set; AddToParty is the one short column that gets no
                // rule at all, so it may stay DBNull.
                this.columnMobileCode.AllowDBNull = false;
                this.columnMobileCode.MaxLength = 10;
            }
            
            /// <summary>
            /// NewRow builds the row through NewRowFromBuilder, so the cast to AcMastRow always
            /// matches. The row is detached until it is passed to Rows.Add, and the required-column
            /// checks above apply only at that point.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            public AcMastRow NewAcMastRow() {
                return ((AcMastRow)(this.NewRow()));
            }
            
            /// <summary>
            /// DataTable calls this for every row it creates, whether from NewRow, Rows.Add with
            /// values, or loading data, so every row in this table is an AcMastRow.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new AcMastRow(builder);
            }
            
            /// <summary>
            /// Reports the same row class that NewRowFromBuilder creates; the two must agree, or
            /// rows the base table creates would not match the type it reports.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            protected override global::System.Type GetRowType() {
                return typeof(AcMastRow);
            }
            
            /// <summary>
            /// The base handler runs first so the base table has finished with the change before
            /// typed subscribers see it. The null check skips raising when no one has subscribed,
            /// and e.Action says what happened, for example Add, Change or Commit.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.AcMastRowChanged != null)) {
                    this.AcMastRowChanged(this, new AcMastRowChangeEvent(((AcMastRow)(e.Row)), e.Action));
                }
            }
            
            /// <summary>
            /// Raised before the change takes effect, so a subscriber sees the row and the action
            /// while the change is still pending.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.AcMastRowChanging != null)) {
                    this.AcMastRowChanging(this, new AcMastRowChangeEvent(((AcMastRow)(e.Row)), e.Action));
                }
            }
            
            /// <summary>
            /// By the time this runs the row is in the Deleted state, so handlers that read its
            /// current values get a DeletedRowInaccessibleException; they must read the Original
            /// version instead.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.AcMastRowDeleted != null)) {
                    this.AcMastRowDeleted(this, new AcMastRowChangeEvent(((AcMastRow)(e.Row)), e.Action));
                }
            }
            
            /// <summary>
            /// Raised before deletion, while the row's current values can still be read.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.AcMastRowDeleting != null)) {
                    this.AcMastRowDeleting(this, new AcMastRowChangeEvent(((AcMastRow)(e.Row)), e.Action));
                }
            }
            
            /// <summary>
            /// Rows.Remove takes the row out of the collection at once and leaves it detached,
            /// unlike row.Delete, which only marks it. A removed row therefore leaves no pending
            /// delete for a later database update.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            public void RemoveAcMastRow(AcMastRow row) {
                this.Rows.Remove(row);
            }
            
            /// <summary>
            /// Describes this table for XML serialization as a complex type: any number of XML
            /// Schema elements, followed by one diffgram element, tagged with the DataSet namespace
            /// and the table class name. The DataSet's own schema is then added to xs, unless a
            /// schema with the same target namespace and identical written bytes is already there,
            /// so repeated calls do not register it twice.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            public static global::System.Xml.Schema.XmlSchemaComplexType GetTypedTableSchema(global::System.Xml.Schema.XmlSchemaSet xs) {
                global::System.Xml.Schema.XmlSchemaComplexType type = new global::System.Xml.Schema.XmlSchemaComplexType();
                global::System.Xml.Schema.XmlSchemaSequence sequence = new global::System.Xml.Schema.XmlSchemaSequence();
                // A new DataSet is created only to read its Namespace and its serializable schema;
                // no data from any existing instance is involved.
                Mkt_SubAcDS ds = new Mkt_SubAcDS();
                // The first wildcard allows zero or more elements from the XML Schema namespace,
                // with lax processing, so they are checked only when a matching schema is known.
                global::System.Xml.Schema.XmlSchemaAny any1 = new global::System.Xml.Schema.XmlSchemaAny();
                any1.Namespace = "http://www.w3.org/2001/XMLSchema";
                any1.MinOccurs = new decimal(0);
                // A MaxOccurs of decimal.MaxValue stands for an unbounded count of these elements.
                any1.MaxOccurs = decimal.MaxValue;
                any1.ProcessContents = global::System.Xml.Schema.XmlSchemaContentProcessing.Lax;
                sequence.Items.Add(any1);
                // The second wildcard requires exactly one element from the diffgram namespace:
                // MinOccurs is 1 and MaxOccurs keeps its default of 1.
                global::System.Xml.Schema.XmlSchemaAny any2 = new global::System.Xml.Schema.XmlSchemaAny();
                any2.Namespace = "urn:schemas-microsoft-com:xml-diffgram-v1";
                any2.MinOccurs = new decimal(1);
                any2.ProcessContents = global::System.Xml.Schema.XmlSchemaContentProcessing.Lax;
                sequence.Items.Add(any2);
                // Fixed attribute values let a reader of the schema match the type to this
                // DataSet's namespace and to the table class named in tableTypeName.
                global::System.Xml.Schema.XmlSchemaAttribute attribute1 = new global::System.Xml.Schema.XmlSchemaAttribute();
                attribute1.Name = "namespace";
                attribute1.FixedValue = ds.Namespace;
                type.Attributes.Add(attribute1);
                global::System.Xml.Schema.XmlSchemaAttribute attribute2 = new global::System.Xml.Schema.XmlSchemaAttribute();
                attribute2.Name = "tableTypeName";
                attribute2.FixedValue = "AcMastDataTable";
                type.Attributes.Add(attribute2);
                type.Particle = sequence;
                global::System.Xml.Schema.XmlSchema dsSchema = ds.GetSchemaSerializable();
                // Without an existing schema for this target namespace, the comparison is skipped
                // and the schema is added directly at the end.
                if (xs.Contains(dsSchema.TargetNamespace)) {
                    global::System.IO.MemoryStream s1 = new global::System.IO.MemoryStream();
                    global::System.IO.MemoryStream s2 = new global::System.IO.MemoryStream();
                    try {
                        global::System.Xml.Schema.XmlSchema schema = null;
                        // The DataSet schema is written once into s1; each candidate with the same
                        // namespace is rewritten into s2, which SetLength(0) empties first so
                        // bytes from an earlier candidate do not remain.
                        dsSchema.Write(s1);
                        for (global::System.Collections.IEnumerator schemas = xs.Schemas(dsSchema.TargetNamespace).GetEnumerator(); schemas.MoveNext(); ) {
                            schema = ((global::System.Xml.Schema.XmlSchema)(schemas.Current));
                            s2.SetLength(0);
                            schema.Write(s2);
                            // Comparing lengths first skips candidates that cannot be equal: a
                            // 1200-byte s1 against a 1180-byte s2 is passed over without reading a
                            // byte.
                            if ((s1.Length == s2.Length)) {
                                s1.Position = 0;
                                s2.Position = 0;
                                // Reads both streams in step and stops at the first pair of
                                // differing bytes or when s1 runs out; the loop body is empty
                                // because ReadByte itself moves both positions forward.
                                for (; ((s1.Position != s1.Length) 
                                            && (s1.ReadByte() == s2.ReadByte())); ) {
                                    ;
                                }
                                // s1 being read to its end counts as a match: with both streams
                                // 1200 bytes long and all bytes equal, Position reaches 1200 and
                                // the type is returned.
                                if ((s1.Position == s1.Length)) {
                                    // Returning here leaves xs unchanged, so the matching schema
                                    // is not added a second time.
                                    return type;
                                }
                            }
                        }
                    }
                    finally {
                        // The finally block closes both streams on every path, including the early
                        // return from inside the loop.
                        if ((s1 != null)) {
                            s1.Close();
                        }
                        if ((s2 != null)) {
                            s2.Close();
                        }
                    }
                }
                // Reached when no schema in xs has this target namespace or none of them matched
                // byte for byte; the DataSet schema is then added.
                xs.Add(dsSchema);
                return type;
            }
        }
        
        /// <summary>
        ///Represents the strongly named DataTable class.
        ///</summary>
        [global::System.Serializable()]
        [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
        public partial class AcmastKDataTable : global::System.Data.TypedTableBase<AcmastKRow> {

            /// <summary>
            /// Each field holds one DataColumn of this table and is returned unchanged by the
            /// matching *Column property.
            /// </summary>
            private global::System.Data.DataColumn columnAcMastKId;

            /// <summary>
            /// AcMastId is the column that links a row of this table back to an account id of the
            /// AcMast table.
            /// </summary>
            private global::System.Data.DataColumn columnAcMastId;

            private global::System.Data.DataColumn columnPartyMastId;

            private global::System.Data.DataColumn columnNameK;

            private global::System.Data.DataColumn columnPNameK;

            private global::System.Data.DataColumn columnDoorNoK;

            private global::System.Data.DataColumn columnAdd1K;

            private global::System.Data.DataColumn columnAdd2K;

            private global::System.Data.DataColumn columnAdd3K;

            private global::System.Data.DataColumn columnPostK;

            private global::System.Data.DataColumn columnLang;

            private global::System.Data.DataColumn columnR;

            private global::System.Data.DataColumn columnT;

            private global::System.Data.DataColumn columnBID;

            private global::System.Data.DataColumn columnSlNo;

            private global::System.Data.DataColumn columnLocId;

            private global::System.Data.DataColumn columnEDT;

            private global::System.Data.DataColumn columnPhId;

            private global::System.Data.DataColumn columnTno;

            private global::System.Data.DataColumn columnSaluteK;

            /// <summary>
            /// The typed events. The On* overrides check them for null before raising them.
            /// </summary>
            public event AcmastKRowChangeEventHandler AcmastKRowChanging;

            public event AcmastKRowChangeEventHandler AcmastKRowChanged;

            public event AcmastKRowChangeEventHandler AcmastKRowDeleting;

            public event AcmastKRowChangeEventHandler AcmastKRowDeleted;

            /// <summary>
            /// The table name AcmastK is also the name the table is found by in its DataSet and the
            /// element name used in XML. BeginInit and EndInit wrap InitClass, so the table
            /// finishes its deferred setup only once all columns have been added.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            public AcmastKDataTable() {
                this.TableName = "AcmastK";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }

            /// <summary>
            /// Copies only table-level settings from an untyped table, not its columns or rows.
            /// CaseSensitive, Locale and Namespace are set only when they differ from the owning
            /// DataSet's values, so otherwise the table keeps following the DataSet; the passed
            /// table must belong to a DataSet, because table.DataSet is read directly.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            internal AcmastKDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) {
                    this.CaseSensitive = table.CaseSensitive;
                }
                // Locales are compared by their names, so a table in fr-FR inside a DataSet in
                // en-US gets its own Locale, while equal names leave it unset.
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) {
                    this.Locale = table.Locale;
                }
                if ((table.Namespace != table.DataSet.Namespace)) {
                    this.Namespace = table.Namespace;
                }
                // Prefix and MinimumCapacity are copied whether or not they differ.
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }

            /// <summary>
            /// The base constructor restores the table from the serialized data. InitVars is then
            /// called rather than InitClass, because the columns already exist, and adding them
            /// again would fail on duplicate names.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            protected AcmastKDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                    base(info, context) {
                this.InitVars();
            }

            /// <summary>
            /// The *Column properties give callers the DataColumn objects for use as row[column]
            /// indexers, in DataView sorting or in expressions, without looking columns up by name
            /// each time.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            public global::System.Data.DataColumn AcMastKIdColumn {
                get {
                    return this.columnAcMastKId;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            public global::System.Data.DataColumn AcMastIdColumn {
                get {
                    return this.columnAcMastId;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            public global::System.Data.DataColumn PartyMastIdColumn {
                get {
                    return this.columnPartyMastId;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            public global::System.Data.DataColumn NameKColumn {
                get {
                    return this.columnNameK;
                }
            }

            /// <summary>
            /// PNameKColumn has the same pattern: it returns the field set up together with the
            /// table's other columns.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            public global::System.Data.DataColumn PNameKColumn {
                get {
                    return this.columnPNameK;
                }
            }
        }
    }
}
#pragma warning restore 1591
