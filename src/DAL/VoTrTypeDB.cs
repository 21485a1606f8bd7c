/*
 * Reads and writes rows of the VoTrType table through the shared DataBase helper, with every
 * method opening its own connection and disposing it before returning. post is the only write
 * path: it prepares the dataset, then tracks, updates and copies the changes under one
 * ReadCommitted transaction. The read methods put Settings.dbNoLockString after the table or view
 * name. Quoted string values pass through SqlQuote first.
 */
using System;

using System.Data;
using DataAccess;
using Common;
using Mid.DS;

namespace Mid.DAL
{	
	/// <summary>
	/// Data access for voucher transaction types.
	/// </summary>
	public class VoTrTypeDB
	{
		/// <summary>
		/// Returns true only after the commit; any failure from preparation to commit is rethrown
		/// as a DALException carrying the dataset, so callers never receive false.
		/// </summary>
		public bool post(VoTrTypeDS voTrTypeDS, EntryEnum entry)
		{
			DataBase db=new DataBase();
			// Declared outside the using block so the finally can dispose it even when
			// BeginTransaction was never reached.
			System.Data.IDbTransaction tran = null;
			try
			{
				using (System.Data.IDbConnection con = db.GetConnection())
				{
					tran = con.BeginTransaction(IsolationLevel.ReadCommitted);

					// Runs before the three calls below so they see the dataset as prepared for
					// this entry. All three receive the same transaction, which is committed only
					// after the last one returns.
					db.prepareDsForUpdation(voTrTypeDS, "VoTrType", entry);
                    
					db.TrackUpdate(voTrTypeDS, entry, tran, "VoTrType", "VoTrTypeId");
					db.UpdateDataset(voTrTypeDS,  entry, tran, "VoTrType", "VoTrTypeId");
					db.UpdateDataForHO(voTrTypeDS,  entry, tran, "VoTrType", "VoTrTypeId");
					tran.Commit();
					return true;
				}
			}
			catch (Exception exp)
			{
				throw new DALException("Updataion failure", exp, voTrTypeDS);
			}
			finally
			{
				if (tran != null) tran.Dispose();
			}
		}

		public void fillByID(VoTrTypeDS voTrTypeDS, string voTrTypeId)
		{
			DataBase db=new DataBase();
			using (System.Data.IDbConnection con=db.GetConnection())
			{
				db.FillDatasetByID(voTrTypeDS, con, "VoTrTypeId", voTrTypeId);
			}
		}		
		
		public DataSet getVoTrTypeList(string condiString)
		{
			// condiString is appended after a trailing AND, so it must be a complete, non-empty
			// condition or the SQL text is malformed.
			string cmdText = "SELECT VoTrTypeId, Name FROM VoTrType "+Settings.dbNoLockString+" WHERE (R = 0) AND (T = 0) AND TYPE = 2  AND " + condiString;
			DataSet ds;
			DataBase db= new DataBase();
            using (System.Data.IDbConnection con = db.GetConnection())
            {
                ds = db.ExecuteDataset(con, CommandType.Text, cmdText);
            }
			return ds;
		}

		public DataSet getentityproperty(string voTrTypeId)
		{
			string cmdText = "SELECT VoTrTypeId, Name, Type, VoParentId, VoSuperId, DrCr, Mid, LocId, PhId, SecId FROM VoTrType " + Settings.dbNoLockString + " WHERE VoTrTypeId = '" + SqlQuote(voTrTypeId) + "'";
			DataBase db= new DataBase();
			DataSet ds=null;
			var con=db.GetConnection();
			try{
				ds = db.ExecuteDataset(con, CommandType.Text, cmdText);
			}
			finally{
				if(con!= null)
					con.Dispose();
			}
			return ds;
		}

		public string getVoTrTypeIdByName(string name)
		{
			string cmdText = "SELECT VoTrTypeId FROM VoTrType " + Settings.dbNoLockString + " WHERE VoTrType.R = 0 AND VoTrType.Name ='" + SqlQuote(name) + "'";
			DataBase db= new DataBase();
			object id;
			var con=db.GetConnection();
			try
			{
				id = db.ExecuteScalar(con, CommandType.Text, cmdText);
			}
			finally{
				if(con!=null)
					con.Dispose();
			}
			// ExecuteScalar yields the first column of the first row, so if several rows share the
			// name only one id comes back. No match gives a null string.
			return id!=null? id.ToString() : null;
		}
	

