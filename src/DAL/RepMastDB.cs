/*
 * Reads and saves report definitions kept in RepMast and its RepDet detail rows. Each method
 * creates its own DataBase object and its own connection inside a using block, so no state is kept
 * between calls. Saving goes through post, which runs a fixed chain of DataBase steps inside one
 * ReadCommitted transaction. The read methods build SQL text with Settings.dbNoLockString after
 * each table name and return a DataSet or a single value. ID arguments are passed through
 * escapeSqlValue before being quoted, while filter fragments are inserted as given.
 */
using System;
using System.Data;

using DataAccess;

using Common;

using Mid.DS;

namespace Mid.DAL
{
	/// <summary>
	/// Summary description for RepMastDB.
	/// </summary>
	internal class RepMastDB
	{
		/// <summary>
		/// Runs the four DataBase steps on RepMast, with RepMastId as the key, in this order inside
		/// one transaction, and commits only after all of them succeed. On success it returns true;
		/// a failure is rethrown and never reported as false.
		/// </summary>
		public bool post(RepMastDS repMastDS, EntryEnum entry) 
		{
			DataBase dataBase = new DataBase();
			IDbTransaction tran=null;

			try 
			{
				using (IDbConnection conn = dataBase.GetConnection()) 
				{
					tran = conn.BeginTransaction(IsolationLevel.ReadCommitted);

					dataBase.prepareDsForUpdation(repMastDS, "RepMast", entry);
					dataBase.TrackUpdate(repMastDS, entry, tran, "RepMast", "RepMastId");
					dataBase.UpdateDataset(repMastDS, entry, tran, "RepMast", "RepMastId");
					dataBase.UpdateDataForHO(repMastDS, entry, tran, "RepMast", "RepMastId");
					
					tran.Commit();
							
					return true;
				}
			} 
			catch (Exception e) 
			{
				throw e;
			}
			finally 
			{
				// tran is still null if GetConnection or BeginTransaction throws, which is why it
				// is checked before disposal.
				if (tran != null)
					tran.Dispose();
			}
		}


		/// <summary>
		/// Loads the RepMast record through FillDatasetByID, naming RepDet as its detail table,
		/// then loads that master's RepDet rows with r other than 5, sorted by PrintOrder and then
		/// Pname, through FillDataSetByIDWithBlank.
		/// </summary>
		public void fillByID(RepMastDS repMastDS, string repMastID)
		{
			DataBase dataBase = new DataBase();
					
			using (IDbConnection conn = dataBase.GetConnection()) 
			{
				dataBase.FillDatasetByID(repMastDS, conn, "RepMastId", repMastID, 0, "RepDet");

				string commandString="SELECT * FROM REPDET "+Settings.dbNoLockString+" WHERE REPMASTID = '"+escapeSqlValue(repMastID)+"' AND r<>5 order by PrintOrder,Pname";

				IDbCommand cmd = dataBase.getSqlStringCommand(commandString);
				dataBase.FillDataSetByIDWithBlank(cmd,repMastDS,"RepDet","RepmastId",repMastID);

			}
		}

		public DataSet getRepMasts (string repMastID) 
		{
			string commandString = "SELECT RepMast.* FROM RepMast " +Settings.dbNoLockString+ " WHERE RepMastId ='"
				+ escapeSqlValue(repMastID) + "'";

			DataBase dataBase = new DataBase();
			DataSet dataSet;
			using(IDbConnection conn = dataBase.GetConnection()) 
			{
				dataSet = dataBase.ExecuteDataset(conn, CommandType.Text, commandString);
			}

			return dataSet;
		}

		/// <summary>
		/// filterCondiString goes after AND unescaped, so it must be a complete, non-empty SQL
		/// condition. The inner joins return one row per RepNameDet link, so a RepMast tied to two
		/// RepName rows appears twice.
		/// </summary>
		public DataSet getRepMastList(string filterCondiString)
		{
			string commandString ="SELECT RepMast.RepMastID, RepMast.Name, RepMast.Remark,RepMast.NameK  FROM RepMast " +Settings.dbNoLockString+ " INNER JOIN  RepNameDet " +Settings.dbNoLockString+ " ON RepMast.RepMastID = RepNameDet.RepMastID INNER JOIN  RepName " +Settings.dbNoLockString+ " ON RepNameDet.RepNameId = RepName.RepNameID  WHERE RepMast.R = 0 and RepMast.T = 0 AND RepNameDet.R = 0 AND RepName.R = 0  AND " + filterCondiString+" ORDER BY RepMast.remark,RepMast.REPORDER";

			DataBase dataBase = new DataBase();
			DataSet dataSet;
			using(IDbConnection conn = dataBase.GetConnection()) 
			{
				dataSet = dataBase.ExecuteDataset(conn, CommandType.Text, commandString);
			}

			return dataSet;
		}

