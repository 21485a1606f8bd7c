/*
 * Builds in-memory ADO.NET table definitions for one master table and three detail tables. Each
 * call returns a new, empty DataTable. Each method follows the same path: it names the table, adds
 * each column with its CLR type, its nullability and, for most columns, a default value, then
 * makes the first column the single-column primary key. The three detail tables each carry a
 * required P20MastId string column that matches the master's key column in name, apart from the
 * case of the final letter. No DataRelation or foreign-key constraint is created here. Nothing is
 * shared between calls, so the methods can be called in any order.
 */
using System;
using System.Data;
namespace Mid.DS
{
    partial class Schema
    {

#region "

         /// <summary>
         /// Returns a new master table. P20MastID, LocID, EDt, PhID and MID disallow DBNull and
         /// have no default, so a row needs values for all five before Rows.Add accepts it. Every
         /// other non-null column gets its default from NewRow, and the nullable ones start as
         /// DBNull.
         /// </summary>
         public DataTable p20Mast()
         {
           // The name passed here becomes TableName, which is the key used to find this table once
           // it is added to a DataSet's Tables collection.
           DataTable dt = new DataTable("P20Mast");
            
          // The identifier column has no default, so the caller must supply a key string for every
          // row.
          DataColumn P20MastID= new DataColumn("P20MastID");
          // Type.GetType with a namespace-qualified name resolves core library types such as
          // System.String without an assembly name. A misspelled name would make it return null.
          P20MastID.DataType = System.Type.GetType("System.String");
          // AllowDBNull false is enforced when a row is added or edited. Because there is no
          // default, leaving this column unset makes Rows.Add throw NoNullAllowedException.
          P20MastID.AllowDBNull = false; ; 
          dt.Columns.Add(P20MastID);


          // Short integer column. Like most numeric columns here it has a default of 0, so a row
          // from NewRow starts at 0 rather than DBNull.
          DataColumn R= new DataColumn("R");
          R.DataType = System.Type.GetType("System.Int16");
          R.AllowDBNull = false; ; 
          // DataType is set before DefaultValue, so the int literal 0 is converted to the column's
          // type on assignment and stored as an Int16. The Decimal columns below follow the same
          // order, so their 0 becomes 0m.
          R.DefaultValue = 0;
          dt.Columns.Add(R);


          // Same pattern as R: a non-null Int16 defaulting to 0.
          DataColumn T= new DataColumn("T");
          T.DataType = System.Type.GetType("System.Int16");
          T.AllowDBNull = false; ; 
          T.DefaultValue = 0;
          dt.Columns.Add(T);


          // Not unique and not auto-incremented. Every row defaults to 0 unless the caller assigns
          // a number, so several rows can share a value.
          DataColumn SlNo= new DataColumn("SlNo");
          SlNo.DataType = System.Type.GetType("System.Int32");
          SlNo.AllowDBNull = false; ; 
          SlNo.DefaultValue = 0;
          dt.Columns.Add(SlNo);


          // Required string with no default, so callers must set it. Only DBNull is rejected here;
          // the content of the string is not validated.
          DataColumn LocID= new DataColumn("LocID");
          LocID.DataType = System.Type.GetType("System.String");
          LocID.AllowDBNull = false; ; 
          dt.Columns.Add(LocID);


          // Required DateTime with no default. Unlike the nullable Dt, Fdt, Tdt and ElectedDt
          // columns below, a row cannot be added without it.
          DataColumn EDt= new DataColumn("EDt");
          EDt.DataType = System.Type.GetType("System.DateTime");
          EDt.AllowDBNull = false; ; 
          dt.Columns.Add(EDt);


          DataColumn PhID= new DataColumn("PhID");
          PhID.DataType = System.Type.GetType("System.String");
          PhID.AllowDBNull = false; ; 
          dt.Columns.Add(PhID);


          // Required with no default, in the same way as LocID and PhID.
          DataColumn MID= new DataColumn("MID");
          MID.DataType = System.Type.GetType("System.String");
          MID.AllowDBNull = false; ; 
          dt.Columns.Add(MID);


          // Nullable string columns with no default (this one, UCID, AID, SecID and NomastId)
          // start as DBNull in a new row, so readers must test for DBNull before casting.
          DataColumn OID= new DataColumn("OID");
          OID.DataType = System.Type.GetType("System.String");
          OID.AllowDBNull = true; ; 
          dt.Columns.Add(OID);


          // Required text columns with a string.Empty default never start as DBNull, but
          // explicitly assigning DBNull to them later throws.
          DataColumn UN= new DataColumn("UN");
          UN.DataType = System.Type.GetType("System.String");
          UN.AllowDBNull = false; ; 
          UN.DefaultValue = string.Empty;
          dt.Columns.Add(UN);


          DataColumn UCID= new DataColumn("UCID");
          UCID.DataType = System.Type.GetType("System.String");
          UCID.AllowDBNull = true; ; 
          dt.Columns.Add(UCID);


          DataColumn UC= new DataColumn("UC");
          UC.DataType = System.Type.GetType("System.String");
          UC.AllowDBNull = false; ; 
          UC.DefaultValue = string.Empty;
          dt.Columns.Add(UC);


          DataColumn AID= new DataColumn("AID");
          AID.DataType = System.Type.GetType("System.String");
          AID.AllowDBNull = true; ; 
          dt.Columns.Add(AID);


          DataColumn AP= new DataColumn("AP");
          AP.DataType = System.Type.GetType("System.String");
          AP.AllowDBNull = false; ; 
          AP.DefaultValue = string.Empty;
          dt.Columns.Add(AP);


          DataColumn SecID= new DataColumn("SecID");
          SecID.DataType = System.Type.GetType("System.String");
          SecID.AllowDBNull = true; ; 
          dt.Columns.Add(SecID);


          DataColumn TNo= new DataColumn("TNo");
          TNo.DataType = System.Type.GetType("System.String");
          TNo.AllowDBNull = false; ; 
          TNo.DefaultValue = string.Empty;
          dt.Columns.Add(TNo);


          // Nullable DateTime that stays DBNull unless set. It is separate from the required EDt.
          DataColumn Dt= new DataColumn("Dt");
          Dt.DataType = System.Type.GetType("System.DateTime");
          Dt.AllowDBNull = true; ; 
          dt.Columns.Add(Dt);


          DataColumn Pfix= new DataColumn("Pfix");
          Pfix.DataType = System.Type.GetType("System.String");
          Pfix.AllowDBNull = false; ; 
          Pfix.DefaultValue = string.Empty;
          dt.Columns.Add(Pfix);


          // Int32 stored between Pfix and Sfix. No Expression column combines the three in this
          // table, so any joined form is built outside it.
          DataColumn Vcno= new DataColumn("Vcno");
          Vcno.DataType = System.Type.GetType("System.Int32");
          Vcno.AllowDBNull = false; ; 
          Vcno.DefaultValue = 0;
          dt.Columns.Add(Vcno);


          DataColumn Sfix= new DataColumn("Sfix");
          Sfix.DataType = System.Type.GetType("System.String");
          Sfix.AllowDBNull = false; ; 
          Sfix.DefaultValue = string.Empty;
          dt.Columns.Add(Sfix);


          DataColumn RefNo= new DataColumn("RefNo");
          RefNo.DataType = System.Type.GetType("System.String");
          RefNo.AllowDBNull = false; ; 
          RefNo.DefaultValue = string.Empty;
          dt.Columns.Add(RefNo);


          // Nullable and defaultless, so it starts as DBNull, like OID.
          DataColumn NomastId= new DataColumn("NomastId");
          NomastId.DataType = System.Type.GetType("System.String");
          NomastId.AllowDBNull = true; ; 
          dt.Columns.Add(NomastId);


          // The Int16 columns (R, T, NoEntryType, IsShrLocWise and, in the detail tables,
          // PrintOrder) only accept values from -32768 to 32767. A larger value fails conversion
          // when assigned.
          DataColumn NoEntryType= new DataColumn("NoEntryType");
          NoEntryType.DataType = System.Type.GetType("System.Int16");
          NoEntryType.AllowDBNull = false; ; 
          NoEntryType.DefaultValue = 0;
          dt.Columns.Add(NoEntryType);


          // Fdt and Tdt are both nullable and independent. No constraint here checks that one
          // precedes the other, and either may be DBNull on its own.
          DataColumn Fdt= new DataColumn("Fdt");
          Fdt.DataType = System.Type.GetType("System.DateTime");
          Fdt.AllowDBNull = true; ; 
          dt.Columns.Add(Fdt);


          DataColumn Tdt= new DataColumn("Tdt");
          Tdt.DataType = System.Type.GetType("System.DateTime");
          Tdt.AllowDBNull = true; ; 
          dt.Columns.Add(Tdt);


          DataColumn Name= new DataColumn("Name");
          Name.DataType = System.Type.GetType("System.String");
          Name.AllowDBNull = false; ; 
          Name.DefaultValue = string.Empty;
          dt.Columns.Add(Name);


          DataColumn CodeNo= new DataColumn("CodeNo");
          CodeNo.DataType = System.Type.GetType("System.String");
          CodeNo.AllowDBNull = false; ; 
          CodeNo.DefaultValue = string.Empty;
          dt.Columns.Add(CodeNo);


          DataColumn Post= new DataColumn("Post");
          Post.DataType = System.Type.GetType("System.String");
          Post.AllowDBNull = false; ; 
          Post.DefaultValue = string.Empty;
          dt.Columns.Add(Post);


          DataColumn PinCode= new DataColumn("PinCode");
          PinCode.DataType = System.Type.GetType("System.String");
          PinCode.AllowDBNull = false; ; 
          PinCode.DefaultValue = string.Empty;
          dt.Columns.Add(PinCode);


          DataColumn District= new DataColumn("District");
          District.DataType = System.Type.GetType("System.String");
          District.AllowDBNull = false; ; 
          District.DefaultValue = string.Empty;
          dt.Columns.Add(District);


          DataColumn PhoneNo= new DataColumn("PhoneNo");
          PhoneNo.DataType = System.Type.GetType("System.String");
          PhoneNo.AllowDBNull = false; ; 
          PhoneNo.DefaultValue = string.Empty;
          dt.Columns.Add(PhoneNo);


          // The count columns from here on are Int32 with a default of 0. No range check stops
          // negative values.
          DataColumn TotBranch= new DataColumn("TotBranch");
          TotBranch.DataType = System.Type.GetType("System.Int32");
          TotBranch.AllowDBNull = false; ; 
          TotBranch.DefaultValue = 0;
          dt.Columns.Add(TotBranch);


          DataColumn TotVlg= new DataColumn("TotVlg");
          TotVlg.DataType = System.Type.GetType("System.Int32");
          TotVlg.AllowDBNull = false; ; 
          TotVlg.DefaultValue = 0;
          dt.Columns.Add(TotVlg);


          DataColumn ManagerName= new DataColumn("ManagerName");
          ManagerName.DataType = System.Type.GetType("System.String");
          ManagerName.AllowDBNull = false; ; 
          ManagerName.DefaultValue = string.Empty;
          dt.Columns.Add(ManagerName);


          DataColumn PresidentName= new DataColumn("PresidentName");
          PresidentName.DataType = System.Type.GetType("System.String");
          PresidentName.AllowDBNull = false; ; 
          PresidentName.DefaultValue = string.Empty;
          dt.Columns.Add(PresidentName);


          // TotDirectors and TotWDirectors are stored separately, and nothing here checks one
          // against the other.
          DataColumn TotDirectors= new DataColumn("TotDirectors");
          TotDirectors.DataType = System.Type.GetType("System.Int32");
          TotDirectors.AllowDBNull = false; ; 
          TotDirectors.DefaultValue = 0;
          dt.Columns.Add(TotDirectors);


          DataColumn TotWDirectors= new DataColumn("TotWDirectors");
          TotWDirectors.DataType = System.Type.GetType("System.Int32");
          TotWDirectors.AllowDBNull = false; ; 
          TotWDirectors.DefaultValue = 0;
          dt.Columns.Add(TotWDirectors);


          // Nullable DateTime with no default, so it starts as DBNull.
          DataColumn ElectedDt= new DataColumn("ElectedDt");
          ElectedDt.DataType = System.Type.GetType("System.DateTime");
          ElectedDt.AllowDBNull = true; ; 
          dt.Columns.Add(ElectedDt);


          // TotStaffPT, TotStaffFT and the later TotStaff are each stored as given. None has an
          // Expression, so the table does not compute TotStaff from the other two. For example, 3
          // and 5 here leave TotStaff at 0 until the caller sets it.
          DataColumn TotStaffPT= new DataColumn("TotStaffPT");
          TotStaffPT.DataType = System.Type.GetType("System.Int32");
          TotStaffPT.AllowDBNull = false; ; 
          TotStaffPT.DefaultValue = 0;
          dt.Columns.Add(TotStaffPT);


          DataColumn TotStaffFT= new DataColumn("TotStaffFT");
          TotStaffFT.DataType = System.Type.GetType("System.Int32");
          TotStaffFT.AllowDBNull = false; ; 
          TotStaffFT.DefaultValue = 0;
          dt.Columns.Add(TotStaffFT);


          DataColumn StaffTr= new DataColumn("StaffTr");
          StaffTr.DataType = System.Type.GetType("System.Int32");
          StaffTr.AllowDBNull = false; ; 
          StaffTr.DefaultValue = 0;
          dt.Columns.Add(StaffTr);


          // Decimal columns hold exact base-10 values, so an amount such as 0.1 is kept without
          // binary rounding. Their default of 0 is stored as 0m.
          DataColumn EsgChgAmt= new DataColumn("EsgChgAmt");
          EsgChgAmt.DataType = System.Type.GetType("System.Decimal");
          EsgChgAmt.AllowDBNull = false; ; 
          EsgChgAmt.DefaultValue = 0;
          dt.Columns.Add(EsgChgAmt);


          DataColumn AuditClass= new DataColumn("AuditClass");
          AuditClass.DataType = System.Type.GetType("System.String");
          AuditClass.AllowDBNull = false; ; 
          AuditClass.DefaultValue = string.Empty;
          dt.Columns.Add(AuditClass);


          // AuditYr, PandLYr and DivYr are string columns, so no date or numeric validation is
          // applied to them.
          DataColumn AuditYr= new DataColumn("AuditYr");
          AuditYr.DataType = System.Type.GetType("System.String");
          AuditYr.AllowDBNull = false; ; 
          AuditYr.DefaultValue = string.Empty;
          dt.Columns.Add(AuditYr);


          DataColumn PandLAmt= new DataColumn("PandLAmt");
          PandLAmt.DataType = System.Type.GetType("System.Decimal");
          PandLAmt.AllowDBNull = false; ; 
          PandLAmt.DefaultValue = 0;
          dt.Columns.Add(PandLAmt);


          DataColumn PandLYr= new DataColumn("PandLYr");
          PandLYr.DataType = System.Type.GetType("System.String");
          PandLYr.AllowDBNull = false; ; 
          PandLYr.DefaultValue = string.Empty;
          dt.Columns.Add(PandLYr);


          // Stored as given with no range check, so the table does not limit this value to any
          // interval.
          DataColumn DivPercent= new DataColumn("DivPercent");
          DivPercent.DataType = System.Type.GetType("System.Decimal");
          DivPercent.AllowDBNull = false; ; 
          DivPercent.DefaultValue = 0;
          dt.Columns.Add(DivPercent);


          DataColumn DivYr= new DataColumn("DivYr");
          DivYr.DataType = System.Type.GetType("System.String");
          DivYr.AllowDBNull = false; ; 
          DivYr.DefaultValue = string.Empty;
          dt.Columns.Add(DivYr);


          DataColumn BadDebtAmt= new DataColumn("BadDebtAmt");
          BadDebtAmt.DataType = System.Type.GetType("System.Decimal");
          BadDebtAmt.AllowDBNull = false; ; 
          BadDebtAmt.DefaultValue = 0;
          dt.Columns.Add(BadDebtAmt);


          DataColumn TotLockers= new DataColumn("TotLockers");
          TotLockers.DataType = System.Type.GetType("System.Int32");
          TotLockers.AllowDBNull = false; ; 
          TotLockers.DefaultValue = 0;
          dt.Columns.Add(TotLockers);


          // Stored independently of TotLockers. No check ties the two counts together.
          DataColumn TotLockersLet= new DataColumn("TotLockersLet");
          TotLockersLet.DataType = System.Type.GetType("System.Int32");
          TotLockersLet.AllowDBNull = false; ; 
          TotLockersLet.DefaultValue = 0;
          dt.Columns.Add(TotLockersLet);


          DataColumn Office= new DataColumn("Office");
          Office.DataType = System.Type.GetType("System.String");
          Office.AllowDBNull = false; ; 
          Office.DefaultValue = string.Empty;
          dt.Columns.Add(Office);


          DataColumn Capacity= new DataColumn("Capacity");
          Capacity.DataType = System.Type.GetType("System.String");
          Capacity.AllowDBNull = false; ; 
          Capacity.DefaultValue = string.Empty;
          dt.Columns.Add(Capacity);


          DataColumn InfraStru= new DataColumn("InfraStru");
          InfraStru.DataType = System.Type.GetType("System.String");
          InfraStru.AllowDBNull = false; ; 
          InfraStru.DefaultValue = string.Empty;
          dt.Columns.Add(InfraStru);


          // TotFarmerCOg and TotFarmerC are separate Int32 counts defaulting to 0, and neither is
          // derived from the other.
          DataColumn TotFarmerCOg= new DataColumn("TotFarmerCOg");
          TotFarmerCOg.DataType = System.Type.GetType("System.Int32");
          TotFarmerCOg.AllowDBNull = false; ; 
          TotFarmerCOg.DefaultValue = 0;
          dt.Columns.Add(TotFarmerCOg);


          DataColumn TotFarmerC= new DataColumn("TotFarmerC");
          TotFarmerC.DataType = System.Type.GetType("System.Int32");
          TotFarmerC.AllowDBNull = false; ; 
          TotFarmerC.DefaultValue = 0;
          dt.Columns.Add(TotFarmerC);


          DataColumn PlaceName= new DataColumn("PlaceName");
          PlaceName.DataType = System.Type.GetType("System.String");
          PlaceName.AllowDBNull = false; ; 
          PlaceName.DefaultValue = string.Empty;
          dt.Columns.Add(PlaceName);


          DataColumn AuthDesig= new DataColumn("AuthDesig");
          AuthDesig.DataType = System.Type.GetType("System.String");
          AuthDesig.AllowDBNull = false; ; 
          AuthDesig.DefaultValue = string.Empty;
          dt.Columns.Add(AuthDesig);


          DataColumn GdwnDetails= new DataColumn("GdwnDetails");
          GdwnDetails.DataType = System.Type.GetType("System.String");
          GdwnDetails.AllowDBNull = false; ; 
          GdwnDetails.DefaultValue = string.Empty;
          dt.Columns.Add(GdwnDetails);


          // Declared as Int16 rather than Boolean, so any Int16 value is accepted, not only 0 and
          // 1.
          DataColumn IsShrLocWise= new DataColumn("IsShrLocWise");
          IsShrLocWise.DataType = System.Type.GetType("System.Int16");
          IsShrLocWise.AllowDBNull = false; ; 
          IsShrLocWise.DefaultValue = 0;
          dt.Columns.Add(IsShrLocWise);


          // String column, so whatever text is assigned is stored with no DateTime conversion or
          // validation.
          DataColumn InsurdAmtDt= new DataColumn("InsurdAmtDt");
          InsurdAmtDt.DataType = System.Type.GetType("System.String");
          InsurdAmtDt.AllowDBNull = false; ; 
          InsurdAmtDt.DefaultValue = string.Empty;
          dt.Columns.Add(InsurdAmtDt);


          // Plain stored count defaulting to 0. It is not recalculated when TotStaffPT or
          // TotStaffFT change.
          DataColumn TotStaff= new DataColumn("TotStaff");
          TotStaff.DataType = System.Type.GetType("System.Int32");
          TotStaff.AllowDBNull = false; ; 
          TotStaff.DefaultValue = 0;
          dt.Columns.Add(TotStaff);


             // The key array has one element, so rows are identified by P20MastID alone.
             DataColumn[] keys=new DataColumn[1];

             // Looked up by name after all columns exist. The indexer returns null for a name that
             // matches no column.
             keys[0] = dt.Columns["P20MastID"];

             // Assigning PrimaryKey adds a unique constraint and forces AllowDBNull false on the
             // column. Adding two rows with the same P20MastID therefore throws
             // ConstraintException, and Rows.Find can locate a row by its key.
             dt.PrimaryKey = keys;

             // The table carries schema only and no rows. Each call returns a separate instance,
             // so changes to one table never affect another.
             return dt;
         }

