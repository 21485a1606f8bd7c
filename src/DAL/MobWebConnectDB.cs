/*
 * Records one-time pass keys for remote logins in RemoteLog and reads them back by user. post
 * takes a new id from ControlDB and inserts the key with the branch prefix, the machine name and
 * an expiry time, then returns that id; postRemoteLogDet simply calls post.
 */
using System;
using Common;
using System.Data;
using DataAccess;
using Mid.DS;


namespace Mid.DAL
{
	/// <summary>
	/// Summary description for MobWebConnectDB.
	/// </summary>
	public class MobWebConnectDB
	{
		private static string sqlEscape(string value)
		{
			return value==null ? null : value.Replace("'","''");
		}

		public string postRemoteLogDet(string userId,string OTP,string remarks)
		{
			string id = string.Empty;

			try
			{
				id=post(userId,OTP,remarks);

			}
			catch(Exception ex)
			{
				throw ex;
			}

			return id;
		}
		public string post(string userId,string OTP,string remarks) 
		{
			#region function to update the datasets
			string id = string.Empty;

			try
			{
				DataBase db=new DataBase();

				ControlDB cntDB=new ControlDB();

				id = cntDB.newPrimaryIDSmall("RemoteLog");

				DateTime exDt = db.GetEntrydt();
				// The expiry is ten minutes after the database entry date, and AddMinutes carries
				// over into the next day, so an entry time of 23:55 expires at 00:05.
				exDt=exDt.AddMinutes(10);
				string sqlCmd =" insert into RemoteLog (RemoteLogId, BrPfix, UserId, SysName, AppSysName, PassKey, ExpiryDt, Remarks) "
					+" values ('" + id + "'" + ", '" + Common.Settings.locationInfo.brPfix + "'"
					+ ", '" + sqlEscape(userId) + "'"
					+ ", '" + System.Environment.MachineName + "'"
					+ ", '" + System.Environment.MachineName + "'"
					+ ", '" + sqlEscape(OTP) + "'"
					+ ", '" + exDt.ToString("yyyy/MM/dd HH:mm:ss") + "'"
					+ ", '" + sqlEscape(remarks) + "')";

				// The insert runs on its own connection with no transaction.
				using(IDbConnection conn=db.GetConnection())
				{
					db.ExecuteNonQuery(conn,CommandType.Text,sqlCmd);		
				}
			}
			catch(Exception ex)
			{
				throw ex;
			}

			return id;
			#endregion

		}
		/// <summary>
		/// Returns the RemoteLogId for the user in this branch, or an empty string when the scalar
		/// result is null. If several rows match, the one returned depends on ExecuteScalar taking
		/// the first row.
		/// </summary>
		private string getRemoteLogIdByUserId(string userId) 
		{
			#region function to get the remote log id of the user
			string ret = null;

			string sqlCmd = "select RemoteLogId from RemoteLog " 
				+ Common.Settings.dbNoLockString
				+ " where UserId = '" + sqlEscape(userId) + "' and BrPfix='"
				+ Common.Settings.locationInfo.brPfix + "'";

			DataBase db=new DataBase();

			using(IDbConnection conn=db.GetConnection())
			{
				object obj =db.ExecuteScalar(conn,CommandType.Text,sqlCmd);

				ret = obj==null? string.Empty : obj.ToString();

			}


			return ret;
			#endregion

		}

	}
}