		public DataSet getRepMastNames(string repNameID)
		{
			string commandString ="SELECT RepMast.RepMastID, RepMast.Name FROM RepMast " +Settings.dbNoLockString+ " INNER JOIN  RepNameDet " +Settings.dbNoLockString+ " ON RepMast.RepMastID = RepNameDet.RepMastID  WHERE RepMast.R = 0 and RepMast.T = 0 AND RepNameDet.R = 0 ";

			// A null repNameID lists every qualifying RepMast; otherwise only those linked to that
			// RepNameId.
			if (repNameID != null)
			{
				commandString += " AND RepNameDet.RepNameId ='" + escapeSqlValue(repNameID) + "'";
			}
			commandString += " ORDER BY RepMast.Name";

			DataBase dataBase = new DataBase();
			DataSet dataSet;
			using(IDbConnection conn = dataBase.GetConnection()) 
			{
				dataSet = dataBase.ExecuteDataset(conn, CommandType.Text, commandString);
			}

			return dataSet;
		}

		/// <summary>
		/// Runs cmdString exactly as given, as plain text.
		/// </summary>
		public DataSet getByCommandString(string cmdString, string orderString)
		{
			DataSet dataSet;
			DataBase dataBase = new DataBase();
			using(IDbConnection conn = dataBase.GetConnection())
			{
				dataSet = dataBase.ExecuteDataset(conn, CommandType.Text, cmdString);

			}
			return dataSet;
		}

		/// <summary>
		/// filterString must be a complete SQL condition; rows also need R = 0 and T = 0.
		/// </summary>
		public DataSet getRepDetList(string filterString)
		{
			string commandString ="SELECT RepDetID, RepItemMastId, Description,DescriptionK, IsBold, IsOwnRepItem, PrintOrder, PrintSlNo, Pname, ParentId,Flag,  RepItemBaseId FROM RepDet " +Settings.dbNoLockString+ " WHERE R = 0 AND T = 0  AND " + filterString+" ORDER BY PrintOrder";

			DataBase dataBase = new DataBase();
			DataSet dataSet;
			using(IDbConnection conn = dataBase.GetConnection())
			{
				dataSet = dataBase.ExecuteDataset(conn, CommandType.Text, commandString);
			}

			return dataSet;
		}

		public int getIsOwnRepItem(string repDetID)
		{
			string commandString ="SELECT IsOwnRepItem FROM RepDet " +Settings.dbNoLockString+ " WHERE RepDetId ='"+ escapeSqlValue(repDetID) +"'";

			DataBase dataBase = new DataBase();
			object value;
			using(IDbConnection conn = dataBase.GetConnection()) 
			{
				value =	dataBase.ExecuteScalar(conn,
					CommandType.Text, commandString);
			}
			// The scalar is parsed from its text, so a stored 1 yields 1, and text that is not an
			// integer makes int.Parse throw.
			return int.Parse(value.ToString());
		}

		public string getRepItemMastID(string repDetID)
		{
			string commandString ="SELECT RepItemMastID FROM RepDet " +Settings.dbNoLockString+ " WHERE RepDetId ='"+ escapeSqlValue(repDetID) +"'";

			DataBase dataBase = new DataBase();
			object objectRepItemMastId;
			using(IDbConnection conn = dataBase.GetConnection()) 
			{
				objectRepItemMastId =	dataBase.ExecuteScalar(conn,
					CommandType.Text, commandString);
			}
			// A null scalar becomes string.Empty.
			return (objectRepItemMastId == null ? string.Empty : objectRepItemMastId.ToString());
		}

		public DataSet getRepNames(string filterString)
		{
			string commandString = "SELECT RepNameID, Name, NameK,ParentId FROM RepName " + Settings.dbNoLockString + " WHERE R= 0 AND T=0 ";
			
			// With a null filterString, every RepName with R = 0 and T = 0 is returned.
			if(filterString != null )
			{
				commandString += " AND " + filterString;
			}

			commandString += " ORDER BY RepOrder";

			DataSet dataSet;
			DataBase dataBase = new DataBase();
			using(IDbConnection conn = dataBase.GetConnection()) 
			{
				dataSet = dataBase.ExecuteDataset(conn, 
					CommandType.Text, commandString);
			}

			return dataSet;
		}

		/// <summary>
		/// Doubles each single quote so the value can sit inside a quoted literal, e.g. O'Hara
		/// becomes O''Hara. null stays null, and concatenation then inserts it as empty text.
		/// </summary>
		private static string escapeSqlValue(string value)
		{
			return value == null ? null : value.Replace("'", "''");
		}
	}
}