         /// <summary>
         /// Builds the first detail table, whose leading columns repeat the master's layout up to
         /// PhID, followed by TNo and the link column. A row needs P20ShareID, LocID, EDt, PhID and
         /// P20MastId set before it can be added.
         /// </summary>
         public DataTable p20Share()
         {
           // Table name that identifies this table inside a DataSet.
           DataTable dt = new DataTable("P20Share");
            
          // Key column with no default; the caller supplies the value.
          DataColumn P20ShareID= new DataColumn("P20ShareID");
          P20ShareID.DataType = System.Type.GetType("System.String");
          P20ShareID.AllowDBNull = false; ; 
          dt.Columns.Add(P20ShareID);


          DataColumn R= new DataColumn("R");
          R.DataType = System.Type.GetType("System.Int16");
          R.AllowDBNull = false; ; 
          R.DefaultValue = 0;
          dt.Columns.Add(R);


          DataColumn T= new DataColumn("T");
          T.DataType = System.Type.GetType("System.Int16");
          T.AllowDBNull = false; ; 
          T.DefaultValue = 0;
          dt.Columns.Add(T);


          DataColumn SlNo= new DataColumn("SlNo");
          SlNo.DataType = System.Type.GetType("System.Int32");
          SlNo.AllowDBNull = false; ; 
          SlNo.DefaultValue = 0;
          dt.Columns.Add(SlNo);


          DataColumn LocID= new DataColumn("LocID");
          LocID.DataType = System.Type.GetType("System.String");
          LocID.AllowDBNull = false; ; 
          dt.Columns.Add(LocID);


          DataColumn EDt= new DataColumn("EDt");
          EDt.DataType = System.Type.GetType("System.DateTime");
          EDt.AllowDBNull = false; ; 
          dt.Columns.Add(EDt);


          DataColumn PhID= new DataColumn("PhID");
          PhID.DataType = System.Type.GetType("System.String");
          PhID.AllowDBNull = false; ; 
          dt.Columns.Add(PhID);


          DataColumn TNo= new DataColumn("TNo");
          TNo.DataType = System.Type.GetType("System.String");
          TNo.AllowDBNull = false; ; 
          TNo.DefaultValue = string.Empty;
          dt.Columns.Add(TNo);


          // Required link holding a master key value. No DataRelation is defined, so a value with
          // no matching P20MastID row is still accepted, and removing a master row does not
          // cascade here.
          DataColumn P20MastId= new DataColumn("P20MastId");
          P20MastId.DataType = System.Type.GetType("System.String");
          P20MastId.AllowDBNull = false; ; 
          dt.Columns.Add(P20MastId);


          // Defaults to 0, so rows added without an explicit value all share the same order value.
          DataColumn PrintOrder= new DataColumn("PrintOrder");
          PrintOrder.DataType = System.Type.GetType("System.Int16");
          PrintOrder.AllowDBNull = false; ; 
          PrintOrder.DefaultValue = 0;
          dt.Columns.Add(PrintOrder);


          // Nullable companion to the required Description text. A row may carry text while
          // DescriptionID stays DBNull.
          DataColumn DescriptionID= new DataColumn("DescriptionID");
          DescriptionID.DataType = System.Type.GetType("System.String");
          DescriptionID.AllowDBNull = true; ; 
          dt.Columns.Add(DescriptionID);


          DataColumn Description= new DataColumn("Description");
          Description.DataType = System.Type.GetType("System.String");
          Description.AllowDBNull = false; ; 
          Description.DefaultValue = string.Empty;
          dt.Columns.Add(Description);


          // TotFmly and FmlyEnrold are independent Int32 counts, with no check that one does not
          // exceed the other.
          DataColumn TotFmly= new DataColumn("TotFmly");
          TotFmly.DataType = System.Type.GetType("System.Int32");
          TotFmly.AllowDBNull = false; ; 
          TotFmly.DefaultValue = 0;
          dt.Columns.Add(TotFmly);


          DataColumn FmlyEnrold= new DataColumn("FmlyEnrold");
          FmlyEnrold.DataType = System.Type.GetType("System.Int32");
          FmlyEnrold.AllowDBNull = false; ; 
          FmlyEnrold.DefaultValue = 0;
          dt.Columns.Add(FmlyEnrold);


          DataColumn MemAdd= new DataColumn("MemAdd");
          MemAdd.DataType = System.Type.GetType("System.Int32");
          MemAdd.AllowDBNull = false; ; 
          MemAdd.DefaultValue = 0;
          dt.Columns.Add(MemAdd);


          // MemAdd and MemRmv are stored separately. Nothing here derives BalNo or BalAmt from
          // them.
          DataColumn MemRmv= new DataColumn("MemRmv");
          MemRmv.DataType = System.Type.GetType("System.Int32");
          MemRmv.AllowDBNull = false; ; 
          MemRmv.DefaultValue = 0;
          dt.Columns.Add(MemRmv);


          // Decimal rather than an integer type, unlike the count columns above, so fractional
          // values are accepted.
          DataColumn BalNo= new DataColumn("BalNo");
          BalNo.DataType = System.Type.GetType("System.Decimal");
          BalNo.AllowDBNull = false; ; 
          BalNo.DefaultValue = 0;
          dt.Columns.Add(BalNo);


          DataColumn BalAmt= new DataColumn("BalAmt");
          BalAmt.DataType = System.Type.GetType("System.Decimal");
          BalAmt.AllowDBNull = false; ; 
          BalAmt.DefaultValue = 0;
          dt.Columns.Add(BalAmt);


             // Same single-column key pattern as the master, so P20ShareID becomes unique and
             // non-null.
             DataColumn[] keys=new DataColumn[1];

             keys[0] = dt.Columns["P20ShareID"];

             dt.PrimaryKey = keys;

             return dt;
         }

