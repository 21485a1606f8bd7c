/*
 * Saves and loads a sub account held in a Mkt_SubAcDS across its Acmast, AcExtra and LogMast
 * tables. post prepares the dataset, then within one transaction numbers a new account, checks for
 * a duplicate number, links the child tables to the account id, tracks and writes the changes, and
 * commits. fillByID reads all the tables back by AcMastId.
 */
using System;
using System.Data;
using DataAccess;
using Mid.DS;
using Common;
using Common.Model;

namespace Mid.DAL
{
	/// <summary>
	/// Summary description for Mkt_SubAcMastDB.
	/// </summary>
	public class Mkt_SubAcDB
	{
		/// <summary>
		/// Works only on the first Acmast row. When adding, the id is built from a number created
		/// inside the transaction, so numbering and insert commit or fail together. A duplicate
		/// number throws before TrackUpdate and UpdateDataset run.
		/// </summary>
		public bool post(Mkt_SubAcDS mkt_SubAcDS,EntryEnum entry)
		{
			#region  post  changed data  in Mkt_SubAcDS  into the database

			DataBase db=new DataBase();
			IDbTransaction dbTran=null;
			NomastDB nmdb=new NomastDB();
			try
			{
				DataRow contRow=mkt_SubAcDS.Tables["Acmast"].Rows[0];

				db.prepareDsForUpdation(mkt_SubAcDS,"Acmast",entry);

				
				
				using(IDbConnection dbCon= db.GetConnection())
				{
					dbTran=dbCon.BeginTransaction(IsolationLevel.ReadCommitted);

					if(entry==EntryEnum.Add)
					{
						Number num = nmdb.createNewAccountNumber(contRow,dbTran,db);

						mkt_SubAcDS.Tables["Acmast"].Rows[0]["AcmastId"]=nmdb.getIdForSubAccount(num, mkt_SubAcDS.Tables["Acmast"].Rows[0]["AcParentId"].ToString());
					}

					if(!nmdb.validateDuplicateAccountNumber(contRow,entry,dbTran,db))
					{
						throw new Exception("DUPLICATE ACCOUNT NUMBER");
					}
		
					#region Update links

					//all SUbAcTables have Acmastid as the prmiary key
					Utility.FillLink(mkt_SubAcDS,"Acmast","AcmastId",db.GetEntrydt());
					// AcExtra points back to the account through AcSubBaseId, which is set here
					// once the id is known.
					mkt_SubAcDS.Tables["AcExtra"].Rows[0]["AcSubBaseId"]=mkt_SubAcDS.Tables["Acmast"].Rows[0]["AcmastId"];

					#endregion
		
					db.TrackUpdate(mkt_SubAcDS,entry,dbTran,"AcMast","AcMastId");

					
					//only one item master
					mkt_SubAcDS.Tables["LogMast"].Rows[0]["LogDesc"]=mkt_SubAcDS.Tables["AcMast"].Rows[0]["Account"];

					db.UpdateDataset(mkt_SubAcDS,entry,dbTran,"AcMast","AcMastId");

					
					dbTran.Commit();

					return true;
				}

			}
			catch(Exception e)
			{
				throw e;
			}
			finally
			{
				if (dbTran != null)
					dbTran.Dispose();
			}
			#endregion
		}
		
		
		public void fillByID(Mkt_SubAcDS mkt_SubAcDS,string acMastId) 
		{
			#region Function to fill all the mkt_SubAcDS tables by sub account 
			DataBase db=new DataBase();
			using(IDbConnection conn=db.GetConnection())
			{
                db.FillDatasetByID((System.Data.DataSet)mkt_SubAcDS, conn, "AcMastId", acMastId);
			}
			#endregion
		}
	}
}
