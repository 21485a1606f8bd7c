/*
 * Business layer for report masters and their RepDet lines, built like RepItemMast. insert and
 * update run setData, then validate, and post through RepMastDB only when validation passes, while
 * delete and postAnyWay post directly and return false on any exception. The read methods wrap
 * RepMastDB. getRepDetList passes its filter text through unchanged, so callers such as
 * RepItemMast's circular-reference check escape the values they embed.
 */
using System;
using System.Data;


using Mid.DS;
using Mid.DAL;
using DataAccess;
using Common;
namespace Mid
{
	/// <summary>
	/// Mid Layer
	/// </summary>

	public class RepMast
	{
		/// <summary>
		/// Result of the latest insert, update or delete, overwritten by each of those calls.
		/// </summary>
		private bool isValidated;
		/// <summary>
		/// Where a report item line takes its amount from (RepItemDet.RepSourceType).
		/// </summary>
		public class RepSourceType
		{
			/// <summary>
			/// These values match the RepSourceType filters used in RepItemMast: 1 for account
			/// lines and 2 for lines that draw on another report detail.
			/// </summary>
			public enum enumRepositorySourceType { Account = 1, Report = 2 }
		}
		public bool insert(RepMastDS repMastDS, ErrorData errorData)
		{
			setData(repMastDS, EntryEnum.Insert);
			this.isValidated = validate(repMastDS, errorData, EntryEnum.Insert);
			if (this.isValidated)
			{
				Mid.DAL.RepMastDB repMastDB = new Mid.DAL.RepMastDB();
				this.isValidated = repMastDB.post(repMastDS, EntryEnum.Insert);
			}
			return this.isValidated;		
		}
		
		/// <summary>
		/// Same order as insert, with validation and posting done as Modify.
		/// </summary>
		public bool update(RepMastDS repMastDS, ErrorData errorData)
		{
			setData(repMastDS, EntryEnum.Insert);
			this.isValidated = validate(repMastDS, errorData, EntryEnum.Modify);
			if (this.isValidated)
			{
				Mid.DAL.RepMastDB repMastDB = new Mid.DAL.RepMastDB();
				this.isValidated = repMastDB.post(repMastDS, EntryEnum.Modify);
			}
			return this.isValidated;

		}
		
		/// <summary>
		/// No validation runs; any exception from FillDeleteFlag or the post returns false.
		/// </summary>
		public bool delete(RepMastDS repMastDS, ErrorData errorData)
		{
			try
			{
				BusinessRules.BusinessHelper.FillDeleteFlag(repMastDS ,
					"RepMast", "RepMastId");
				Mid.DAL.RepMastDB repMastDB = new Mid.DAL.RepMastDB();
				this.isValidated = repMastDB.post(repMastDS, EntryEnum.Delete);
				return this.isValidated;
			}
			catch
			{return false;}
		}

		public bool postAnyWay(RepMastDS repMastDS,EntryEnum entry)
		{
			try
			{
				 DataBase DB = new DataBase();
				DB.postanyway(repMastDS,entry);
				return true;
			}
			catch
			{return false;}
		}
		#region prepare data for posting
		
