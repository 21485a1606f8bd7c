/*
 * Two data-access classes read and write the MTMast and NoticeMast tables through the shared
 * DataBase helper. MTMastDB.post works inside a transaction the caller supplies: it numbers new
 * entries, rejects duplicate numbers, then prepares, tracks, writes and forwards the rows in that
 * order. NoticeMastDB.post runs the same four steps on NoticeMast but opens and commits its own
 * transaction. The read methods each open a short-lived connection, build SQL text by
 * concatenation with quotes doubled in id values, and return a DataSet or scalar.
 * updateLocalDevLayout reuses getByNoticeMastID to load rows, edits them in memory and writes them
 * back in one transaction.
 */
using System;
using System.Data;
using DataAccess;
using Common;
using Mid.DS;

namespace Mid.DAL
{
	/// <summary>
	/// Summary description for MTMastDB .
	/// </summary>
	/// 
	internal class MTMastDB
	{
		public MTMastDB()
		{
		}


		/// <summary>
		/// Insert and Update
		/// </summary>
		/// <param name="MTMastDs"></param>
		/// <returns></returns>
        public bool post(MTMastDS mTMastDS, EntryEnum entry, IDbTransaction tran, DataBase database)
        {
            // NomastDB supplies both the number generation for new entries and the
            // duplicate-number check below.
            NomastDB AmstDB = new NomastDB();
            try
            {
                // Only the first row is numbered and checked, so the table must hold at least one
                // row; an empty table makes Rows[0] throw before anything is written.
                DataRow aRow = mTMastDS.Tables["MTMast"].Rows[0];

                // Edits keep their existing MTNo; only new entries get a fresh number, while the
                // duplicate check below runs for both.
                if (entry == EntryEnum.New)
                {
                    AmstDB.createNewTransactionNumber(aRow, "MTNo", "Dt", tran, database);
                }

                // A false result throws, so no prepare, track or update step runs for a duplicate
                // number.
                if (!AmstDB.validateDuplicateTransactionManualNumber(aRow, mTMastDS.Tables["MTMast"], "MTNo", "Dt", tran, database))
                {
                    throw new Exception("Duplicate MT.Transaction Number");
                }

                // Runs before the dataset is prepared so that whatever it sets on the MTMast rows,
                // using the entry date, is already present when the later steps write them.
                Utility.FillLink(mTMastDS, "MTMast", "MTMastId", database.GetEntrydt());

                // Prepare, track, update, then forward, all on the caller's tran; committing or
                // rolling back is left to the caller.
                database.prepareDsForUpdation(mTMastDS, "MTMast", entry);

                database.TrackUpdate(mTMastDS, entry, tran, "MTMast", "MTMastId");

                database.UpdateDataset(mTMastDS, entry, tran, "MTMast", "MTMastId");

                database.UpdateDataForHO(mTMastDS, entry, tran, "MTMast", "MTMastId");

                // Failure is reported only by exceptions, so callers never see false.
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
		/// <summary>
		/// FIlL Dataset with MTMastDS with a particular Entry
		/// </summary>
		/// <param name="MTMastDs"></param>
		/// <param name="MTMastID"></param>
		/// 
        public void fillByID(MTMastDS mTMastDS, string mtMastID)
        {
            // Each call makes its own DataBase and connection; the using block disposes the
            // connection once the dataset is filled.
            DataBase database = new DataBase();

            using (IDbConnection conn = database.GetConnection())
            {
                database.FillDatasetByID(mTMastDS, conn, "MTMastId", mtMastID);
            }
           
        }
		/// <summary>
		/// Property of the MTMast
		/// </summary>
		/// <param name="MTMastID"></param>
		/// <returns></returns>
		/// 
        public DataSet getEntityProperty(string mtMastID)
        {
            // Single quotes are doubled so the id stays inside the literal; a null id concatenates
            // as empty text, giving WHERE MTMASTID ='' . Unlike the NoticeMast reads, no R = 0
            // filter is applied.
            string sqlCommnd = "SELECT MTMAST.* FROM MTMAST WHERE MTMASTID ='" + (mtMastID == null ? null : mtMastID.Replace("'", "''")) + "'";

            DataSet dataSet;

            DataBase database = new DataBase();

            using (IDbConnection conn = database.GetConnection())
            {
                dataSet = database.ExecuteDataset(conn, CommandType.Text, sqlCommnd);
            }

            return dataSet;
        }
		/// <summary>
		/// Get all List from MTMast Trans... not to pull records from MMT
		/// </summary>
		/// <param name="filterCondiString"></param>
		/// <returns></returns>
		/// 
        public DataSet getMTMastList(string filterCondiString)
        {
            // filterCondiString is appended verbatim after AND, so it must be a complete SQL
            // condition; rows come back highest TNO first and only where R = 0.
            string sqlCmd = "select MTMAST.mtmastid,MTMAST.DT,MTMAST.mtno" +
                                " FROM MTMAST " + Settings.dbNoLockString +
                                " WHERE MTMAST.R = 0 AND " + filterCondiString +
                                " ORDER BY MTMAST.TNO DESC";

            DataBase dataBase = new DataBase();

            using (IDbConnection conn = dataBase.GetConnection())
            {
                // Returning inside the using still disposes the connection, after ExecuteDataset
                // has filled the dataset.
                return dataBase.ExecuteDataset(conn, CommandType.Text, sqlCmd);
            }
       }
		/// <summary>
		/// Get List from MTMastall. to include records from both MMT &MTMast
		/// </summary>
		/// <param name="filterCondiString"></param>
		/// <returns></returns>
		/// 
		public DataSet getMTMastAllList(string filterCondiString)
		{
			// Allmast is joined twice under different aliases to get two subtype names; as both
			// are inner joins, a MTMastAll row missing either match is dropped. The filter is
			// appended verbatim and there is no R filter.
			string sqlCmd = "SELECT MTMastAll.*,Allmast.Name As VcSubTypeName, Allmast_1.Name AS MTSubTypeName "+
							"FROM MTMastAll INNER JOIN "+
							" Allmast ON MTMastAll.VcTypeSubId = Allmast.allmastid INNER JOIN "+
                            " Allmast AS Allmast_1 ON MTMastAll.MTTypeSubId = Allmast_1.AllmastId " +
							" WHERE "+filterCondiString+
							" ORDER BY MTMastAll.DT,MTMastAll.Pfix,MTMastAll.Vcno,MTMastAll.Sfix";

            DataBase dataBase = new DataBase();

            using (IDbConnection conn = dataBase.GetConnection())
            {
                return dataBase.ExecuteDataset(conn, CommandType.Text, sqlCmd);
            }
		}
	}
	/// <summary>
	/// Database Access
	/// </summary>
	public class NoticeMastDB
	{
		public NoticeMastDB ()
		{
		}

		
		#region Database Methods
		/// <summary>
		/// Insert and Update
		/// </summary>
		/// <param name="NoticeMast"></param>
		/// <returns></returns>
		/// 
        public bool post(NoticeMastDS noticeMastDS, EntryEnum entry)
        {
            // Unlike MTMastDB.post, this method owns its connection and transaction, so callers
            // pass no tran.
            DataBase database = new DataBase();

            IDbTransaction tran = null;

            try
            {
                using (IDbConnection conn = database.GetConnection())
                {
                    tran = conn.BeginTransaction(IsolationLevel.ReadCommitted);

                    database.prepareDsForUpdation(noticeMastDS, "NoticeMast", entry);

                    database.TrackUpdate(noticeMastDS, entry, tran, "NoticeMast", "NoticeMastId");

                    database.UpdateDataset(noticeMastDS, entry, tran, "NoticeMast", "NoticeMastId");

                    database.UpdateDataForHO(noticeMastDS, entry, tran, "NoticeMast", "NoticeMastId");

                    // Commit runs only after all four steps succeed; if any throws, control skips
                    // it and the finally disposes the uncommitted transaction.
                    tran.Commit();

                    return true;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // tran is still null when GetConnection or BeginTransaction throws, hence the
                // check.
                if (tran != null)
                {
                    tran.Dispose();
                }
            }
        }
		/// <summary>
		/// FIlL Dataset with NoticeMastDS with a particular Entry
		/// </summary>
		/// <param name="NoticeMastDs"></param>
		/// <param name="NoticeMastID"></param>
		/// 
        public void fillByID(NoticeMastDS noticeMastDS, string noticeMastID)
        {
            DataBase database = new DataBase();

            using (IDbConnection conn = database.GetConnection())
            {
                database.FillDatasetByID(noticeMastDS, conn, "NoticeMastId", noticeMastID);
            }
        }
		/// <summary>
		/// Property of the NoticeMast
		/// </summary>
		/// <param name="NoticeMastID"></param>
		/// <returns></returns>
		/// 
        public DataSet getentityproperty(string noticeMastID)
        {
            // The R = 0 filter means a removed notice yields an empty table rather than its row;
            // the query text matches getByNoticeMastID.
            string sqlCmd = "SELECT NoticeMast.* FROM NoticeMast " + Settings.dbNoLockString +
                              " WHERE (NoticeMast.R = 0) " +
                                     "AND NoticeMast.NoticeMastId='" + (noticeMastID == null ? null : noticeMastID.Replace("'", "''")) + "'";

            DataBase database = new DataBase();

            using (IDbConnection conn = database.GetConnection())
            {
                return database.ExecuteDataset(conn, CommandType.Text, sqlCmd);
            }
        }
		#endregion		
		
		/// <summary>
		/// properties of agent object use for Master Setup reporting
		/// </summary>
		/// <param name="NoticeMastID"></param>
		/// <returns></returns>
		public DataSet getByNoticeMastID(string noticeMastID)
		{
			// updateLocalDevLayout depends on this query and its single table, which it renames to
			// NoticeMast.
			string sqlCmd="SELECT NoticeMast.* FROM NoticeMast "+Settings.dbNoLockString+
				" WHERE (NoticeMast.R = 0) "+
				"AND NoticeMast.NoticeMastId='"+(noticeMastID == null ? null : noticeMastID.Replace("'", "''"))+"'";

            DataBase database = new DataBase();

            using (IDbConnection conn = database.GetConnection())
            {
                return database.ExecuteDataset(conn, CommandType.Text, sqlCmd);
            }
		}

        public DataSet getNoticeListByCondi(string paraCondition)
        {
            // The inner join drops notices whose NoticeActId has no NoticeAct row; paraCondition
            // is appended verbatim after AND.
            string sqlCmd = "SELECT NoticeMast.NoticeMastID, NoticeMast.Name, NoticeMast.RepName, NoticeMast.NoticeActId," +
                            "NoticeMast.MID,NoticeMast.LOCID, NoticeAct.AcSuperId,NoticeMast.GpIntwlPrd,NoticeMast.GpIntwlPrdType FROM NoticeMast " + Settings.dbNoLockString +
                             " INNER JOIN NoticeAct " + Settings.dbNoLockString +
                             " ON NoticeMast.NoticeActId = NoticeAct.NoticeActID WHERE (NoticeMast.R = 0) AND " + paraCondition;

            DataBase dataBase = new DataBase();

            using (IDbConnection conn = dataBase.GetConnection())
            {
                return dataBase.ExecuteDataset(conn, CommandType.Text, sqlCmd);
            }
        }
		/// <summary>
		/// Get List for Notice Master 
		/// </summary>
		/// <returns></returns>
		/// 
        public DataSet getNoticeListWithLoc()
        {
            // The left outer join keeps notices with no matching LocSec row, and their BrName
            // comes back null; rows are ordered by notice name.
            string sqlCmd = "SELECT NoticeMast.NoticeMastID, NoticeMast.Name,LocSec.Name As BrName  FROM NoticeMast " + Settings.dbNoLockString +
                                                  " LEFT OUTER JOIN LocSec " + Settings.dbNoLockString + " ON NoticeMast.PhID = LocSec.LocSecId " +
                                                  "WHERE (NoticeMast.R = 0) ORDER BY NoticeMast.Name";

            DataBase dataBase = new DataBase();

            using (IDbConnection conn = dataBase.GetConnection())
            {
                return dataBase.ExecuteDataset(conn, CommandType.Text, sqlCmd);
            }
        }

		public string getNoticeMastIdByName(string noticeName)
		{
			// The name passes through Utility.CleanString before it is quoted; if several rows
			// share the name, ExecuteScalar gives the first column of the first row.
			string sqlCmd="SELECT NoticeMast.NoticeMastId from Noticemast "+Settings.dbNoLockString+
						" where NoticeMast.R=0 "+
						" and NoticeMast.Name='"+Utility.CleanString(noticeName)+"'";
			
			DataBase dataBase=new DataBase();
			object id;

            using (IDbConnection conn = dataBase.GetConnection())
            {
                id = dataBase.ExecuteScalar(conn, CommandType.Text, sqlCmd);
            }

            // A null result stays null; a DBNull value would become an empty string through
            // ToString.
            return id == null ? null : id.ToString();
		}
		/// <summary>
		/// get List of NoticeAct for Notice Master . use in panel for populating combo box
		/// </summary>
		/// <param name="paraCondition"></param>
		/// <returns></returns>
		/// 
        public DataSet getNoticeActByCondi(string paraCondition)
        {
            // Besides R = 0, rows must also have T = 0 before paraCondition is applied.
            string sqlCmd = "SELECT NoticeActID, Name, AcSuperID FROM NoticeAct " + Settings.dbNoLockString +
                            " WHERE R = 0 AND T = 0 AND " + paraCondition;

            DataBase database = new DataBase();

            using (IDbConnection conn = database.GetConnection())
            {
                return database.ExecuteDataset(conn, CommandType.Text, sqlCmd);
            }
        }
        /// <summary>
        /// Loads the notice through getByNoticeMastID, sets LayoutType, Edt and RepName on every
        /// returned row, then writes them in one ReadCommitted transaction; with no matching row
        /// the loop does nothing but the writes still run.
        /// </summary>
        internal void updateLocalDevLayout(string strNoticeMastId, string strLayoutName)
        {
            DataBase database = new DataBase();

            DataSet dataSet = getByNoticeMastID(strNoticeMastId);

            // The loaded table is renamed so the loop below and UpdateDataForHO, which look it up
            // as NoticeMast, find it.
            dataSet.Tables[0].TableName = "NoticeMast";

            foreach (DataRow drow in dataSet.Tables["NoticeMast"].Rows)
            {
                drow["LayoutType"] = 1;
                
                // Edt takes the database entry date, the same source MTMastDB.post uses.
                drow["Edt"] = database.GetEntrydt();

                drow["RepName"] = strLayoutName;
            }

            IDbTransaction tran = null;

            using (IDbConnection conn = database.GetConnection())
            {
                tran = conn.BeginTransaction(IsolationLevel.ReadCommitted);

                // The direct update runs before forwarding, and both share tran, so a throw from
                // either skips the commit below.
                database.updateDataSetDirect(dataSet, EntryEnum.Edit, tran);

                database.UpdateDataForHO(dataSet, EntryEnum.Edit, tran, "NoticeMast", "NoticeMastID");
                tran.Commit();
            }
        }
    }
}