         /// <summary>
         /// Builds a second detail table with the same columns as p20Share up to Description,
         /// followed by opening and closing amounts, a second description pair and a balance. A row
         /// needs P20DepositID, LocID, EDt, PhID and P20MastId before it can be added.
         /// </summary>
         public DataTable p20Deposit()
         {
           // Table name that identifies this table inside a DataSet.
           DataTable dt = new DataTable("P20Deposit");
            
          DataColumn P20DepositID= new DataColumn("P20DepositID");
          P20DepositID.DataType = System.Type.GetType("System.String");
          P20DepositID.AllowDBNull = false; ; 
          dt.Columns.Add(P20DepositID);


          DataColumn R= new DataColumn("R");
          R.DataType = System.Type.GetType("System.Int16");
          R.AllowDBNull = false; ; 
          R.DefaultValue = 0;
          dt.Columns.Add(R);


          DataColumn T= new DataColumn("T");
          T.DataType = System.Type.GetType("System.Int16");
          T.AllowDBNull = false; ; 
          T.DefaultValue = 0;
          dt.Columns.Add(T);


          DataColumn SlNo= new DataColumn("SlNo");
          SlNo.DataType = System.Type.GetType("System.Int32");
          SlNo.AllowDBNull = false; ; 
          SlNo.DefaultValue = 0;
          dt.Columns.Add(SlNo);


          DataColumn LocID= new DataColumn("LocID");
          LocID.DataType = System.Type.GetType("System.String");
          LocID.AllowDBNull = false; ; 
          dt.Columns.Add(LocID);


          DataColumn EDt= new DataColumn("EDt");
          EDt.DataType = System.Type.GetType("System.DateTime");
          EDt.AllowDBNull = false; ; 
          dt.Columns.Add(EDt);


          DataColumn PhID= new DataColumn("PhID");
          PhID.DataType = System.Type.GetType("System.String");
          PhID.AllowDBNull = false; ; 
          dt.Columns.Add(PhID);


          DataColumn TNo= new DataColumn("TNo");
          TNo.DataType = System.Type.GetType("System.String");
          TNo.AllowDBNull = false; ; 
          TNo.DefaultValue = string.Empty;
          dt.Columns.Add(TNo);


          // Required link to a master key value, which is not enforced by any relation here.
          DataColumn P20MastId= new DataColumn("P20MastId");
          P20MastId.DataType = System.Type.GetType("System.String");
          P20MastId.AllowDBNull = false; ; 
          dt.Columns.Add(P20MastId);


          DataColumn PrintOrder= new DataColumn("PrintOrder");
          PrintOrder.DataType = System.Type.GetType("System.Int16");
          PrintOrder.AllowDBNull = false; ; 
          PrintOrder.DefaultValue = 0;
          dt.Columns.Add(PrintOrder);


          DataColumn DescriptionID= new DataColumn("DescriptionID");
          DescriptionID.DataType = System.Type.GetType("System.String");
          DescriptionID.AllowDBNull = true; ; 
          dt.Columns.Add(DescriptionID);


          DataColumn Description= new DataColumn("Description");
          Description.DataType = System.Type.GetType("System.String");
          Description.AllowDBNull = false; ; 
          Description.DefaultValue = string.Empty;
          dt.Columns.Add(Description);


          // Both the opening and the closing amount are stored. No Expression derives DpClbalAmt,
          // so it stays 0 unless it is assigned.
          DataColumn DpOpbalAmt= new DataColumn("DpOpbalAmt");
          DpOpbalAmt.DataType = System.Type.GetType("System.Decimal");
          DpOpbalAmt.AllowDBNull = false; ; 
          DpOpbalAmt.DefaultValue = 0;
          dt.Columns.Add(DpOpbalAmt);


          DataColumn DpClbalAmt= new DataColumn("DpClbalAmt");
          DpClbalAmt.DataType = System.Type.GetType("System.Decimal");
          DpClbalAmt.AllowDBNull = false; ; 
          DpClbalAmt.DefaultValue = 0;
          dt.Columns.Add(DpClbalAmt);


          // Second description pair, following the DescriptionID/Description rule: the ID may be
          // DBNull while the text defaults to string.Empty.
          DataColumn Description1ID= new DataColumn("Description1ID");
          Description1ID.DataType = System.Type.GetType("System.String");
          Description1ID.AllowDBNull = true; ; 
          dt.Columns.Add(Description1ID);


          DataColumn Description1= new DataColumn("Description1");
          Description1.DataType = System.Type.GetType("System.String");
          Description1.AllowDBNull = false; ; 
          Description1.DefaultValue = string.Empty;
          dt.Columns.Add(Description1);


          // Decimal defaulting to 0, stored independently of the two amount columns above.
          DataColumn BalAmt= new DataColumn("BalAmt");
          BalAmt.DataType = System.Type.GetType("System.Decimal");
          BalAmt.AllowDBNull = false; ; 
          BalAmt.DefaultValue = 0;
          dt.Columns.Add(BalAmt);


             // P20DepositID alone forms the unique, non-null key.
             DataColumn[] keys=new DataColumn[1];

             keys[0] = dt.Columns["P20DepositID"];

             dt.PrimaryKey = keys;

             return dt;
         }

