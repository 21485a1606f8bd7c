/*
 * Reads reminder master data through the DataBase helper, building each SQL statement by
 * concatenating caller-supplied condition fragments with fixed filters. Every method opens its own
 * connection in a using block and returns either a string id or a DataSet. getLastReminderMastID
 * runs two statements on that one connection. Condition arguments are spliced in after an AND, so
 * each must be a complete predicate, and an OR inside one needs its own parentheses to stay
 * grouped.
 */
using Common;
using DataAccess;
using System;
using System.Data;

namespace Mid.DAL
{
    class ReminderMastDB
    {
        /// <summary>
        /// Finds the StInstMastId of the matching row with the highest Tno, in two steps: MAX(Tno)
        /// first, then a lookup of the id for that Tno under the same filters. It returns
        /// String.Empty rather than null when nothing matches.
        /// </summary>
        public String getLastReminderMastID(String paraCondiString)
        {
            string cmdString;
            // The PhId filter reads Common.Settings.companyInfo.ActivePHID at call time, so
            // results follow whatever that shared setting holds.
            cmdString = "SELECT MAX(Tno) AS Tno From StInstMast " + Settings.dbNoLockString +
                            " WHERE " + paraCondiString + " AND IsUserLevel = 1 "+
                            " AND R = 0 AND PhId = '"+ Common.Settings.companyInfo.ActivePHID +"'";

            object tempTno;
            object tempStInstMastID=null;
            string strStInstMastID;
            DataBase dataBase = new DataBase();
            using (IDbConnection cn = dataBase.GetConnection())
            {
                tempTno = dataBase.ExecuteScalar(cn, CommandType.Text, cmdString);

                // MAX over zero rows still yields one row holding NULL, which arrives as DBNull;
                // both null and DBNull mean no match, and the second query is skipped.
                if (tempTno == null || tempTno == DBNull.Value)
                    tempStInstMastID = null;
                else
                {
                    // Tno is compared as a quoted literal built from the first result, e.g. a
                    // maximum of 42 becomes Tno = '42'.
                    cmdString = "Select StInstMastId From StInstMast " + Settings.dbNoLockString +
                                " Where Tno = '" + tempTno + "' AND PhId ='"+ Common.Settings.companyInfo.ActivePHID +"'" +
                                " AND " + paraCondiString + " AND IsUserLevel = 1 AND R = 0 ";
                    tempStInstMastID = dataBase.ExecuteScalar(cn, CommandType.Text, cmdString);
                }
            }
            // Null and DBNull collapse to String.Empty here, so callers need to test only for an
            // empty string.
            if (tempStInstMastID == null || tempStInstMastID == DBNull.Value)
            {
                strStInstMastID = String.Empty;
            }
            else
            {
                strStInstMastID = tempStInstMastID.ToString();
            }
            return strStInstMastID;
        }

        /// <summary>
        /// Returns matching RemindMastALL rows with T = 0, ordered by Dt ascending and then TNO
        /// descending, since desc applies only to TNO; two rows on one date with TNO 5 and 7 come
        /// back as 7, then 5.
        /// </summary>
        public DataSet getReminderMastListByCondi(String paraCondition)
        {
            string cmdString;
            cmdString = "SELECT StInstMastID, Dt, StInstNo,IsStop,LocID, MID, SecID,DrRemark  FROM RemindMastALL " + Settings.dbNoLockString +
                        " WHERE T = 0 AND " + paraCondition +
                        " ORDER BY Dt,TNO  desc";
            DataSet dataTableCondi;
            DataBase dataBase = new DataBase();
            using (IDbConnection cn = dataBase.GetConnection())
            {
                dataTableCondi = (DataSet)dataBase.ExecuteDataset(cn, CommandType.Text, cmdString);
            }

            return dataTableCondi;
        }

        /// <summary>
        /// The inner derived table STinstruBal sums StiIn - StiOut per StInstMastId, StIRefMastID,
        /// ToUserID and DueDt for #RMD masters with R, T and IsStop all 0. The outer query keeps
        /// only groups whose balance is above zero. For example, in 10 and out 4 gives 6 and is
        /// kept, while in 5 and out 5 gives 0 and is dropped.
        /// </summary>
        public DataSet getPendingReminderList(string paraBalCondiString, string paraMastCondiString)
        {
            string cmdString;

            cmdString = "(SELECT StInstRefSum.StInstMastId, StInstRefSum.StIRefMastID, StInstRefSum.ToUserID,"+
                        "StInstRefSum.DueDt, SUM(StInstRefSum.StiIn - StInstRefSum.StiOut) AS BalInOut " +
                        " FROM StInstRefSum " + Settings.dbNoLockString +
                        " INNER JOIN  StInstMast ON StInstRefSum.StInstMastId = StInstMast.StInstMastId " +
                        "WHERE StInstMast.R = 0 AND StInstMast.T =0 AND StInstMast.IsStop =0 AND " +
                        "StInstMast.StEntityID ='#RMD' AND " + paraBalCondiString +
                        " GROUP BY StInstRefSum.StInstMastId,StInstRefSum.StIRefMastID, StInstRefSum.ToUserID,StInstRefSum.DueDt) AS STinstruBal";

            // Because the first statement becomes a derived table, paraBalCondiString can use only
            // StInstRefSum and StInstMast columns, while paraMastCondiString filters the outer
            // joined tables. A NULL sum is turned into 0 by ISNULL and so is excluded.
            cmdString = "SELECT STinstruBal.StInstMastId,STinstruBal.StIRefMastID, ISNULL(STinstruBal.BalInOut,0) As BalInOut," +
                        "STinstruBal.DueDt,STinstruBal.ToUserId, StIRefMast.Dt,RemindMastALL.* FROM " + cmdString +
                        " INNER JOIN RemindMastALL " + Settings.dbNoLockString +
                        " ON STinstruBal.StInstMastId = RemindMastALL.StInstMastId INNER JOIN StIRefMast " + Settings.dbNoLockString +
                        " ON STinstruBal.StIRefMastID = StIRefMast.StIRefMastId AND StIRefMast.R = 0 WHERE " + 
                        "ISNULL(STinstruBal.BalInOut,0) > 0 AND " +
                        paraMastCondiString + " ORDER BY RemindMastALL.Pfix,RemindMastALL.Vcno,RemindMastALL.Sfix ";

            DataSet myDataSet;
            DataBase dataBase = new DataBase();
            using (IDbConnection cn = dataBase.GetConnection())
            {
                myDataSet = (DataSet)dataBase.ExecuteDataset(cn, CommandType.Text, cmdString);
            }
            return myDataSet;
        }


    }//End of class
}//End of namespace
