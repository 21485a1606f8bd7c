/*
 * Handles MTMast entries that each carry a voucher. insert and update fill the master row's number
 * settings, validate the voucher through VoucherMid, and then pass both DataSets to MTMastCOM.
 * MTMastCOM writes the master row and the voucher inside one ReadCommitted transaction and commits
 * only when both succeed. delete skips validation and posts with delete flags set.
 * insertReturnEntry sets status R on an existing MTMast row and inserts its return voucher in the
 * same transaction. Within a call, the isValidated field carries each step's result to the next.
 */
using System;
using System.Data;
using Mid.DS;
using Mid.DAL;
using Common;
using Common.Model;
using BusinessRules;
using DataAccess;

namespace Mid
{
	public class MTMast
	{
		bool isValidated;
	
		public bool insert(MTMastDS mTMastDS, VoucherMidDS voucherMidDS,
			ErrorData errorData, string strLocId, string yrStartDt, string yrEndDt, string dayBeginDt, int isOnline, string bookBeginDT)
		{
			
			// setData must run before validation and posting because it writes NoMastId, and for
			// new rows noEntryType, into the first MTMast row.
			this.setData(mTMastDS, EntryEnum.New);
            //Do the Validation
  
			isValidated = this.validate(mTMastDS, errorData, EntryEnum.New);
             
			

			if(isValidated)
			{
				// The voucher is checked only after the master passes. VoucherMid.setData first
				// prepares its rows with the location and the day-begin date.
				VoucherMid voucherMid = new VoucherMid();
				voucherMid.setData(voucherMidDS,EntryEnum.New, strLocId, dayBeginDt);
				isValidated = voucherMid.validate(voucherMidDS, errorData, EntryEnum.New,yrStartDt,yrEndDt,bookBeginDT);
			}
		

			if(isValidated)
			{


				MTMastCOM mTMastCOM=new MTMastCOM();

				// The result is the post's result, so true means the master and the voucher were
				// committed together.
				isValidated = mTMastCOM.post(mTMastDS, voucherMidDS,errorData, EntryEnum.New,strLocId,yrStartDt,yrEndDt,dayBeginDt,isOnline,bookBeginDT);
			}
		
			return isValidated;
		}
		public bool update(MTMastDS mTMastDS,VoucherMidDS voucherMidDS, 
			ErrorData errorData, string strLocID, string yrStartDt, string yrEndDt, string dayBeginDt, int isOnline, string bookBeginDT)
		{
			this.setData(mTMastDS, EntryEnum.New);
			//Do the Validation
			isValidated = this.validate(mTMastDS, errorData, EntryEnum.Modify);

			if(isValidated)
			{
				VoucherMid voucherMidBR = new VoucherMid();
				voucherMidBR.setData(voucherMidDS,EntryEnum.Modify, strLocID, dayBeginDt);
				isValidated = voucherMidBR.validate(voucherMidDS, errorData, EntryEnum.Modify, yrStartDt, yrEndDt, bookBeginDT);
			}
		

			if(isValidated)
			{
				MTMastCOM mTMastCOM=new MTMastCOM();
				isValidated = mTMastCOM.post( mTMastDS,  voucherMidDS, errorData, EntryEnum.Modify,strLocID,yrStartDt,yrEndDt,dayBeginDt,isOnline,bookBeginDT);
			}
		
			return isValidated;
		}
		public bool delete(MTMastDS mTMastDS, VoucherMidDS voucherMidDS, 
			ErrorData errorData, string strLocID,string yrStartDt,string yrEndDt, string dayBeginDt, int isOnline, string bookBeginDT)
		{
			try
			{
	
				// Marks the MTMast rows keyed by MTMastId for deletion. No validation runs on this
				// path, and any exception, including one from the post, returns false.
				BusinessHelper.FillDeleteFlag( mTMastDS, "MTMast", "MTMastId" );

				MTMastCOM mTMastCOM=new MTMastCOM();
				return mTMastCOM.post(mTMastDS,  voucherMidDS,  errorData,EntryEnum.Delete,strLocID,yrStartDt,yrEndDt,dayBeginDt,isOnline,bookBeginDT);

			}
			catch
			{
				return false;
			}
		}
		/// <summary>
		/// Writes both DataSets straight through DataBase.postanyway, with no validation and no
		/// transaction opened here. Any exception gives false.
		/// </summary>
		public bool postAnyWay( MTMastDS mTMastDS, VoucherMidDS voucherMidDS,EntryEnum entry)
		{
			try
			{
				DataAccess.DataBase dbEngine = new DataBase();


				dbEngine.postanyway(mTMastDS,entry);
				dbEngine.postanyway(voucherMidDS,entry);
				return true;
			}
			catch
			{
				return false;
			}
		}
		public void fillByID(Mid.DS.MTMastDS mTMastDS,string mtMastID)
		{
			Mid.DAL.MTMastDB mTMastDB = new MTMastDB();
			mTMastDB.fillByID(mTMastDS,mtMastID);
		}
		#region private

