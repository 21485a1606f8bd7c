/*
 * Inserts one account record by copying 86 arguments, in order, into the positional parameters of
 * the adapter's insert command and running that command once. Each reference-type argument is
 * checked first: some throw ArgumentNullException when null, and the rest are sent as a database
 * NULL. Nullable date and short arguments follow the same NULL rule, and plain value types are
 * copied unchanged. After binding, the method opens the command's connection only if it is not
 * already open, executes the insert, and closes the connection again only if it was closed before
 * the call, so a caller who opened it keeps it open.
 */
namespace Mid.DS.Mkt_SubAcDSTableAdapters {
    /// <summary>
    ///Represents the connection and commands used to retrieve and save data.
    ///</summary>
    public partial class AcMastTableAdapter : global::System.ComponentModel.Component {

        /// <summary>
        /// Inserts a single row and returns the count reported by ExecuteNonQuery. Arguments are
        /// bound by position, so argument k lands in Parameters[k], and the order here must match
        /// the parameter order of the insert command. A null in any required string stops the call
        /// before the command runs, but parameters already bound earlier in the method keep this
        /// call's values on the shared command.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        [global::System.ComponentModel.DataObjectMethodAttribute(global::System.ComponentModel.DataObjectMethodType.Insert, true)]
        [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
        public virtual int Insert(string AcMastId, string TNO, int SlNo, string Account, int Type, int BalSheet, string AcSuperId, string AcActId, string AcParentId, int HasSubAc, int LinkSub, short Inveffect, string Pfix, int Vcno, string Sfix, string PartyMastId, string Name, string Pname, string DoorNo, string Add1, string Add2, string Add3, string Post, string PinCode, string VillageId, string AreaId, string OccupationId, string DesignationId, string LocId, string Accountk, string UID, string UCID, int isvatHead, string vatClassId, short R, short T, string BID, global::System.Nullable<global::System.DateTime> AcOpenDt, string UN, string UC, string AP, string AID, System.DateTime EDT, int BillToBill, int QuickAdd, int ShrinkType, decimal PrintOrder, System.DateTime CDT, string SecId, string TinNo, string CstNo, string EccNo, string Contactperson, string TaxNo, string faxNo, string Email, string mid, short PartyRefType, string Prelation, string CasteId, string MobileNo, string ResPhoneCode, string ResPhoneNo, string OfficePhoneCode, string OfficePhoneNo, global::System.Nullable<global::System.DateTime> BirthDt, string CategoryId, string salute, short NoEntryType, string RefAcmastId, string RefAcSubId, int isFromCenter, string NoLocid, string sex, string Grade, string KindId, string PhId, global::System.Nullable<short> AddToParty, short IsClosed, int DrCr, string Pzero, string BillMastId, string PinMastId, string PanNo, string NomastId, string MobileCode) {
            // AcMastId is required, and this is the first check, so a null here throws before any
            // parameter of the command has been changed.
            if ((AcMastId == null)) {
                throw new global::System.ArgumentNullException("AcMastId");
            }
            else {
                // Binding is by index, not by name: if the command's parameter list or this
                // argument list is reordered, values silently shift into the wrong columns instead
                // of failing.
                this.Adapter.InsertCommand.Parameters[0].Value = ((string)(AcMastId));
            }
            if ((TNO == null)) {
                throw new global::System.ArgumentNullException("TNO");
            }
            else {
                this.Adapter.InsertCommand.Parameters[1].Value = ((string)(TNO));
            }
            // Value-type arguments such as SlNo cannot be null, so they have no check and no NULL
            // path; the cast leaves the value as it is.
            this.Adapter.InsertCommand.Parameters[2].Value = ((int)(SlNo));
            if ((Account == null)) {
                throw new global::System.ArgumentNullException("Account");
            }
            else {
                this.Adapter.InsertCommand.Parameters[3].Value = ((string)(Account));
            }
            this.Adapter.InsertCommand.Parameters[4].Value = ((int)(Type));
            this.Adapter.InsertCommand.Parameters[5].Value = ((int)(BalSheet));
            // Optional strings such as AcSuperId, AcActId and AcParentId become DBNull.Value when
            // null, which is how ADO.NET marks a database NULL on a parameter.
            if ((AcSuperId == null)) {
                this.Adapter.InsertCommand.Parameters[6].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[6].Value = ((string)(AcSuperId));
            }
            if ((AcActId == null)) {
                this.Adapter.InsertCommand.Parameters[7].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[7].Value = ((string)(AcActId));
            }
            if ((AcParentId == null)) {
                this.Adapter.InsertCommand.Parameters[8].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[8].Value = ((string)(AcParentId));
            }
            this.Adapter.InsertCommand.Parameters[9].Value = ((int)(HasSubAc));
            this.Adapter.InsertCommand.Parameters[10].Value = ((int)(LinkSub));
            this.Adapter.InsertCommand.Parameters[11].Value = ((short)(Inveffect));
            // Required check partway through: if Pfix is null, Parameters[0] through [11] already
            // hold this call's values and stay that way on the command, because nothing resets
            // them when the exception is thrown.
            if ((Pfix == null)) {
                throw new global::System.ArgumentNullException("Pfix");
            }
            else {
                this.Adapter.InsertCommand.Parameters[12].Value = ((string)(Pfix));
            }
            this.Adapter.InsertCommand.Parameters[13].Value = ((int)(Vcno));
            if ((Sfix == null)) {
                throw new global::System.ArgumentNullException("Sfix");
            }
            else {
                this.Adapter.InsertCommand.Parameters[14].Value = ((string)(Sfix));
            }
            if ((PartyMastId == null)) {
                this.Adapter.InsertCommand.Parameters[15].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[15].Value = ((string)(PartyMastId));
            }
            // Name and the address fields after it (Pname, DoorNo, Add1, Add2, Add3, Post,
            // PinCode) are all required. Only null is rejected; an empty string passes the check
            // and is stored as an empty value, not NULL.
            if ((Name == null)) {
                throw new global::System.ArgumentNullException("Name");
            }
            else {
                this.Adapter.InsertCommand.Parameters[16].Value = ((string)(Name));
            }
            if ((Pname == null)) {
                throw new global::System.ArgumentNullException("Pname");
            }
            else {
                this.Adapter.InsertCommand.Parameters[17].Value = ((string)(Pname));
            }
            if ((DoorNo == null)) {
                throw new global::System.ArgumentNullException("DoorNo");
            }
            else {
                this.Adapter.InsertCommand.Parameters[18].Value = ((string)(DoorNo));
            }
            if ((Add1 == null)) {
                throw new global::System.ArgumentNullException("Add1");
            }
            else {
                this.Adapter.InsertCommand.Parameters[19].Value = ((string)(Add1));
            }
            if ((Add2 == null)) {
                throw new global::System.ArgumentNullException("Add2");
            }
            else {
                this.Adapter.InsertCommand.Parameters[20].Value = ((string)(Add2));
            }
            if ((Add3 == null)) {
                throw new global::System.ArgumentNullException("Add3");
            }
            else {
                this.Adapter.InsertCommand.Parameters[21].Value = ((string)(Add3));
            }
            if ((Post == null)) {
                throw new global::System.ArgumentNullException("Post");
            }
            else {
                this.Adapter.InsertCommand.Parameters[22].Value = ((string)(Post));
            }
            if ((PinCode == null)) {
                throw new global::System.ArgumentNullException("PinCode");
            }
            else {
                this.Adapter.InsertCommand.Parameters[23].Value = ((string)(PinCode));
            }
            // VillageId, AreaId, OccupationId and DesignationId form a run of optional references,
            // each mapped to DBNull when null, in parameter slots 24 through 27.
            if ((VillageId == null)) {
                this.Adapter.InsertCommand.Parameters[24].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[24].Value = ((string)(VillageId));
            }
            if ((AreaId == null)) {
                this.Adapter.InsertCommand.Parameters[25].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[25].Value = ((string)(AreaId));
            }
            if ((OccupationId == null)) {
                this.Adapter.InsertCommand.Parameters[26].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[26].Value = ((string)(OccupationId));
            }
            if ((DesignationId == null)) {
                this.Adapter.InsertCommand.Parameters[27].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[27].Value = ((string)(DesignationId));
            }
            // LocId and Accountk are required, unlike the optional id fields just before them.
            if ((LocId == null)) {
                throw new global::System.ArgumentNullException("LocId");
            }
            else {
                this.Adapter.InsertCommand.Parameters[28].Value = ((string)(LocId));
            }
            if ((Accountk == null)) {
                throw new global::System.ArgumentNullException("Accountk");
            }
            else {
                this.Adapter.InsertCommand.Parameters[29].Value = ((string)(Accountk));
            }
            // UID and UCID are optional and become NULL when not supplied.
            if ((UID == null)) {
                this.Adapter.InsertCommand.Parameters[30].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[30].Value = ((string)(UID));
            }
            if ((UCID == null)) {
                this.Adapter.InsertCommand.Parameters[31].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[31].Value = ((string)(UCID));
            }
            // isvatHead is a plain int and is always sent as a concrete value; only its companion
            // vatClassId below can be NULL.
            this.Adapter.InsertCommand.Parameters[32].Value = ((int)(isvatHead));
            if ((vatClassId == null)) {
                this.Adapter.InsertCommand.Parameters[33].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[33].Value = ((string)(vatClassId));
            }
            // R and T are shorts and are copied as shorts, so the command's parameter types for
            // slots 34 and 35 must accept a 16-bit value.
            this.Adapter.InsertCommand.Parameters[34].Value = ((short)(R));
            this.Adapter.InsertCommand.Parameters[35].Value = ((short)(T));
            if ((BID == null)) {
                this.Adapter.InsertCommand.Parameters[36].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[36].Value = ((string)(BID));
            }
            // A nullable date is sent as its boxed DateTime when it has a value, otherwise as
            // DBNull. For example, calling with AcOpenDt = null leaves Parameters[37] holding
            // DBNull.Value.
            if ((AcOpenDt.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[37].Value = ((object)(AcOpenDt.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[37].Value = global::System.DBNull.Value;
            }
            // UN, UC and AP are required in slots 38 to 40, while AID in slot 41 is optional.
            if ((UN == null)) {
                throw new global::System.ArgumentNullException("UN");
            }
            else {
                this.Adapter.InsertCommand.Parameters[38].Value = ((string)(UN));
            }
            if ((UC == null)) {
                throw new global::System.ArgumentNullException("UC");
            }
            else {
                this.Adapter.InsertCommand.Parameters[39].Value = ((string)(UC));
            }
            if ((AP == null)) {
                throw new global::System.ArgumentNullException("AP");
            }
            else {
                this.Adapter.InsertCommand.Parameters[40].Value = ((string)(AP));
            }
            if ((AID == null)) {
                this.Adapter.InsertCommand.Parameters[41].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[41].Value = ((string)(AID));
            }
            // EDT and CDT are non-nullable DateTime arguments, so they have no NULL path; whatever
            // date the caller passes, including the type's default, is written.
            this.Adapter.InsertCommand.Parameters[42].Value = ((object)(EDT));
            this.Adapter.InsertCommand.Parameters[43].Value = ((int)(BillToBill));
            this.Adapter.InsertCommand.Parameters[44].Value = ((int)(QuickAdd));
            this.Adapter.InsertCommand.Parameters[45].Value = ((int)(ShrinkType));
            // PrintOrder is passed as a decimal, so fractional ordering values reach the database
            // as given.
            this.Adapter.InsertCommand.Parameters[46].Value = ((decimal)(PrintOrder));
            this.Adapter.InsertCommand.Parameters[47].Value = ((object)(CDT));
            // SecId, TinNo, CstNo and EccNo are optional and become NULL when not supplied.
            if ((SecId == null)) {
                this.Adapter.InsertCommand.Parameters[48].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[48].Value = ((string)(SecId));
            }
            if ((TinNo == null)) {
                this.Adapter.InsertCommand.Parameters[49].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[49].Value = ((string)(TinNo));
            }
            if ((CstNo == null)) {
                this.Adapter.InsertCommand.Parameters[50].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[50].Value = ((string)(CstNo));
            }
            if ((EccNo == null)) {
                this.Adapter.InsertCommand.Parameters[51].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[51].Value = ((string)(EccNo));
            }
            // Contactperson is required even though the tax numbers around it are optional, so
            // callers without a contact must pass an empty string rather than null.
            if ((Contactperson == null)) {
                throw new global::System.ArgumentNullException("Contactperson");
            }
            else {
                this.Adapter.InsertCommand.Parameters[52].Value = ((string)(Contactperson));
            }
            // TaxNo and faxNo are optional; Email and mid right after them are required.
            if ((TaxNo == null)) {
                this.Adapter.InsertCommand.Parameters[53].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[53].Value = ((string)(TaxNo));
            }
            if ((faxNo == null)) {
                this.Adapter.InsertCommand.Parameters[54].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[54].Value = ((string)(faxNo));
            }
            if ((Email == null)) {
                throw new global::System.ArgumentNullException("Email");
            }
            else {
                this.Adapter.InsertCommand.Parameters[55].Value = ((string)(Email));
            }
            if ((mid == null)) {
                throw new global::System.ArgumentNullException("mid");
            }
            else {
                this.Adapter.InsertCommand.Parameters[56].Value = ((string)(mid));
            }
            // PartyRefType is a plain short and is always sent as a value.
            this.Adapter.InsertCommand.Parameters[57].Value = ((short)(PartyRefType));
            if ((Prelation == null)) {
                throw new global::System.ArgumentNullException("Prelation");
            }
            else {
                this.Adapter.InsertCommand.Parameters[58].Value = ((string)(Prelation));
            }
            // CasteId is optional, while the phone fields that follow are required.
            if ((CasteId == null)) {
                this.Adapter.InsertCommand.Parameters[59].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[59].Value = ((string)(CasteId));
            }
            // All five phone fields (MobileNo, ResPhoneCode, ResPhoneNo, OfficePhoneCode,
            // OfficePhoneNo) must be non-null; a caller with no office phone has to pass empty
            // strings to get past these checks.
            if ((MobileNo == null)) {
                throw new global::System.ArgumentNullException("MobileNo");
            }
            else {
                this.Adapter.InsertCommand.Parameters[60].Value = ((string)(MobileNo));
            }
            if ((ResPhoneCode == null)) {
                throw new global::System.ArgumentNullException("ResPhoneCode");
            }
            else {
                this.Adapter.InsertCommand.Parameters[61].Value = ((string)(ResPhoneCode));
            }
            if ((ResPhoneNo == null)) {
                throw new global::System.ArgumentNullException("ResPhoneNo");
            }
            else {
                this.Adapter.InsertCommand.Parameters[62].Value = ((string)(ResPhoneNo));
            }
            if ((OfficePhoneCode == null)) {
                throw new global::System.ArgumentNullException("OfficePhoneCode");
            }
            else {
                this.Adapter.InsertCommand.Parameters[63].Value = ((string)(OfficePhoneCode));
            }
            if ((OfficePhoneNo == null)) {
                throw new global::System.ArgumentNullException("OfficePhoneNo");
            }
            else {
                this.Adapter.InsertCommand.Parameters[64].Value = ((string)(OfficePhoneNo));
            }
            // BirthDt uses the same HasValue test as AcOpenDt, so a missing birth date is stored
            // as NULL in slot 65.
            if ((BirthDt.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[65].Value = ((object)(BirthDt.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[65].Value = global::System.DBNull.Value;
            }
            if ((CategoryId == null)) {
                this.Adapter.InsertCommand.Parameters[66].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[66].Value = ((string)(CategoryId));
            }
            // salute is required; CategoryId just above is optional.
            if ((salute == null)) {
                throw new global::System.ArgumentNullException("salute");
            }
            else {
                this.Adapter.InsertCommand.Parameters[67].Value = ((string)(salute));
            }
            // NoEntryType is a plain short with no NULL path; the reference ids after it
            // (RefAcmastId, RefAcSubId) are optional.
            this.Adapter.InsertCommand.Parameters[68].Value = ((short)(NoEntryType));
            if ((RefAcmastId == null)) {
                this.Adapter.InsertCommand.Parameters[69].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[69].Value = ((string)(RefAcmastId));
            }
            if ((RefAcSubId == null)) {
                this.Adapter.InsertCommand.Parameters[70].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[70].Value = ((string)(RefAcSubId));
            }
            // isFromCenter is an int sent as given; NoLocid after it may be NULL.
            this.Adapter.InsertCommand.Parameters[71].Value = ((int)(isFromCenter));
            if ((NoLocid == null)) {
                this.Adapter.InsertCommand.Parameters[72].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[72].Value = ((string)(NoLocid));
            }
            // sex and Grade are required strings in slots 73 and 74.
            if ((sex == null)) {
                throw new global::System.ArgumentNullException("sex");
            }
            else {
                this.Adapter.InsertCommand.Parameters[73].Value = ((string)(sex));
            }
            if ((Grade == null)) {
                throw new global::System.ArgumentNullException("Grade");
            }
            else {
                this.Adapter.InsertCommand.Parameters[74].Value = ((string)(Grade));
            }
            if ((KindId == null)) {
                this.Adapter.InsertCommand.Parameters[75].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[75].Value = ((string)(KindId));
            }
            // PhId is required, while KindId just above it may be NULL.
            if ((PhId == null)) {
                throw new global::System.ArgumentNullException("PhId");
            }
            else {
                this.Adapter.InsertCommand.Parameters[76].Value = ((string)(PhId));
            }
            // AddToParty is the only nullable short here: HasValue sends the boxed short,
            // otherwise DBNull. IsClosed just below is a plain short, so it can never be NULL.
            if ((AddToParty.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[77].Value = ((object)(AddToParty.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[77].Value = global::System.DBNull.Value;
            }
            // IsClosed and DrCr are value types copied directly into slots 78 and 79.
            this.Adapter.InsertCommand.Parameters[78].Value = ((short)(IsClosed));
            this.Adapter.InsertCommand.Parameters[79].Value = ((int)(DrCr));
            // Pzero is required; BillMastId and PinMastId after it are optional.
            if ((Pzero == null)) {
                throw new global::System.ArgumentNullException("Pzero");
            }
            else {
                this.Adapter.InsertCommand.Parameters[80].Value = ((string)(Pzero));
            }
            if ((BillMastId == null)) {
                this.Adapter.InsertCommand.Parameters[81].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[81].Value = ((string)(BillMastId));
            }
            if ((PinMastId == null)) {
                this.Adapter.InsertCommand.Parameters[82].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[82].Value = ((string)(PinMastId));
            }
            // PanNo is required and MobileCode at the end is required too, while NomastId between
            // them may be NULL.
            if ((PanNo == null)) {
                throw new global::System.ArgumentNullException("PanNo");
            }
            else {
                this.Adapter.InsertCommand.Parameters[83].Value = ((string)(PanNo));
            }
            if ((NomastId == null)) {
                this.Adapter.InsertCommand.Parameters[84].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[84].Value = ((string)(NomastId));
            }
            // MobileCode is bound to Parameters[85], so the insert command must hold at least 86
            // parameters for every index lookup in this method to succeed.
            if ((MobileCode == null)) {
                throw new global::System.ArgumentNullException("MobileCode");
            }
            else {
                this.Adapter.InsertCommand.Parameters[85].Value = ((string)(MobileCode));
            }
            // The connection state is captured before any change so that the finally block can
            // restore it: only a connection this method opened itself is closed again.
            global::System.Data.ConnectionState previousConnectionState = this.Adapter.InsertCommand.Connection.State;
            // ConnectionState is a flags enum, so the code tests the Open bit with a mask instead
            // of comparing for equality; if the connection is already open, it is used as is.
            if (((this.Adapter.InsertCommand.Connection.State & global::System.Data.ConnectionState.Open) 
                        != global::System.Data.ConnectionState.Open)) {
                this.Adapter.InsertCommand.Connection.Open();
            }
            int returnValue;
            try {
                // ExecuteNonQuery runs the insert and returns the number of rows affected as the
                // provider reports it, which for a single-row insert is normally 1.
                returnValue = this.Adapter.InsertCommand.ExecuteNonQuery();
            }
            finally {
                // Runs whether or not the insert throws. Because the test is for the Closed state,
                // a connection that the caller had open stays open, for example when the caller is
                // running several adapter calls on one connection.
                if ((previousConnectionState == global::System.Data.ConnectionState.Closed)) {
                    this.Adapter.InsertCommand.Connection.Close();
                }
            }
            // Hands the affected-row count back to the caller unchanged, so a caller can compare
            // it with 1 to confirm the row was written.
            return returnValue;
        }
    }
}
