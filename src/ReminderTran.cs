/*
 * Records an action taken on one pending reminder, described by reminderCurProcessRow, into a
 * ReminderTRDS whose StiRemTrMast, STINSTTR and StiRefExe tables each already hold a first row.
 * setData stamps those rows, always closes the current reference with a closing track row, may
 * open a follow-up reference for a transfer action, and for recurring reminders may open the next
 * occurrence as a Begin reference. createNewReference builds each new StIRefMast row with its
 * matching StIRefTrack row, dating them by transfer rules or the recurrence interval. validate
 * then hands track rows with both StiIn and StiOut equal to 0 to TableHelper.deleteRows, and post
 * writes the set through ReminderTranDB.
 */
using System;
using Mid.DS;
using Common;
using Common.Model;
using System.Data;
using SmUtils;
using Mid.DAL;
using DataAccess;
using BusinessRules;
using Loan;

namespace Mid
{
    public class ReminderTran
    {
        /// <summary>
        /// Overwritten and returned by insert, update and delete.
        /// </summary>
        private bool isValidated;

        /// <summary>
        /// reminderCurProcessRow is the pending reminder being acted on; setData reads many of its
        /// columns and writes back only ToUserId.
        /// </summary>
        public bool insert(ReminderTRDS reminderTRDS,  Common.ErrorData errorData, DataRow reminderCurProcessRow)
        {
            setData(reminderTRDS,  Common.EntryEnum.Insert,reminderCurProcessRow);
            isValidated = validate(reminderTRDS, errorData, Common.EntryEnum.Insert, reminderCurProcessRow);
            if (isValidated == true)
            {
                ReminderTranDB reminderTranDB = new ReminderTranDB();
                isValidated = reminderTranDB.post(reminderTRDS, Common.EntryEnum.Insert);
            }
            return isValidated;
        }

        /// <summary>
        /// Same sequence as insert, but validating and posting with Update; a false from validate
        /// skips the post.
        /// </summary>
        public bool update(ReminderTRDS reminderTRDS, Common.ErrorData errorData, DataRow reminderCurProcessRow)
        {
            setData(reminderTRDS, Common.EntryEnum.Insert, reminderCurProcessRow);
            isValidated = validate(reminderTRDS, errorData, Common.EntryEnum.Update, reminderCurProcessRow);            
            if (isValidated == true)
            {
                ReminderTranDB reminderTranDB = new ReminderTranDB();
                isValidated = reminderTranDB.post(reminderTRDS, Common.EntryEnum.Update);
            }
            return isValidated;
        }