		/// <summary>
		/// Needs at least one MTMast row, and only Rows[0] is filled. NoMastId comes from
		/// MTTypeSubId. For a new entry, the number configuration for that NoMastId on the row's Dt
		/// sets noEntryType. An empty or unparseable Dt makes DateTime.Parse throw to the caller.
		/// </summary>
		private void setData(MTMastDS mTMastDS, EntryEnum entry)
		{
			//fill in the noMastId
			Allmast aBR = new Allmast();

			DataRow dr = mTMastDS.Tables["MTMast"].Rows[0];

			dr["NoMastId"] = aBR.getNOID(dr["MTTypeSubId"].ToString());

			//set EntryType
			if(entry == EntryEnum.New)
			{
				Nomast nomastBR = new Nomast();
				Number numModel = nomastBR.getNoConfig(dr["NoMastId"].ToString(),DateTime.Parse(dr["Dt"].ToString()));
					
				dr["noEntryType"] = numModel.noEntryType; 
			}
		
		}

		/// <summary>
		/// Makes no checks on the master row and returns true, so acceptance rests on the voucher
		/// validation and the database post.
		/// </summary>
		private bool validate(MTMastDS mTMastDS, ErrorData errorData, EntryEnum entry)
		{
			bool isEverythingOK = true;

			return isEverythingOK;
		}
		#endregion
		#region  MTRetun

		/// <summary>
		/// Only the voucher is set up and validated here. postMTReturn then flags the MT row and
		/// inserts the voucher in one transaction.
		/// </summary>
		public bool insertReturnEntry(string mtMastID,VoucherMidDS voucherMidDS, 
			ErrorData errordata, string strLocID, string yrStartDt, string yrEndDt, string dayBeginDt, int isOnline, string bookBeginDT)
		{
			VoucherMid voucherMid = new VoucherMid();
			voucherMid.setData(voucherMidDS, EntryEnum.New, strLocID, dayBeginDt);
			isValidated = voucherMid.validate(voucherMidDS, errordata, EntryEnum.New, yrStartDt, yrEndDt, bookBeginDT);

			if(isValidated)
			{
				MTMastCOM mTMastCOM=new MTMastCOM();
				isValidated = mTMastCOM.postMTReturn(mtMastID, voucherMidDS, errordata, strLocID, yrStartDt, yrEndDt, dayBeginDt, isOnline, bookBeginDT);
			}
		
			return isValidated;
		}
		#endregion

		public System.Data.DataSet getEntityProperty(string mtMastID)
		{
			MTMastDB mTMastDB = new MTMastDB();
			return mTMastDB.getEntityProperty(mtMastID);
		}

		public System.Data.DataSet getMTMastList(string filterCondiString)
		{
			MTMastDB mTMastDB = new MTMastDB();
			return mTMastDB.getMTMastList(filterCondiString);
		}