		/// <summary>
		/// For each non-deleted RepDet row whose IsOwnRepItem parses to 0, RepItemMastId is
		/// overwritten with RepItemBaseId, so a line without its own item uses the base item.
		/// int.Parse throws when IsOwnRepItem is null or not numeric.
		/// </summary>
		private void setData(RepMastDS repMastDS,EntryEnum entry)
		{
			foreach (DataRow dr in repMastDS.Tables["RepDet"].Rows)
			{
				if(dr.RowState == DataRowState.Deleted)
				{}
				else if(int.Parse(dr["IsOwnRepItem"].ToString())==0)
				{
					dr["RepItemMastId"] = dr["RepItemBaseId"];
				}
			}			
		}
		#endregion
		#region Validate Voucher Details
		/// <summary>
		/// Fails when a line marked IsOwnRepItem = 1 has no RepItemMastId or has a RepItemMastId
		/// equal to its RepItemBaseId; each check that finds rows logs one error.
		/// </summary>
		private bool validate(RepMastDS repMastDS,ErrorData errorData,EntryEnum entry)
		{
			bool isValied = true;
			//select if IsOwnRepItem is set as TRUE But RepItemMastId is not set
			DataRow[] drSelected = repMastDS.Tables["RepDet"].Select("IsOwnRepItem = 1 AND (RepItemMastId IS NULL OR RepItemMastId ='')");			
			if(drSelected.Length > 0)
			{isValied &= BusinessRules.BusinessHelper.logerror(string.Empty,"You have Selected Own item = YES,But Own Item.Ref is not mentioned,Verify",errorData);}
			drSelected = repMastDS.Tables["RepDet"].Select("IsOwnRepItem = 1 AND RepItemMastId = RepItemBaseId");			
			if(drSelected.Length > 0)
			{isValied &= BusinessRules.BusinessHelper.logerror(string.Empty,"You have Selected Own item = YES,But Own Item.Ref is not mentioned,Verify",errorData);}									
			return isValied;
		}
		#endregion
		#region Information returning methods
		public void fillByID(RepMastDS repMastDS,string repMastID)
		{
			Mid.DAL.RepMastDB repMastDB = new Mid.DAL.RepMastDB();
			repMastDB.fillByID(repMastDS,repMastID);
		}
		public DataSet getentityproperty(string repMastID)
		{
			Mid.DAL.RepMastDB repMastDB = new Mid.DAL.RepMastDB();
			return repMastDB.getRepMasts(repMastID);
		}		
		public DataSet getRepMastList(string filterCondiString)
		{
			Mid.DAL.RepMastDB repMastDB = new Mid.DAL.RepMastDB();
			return repMastDB.getRepMastList(filterCondiString);
		}
		public DataSet getByCommandString(string cmdString,string orderString)
		{
			Mid.DAL.RepMastDB RepMastDB = new Mid.DAL.RepMastDB();
			return RepMastDB.getByCommandString(cmdString,orderString);
		}		
		public DataSet getRepMastNames(string repnameID)
		{
			Mid.DAL.RepMastDB RepMastDB = new Mid.DAL.RepMastDB();
			return RepMastDB.getRepMastNames(repnameID);
		}
		/// <summary>
		/// A fixed ParentId filter selects which report names are returned.
		/// </summary>
		public DataSet getRBIRepNames()
		{
			Mid.DAL.RepMastDB RepMastDB = new Mid.DAL.RepMastDB();
			return RepMastDB.getRepNames("ParentId ='#RBIREP'");
		}
		
		/// <summary>
		/// Uses a fixed ParentId filter as well, and also excludes one RepNameId.
		/// </summary>
		public DataSet getBDPRepNames()
		{
			Mid.DAL.RepMastDB RepMastDB = new Mid.DAL.RepMastDB();
			return RepMastDB.getRepNames("ParentId ='#BDPREP' AND RepNameId <>'#REPNM13'");
		}

		public DataSet getRepNames()
		{
			Mid.DAL.RepMastDB RepMastDB = new Mid.DAL.RepMastDB();
			// A null filter is passed, and RepMastDB decides what that returns.
			return RepMastDB.getRepNames(null);
		}
		public DataSet getRepDetListByRepMastID(string repMastID)
		{
			// Quotes inside repMastID are doubled before it goes into the literal; null gives an
			// empty literal.
			return getRepDetList("RepMastId ='" + (repMastID == null ? null : repMastID.Replace("'", "''")) + "'");
		}
		public DataSet getRepDetList(string filterString)
		{
			Mid.DAL.RepMastDB RepMastDB = new Mid.DAL.RepMastDB();
			return RepMastDB.getRepDetList(filterString);
		}
		public int getIsOwnRepItem(string repDetID)
		{
		Mid.DAL.RepMastDB RepMastDB = new Mid.DAL.RepMastDB();
			return RepMastDB.getIsOwnRepItem(repDetID);			
		}
		public string getRepItemMastID(string repDetID)
		{
			Mid.DAL.RepMastDB RepMastDB = new Mid.DAL.RepMastDB();
			return RepMastDB.getRepItemMastID(repDetID);			
		}
		#endregion
	}
}
