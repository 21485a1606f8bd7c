/*
 * Saves reminder instructions held in a StInstMastDS whose first StInstMast row is the reminder
 * header. setData fills that header and creates or refreshes one StIRefmast row and one
 * StIRefTrack row linked to it, dating the track row from FromDt less ReminDays when IsRemind is
 * 1. On update with IsStop set, closeExistingInstruction also appends a closing track row for each
 * pending reminder returned by getPendingReminderList. insert and update run setData, then
 * validation, then StInstMastDB.post; delete checks validateDelOrModify and then flags and posts.
 * The remaining methods pass queries through to StInstMastDB or ReminderMastDB.
 */
using System;
using System.Collections.Generic;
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
    public class ReminderMast
    {
        /// <summary>
        /// Overwritten by insert and update and returned by them; delete uses a local result
        /// instead.
        /// </summary>
        private bool isValidated;

        /// <summary>
        /// setData runs before validate, so the header, reference and track rows are already filled
        /// in when validation and the Insert post see them.
        /// </summary>
        public bool insert(StInstMastDS stInstMastDS,  Common.ErrorData errorData)
        {
            setData(stInstMastDS,  Common.EntryEnum.Insert);
            isValidated = validate(stInstMastDS, errorData, Common.EntryEnum.Insert);
            if (isValidated == true)
            {
                StInstMastDB stInstMastDB = new StInstMastDB();
                isValidated = stInstMastDB.post(stInstMastDS, Common.EntryEnum.Insert);
            }
            return isValidated;
        }

        public bool update(StInstMastDS stInstMastDS, Common.ErrorData errorData)
        {
            // Passing Update here is what allows setData to close pending reminders when IsStop is
            // 1.
            setData(stInstMastDS, Common.EntryEnum.Update);
            isValidated = validate(stInstMastDS, errorData, Common.EntryEnum.Update);
            if (isValidated == true)
            {
                // Runs only when validate passed; a false from either check skips the post and is
                // returned.
                isValidated = validateDelOrModify(stInstMastDS, errorData);
            }
            if (isValidated == true)
            {
                StInstMastDB stInstMastDB = new StInstMastDB();
                isValidated = stInstMastDB.post(stInstMastDS, Common.EntryEnum.Update);
            }
            return isValidated;
        }

        /// <summary>
        /// No setData or validate call is made; only validateDelOrModify gates the delete. Its
        /// false is returned as is, while an exception during flagging or posting becomes false.
        /// </summary>
        public bool delete(StInstMastDS stInstMastDS, Common.ErrorData errorData)
        {
            bool isValid = validateDelOrModify(stInstMastDS, errorData);
            if (isValid == true)
            {
                try
                {
                    BusinessHelper.FillDeleteFlag(stInstMastDS, "StInstMast", "StInstMastId");

                    StInstMastDB stInstMastDB = new StInstMastDB();
                    return stInstMastDB.post(stInstMastDS, Common.EntryEnum.Delete);
                }
                catch
                {
                    return false;
                }
            }
            return isValid;
        }

        /// <summary>
        /// Writes through DataBase.postanyway without setData or any validation; true only means no
        /// exception was thrown.
        /// </summary>
        public bool postAnyWay(StInstMastDS stInstMastDS, Common.EntryEnum entry)
        {
            try
            {
                new DataBase().postanyway(stInstMastDS, entry);
                return true;
            }
            catch
            {
                return false;
            }
        }

        #region setData
        /// <summary>
        /// Requires at least one StInstMast row and uses only the first. Dt, SInstPrdType and
        /// IsRemind must parse, as must ReminDays when IsRemind is 1 and IsStop on update; a parse
        /// failure throws before anything is posted.
        /// </summary>
        private void setData(StInstMastDS stInstMastDS, Common.EntryEnum entry)
        {
            DataRow myStInstMastRow = stInstMastDS.Tables["StInstMast"].Rows[0];            

            // The number config is looked up for the fixed key #REMINDER at the header's Dt and
            // supplies NoEntryType.
            myStInstMastRow["NoMastId"] = "#REMINDER";
            DateTime noDt = DateTime.Parse(myStInstMastRow["Dt"].ToString());
            Nomast noMast = new Nomast();
            Number noConfig = noMast.getNoConfig("#REMINDER", noDt);
            myStInstMastRow["NoEntryType"] = noConfig.noEntryType;
            
            // A one-time instruction ends on its start date, so ToDt is forced to FromDt.
            if (int.Parse(myStInstMastRow["SInstPrdType"].ToString()) == (int)StInstPrdTypeInstMast.OneTime)
            {
                myStInstMastRow["ToDt"] = myStInstMastRow["FromDt"];
            }           
            // Both flags are overwritten on every save regardless of what the caller set.
            myStInstMastRow["IsEndOfMonth"] = 0;
            myStInstMastRow["IsUserLevel"] = (int)SInstBasedOn.Users;

            DataRow myRemRefMastRow;
            //handle the data for StiRefMast
            if (stInstMastDS.Tables["StIRefmast"].Rows.Count == 0)
            {
                // A row with a new primary ID is created only when StIRefmast is empty; otherwise
                // the existing first row is reused, so repeated saves keep a single reference row.
                myRemRefMastRow = stInstMastDS.Tables["StIRefmast"].NewRow();
                myRemRefMastRow["StIRefmastId"] = BusinessHelper.NewPrimaryID("StIRefmast");
                BusinessHelper.FillLink(myRemRefMastRow, myStInstMastRow, "StInstMastId", myStInstMastRow["StInstMastId"].ToString(), 1);
                stInstMastDS.Tables["StIRefmast"].Rows.Add(myRemRefMastRow);
            }
            // From here new and reused rows alike are refreshed from the header.
            myRemRefMastRow = stInstMastDS.Tables["StIRefmast"].Rows[0];
            Utility.FillLink(myRemRefMastRow, myStInstMastRow, "StInstMastId", myStInstMastRow["StInstMastId"].ToString(), 0);
            myRemRefMastRow["SecID"] = myStInstMastRow["SecId"];
            myRemRefMastRow["Dt"] = myStInstMastRow["FromDt"];
            // A header-created reference has no parent and takes its own ID as StIRefBaseId,
            // making it the root of its chain; ReminderTran.validateNewReference relies on this
            // equality.
            myRemRefMastRow["StIRefParentId"] = System.DBNull.Value;
            myRemRefMastRow["StIRefBaseId"] = myRemRefMastRow["StIRefmastId"];
            myRemRefMastRow["FactStInstMastId"] = myStInstMastRow["StInstMastId"];                        
           
            //handle the data for StiRefTrack
            DataRow myRemRefTrackRow;
            // Same create-or-reuse rule as the reference row, so there is at most one track row
            // built by this method.
            if (stInstMastDS.Tables["StIRefTrack"].Rows.Count == 0)
            {
                myRemRefTrackRow = stInstMastDS.Tables["StIRefTrack"].NewRow();
                myRemRefTrackRow["StIRefTrackId"] = BusinessHelper.NewPrimaryID("StIRefTrack");
                BusinessHelper.FillLink(myRemRefTrackRow, myStInstMastRow, "StInstMastId", myStInstMastRow["StInstMastId"].ToString(), 1);
                stInstMastDS.Tables["StIRefTrack"].Rows.Add(myRemRefTrackRow);
            }
            myRemRefTrackRow = stInstMastDS.Tables["StIRefTrack"].Rows[0];
            Utility.FillLink(myRemRefTrackRow, myStInstMastRow, "StInstMastId", myStInstMastRow["StInstMastId"].ToString(), 0);
            myRemRefTrackRow["StIRefmastId"] = myRemRefMastRow["StIRefmastId"];
            myRemRefTrackRow["SecID"] = myStInstMastRow["SecId"];
            myRemRefTrackRow["StIRefParentId"] = System.DBNull.Value;
            myRemRefTrackRow["StIRefBaseId"] = myRemRefMastRow["StIRefBaseId"];
            myRemRefTrackRow["FactStInstMastId"] = myStInstMastRow["StInstMastId"];
            // This opening track row has StiIn set to In and StiOut set to Out, the reverse of the
            // closing rows built in closeExistingInstruction.
            myRemRefTrackRow["StiIn"] = (int)StInOutTrackType.In;
            myRemRefTrackRow["StiOut"] = (int)StInOutTrackType.Out;            
            myRemRefTrackRow["ToUserId"] = myStInstMastRow["ToUserId"];
            // With IsRemind equal to 1 the track row is dated ReminDays before FromDt; for example
            // FromDt on the 10th with ReminDays 3 gives a track Dt of the 7th, while DueDt stays
            // FromDt.
            if (int.Parse(myStInstMastRow["IsRemind"].ToString()) == 1)
            {
                DateTime fromDt = DateTime.Parse(myStInstMastRow["FromDt"].ToString());
                int remDays = int.Parse(myStInstMastRow["ReminDays"].ToString());
                DateTime remindDt = fromDt.AddDays(remDays * -1);
                myRemRefTrackRow["Dt"] = Utility.CleanDate(remindDt.ToString());
            }
            else
            {
                myRemRefTrackRow["Dt"] = myStInstMastRow["FromDt"];
            }
            myRemRefTrackRow["DueDt"] = myStInstMastRow["FromDt"];

            //Stop the Instruction if stop is true on Edit
            if (entry == Common.EntryEnum.Update)
            {
                // Only an update with IsStop equal to 1 closes pending reminders; an insert never
                // does.
                if (int.Parse(myStInstMastRow["IsStop"].ToString()) == 1)
                {
                    closeExistingInstruction(stInstMastDS);
                }
            }            
        }

        /// <summary>
        /// Appends one StIRefTrack row per pending reminder of this instruction whose master is not
        /// stopped, dated at the header's StopDt and carrying that reminder's user, due date and
        /// reference. The rows are only added to the data set and reach the database with the
        /// following post; an empty list adds nothing.
        /// </summary>
        private void closeExistingInstruction(StInstMastDS stInstMastDS)
        {
            DataRow myRemRefMastRow = stInstMastDS.Tables["StInstMast"].Rows[0];
            DataRow myRemRefTrackRow;
            DataSet reminderList;
            // The header's StInstMastId is embedded between single quotes to build the balance
            // condition.
            string balCondition = "StInstRefSum.StInstMastId ='" + myRemRefMastRow["StInstMastId"] + "'";
            reminderList = getPendingReminderList(balCondition, "RemindMastALL.IsStop = 0");
            DataSet resultOfAnAction;
            StInstMast stInstMast = new StInstMast();

            foreach (DataRow reminderRow in reminderList.Tables[0].Rows)
            {
                myRemRefTrackRow = stInstMastDS.Tables["StIRefTrack"].NewRow();
                myRemRefTrackRow["StIRefTrackID"] = BusinessHelper.NewPrimaryID("StIRefTrack");
                BusinessHelper.FillLink(myRemRefTrackRow, myRemRefMastRow, "StInstMastId", myRemRefMastRow["StInstMastId"].ToString(), 1); //header
                myRemRefTrackRow["SecId"] = myRemRefMastRow["SecId"];
                myRemRefTrackRow["Dt"] = myRemRefMastRow["StopDt"];
                myRemRefTrackRow["StInstMastId"] = reminderRow["StInstMastId"];
                myRemRefTrackRow["StIRefMastID"] = reminderRow["StIRefMastID"];
                // StiIn and StiOut are swapped relative to the opening track row that setData
                // writes.
                myRemRefTrackRow["StiIn"] = (int)StInOutTrackType.Out;
                myRemRefTrackRow["StiOut"] = (int)StInOutTrackType.In;
                myRemRefTrackRow["StiRefExeId"] = System.DBNull.Value;
                myRemRefTrackRow["ToUserId"] = reminderRow["ToUserId"];
                myRemRefTrackRow["DueDt"] = reminderRow["DueDt"];
                resultOfAnAction = stInstMast.getStIRefMastByID(reminderRow["StIRefMastID"].ToString());
                // Parent and base come from the stored StIRefMast record, so getStIRefMastByID
                // must return at least one row or Rows[0] throws.
                myRemRefTrackRow["StIRefParentId"] = resultOfAnAction.Tables[0].Rows[0]["StIRefParentId"];
                myRemRefTrackRow["StIRefBaseId"] = resultOfAnAction.Tables[0].Rows[0]["StIRefBaseId"];
                stInstMastDS.Tables["StIRefTrack"].Rows.Add(myRemRefTrackRow);
            }
        }

        #endregion
        #region Validate
        /// <summary>
        /// Returns true whenever StInstMast has a first row.
        /// </summary>
        private bool validate(StInstMastDS stInstMastDS, Common.ErrorData errorData, Common.EntryEnum entry)
        {            
            bool returnValue = true;
            DataRow stInstMastRow = stInstMastDS.Tables["StInstMast"].Rows[0];
            string saveTR = stInstMastRow["SInstTrType"].ToString();            
            return returnValue;
        }
        /// <summary>
        /// Returns true for every input, so update and delete are never blocked here.
        /// </summary>
        private bool validateDelOrModify(StInstMastDS stInstMastDS, Common.ErrorData errorData)
        {
            bool returnValue = true;
            return returnValue;
        }

        #endregion

        #region fill methods

        public void fillByID(StInstMastDS stInstMastDS, string stInstMastId)
        {
            StInstMastDB stInstMastDB = new StInstMastDB();
            stInstMastDB.fillByID(stInstMastDS, stInstMastId);
        }
        public void fillExtraTablesByID(StInstMastDS stInstMastDS, string stInstMastId)
        {
            StInstMastDB stInstMastDB = new StInstMastDB();
            stInstMastDB.fillExtraTablesByID(stInstMastDS, stInstMastId);
        }               
        public DataSet getentityproperty(string stInstMastId)
        {
            StInstMastDB stInstMastDB = new StInstMastDB();
            return stInstMastDB.getentityproperty(stInstMastId);
        }
        #endregion
        #region Reminder Methods

        #region Reminder List By Condition
        public DataSet getReminderMastListByCondi(string paraCondition)
        {
            ReminderMastDB db = new ReminderMastDB();
            return db.getReminderMastListByCondi(paraCondition);
        }
        #endregion

        #region Get Next Reminder ID With Condition

        public string getLastReminderMastID(string paraCondiString)
        {
            ReminderMastDB db = new ReminderMastDB();
            return db.getLastReminderMastID(paraCondiString);
        }

        #endregion


        #region Pending Reminder List

        /// <summary>
        /// closeExistingInstruction calls this with a StInstRefSum condition and a RemindMastALL
        /// condition; both strings are passed to ReminderMastDB unchanged.
        /// </summary>
        public DataSet getPendingReminderList(string paraBalCondiString, string paraMastCondiString)
        {
            ReminderMastDB db = new ReminderMastDB();
            return db.getPendingReminderList(paraBalCondiString, paraMastCondiString);
        }



        #endregion



        #endregion
    }
}