		public DataSet getVoTrTypeParentList()
		{
			string cmdText ="SELECT VoTrTypeId, Name FROM VoTrType " + Settings.dbNoLockString + " WHERE (Type = 1) AND (R = 0) AND (T = 0)";
			DataSet ds;
			DataBase db= new DataBase();
            using (System.Data.IDbConnection con = db.GetConnection())
            {
                ds = db.ExecuteDataset(con, CommandType.Text, cmdText);
            }
			return ds;
		}

		public DataSet getByID(string voTrTypeID)
		{
			string cmdText="SELECT Name, VoParentId, VoSuperId, Type,DrCr  FROM VoTrType " + Settings.dbNoLockString + " WHERE VoTrType.R = 0 AND VoTrType.VoTrTypeId ='" + SqlQuote(voTrTypeID)+ "'";
			DataSet ds;
			DataBase db= new DataBase();
			var con=db.GetConnection();
			try
			{
				ds = db.ExecuteDataset(con, CommandType.Text, cmdText);
			}
			finally{
				if(con!=null)
					con.Dispose();
			}
			return ds;
		}

		public DataSet getVoTrTypeGrpList(string paraCondi, string paraDrCrCondi)
		{
			string cmdText = "SELECT DISTINCT VoTrTypeId,Name,DrCr,VoActId,PrintOrder FROM VoTrTypeGrpWithAcAct " + Settings.dbNoLockString;
			DataSet ds;
			DataBase db= new DataBase();
            using (System.Data.IDbConnection con = db.GetConnection())
            {
                ds = db.ExecuteDataset(con, CommandType.Text, cmdText + " WHERE " + paraCondi + " AND " + paraDrCrCondi + " ORDER BY PrintOrder");
            }
			// For example, if paraCondi matches nothing in VoTrTypeGrpWithAcAct, the query is
			// rerun against VoTrType with act #GENERAL and the same paraDrCrCondi, so the general
			// list is returned instead of an empty set.
			if (ds == null || ds.Tables[0].Rows.Count == 0)
			{
				ds = this.getVoTrTypeGrpByAct("#GENERAL", paraDrCrCondi);
			}
			return ds;
		}

		public DataSet getVoTrTypeGrpByAct(string paraActID, string paraDrCrCondi)
		{
			string cmdText = "SELECT VoTrTypeId, Name, DrCr, VoActId  FROM VoTrType " + Settings.dbNoLockString + " WHERE Type = 1 AND R= 0 AND T = 0  AND VoActID ='" + SqlQuote(paraActID) + "' AND " + paraDrCrCondi + " ORDER BY PRINTORDER";
			DataBase db= new DataBase();
			DataSet ds;
			System.Data.IDbConnection con=db.GetConnection();
			try
			{
				ds = db.ExecuteDataset(con, CommandType.Text, cmdText);
			}
			finally{
				if(con!=null)
					con.Dispose();
			}
			return ds;
		}

		public DataSet getVoTrTypeListByParentID(string parentID)
		{
			// Only Type 2 rows under the given parent, ordered by PrintOrder.
			string cmdText="SELECT VoTrTypeId, Name,DrCr FROM VoTrType " + Settings.dbNoLockString + " WHERE (Type = 2) AND (R = 0)  AND (T = 0) AND VoParentId ='" + SqlQuote(parentID) + "' ORDER BY PRINTORDER";
			DataBase db= new DataBase();
			DataSet ds;
            using (System.Data.IDbConnection con = db.GetConnection())
            {
                ds = db.ExecuteDataset(con, CommandType.Text, cmdText);
            }
			return ds;
		}

		private static string SqlQuote(string value)
		{
			// Doubles each single quote so the value stays inside its quoted literal, e.g. a'b
			// becomes a''b; null passes through unchanged.
			return value == null ? null : value.Replace("'", "''");
		}
	}
}
