/*
 * Applies business rules to notice master records and forwards storage and queries to
 * NoticeMastDB. insert and update validate the notice, rejecting a name already used by another
 * notice, and post only when it passes. delete sets delete flags and posts without validation. The
 * loan and deposit helpers narrow queries by account super ID.
 */
using System.Data;
using Common;
using Mid.DS;
using Mid.DAL;
using BusinessRules;

namespace Mid
{
	public class NoticeMast
	{
		bool isValidated;

		public bool insert( NoticeMastDS noticeMastDS, ErrorData errorData )
		{
			this.setData(noticeMastDS, EntryEnum.New);

			//Do the Validation
			isValidated = this.validate(noticeMastDS, errorData, EntryEnum.New);

			if(isValidated)
			{
				Mid.DAL.NoticeMastDB noticeMastDB= new NoticeMastDB();

				isValidated = noticeMastDB.post(noticeMastDS, EntryEnum.New);
			}
			return isValidated;
		}

		public bool update( NoticeMastDS noticeMastDS, ErrorData errorData )
		{
			this.setData(noticeMastDS, EntryEnum.New);

			//Do the Validation
			isValidated = this.validate(noticeMastDS, errorData, EntryEnum.Modify);

			if(isValidated)
			{
				Mid.DAL.NoticeMastDB noticeMastDB= new NoticeMastDB();
				
				isValidated = noticeMastDB.post(noticeMastDS, EntryEnum.Modify);
			}
			return isValidated;
		}

		public bool delete(NoticeMastDS noticeMastDS, ErrorData errorData )
		{
			try
			{
	
				// Flags the NoticeMast rows keyed by NoticeMastId for deletion. Any exception,
				// including one from the post, returns false.
				BusinessHelper.FillDeleteFlag( noticeMastDS, "NoticeMast", "NoticeMastId" );

				Mid.DAL.NoticeMastDB noticeMastDB= new NoticeMastDB();
				
				return noticeMastDB.post(noticeMastDS, EntryEnum.Delete);

			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Writes through DataBase.postanyway without validation. Any exception returns false.
		/// </summary>
		public bool postAnyWay(NoticeMastDS noticeMastDS, EntryEnum entry)
		{
			try
			{
				DataAccess.DataBase dbEngine = new DataAccess.DataBase();
				dbEngine.postanyway(noticeMastDS,entry);

				return true;
			}
			catch
			{
				return false;
			}
		}

		private void setData(NoticeMastDS noticeMastDS, EntryEnum entry)
		{

		}

		/// <summary>
		/// Reads only the first NoticeMast row. The name is passed through Utility.CleanString
		/// before the lookup. A match whose ID equals this row's own NoticeMastId is accepted, so
		/// updating a notice does not flag its own name.
		/// </summary>
		private bool validate(NoticeMastDS noticeMastDS, ErrorData errorData, EntryEnum entry)
		{
			bool isEverythingOK = true;

			DataRow dr = noticeMastDS.Tables["NOticeMast"].Rows[0];

			// Checking for Duplicate Notice Name
			string strNoticeMastId=this.getNoticeMastIdByName(Utility.CleanString(dr["Name"].ToString()));

			if(strNoticeMastId!=null  && strNoticeMastId!=string.Empty)
			{
				if(strNoticeMastId!=dr["NoticeMastId"].ToString())
				{
					isEverythingOK&=BusinessHelper.logerror(string.Empty,"Duplicate Notice Name,Verify",errorData);
				}
			}
			return isEverythingOK;
		}

		public void fillByID(Mid.DS.NoticeMastDS noticeMastDS, string noticeMastId)
		{
			Mid.DAL.NoticeMastDB noticeMastDB= new NoticeMastDB();
			noticeMastDB.fillByID(noticeMastDS, noticeMastId);
		}

		public System.Data.DataSet getentityproperty(string noticeMastId)
		{
			Mid.DAL.NoticeMastDB noticeMastDB= new NoticeMastDB();
			return noticeMastDB.getentityproperty(noticeMastId);
		}

		public System.Data.DataSet getNoticeListByCondi(string paraCondition)
		{
			Mid.DAL.NoticeMastDB noticeMastDB= new NoticeMastDB();
			return noticeMastDB.getNoticeListByCondi(paraCondition);
		}
		/// <summary>
		/// condiString must already hold a condition, because the clause is appended with a leading
		/// AND. For example, "X=1" becomes "X=1 AND NoticeAct.AcSuperId ='#ACMASLOANSASSET'".
		/// </summary>
		public System.Data.DataSet getLoanNoticeList(string condiString)
		{
			condiString +=" AND NoticeAct.AcSuperId ='#ACMASLOANSASSET'";

			return this.getNoticeListByCondi(condiString);
		}

		public System.Data.DataSet getDepositNoticeList(string condiString)
		{
			condiString +=" AND NoticeAct.AcSuperId ='#ACMASDEPOSITLIABILITIES'";

			return this.getNoticeListByCondi(condiString);
		}

		public System.Data.DataSet getNoticeListWithLoc()
		{
			Mid.DAL.NoticeMastDB noticeMastDB= new NoticeMastDB();
			return noticeMastDB.getNoticeListWithLoc();
		}

		public string getNoticeMastIdByName(string noticeName)
		{
			Mid.DAL.NoticeMastDB noticeMastDB= new NoticeMastDB();
			return noticeMastDB.getNoticeMastIdByName(noticeName);
		}

		public System.Data.DataSet getByNoticeMastID(string noticeMastID)
		{
			NoticeMastDB noticeMastDB = new NoticeMastDB();
			return noticeMastDB.getByNoticeMastID(noticeMastID);
		}
		private System.Data.DataSet getNoticeActByCondi(string paraCondition)
		{
			Mid.DAL.NoticeMastDB noticeMastDB= new NoticeMastDB();
			return noticeMastDB.getNoticeActByCondi(paraCondition);
		}
		/// <summary>
		/// This condition is passed alone and without a table prefix, unlike the list helpers that
		/// append to a caller's condition.
		/// </summary>
		public System.Data.DataSet getDepositNoticeAct()
		{
			string condition = "AcSuperID ='#ACMASDEPOSITLIABILITIES'";
			return getNoticeActByCondi(condition);

		}

		public System.Data.DataSet getLoanNoticeAct()
		{
			string condition = "AcSuperID ='#ACMASLOANSASSET'";

			return getNoticeActByCondi(condition);

		}


		public void updateLocalDevLayout(string strNoticeMastId, string strLayoutName)
		{
			Mid.DAL.NoticeMastDB noticeMastDB = new NoticeMastDB();
			noticeMastDB.updateLocalDevLayout(strNoticeMastId, strLayoutName);
		}



	}
}
