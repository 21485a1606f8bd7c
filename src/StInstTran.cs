/*
 * Builds and posts a standing-instruction execution voucher held in a VoucherMidDS. insert and
 * update fill the dataset through setData, which prepares BillMast and then calls
 * setDataFromOutSide; they post through StInstTranDB only when validation returns true. delete
 * flags BillMast for deletion and posts. setDataFromOutSide turns the instruction row being
 * processed into STINSTTR, StiRefExe and StIRefTrack rows, closes the current reference, and may
 * queue follow-up StIRefMast references through createNewReference, whose dates come from the
 * instruction's interval fields. BillMast, STINSTTR and StiRefExe must each already hold a row,
 * since their Rows[0] is read directly.
 */
using DataAccess;

namespace Mid
{
  using System;
  using System.Data;
  using Common;
  using BusinessRules;
using Deposit;
using Loan;
using Mid.DS;
using Mid.DAL;

  public class StInstTran
  {
    /// <summary>
    /// Holds the result of the latest insert, update or delete step; each of those methods
    /// overwrites it before returning it.
    /// </summary>
    bool isValidated;

    /// <summary>
    /// Prepares the dataset for insertion, including a fresh TNO, and then posts only if validation
    /// succeeds; the value returned is either the post result or false from validation.
    /// </summary>
    public bool insert(VoucherMidDS voucherMidDS,ErrorData errorData, DataRow stInstruCurProcessRow)
    {
      this.setData(voucherMidDS,EntryEnum.INSERTION,stInstruCurProcessRow);
      this.isValidated=this.validate(voucherMidDS,errorData, EntryEnum.INSERTION,stInstruCurProcessRow);
      if(this.isValidated)
      {
        StInstTranDB stInstTranDB=new StInstTranDB();
        // The post result replaces the validation flag, so true means both stages passed.
        this.isValidated=stInstTranDB.post(voucherMidDS, EntryEnum.INSERTION);
      }
      return this.isValidated;
    }
    //----------------------------------------
    public bool update(VoucherMidDS voucherMidDS, ErrorData errorData, DataRow stInstruCurProcessRow)
    {
      this.setData(voucherMidDS,EntryEnum.INSERTION,stInstruCurProcessRow);
      // Validation and posting both use MODIFICATION, and posting runs only when validation
      // returns true.
      this.isValidated=this.validate(voucherMidDS,errorData, EntryEnum.MODIFICATION,stInstruCurProcessRow);
      if(this.isValidated)
      {
        StInstTranDB stInstTranDB=new StInstTranDB();
        this.isValidated=stInstTranDB.post(voucherMidDS, EntryEnum.MODIFICATION);
      }
      return this.isValidated;
    }
    //----------------------------------------
    public bool delete(VoucherMidDS voucherMidDS,ErrorData errorData)
    {
      // Any exception during delete marking or posting is turned into false. The result of post is
      // stored in isValidated and returned.
      try
      {

        // soft delete process
        BusinessRules.BusinessHelper.FillDeleteFlag(voucherMidDS,"BillMast","BillMastId");

        StInstTranDB stInstTranDB=new StInstTranDB();
        this.isValidated=stInstTranDB.post(voucherMidDS, EntryEnum.DELETION);
      }
      catch
      {
        return false;
      }
      return this.isValidated;
    }
    //----------------------------------------
    public bool postAnyWay(VoucherMidDS voucherMidDS,EntryEnum entry)
    {
      // Posts through DataBase.postanyway without any validation step; any exception yields false,
      // and true is returned whenever no exception is raised.
      try
      {
        DataBase db=new DataBase();
        db.postanyway(voucherMidDS,entry);
      }
      catch
      {
        return false;
      }
      return true;
    }
    //------------------seting data-------------
    public void setData(VoucherMidDS voucherMidDS,EntryEnum entry, DataRow stInstruCurProcessRow)
    {
      
      MidBSHelper midBSHelper = new MidBSHelper();
      midBSHelper.setDataToBillmast(voucherMidDS.Tables["BillMast"],entry);
      // Only an insertion draws a new transaction number; for other entry kinds this line leaves
      // TNO as it is.
      if (entry==EntryEnum.INSERTION) voucherMidDS.Tables["BillMast"].Rows[0]["TNO"]=TranDB.getTranNo();
      // Runs after BillMast is prepared because setDataFromOutSide copies BillMast's Dt, SecId and
      // BillMastId into the dependent rows.
      this.setDataFromOutSide(voucherMidDS,entry, stInstruCurProcessRow);
    }
    //------------------seting data from outside-------------
    public void setDataFromOutSide(VoucherMidDS voucherMidDS,EntryEnum entry, DataRow stInstruCurProcessRow)
    {
      DataRow billMastRow=voucherMidDS.Tables["BillMast"].Rows[0];

      // A null SInstToDoAct counts as 0, which the switch below treats the same as 4. Non-numeric
      // text makes int.Parse throw.
      int toDoAction=stInstruCurProcessRow["SInstToDoAct"]==System.DBNull.Value?0:int.Parse(stInstruCurProcessRow["SInstToDoAct"].ToString());
      int instTranType=0;
      // StinstTrType is optional in the source row; when the column is missing or null, the
      // transaction type defaults to 0.
      if(stInstruCurProcessRow.Table.Columns.Contains("StinstTrType"))
      {
      instTranType = stInstruCurProcessRow.IsNull("StinstTrType")?0:int.Parse(stInstruCurProcessRow["StinstTrType"].ToString());
      }

      DataRow stInstTranRow=voucherMidDS.Tables["STINSTTR"].Rows[0];
      stInstTranRow["dt"]=billMastRow["Dt"];
      // createNewReference reads this value back from STINSTTR, so it must be set before that
      // call.
      stInstTranRow["StinstTrType"]=instTranType;

      DataRow stiRefExeRow = voucherMidDS.Tables["StiRefExe"].Rows[0];
      stiRefExeRow["StinstTrID"]=stInstTranRow["StinstTrID"];
      stiRefExeRow["StiReason"]=stInstruCurProcessRow["StiReason"];
      stiRefExeRow["StiSysError"]=stInstruCurProcessRow["StiSysError"];
      stiRefExeRow["ToUserId"]=stInstruCurProcessRow["ToUserId"];
      // With STINSTNO 15, DrAcPfix SB, DRACCOUNT 101, CrAcPfix FD, CrAccount 7 and DRNAME X, the
      // text becomes Ref.No.:15 Dr: SB-101 TO Cr FD-7 [X].
      string txtComment="Ref.No.:"+stInstruCurProcessRow["STINSTNO"]+" Dr: ";
      txtComment=txtComment+ stInstruCurProcessRow["DrAcPfix"]+"-"+stInstruCurProcessRow["DRACCOUNT"]+ " TO Cr "+stInstruCurProcessRow["CrAcPfix"]+"-"+stInstruCurProcessRow["CrAccount"]+ " ["+stInstruCurProcessRow["DRNAME"]+"]";
      // Codes 0 and 4 mark the execution as OKDriven with no remark. Codes 1 (forward) and 2
      // (discard) prefix the comment and store it as Remark. Any other code leaves StiActiontype
      // and Remark untouched.
      switch (toDoAction.ToString())
      {
        case "0":
        case "4":
          stiRefExeRow["StiActiontype"]= (int) TxActionEnum.OKDriven;
          break;
        case "1":
          txtComment="FORWARDED "+txtComment;
          stiRefExeRow["StiActiontype"]=(int) TxActionEnum.Forward;
          stiRefExeRow["Remark"]=txtComment;
          break;
        case "2":
          txtComment="DISCARD/CANCELED "+txtComment;
          stiRefExeRow["StiActiontype"]=(int) TxActionEnum.DisCard;
          stiRefExeRow["Remark"]=txtComment;
          break;
      }
      // The current reference is closed with an outgoing track row before any new reference is
      // created, whatever the action code.
      this.closeExistingInstruction(voucherMidDS,entry, stInstruCurProcessRow);
      // Forwarding reschedules the instruction. A monthly one (DueDtType 1) is not rescheduled on
      // a month-end date, and DueDtType 5 is never rescheduled. Every other type gets a new
      // reference dated by createNewReference's forward rules.
      if (toDoAction==1)
      {
        int intervalUnit=int.Parse(stInstruCurProcessRow["DueDtType"].ToString());
        bool isCreateNewInstruction=true;
        if (intervalUnit==1) // Monthly
        {
          DateTime billMastDateTime = DateTime.Parse(billMastRow["Dt"].ToString());
          isCreateNewInstruction=!Utility.isMonthEndDate(billMastDateTime);
        }
        else if (intervalUnit==5)
        {
          isCreateNewInstruction = false;
        }
        if (isCreateNewInstruction)
        {
          this.createNewReference(voucherMidDS, stInstruCurProcessRow, toDoAction);
        }
      }
      // Apart from forwarding, an instruction whose SInstPrdType is not 2 can get a reminder
      // reference (action 0) when validateNewReference approves it. One call can therefore add two
      // new references.
      if(stInstruCurProcessRow["SInstPrdType"].ToString()!="2")
      if (this.validateNewReference(stInstruCurProcessRow)) this.createNewReference(voucherMidDS, stInstruCurProcessRow, 0);
      //----------------------------------------------
      foreach (DataRow Row in voucherMidDS.Tables["VoMast"].Rows)
      {
        // Deleted rows are skipped because reading or writing fields of a deleted DataRow throws.
        if (Row.RowState ==DataRowState.Deleted)
        {
          continue;
        }
        Row["StinstTrID"]=stInstTranRow["StinstTrID"];
        Row["StiRefExeID"]=stiRefExeRow["StiRefExeID"];
      }
    }
    // ---------------------------
    private void closeExistingInstruction(VoucherMidDS voucherMidDS, EntryEnum entry, DataRow stInstruCurProcessRow)
    {
      // Adds an StIRefTrack row with StiIn 0 and StiOut 1, which records that the current
      // reference leaves circulation under this bill. Parent and base IDs come from a fresh lookup
      // of that reference, which must return at least one row or Rows[0] throws.
      DataRow billMastRow=voucherMidDS.Tables["BillMast"].Rows[0];
      DataBase db=new DataBase();
      DataRow dataRow=voucherMidDS.Tables["StIRefTrack"].NewRow();
      dataRow["StIRefTrackID"]=BusinessRules.BusinessHelper.NewPrimaryID("StIRefTrack");
      BusinessRules.BusinessHelper.FillLink(dataRow,billMastRow,"BillMastId",billMastRow["BillmastId"].ToString(), (int) JointEnum.INDEPEND);
      dataRow["SecId"]=billMastRow["SecId"];
      dataRow["Dt"]=billMastRow["Dt"];
      dataRow["StInstMastId"]=stInstruCurProcessRow["StInstMastId"];
      dataRow["StIRefMastID"]=stInstruCurProcessRow["StIRefMastID"];
      dataRow["StiIn"]=0;
      dataRow["StiOut"]=1;

      // Links the track row to the execution row whose ID setDataFromOutSide already relies on.
      dataRow["StiRefExeId"]=voucherMidDS.Tables["StiRefExe"].Rows[0]["StiRefExeId"];


      dataRow["ToUserid"]=stInstruCurProcessRow["ToUserId"];

      StInstMast stInstMast = new StInstMast();
      DataSet ds= stInstMast.getStIRefMastByID(stInstruCurProcessRow["StIRefMastID"].ToString());
      dataRow["StIRefParentId"]=ds.Tables[0].Rows[0]["StIRefParentId"];
      dataRow["StIRefBaseId"]=ds.Tables[0].Rows[0]["StIRefBaseId"];


      voucherMidDS.Tables["StIRefTrack"].Rows.Add(dataRow);
    }
    //New refernece will be added?
    private void createNewReference(VoucherMidDS voucherMidDS, DataRow stInstruCurProcessRow, int paraToDoAction)
    {
      // Builds a new StIRefMast row. If its date lands after the base date, the row is added
      // together with a matching incoming StIRefTrack row. The transaction type is read from
      // STINSTTR, where setDataFromOutSide stored it.
      int stInstType=int.Parse(voucherMidDS.Tables["STINSTTR"].Rows[0]["StinstTrType"].ToString());
      DataRow billMastRow=voucherMidDS.Tables["BillMast"].Rows[0];


      // The instruction's current Dt is both the starting point and the date the new one must
      // exceed, unless ResetDt replaces it below.
      DateTime reinstrumentDate = DateTime.Parse(stInstruCurProcessRow["Dt"].ToString());
      DateTime preDate=reinstrumentDate;

      DataRow stiRefMastRow=voucherMidDS.Tables["StIRefMast"].NewRow();
      stiRefMastRow["StIRefMastID"]=BusinessRules.BusinessHelper.NewPrimaryID("StIRefMast");
      stiRefMastRow["StInstMastId"]=stInstruCurProcessRow["StInstMastId"];
      BusinessRules.BusinessHelper.FillLink(stiRefMastRow, billMastRow, "BillMastId", billMastRow["BillmastId"].ToString(), (int) JointEnum.INDEPEND);
  
      stiRefMastRow["SecID"]=billMastRow["SecId"];
      stiRefMastRow["StiRefExeId"]=voucherMidDS.Tables["StiRefExe"].Rows[0]["StiRefExeId"];
  
      int intervalPrd=int.Parse(stInstruCurProcessRow["IntwlPrd"].ToString());
      int intervalPrdType=int.Parse(stInstruCurProcessRow["IntwlPrdType"].ToString());
      // Forward case: DueDtType 1 or 4 moves one day and 2 moves seven days. DueDtType 3 moves by
      // IntwlPrd in months (IntwlPrdType 1), days (2) or years (any other); for example, Dt 1
      // March with 10 days gives 11 March. Other DueDtType values leave the date unchanged, so
      // nothing is added. The new reference keeps the parent and base IDs of the reference being
      // forwarded.
      if (paraToDoAction==1)
      {
        int intervalUnit=int.Parse(stInstruCurProcessRow["DueDtType"].ToString());
        switch (intervalUnit.ToString())
        {
          case "4":
          case "1":
            reinstrumentDate=preDate.AddDays((double) 1);
            break;
          case "2":   //Weekly
            reinstrumentDate=preDate.AddDays(7);
            break;
          case "3":   //xD/Y
            if (intervalPrdType==1)
            {
              reinstrumentDate=preDate.AddMonths(intervalPrd);
            }
            else
            {
              if (intervalPrdType==2)// days
              {
                reinstrumentDate=preDate.AddDays(double.Parse(intervalPrd.ToString()));
              }
              else//Years
              {
                reinstrumentDate=preDate.AddYears(intervalPrd);
              }
            }
            break;
        }
        stiRefMastRow["Dt"]=Utility.CleanDate(reinstrumentDate.ToString());
        StInstMast stInstMast = new StInstMast();
        DataSet ds= stInstMast.getStIRefMastByID(stInstruCurProcessRow["StIRefMastID"].ToString());
        stiRefMastRow["StIRefParentId"]=ds.Tables[0].Rows[0]["StIRefParentId"];
        stiRefMastRow["StIRefBaseId"]=ds.Tables[0].Rows[0]["StIRefBaseId"];
      }
      else //REMINDER CASE
      {
        // Reminder case: a recurring-payment instruction takes the debit sub-account's next
        // interest schedule date. If that lookup gives null or DBNull, the date stays at Dt and
        // nothing is added.
        int autoReactionType=int.Parse(stInstruCurProcessRow["SInstTrType"].ToString());
        if (autoReactionType==(int) AutoReactionTypeEnum.RecrrPy)
        {
          if (stInstType==1)
          {
            // With transaction type 1, the comparison base becomes ResetDt, so the schedule date
            // is kept only if it falls after the reset date.
            preDate=DateTime.Parse(stInstruCurProcessRow["ResetDt"].ToString());
          }
          DepositMast clsDepositMast=new DepositMast();
          object objNextIntDate= clsDepositMast.getNextIntShdlDate(stInstruCurProcessRow["DrAcSubId"].ToString(),Utility.CleanDate(preDate.ToString()));
          if (objNextIntDate!=null && objNextIntDate!=DBNull.Value)
            reinstrumentDate=DateTime.Parse(objNextIntDate.ToString());
        }
        else
        {
          if (stInstType==1)
          {
            DateTime resetDate=DateTime.Parse(stInstruCurProcessRow["ResetDt"].ToString());
            // Steps from Dt by the interval until the date reaches ResetDt or later. For Dt 10
            // Jan, a monthly interval of 1 and ResetDt 25 Mar, it goes 10 Feb, 10 Mar, 10 Apr. If
            // Dt is already at or past ResetDt, no step is taken and nothing is added. The loop
            // relies on a positive IntwlPrd to advance.
            while (reinstrumentDate<resetDate)
            {
              if (intervalPrdType==1)
              {
                reinstrumentDate=reinstrumentDate.AddMonths(intervalPrd);
              }
              else
              {
                if (intervalPrdType==2)// days
                {
                  reinstrumentDate=reinstrumentDate.AddDays(double.Parse(intervalPrd.ToString()));
                }
                else//Years
                {
                  reinstrumentDate=reinstrumentDate.AddYears(intervalPrd);
                }
              }
            }
          }
          else
          {
            // Other transaction types move once by the interval from Dt.
            if (intervalPrdType==1)
            {
              reinstrumentDate=preDate.AddMonths(intervalPrd);
            }
            else
            {
              if (intervalPrdType==2)// days
              {
                reinstrumentDate=preDate.AddDays(double.Parse(intervalPrd.ToString()));
              }
              else//Years
              {
                reinstrumentDate=preDate.AddYears(intervalPrd);
              }
            }
          }
        }
        stiRefMastRow["Dt"]=System.DBNull.Value;
        stiRefMastRow["Dt"]=Utility.CleanDate(reinstrumentDate.ToString());
        // A reminder reference starts its own chain by using its own new ID as the base.
        stiRefMastRow["StIRefBaseId"]=stiRefMastRow["StIRefMastID"];
      }
        // The master row and its track row are added only when the computed date is strictly after
        // the base date; an unchanged or earlier date discards the prepared row.
        if (reinstrumentDate>preDate)
        {
          voucherMidDS.Tables["StIRefMast"].Rows.Add(stiRefMastRow);

        }

        if (reinstrumentDate>preDate)
        {
          DataRow stiRefTrackRow=voucherMidDS.Tables["StIRefTrack"].NewRow();
          stiRefTrackRow["StIRefTrackID"]=BusinessRules.BusinessHelper.NewPrimaryID("StIRefTrack");
          BusinessRules.BusinessHelper.FillLink(stiRefTrackRow,billMastRow,"BillMastId",billMastRow["BillMastId"].ToString(), (int) JointEnum.INDEPEND);
          stiRefTrackRow["SecID"]=billMastRow["SecId"];
          stiRefTrackRow["Dt"]=stiRefMastRow["Dt"];
          stiRefTrackRow["StIRefMastID"]=stiRefMastRow["StIRefMastID"];
          stiRefTrackRow["StIRefParentId"]=stiRefMastRow["StIRefParentId"];
          stiRefTrackRow["StIRefBaseId"]=stiRefMastRow["StIRefBaseId"];
          stiRefTrackRow["StInstMastId"]=stiRefMastRow["StInstMastId"];
          // Mirrors the closing row from closeExistingInstruction, marking this reference as
          // coming in.
          stiRefTrackRow["StiIn"]=1;
          stiRefTrackRow["StiOut"]=0;
          stiRefTrackRow["StiRefExeId"]=voucherMidDS.Tables["StiRefExe"].Rows[0]["StiRefExeId"];
          stiRefTrackRow["ToUserId"]=stInstruCurProcessRow["ToUserId"];
          voucherMidDS.Tables["StIRefTrack"].Rows.Add(stiRefTrackRow);
        }
    }
    public bool validate(VoucherMidDS voucherMidDS,ErrorData errorData, EntryEnum entry, DataRow stInstruCurProcessRow)
    {
      bool retValue=true;
      return retValue;
    }
    //----------
    private bool validateNewReference(DataRow stInstruCurProcessRow)
    {
      // Approves a reminder reference only when the next schedule date exists and the current
      // reference is the base of its chain. CreditInt checks the credit sub-account's interest
      // schedule. RecrrPy checks the debit sub-account's schedule and, for a #RD credit account,
      // also needs that date to fall before maturity. Types 3 to 6 check the credit sub-account's
      // loan repayment schedule. Any other type goes straight to the base check.
      bool retValue=true;
      int stInstType=int.Parse(stInstruCurProcessRow["SInstTrType"].ToString());
      Deposit.DepositMast clsDepositMast = new DepositMast();
      object objNextIntDate;
      if (stInstType==(int) AutoReactionTypeEnum.CreditInt)
      {
        objNextIntDate= clsDepositMast.getNextIntShdlDate(stInstruCurProcessRow["CrAcSubId"].ToString(),Utility.CleanDate(stInstruCurProcessRow["Dt"].ToString()));
        if (objNextIntDate==null || objNextIntDate==DBNull.Value)
          retValue=false;
      }
      else if(stInstType==(int) AutoReactionTypeEnum.RecrrPy)
      {
        objNextIntDate= clsDepositMast.getNextIntShdlDate(stInstruCurProcessRow["DrAcSubId"].ToString(),Utility.CleanDate(stInstruCurProcessRow["Dt"].ToString()));
        if (objNextIntDate==null || objNextIntDate==DBNull.Value)
          retValue=false;
        //maturity status
        else
          if(stInstruCurProcessRow["CrAcActId"].ToString()=="#RD")
          {
            // A next date on or after the maturity date rejects the reminder; the maturity value
            // is parsed as a date, so unparsable text throws.
            if(DateTime.Parse(objNextIntDate.ToString())>=DateTime.Parse(clsDepositMast.getMaturityDate(stInstruCurProcessRow["CrAcSubId"].ToString())))
              retValue=false;
          }
      }    
      else if (
         stInstType==3
         || stInstType==4
         || stInstType==5
         || stInstType==6)
      {
         Loan.RepayMast clsLnMast = new RepayMast();
         objNextIntDate = clsLnMast.getNextRepaySheduleDate(stInstruCurProcessRow["CrAcSubId"].ToString(), Utility.CleanDate(stInstruCurProcessRow["Dt"].ToString()));

        if (objNextIntDate==null || objNextIntDate==DBNull.Value)
          retValue=false;
      }
      // The comparison uses object.Equals on the boxed column values, so the ID and StIRefBaseId
      // must match in both type and value.
      if (retValue)
      {
        StInstMast instMast=new StInstMast();
        DataSet ds = instMast.getStIRefMastByID(stInstruCurProcessRow["StIRefMastID"].ToString());
        if (stInstruCurProcessRow["StIRefMastID"].Equals(ds.Tables[0].Rows[0]["StIRefBaseId"]))
        {
          retValue=true;
        }
        else retValue=false;
      }

      return retValue;
    }

    //------------------getting data-------------
    public DataSet getStInstTranList(string paraCondiString)
    {
      // Passes the condition string unchanged to StInstTranDB.
      StInstTranDB stInstTranDB=new StInstTranDB();
     return stInstTranDB.getStInstTranList(paraCondiString);
    }
  }
}