        /// <summary>
        /// Flags StiRemTrMast rows by StiRemTrMastId and posts a Delete with no setData or
        /// validation; any exception yields false.
        /// </summary>
        public bool delete(ReminderTRDS reminderTRDS, Common.ErrorData errorData)
        {
            try
            {
                BusinessHelper.FillDeleteFlag(reminderTRDS, "StiRemTrMast", "StiRemTrMastId");

                ReminderTranDB reminderTranDB = new ReminderTranDB();
                isValidated = reminderTranDB.post(reminderTRDS, Common.EntryEnum.Delete);
                return isValidated;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Writes through DataBase.postanyway with no setData or validation; true only means no
        /// exception was thrown.
        /// </summary>
        public bool postAnyWay(ReminderTRDS reminderTRDS, Common.EntryEnum entry)
        {
            try
            {
                new DataBase().postanyway(reminderTRDS, entry);
                return true;
            }
            catch
            {
                return false;
            }
        }

        #region setData (non-acess methods are public for UNIT test or if acess data is dataset)
        /// <summary>
        /// The StiRefExe row must already carry a StiRefExeId, because every track and reference
        /// row added below copies it. The header Dt must also parse, since every new row is dated
        /// from it.
        /// </summary>
        public void setData(ReminderTRDS reminderTRDS, Common.EntryEnum entry, DataRow reminderCurProcessRow)
        {
            if (reminderCurProcessRow.IsNull("ToUserId"))
            {
                reminderCurProcessRow["ToUserId"] = System.DBNull.Value;
            }
            // A null SInstToDoAct is treated as action 0.
            int toDoAction = reminderCurProcessRow["SInstToDoAct"] == DBNull.Value ? 0 : int.Parse(reminderCurProcessRow["SInstToDoAct"].ToString());

            DataRow myReminderTrMastRow = reminderTRDS.Tables["StiRemTrMast"].Rows[0];
            myReminderTrMastRow["NomastId"] = "#REMINDERTR";

            // The number config is looked up only on insert, so any other entry type keeps the
            // existing noEntryType.
            if (entry == Common.EntryEnum.Insert)
            {
                Nomast noMast = new Nomast();
                Number noConfig = noMast.getNoConfig(myReminderTrMastRow["NomastId"].ToString(), DateTime.Parse(myReminderTrMastRow["Dt"].ToString()));
                myReminderTrMastRow["noEntryType"] = noConfig.noEntryType;
            }

            DataRow myReminderTRRow = reminderTRDS.Tables["STINSTTR"].Rows[0];
            // The transaction row copies the header date so both share one date.
            myReminderTRRow["dt"] = myReminderTrMastRow["Dt"];
            
            DataRow myReminderRefExeRow = reminderTRDS.Tables["StiRefExe"].Rows[0];
            myReminderRefExeRow["StinstTrID"] = myReminderTRRow["StinstTrID"];            
            myReminderRefExeRow["StiReason"] = reminderCurProcessRow["StiReason"];
            myReminderRefExeRow["StiSysError"] = reminderCurProcessRow["StiSysError"];
            myReminderRefExeRow["StiActiontype"] = toDoAction;
            // For TransferBack, TransferAction and TransferActionBack the execution row records
            // TrUserId as the user; every other action records ToUserId.
            switch (toDoAction)
            {               
                case (int)ReminderExeActionType.TransferBack: case (int)ReminderExeActionType.TransferAction: case (int)ReminderExeActionType.TransferActionBack:
                    myReminderRefExeRow["ToUserID"] = reminderCurProcessRow["TrUserId"];
                    break;
                default:
                    myReminderRefExeRow["ToUserID"] = reminderCurProcessRow["ToUserId"];
                    break;
            }
            
            // The current reference is always closed first, whatever the action or due-date type.
            closeExistingReminder(reminderTRDS, entry, reminderCurProcessRow);
            bool createNewRef = true;
            // createNewRef decides whether a transfer follow-up opens. MonthEnd allows one only
            // while the header Dt is before getMonthEndDt of the reminder's Dt, DueDateFixed never
            // allows one, and any other type always does. For example, if that month end is the
            // 31st, a header Dt of the 20th opens one and a header Dt of the 31st does not.
            int dueDtType = int.Parse(reminderCurProcessRow["DueDtType"].ToString());
            if (dueDtType == (int)DueDtType.MonthEnd)
            {
                DateTime currentDt = DateTime.Parse(reminderCurProcessRow["Dt"].ToString());
                DateTime monthEnd = Utility.getMonthEndDt(currentDt);
                if (DateTime.Parse(myReminderTrMastRow["Dt"].ToString()) >= monthEnd) { createNewRef = false; }
                else { createNewRef = true; }
            }
            else if (dueDtType == (int)DueDtType.DueDateFixed)
            {
                createNewRef = false;
            }

            if (createNewRef)
            {
                string toUserId = reminderCurProcessRow.IsNull("ToUserId") ? string.Empty : reminderCurProcessRow["ToUserId"].ToString();
                // Begin, TransferHere and any unlisted action open nothing here. Transfer and
                // TransferAction open a follow-up for ToUserId, and the two Back actions open one
                // for TrUserId.
                switch (toDoAction)
                {
                    case (int)ReminderExeActionType.Begin:
                        break;
                    case (int)ReminderExeActionType.TransferHere:
                        break;
                    case (int)ReminderExeActionType.Transfer:
                        createNewReference(reminderTRDS, reminderCurProcessRow, (int)ReminderExeActionType.Transfer, toUserId, false);
                        break;
                    case (int)ReminderExeActionType.TransferBack:
                        createNewReference(reminderTRDS, reminderCurProcessRow, (int)ReminderExeActionType.TransferBack, reminderCurProcessRow["TrUserId"].ToString(), false);
                        break;
                    case (int)ReminderExeActionType.TransferAction:
                        createNewReference(reminderTRDS, reminderCurProcessRow, (int)ReminderExeActionType.TransferAction, toUserId, false);
                        break;
                    case (int)ReminderExeActionType.TransferActionBack:
                        createNewReference(reminderTRDS, reminderCurProcessRow, (int)ReminderExeActionType.TransferActionBack, reminderCurProcessRow["TrUserId"].ToString(), false);
                        break;
                }
            }
            // Any SInstPrdType other than "1" may get a next occurrence, subject to
            // validateNewReference.
            if (reminderCurProcessRow["SInstPrdType"].ToString() != "1") //One Time
            {
                if (validateNewReference(myReminderTrMastRow, reminderCurProcessRow))
                {
                    // After TransferBack or TransferAction the next occurrence goes to TrUserId;
                    // after any other action it goes to ToUserId, or to no user when that is null.
                    if (toDoAction == (int)ReminderExeActionType.TransferBack || toDoAction == (int)ReminderExeActionType.TransferAction)
                    {
                        createNewReference(reminderTRDS, reminderCurProcessRow, (int)ReminderExeActionType.Begin, reminderCurProcessRow["TrUserId"].ToString(), true);    
                    }
                    else {
                        createNewReference(reminderTRDS, reminderCurProcessRow, (int)ReminderExeActionType.Begin, reminderCurProcessRow.IsNull("ToUserId") ? string.Empty : reminderCurProcessRow["ToUserId"].ToString(), true);    
                    }
                    
                }
            }
        }

        /// <summary>
        /// Appends one track row that closes the reference named by reminderCurProcessRow's
        /// StIRefMastID, with StiIn and StiOut swapped relative to the rows createNewReference
        /// opens. It is dated at the header's Dt but keeps the reminder's due date and user. Parent
        /// and base come from the stored StIRefMast record, which must exist or Rows[0] throws.
        /// </summary>
        private void closeExistingReminder(ReminderTRDS reminderTRDS, Common.EntryEnum entry, DataRow reminderCurProcessRow)
        {
            DataRow myReminderTrMastRow = reminderTRDS.Tables["StiRemTrMast"].Rows[0];
            DataBase dbconn = new DataBase();

            DataRow myRemRefTrackRow = reminderTRDS.Tables["StIRefTrack"].NewRow();
            myRemRefTrackRow["StIRefTrackID"] = BusinessHelper.NewPrimaryID("StIRefTrack");
            BusinessHelper.FillLink(myRemRefTrackRow, myReminderTrMastRow, "StiRemTrMastId", myReminderTrMastRow["StiRemTrMastId"].ToString(), 1); //header
            myRemRefTrackRow["SecId"] = myReminderTrMastRow["SecId"];
            myRemRefTrackRow["Dt"] = myReminderTrMastRow["Dt"];
            myRemRefTrackRow["StInstMastId"] = reminderCurProcessRow["StInstMastId"];
            myRemRefTrackRow["StIRefMastID"] = reminderCurProcessRow["StIRefMastID"];            
            myRemRefTrackRow["StiIn"] = (int)StInOutTrackType.Out;
            myRemRefTrackRow["StiOut"] = (int)StInOutTrackType.In;
            myRemRefTrackRow["duedt"] = reminderCurProcessRow["DueDt"];
            myRemRefTrackRow["ToUserId"] = reminderCurProcessRow["ToUserId"];
            myRemRefTrackRow["StiRefExeId"] = reminderTRDS.Tables["StiRefExe"].Rows[0]["StiRefExeId"];
            StInstMast stInstMast = new StInstMast();
            DataSet resultOfAnAction = stInstMast.getStIRefMastByID(reminderCurProcessRow["StIRefMastID"].ToString());
            myRemRefTrackRow["StIRefParentId"] = resultOfAnAction.Tables[0].Rows[0]["StIRefParentId"];
            myRemRefTrackRow["StIRefBaseId"] = resultOfAnAction.Tables[0].Rows[0]["StIRefBaseId"];
            reminderTRDS.Tables["StIRefTrack"].Rows.Add(myRemRefTrackRow);                    
        }
        

        /// <summary>
        /// Adds one StIRefMast row and one StIRefTrack row for the same new reference.
        /// paraToDoAction picks the dating rule, toUserID becomes the track's user (null or empty
        /// stores DBNull), and nextInTrack decides whether the IsRemind lead time shifts the track
        /// date.
        /// </summary>
        private void createNewReference(ReminderTRDS reminderTRDS, DataRow reminderCurProcessRow, int paraToDoAction, string toUserID, bool nextInTrack)
        {
            DataRow myReminderTrMastRow = reminderTRDS.Tables["StiRemTrMast"].Rows[0];

            DateTime trDt = DateTime.Parse(reminderTRDS.Tables["StiRemTrMast"].Rows[0]["Dt"].ToString());            
            DateTime reminderDate = trDt;
            DateTime dueDate = DateTime.Parse(reminderCurProcessRow["DueDt"].ToString());
            DataRow myRemRefMastRow = reminderTRDS.Tables["StIRefMast"].NewRow();
            myRemRefMastRow["StIRefMastID"] = BusinessHelper.NewPrimaryID("StIRefMast");
            myRemRefMastRow["StInstMastId"] = reminderCurProcessRow["StInstMastId"];
            BusinessHelper.FillLink(myRemRefMastRow, myReminderTrMastRow, "StiRemTrMastId", myReminderTrMastRow["StiRemTrMastId"].ToString(), 1); //header
            myRemRefMastRow["SecID"] = myReminderTrMastRow["SecId"];
            myRemRefMastRow["StiRefExeId"] = reminderTRDS.Tables["StiRefExe"].Rows[0]["StiRefExeId"];

            // IntwlPrdType selects the unit for IntwlPrd: Month and Days are matched explicitly,
            // and any other value is applied as years.
            int intWL = int.Parse(reminderCurProcessRow["IntwlPrd"].ToString());
            int intWLType = int.Parse(reminderCurProcessRow["IntwlPrdType"].ToString());
            switch (paraToDoAction)
            {
                case (int)ReminderExeActionType.Transfer: case (int)ReminderExeActionType.TransferBack: case (int)ReminderExeActionType.TransferAction: case (int)ReminderExeActionType.TransferActionBack:
                    // The Back actions keep reminderDate at the transaction date; Transfer and
                    // TransferAction move it according to DueDtType.
                    if (paraToDoAction != (int)ReminderExeActionType.TransferBack && paraToDoAction != (int)ReminderExeActionType.TransferActionBack)
                    {
                        int dueDtType = int.Parse(reminderCurProcessRow["DueDtType"].ToString());
                        // DueDtType 1 or 4 gives the next day, 2 gives seven days later, 3 applies
                        // the interval, and any other value leaves the transaction date; for
                        // example, a transaction on the 10th with type 2 is dated the 17th.
                        switch (dueDtType.ToString())
                        {
                            case "4":
                            case "1":
                                reminderDate = trDt.AddDays(1);
                                break;
                            case "2":
                                reminderDate = trDt.AddDays(7);
                                break;
                            case "3":
                                if (intWLType == (int)StInstRecurType.Month)
                                {
                                    reminderDate = trDt.AddMonths(intWL);
                                }
                                else if (intWLType == (int)StInstRecurType.Days)
                                {
                                    reminderDate = trDt.AddDays(double.Parse(intWL.ToString()));
                                }
                                else
                                {
                                    reminderDate = trDt.AddYears(intWL);
                                }
                                break;
                        }
                    }
                    myRemRefMastRow["Dt"] = Utility.CleanDate(reminderDate.ToString());
                    StInstMast stInstMast = new StInstMast();
                    // A transfer follow-up stays in the current chain, copying parent and base
                    // from the stored record of the reference being processed, and its track keeps
                    // the reminder's DueDt.
                    DataSet resultOfAnAction = stInstMast.getStIRefMastByID(reminderCurProcessRow["StIRefMastID"].ToString());
                    myRemRefMastRow["StIRefParentId"] = resultOfAnAction.Tables[0].Rows[0]["StIRefParentId"];
                    myRemRefMastRow["StIRefBaseId"] = resultOfAnAction.Tables[0].Rows[0]["StIRefBaseId"];
                    break;
                default:
                    // A Begin or other non-transfer action counts from the reminder's due date,
                    // not the transaction date. For example, DueDt 31 January with a one-month
                    // interval gives 28 or 29 February, since AddMonths clamps to the month's last
                    // day, and that date becomes both the reference Dt and the new due date.
                    trDt = dueDate;
                    if (intWLType == (int)StInstRecurType.Month)
                    {
                        reminderDate = trDt.AddMonths(intWL);
                    }
                    else if (intWLType == (int)StInstRecurType.Days)
                    {
                        reminderDate = trDt.AddDays(double.Parse(intWL.ToString()));
                    }
                    else
                    {
                        reminderDate = trDt.AddYears(intWL);
                    }
                    myRemRefMastRow["Dt"] = Utility.CleanDate(reminderDate.ToString());
                    // The new reference is its own base, with no parent assigned in this branch,
                    // so it starts a fresh chain that validateNewReference will later treat as a
                    // root.
                    myRemRefMastRow["StIRefBaseId"] = myRemRefMastRow["StIRefMastID"];
                    dueDate = reminderDate;
                    break;
            }
            reminderTRDS.Tables["StIRefMast"].Rows.Add(myRemRefMastRow);
                       

            DataRow myNewRefTrackRow;
            myNewRefTrackRow = reminderTRDS.Tables["StIRefTrack"].NewRow();
            myNewRefTrackRow["StIRefTrackID"] = BusinessHelper.NewPrimaryID("StIRefTrack");
            BusinessHelper.FillLink(myNewRefTrackRow, myReminderTrMastRow, "StiRemTrMastId", myReminderTrMastRow["StiRemTrMastId"].ToString(), 1); //header
            myNewRefTrackRow["SecID"] = myReminderTrMastRow["SecId"];
            // Only a next occurrence with IsRemind equal to 1 is dated ReminDays before the
            // reference date; for example, a reference Dt of the 28th with ReminDays 2 gives a
            // track Dt of the 26th. Transfer follow-ups are tracked on the reference date itself.
            if (nextInTrack)
            {
                if (int.Parse(reminderCurProcessRow["IsRemind"].ToString()) == 1)
                {
                    DateTime remDt = DateTime.Parse(myRemRefMastRow["Dt"].ToString());
                    int remDays = int.Parse(reminderCurProcessRow["ReminDays"].ToString());
                    DateTime remindDt = remDt.AddDays(remDays * -1);
                    myNewRefTrackRow["Dt"] = Utility.CleanDate(remindDt.ToString());
                }
                else
                {
                    myNewRefTrackRow["Dt"] = myRemRefMastRow["Dt"];
                }
            }
            else
            {
                myNewRefTrackRow["Dt"] = myRemRefMastRow["Dt"];
            }
            myNewRefTrackRow["StIRefMastID"] = myRemRefMastRow["StIRefMastID"];
            myNewRefTrackRow["StIRefParentId"] = myRemRefMastRow["StIRefParentId"];
            myNewRefTrackRow["StIRefBaseId"] = myRemRefMastRow["StIRefBaseId"];
            myNewRefTrackRow["StInstMastId"] = myRemRefMastRow["StInstMastId"];
            myNewRefTrackRow["StiIn"] = (int)StInOutTrackType.In;
            myNewRefTrackRow["StiOut"] = (int)StInOutTrackType.Out;
            myNewRefTrackRow["StiRefExeId"] = reminderTRDS.Tables["StiRefExe"].Rows[0]["StiRefExeId"];
            if (toUserID == null || toUserID == string.Empty)
            {
                myNewRefTrackRow["ToUserId"] = System.DBNull.Value;
            }
            else
            {
                myNewRefTrackRow["ToUserId"] = toUserID;    
            }
            // This is the reminder's own due date for transfers and the newly computed date for a
            // next occurrence.
            myNewRefTrackRow["DueDt"] = dueDate;
            reminderTRDS.Tables["StIRefTrack"].Rows.Add(myNewRefTrackRow);
        }
        #endregion
        #region Validate

        /// <summary>
        /// Returns true for every input, after passing every StIRefTrack row whose StiIn and StiOut
        /// are both 0 to TableHelper.deleteRows.
        /// </summary>
        public bool validate(ReminderTRDS reminderTRDS, Common.ErrorData errorData, Common.EntryEnum entry, DataRow reminderCurProcessRow)
        {
            bool returnValue = true;
            DataRow[] deleteRows = reminderTRDS.Tables["StIRefTrack"].Select("StiIn = 0 And StiOut = 0");
            if (deleteRows.Length > 0)
            {
                TableHelper.deleteRows(deleteRows);
            }
            return returnValue;
        }
        /// <summary>
        /// Allows a next occurrence only when the header Dt is before ToDt and the processed
        /// reference is a chain root. A null ToDt sets no end; for example, a ToDt of the 30th and
        /// a header Dt of the 30th returns false. A root has an StIRefMastID equal to its stored
        /// StIRefBaseId, so a transfer follow-up, which carries its chain's base, fails this check.
        /// </summary>
        private bool validateNewReference(DataRow myRemTrMastRow, DataRow reminderCurProcessRow)
        {
            if (!reminderCurProcessRow["ToDt"].Equals(System.DBNull.Value))
            {
                if (DateTime.Parse(myRemTrMastRow["Dt"].ToString()) >= DateTime.Parse(reminderCurProcessRow["ToDt"].ToString()))
                {
                    return false;
                }
            }
            StInstMast stInstMast = new StInstMast();
            DataSet resultOfAnAction = stInstMast.getStIRefMastByID(reminderCurProcessRow["StIRefMastID"].ToString());
            if (!(reminderCurProcessRow["StIRefMastID"]).Equals(resultOfAnAction.Tables[0].Rows[0]["StIRefBaseId"]))
            {
                return false;
            }
            return true;
        }

        #endregion
    }
}
