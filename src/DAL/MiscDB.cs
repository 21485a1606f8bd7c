/*
 * Runs general updates and lookups as SQL text, each over its own connection from DataBase. The
 * two update methods open a ReadCommitted transaction, run one UPDATE per row inside it and commit
 * only after every statement has run. On an exception, the transaction is disposed in finally
 * without a commit and the exception is rethrown. The query methods return a DataSet, and getPanNo
 * returns a single value, asking PartyDB when the account's own record has none.
 */
using System;
using Common;
using System.Data;
using DataAccess;
using Mid;

namespace Mid.DAL
{
	/// <summary>
	/// Summary description for MiscDB.
	/// </summary>
	public class MiscDB
	{
		private static string sqlEscape(string value)
		{
			return value==null ? null : value.Replace("'","''");
		}

		/// <summary>
		/// Copies the kFieldName value of each source row into tableName, matching on keyFieldName,
		/// and stamps EDT with the entry date from the database. Table and column names are
		/// inserted unquoted, so they must be valid identifiers; only the values are escaped. An
		/// empty array still commits and returns true.
		/// </summary>
		public bool postLangUpdate(string tableName,string kFieldName,string keyFieldName,DataRow[] sourceRows)
		{
			#region Function to Update the language
			DataBase db=new DataBase();
			IDbTransaction dbTran=null;
			try
			{
				// The entry date is read once, so every row in the batch gets the same EDT.
				string Edt=Utility.CleanDate(db.GetEntrydt().ToString());

				string sqlCommand=null;

				using(IDbConnection conn=db.GetConnection())
				{
					dbTran=conn.BeginTransaction(IsolationLevel.ReadCommitted);

					foreach(DataRow sourceRow in sourceRows)
					{
                        sqlCommand = "UPDATE " + tableName + " SET " + kFieldName + " ='" + sqlEscape(Convert.ToString(sourceRow[kFieldName])) + "', EDT ='" + Edt + "' WHERE " + keyFieldName + " ='" + sqlEscape(Convert.ToString(sourceRow[keyFieldName])) + "'";
						db.ExecuteNonQuery(dbTran,CommandType.Text,sqlCommand);
					}
				
				
					dbTran.Commit();

					return true;
				}
			}
			catch(Exception ex)
			{
				throw ex;
			}
			finally
			{
				if (dbTran != null)
					dbTran.Dispose();
			}
			#endregion
		}
		/// <summary>
		/// For each changed row that has a NewmastId, rewrites OldmastId to NewmastId in every
		/// TableName/FieldName pair of sourceTableList, and marks the old master row with R = 2.
		/// All of this happens in a single transaction. The master key column is taken to be
		/// mastTableName followed by Id.
		/// </summary>
		public bool updateOldMastIdToNew(DataSet changedDataSet,DataTable sourceTableList,string mastTableName)
		{
			#region  fucntion to change the history in various tables related to the mastTableName from the old id to the new one
			
			DataBase db=new DataBase();
			IDbTransaction dbTran=null;

			string modEdt=Utility.CleanDateTime(db.GetEntrydt().ToString());
			try
			{
				
				string sqlCommand=null;

				using(IDbConnection conn=db.GetConnection())
				{
										
					// Rows with no NewmastId are skipped entirely.
					DataRow[] changedRows=changedDataSet.Tables[0].Select("NewmastId IS NOT NULL");
					dbTran=conn.BeginTransaction(IsolationLevel.ReadCommitted);
					
                    foreach (DataRow changedRow in changedRows)
                    {
						foreach(DataRow sourceRow in sourceTableList.Rows)
						{
                            sqlCommand = "UPDATE " + sourceRow["TableName"] + " SET " + sourceRow["FieldName"] + "='" + sqlEscape(Convert.ToString(changedRow["NewmastId"])) + "' WHERE " + sourceRow["FieldName"] + "='" + sqlEscape(Convert.ToString(changedRow["OldmastId"])) + "'";
							db.ExecuteNonQuery(dbTran,CommandType.Text,sqlCommand);

                            // This statement sits inside the inner loop, so it runs once per
                            // source table. If sourceTableList has no rows, the old master row is
                            // never marked.
                            sqlCommand = "Update " + mastTableName + " set R = 2,Edt ='" + modEdt + "' WHERE " + mastTableName + "Id='" + sqlEscape(Convert.ToString(changedRow["OldmastId"])) + "'";
							db.ExecuteNonQuery(dbTran,CommandType.Text,sqlCommand);
						}
					}
					
					dbTran.Commit();

					return true;
				}
			}
			catch(Exception ex)
			{
				throw ex;
			}
			finally
			{
				if (dbTran != null)
					dbTran.Dispose();
			}
			#endregion
		}