         /// <summary>
         /// Builds a third detail table with the shared leading columns, the master link and the
         /// Description pair, then six Decimal amount columns that all default to 0. A row needs
         /// P20CblID, LocID, EDt, PhID and P20MastId before it can be added.
         /// </summary>
         public DataTable p20Cbl()
         {
           // Table name that identifies this table inside a DataSet.
           DataTable dt = new DataTable("P20Cbl");
            
          DataColumn P20CblID= new DataColumn("P20CblID");
          P20CblID.DataType = System.Type.GetType("System.String");
          P20CblID.AllowDBNull = false; ; 
          dt.Columns.Add(P20CblID);


          DataColumn R= new DataColumn("R");
          R.DataType = System.Type.GetType("System.Int16");
          R.AllowDBNull = false; ; 
          R.DefaultValue = 0;
          dt.Columns.Add(R);


          DataColumn T= new DataColumn("T");
          T.DataType = System.Type.GetType("System.Int16");
          T.AllowDBNull = false; ; 
          T.DefaultValue = 0;
          dt.Columns.Add(T);


          DataColumn SlNo= new DataColumn("SlNo");
          SlNo.DataType = System.Type.GetType("System.Int32");
          SlNo.AllowDBNull = false; ; 
          SlNo.DefaultValue = 0;
          dt.Columns.Add(SlNo);


          DataColumn LocID= new DataColumn("LocID");
          LocID.DataType = System.Type.GetType("System.String");
          LocID.AllowDBNull = false; ; 
          dt.Columns.Add(LocID);


          DataColumn EDt= new DataColumn("EDt");
          EDt.DataType = System.Type.GetType("System.DateTime");
          EDt.AllowDBNull = false; ; 
          dt.Columns.Add(EDt);


          DataColumn PhID= new DataColumn("PhID");
          PhID.DataType = System.Type.GetType("System.String");
          PhID.AllowDBNull = false; ; 
          dt.Columns.Add(PhID);


          DataColumn TNo= new DataColumn("TNo");
          TNo.DataType = System.Type.GetType("System.String");
          TNo.AllowDBNull = false; ; 
          TNo.DefaultValue = string.Empty;
          dt.Columns.Add(TNo);


          // Required link to a master key value. As in the other detail tables, no relation checks
          // it.
          DataColumn P20MastId= new DataColumn("P20MastId");
          P20MastId.DataType = System.Type.GetType("System.String");
          P20MastId.AllowDBNull = false; ; 
          dt.Columns.Add(P20MastId);


          DataColumn PrintOrder= new DataColumn("PrintOrder");
          PrintOrder.DataType = System.Type.GetType("System.Int16");
          PrintOrder.AllowDBNull = false; ; 
          PrintOrder.DefaultValue = 0;
          dt.Columns.Add(PrintOrder);


          DataColumn DescriptionID= new DataColumn("DescriptionID");
          DescriptionID.DataType = System.Type.GetType("System.String");
          DescriptionID.AllowDBNull = true; ; 
          dt.Columns.Add(DescriptionID);


          DataColumn Description= new DataColumn("Description");
          Description.DataType = System.Type.GetType("System.String");
          Description.AllowDBNull = false; ; 
          Description.DefaultValue = string.Empty;
          dt.Columns.Add(Description);


          // None of the amount columns has an Expression, so ClBalAmt is not computed from
          // OpBalAmt, Dr and Cr. For example, a row with OpBalAmt 100, Dr 30 and Cr 50 keeps
          // ClBalAmt at its default of 0 unless the caller sets it.
          DataColumn OpBalAmt= new DataColumn("OpBalAmt");
          OpBalAmt.DataType = System.Type.GetType("System.Decimal");
          OpBalAmt.AllowDBNull = false; ; 
          OpBalAmt.DefaultValue = 0;
          dt.Columns.Add(OpBalAmt);


          DataColumn Dr= new DataColumn("Dr");
          Dr.DataType = System.Type.GetType("System.Decimal");
          Dr.AllowDBNull = false; ; 
          Dr.DefaultValue = 0;
          dt.Columns.Add(Dr);


          DataColumn Cr= new DataColumn("Cr");
          Cr.DataType = System.Type.GetType("System.Decimal");
          Cr.AllowDBNull = false; ; 
          Cr.DefaultValue = 0;
          dt.Columns.Add(Cr);


          DataColumn ClBalAmt= new DataColumn("ClBalAmt");
          ClBalAmt.DataType = System.Type.GetType("System.Decimal");
          ClBalAmt.AllowDBNull = false; ; 
          ClBalAmt.DefaultValue = 0;
          dt.Columns.Add(ClBalAmt);


          // Defaults to 0 and is independent of the balance columns.
          DataColumn OdAmt= new DataColumn("OdAmt");
          OdAmt.DataType = System.Type.GetType("System.Decimal");
          OdAmt.AllowDBNull = false; ; 
          OdAmt.DefaultValue = 0;
          dt.Columns.Add(OdAmt);


          DataColumn CurCrAmt= new DataColumn("CurCrAmt");
          CurCrAmt.DataType = System.Type.GetType("System.Decimal");
          CurCrAmt.AllowDBNull = false; ; 
          CurCrAmt.DefaultValue = 0;
          dt.Columns.Add(CurCrAmt);


             // P20CblID alone forms the unique, non-null key.
             DataColumn[] keys=new DataColumn[1];

             keys[0] = dt.Columns["P20CblID"];

             dt.PrimaryKey = keys;

             // Returns the new, empty table. Nothing is cached between calls.
             return dt;
         }

#endregion
    }
}