		public System.Data.DataSet getMTMastAllList(string filterCondiString)
		{
			MTMastDB mTMastDB = new MTMastDB();
			return mTMastDB.getMTMastAllList(filterCondiString);
		}

		
	}
	#region MTMastCOM
	class MTMastCOM
	{
		internal MTMastCOM()
		{
		}
		public bool post(MTMastDS mtMastDS,VoucherMidDS voucherMidDS,ErrorData errorData,EntryEnum entry,string strLocID,string yrStartDt,string yrEndDt, 
			string dayBeginDt, int isOnline, string bookBeginDT)
		{
			bool isEverythingOK = false;

			DataBase db = new DataBase();

			IDbTransaction  sqlTrans=null;

			try
			{
				// The voucher DataSet is prepared, and its sub-account lock ID list is built from
				// the Voucher table, before the transaction begins. Every VoucherMid call below
				// receives that list.
				db.prepareDsForUpdation(voucherMidDS, "BillMast",entry);

				DataAccess.TranDB tranDB = new TranDB();
				string strSubAcLockIdList = tranDB.getSubAcLockIdList(voucherMidDS.Tables["Voucher"], entry);

				using(IDbConnection sqlConn = db.GetConnection())
				{
					sqlTrans = sqlConn.BeginTransaction(IsolationLevel.ReadCommitted);

					MTMastDB mTMastDB= new MTMastDB();
				
					isEverythingOK = mTMastDB.post(mtMastDS,entry,sqlTrans,db);
				
					if(isEverythingOK)
					{
						VoucherMid voucherMid = new VoucherMid();

						// The entry picks the VoucherMid method. For any other entry value, the
						// master result alone decides the commit.
						switch(entry)
						{
							case EntryEnum.New:
								isEverythingOK = voucherMid.insert(voucherMidDS, errorData, true, sqlTrans, db, strSubAcLockIdList, strLocID,yrStartDt,yrEndDt,dayBeginDt, isOnline, bookBeginDT);
								break;
							case EntryEnum.Modify:
								isEverythingOK = voucherMid.update(voucherMidDS, errorData, true, sqlTrans, db, strSubAcLockIdList, strLocID,yrStartDt,yrEndDt,dayBeginDt,isOnline, bookBeginDT);
								break;
							case EntryEnum.Delete:
								isEverythingOK = voucherMid.delete(voucherMidDS,errorData, true, sqlTrans, db, strSubAcLockIdList, yrStartDt, yrEndDt, isOnline);
								break;
						}
					}

					// An exception before this point skips both Commit and Rollback. The finally
					// still disposes the transaction, and the exception propagates.
					if(isEverythingOK)
					{
						sqlTrans.Commit();
					}
					else
					{
						sqlTrans.Rollback();
					}
				}
			}
			finally
			{
				if(sqlTrans != null)
				{
					sqlTrans.Dispose();
				}
			}

			return isEverythingOK ;
		}
		public bool postMTReturn(string mtmastid,VoucherMidDS voucherMidDS,ErrorData errorData,string strLocID,string yrStartDt,string yrEndDt,string dayBeginDt, int isOnline, string bookBeginDT)
		{
			bool isEverythingOK = false;

			DataBase db = new DataBase();

			IDbTransaction  sqlTrans=null;

			try
			{
				db.prepareDsForUpdation(voucherMidDS, "BillMast",EntryEnum.New);

				// Quotes in the ID are doubled so the value stays inside the SQL literal. This
				// update runs first in the transaction, so a failed voucher insert rolls the
				// status back too.
				string strupdateMT = "UPDATE MTMAST SET STATUSCODE = 'R' WHERE MTMASTID ='" + (mtmastid == null ? null : mtmastid.Replace("'", "''")) + "'";

				DataAccess.TranDB tranDB = new TranDB();
				string strSubAcLockIdList = tranDB.getSubAcLockIdList(voucherMidDS.Tables["Voucher"], EntryEnum.New);

			
				using(IDbConnection sqlConn = db.GetConnection())
				{
					sqlTrans = sqlConn.BeginTransaction(IsolationLevel.ReadCommitted);

					db.ExecuteNonQuery(sqlTrans, CommandType.Text, strupdateMT);
				
					VoucherMid voucherMid = new VoucherMid();

					isEverythingOK = voucherMid.insert(voucherMidDS, errorData, true, sqlTrans, db, strSubAcLockIdList, strLocID, yrStartDt, yrEndDt, dayBeginDt,isOnline, bookBeginDT);

					if(isEverythingOK)
					{
						sqlTrans.Commit();
					}
					else
					{
						sqlTrans.Rollback();
					}
				}
			}
			finally
			{
				if(sqlTrans != null)
				{
					sqlTrans.Dispose();
				}
			}

			return isEverythingOK ;
		}
	
	}
	#endregion
}