		/// <summary>
		/// Runs the given text as it is and returns its result.
		/// </summary>
		public DataSet getByCommandSTring(string sqlCommandSTring)
		{

			#region Function to get the result of a command string
			DataBase db=new DataBase();
			DataSet ds;
			using(IDbConnection db_con=db.GetConnection())
			{
				ds=db.ExecuteDataset(db_con,CommandType.Text,sqlCommandSTring);
				return ds;
			}
			#endregion
		}
		
		/// <summary>
		/// Returns UndoRule rows with R = 0 and T = 0, joined to their menu name and sorted by EDt.
		/// strFilterExpr follows a trailing AND, so it must be a complete condition.
		/// </summary>
		public DataSet getUndoRuleList(string strFilterExpr)
		{
			#region Function to get List of undo todo
			string sqlCmd="";
            sqlCmd = "SELECT UndoRule.UndoRuleID, UndoRule.FactId, UndoRule.mid, "
                       + " UndoRule.Reason, UndoRule.EDT, UndoRule.UN, MenuItem.MenuName "
                          + " FROM UndoRule INNER JOIN MenuItem ON UndoRule.mid = MenuItem.MenuItemID "
                          + " WHERE UndoRule.R = 0 and UndoRule.T = 0 AND ";
			sqlCmd= sqlCmd +  strFilterExpr + " ORDER BY UndoRule.EDt";

			DataSet ds;
			DataBase db=new DataBase();
			using(IDbConnection db_con=db.GetConnection())
			{

				ds=db.ExecuteDataset(db_con,CommandType.Text,sqlCmd);
				
				return ds;
			}
			
			#endregion
		}

		/// <summary>
		/// Returns documents with TYPE 2 and R and T both 0, with BrName taken from LocSec. The
		/// left join keeps documents that have no matching LocSec row.
		/// </summary>
		public DataSet getDocItemsWithLoc()
		{
			#region Function to get all Docs WithLoc
			string sqlStr="";
            sqlStr = "SELECT DocMast.DocMastId, DocMast.DocName, LocSec.Name As BrName FROM DocMast " +
                Common.Settings.dbNoLockString +
                " LEFT OUTER JOIN LocSec " +
                Common.Settings.dbNoLockString +
                " ON DocMast.PhId = LocSec.LocSecId " +
                " WHERE DocMast.R = 0 AND DocMast.T = 0 AND DocMast.TYPE = 2 ORDER BY DocMast.DocName";

			DataBase db=new DataBase();
			DataSet ds;
			using(IDbConnection db_con=db.GetConnection())
			{
				ds=db.ExecuteDataset(db_con,CommandType.Text,sqlStr);
				return ds;
			}
			#endregion
		}

		/// <summary>
		/// Reads PANNO from the account's AcSub row and returns null when no row matches.
		/// </summary>
		public string getPanNo(string acmastid)
		{
			#region Function to get pan no
			string panno=null;

			string sqlCmd="select pripartymastid,panno from AcSub";

			DataSet ds;
			DataBase db=new DataBase();
			using(IDbConnection db_con=db.GetConnection())
			{
				ds=db.ExecuteDataset(db_con,CommandType.Text,sqlCmd + " WHERE AcMastId ='" + sqlEscape(acmastid) + "'");

				if(ds.Tables[0].Rows.Count>0)
				{
					//get individual attributes
					panno=ds.Tables[0].Rows[0]["PANNO"].ToString();

					// ToString turns a DBNull PANNO into an empty string, so this test covers both
					// a missing and a blank value before falling back to the primary party's
					// number.
					if(string.IsNullOrEmpty(panno) && !ds.Tables[0].Rows[0].IsNull("PriPartyMastId"))
					{
						PartyDB pdb=new PartyDB();
						panno=pdb.getPanNO(ds.Tables[0].Rows[0]["PriPartyMastId"].ToString(),null,null);
					}
				}
				return panno;
			}
			#endregion
		}
	}
}
