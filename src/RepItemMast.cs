/*
 * Business layer for report item masters and their RepItemDet lines. insert and update first
 * normalize the detail rows in setData, then validate them, and post through RepItemMastDB only
 * when validation passes. delete and postAnyWay post without validation and turn any exception
 * into false. Validation includes a walk over report details, fetched through RepMast, that stops
 * an item from referring back to itself through other reports. The query methods either call
 * RepItemMastDB directly or build SQL text with quotes escaped by escapeSql and send it through
 * getByCommandString.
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

	public class RepItemMast
	{
		/// <summary>
		/// Holds the result of the latest insert, update or delete on this instance; each of those
		/// methods overwrites it and returns it.
		/// </summary>
		private bool isValidated;
		/// <summary>
		/// Normalization must come before validation so that blank id strings are already DBNull
		/// when the validation filters run; the database is touched only when validate returns
		/// true.
		/// </summary>
		public bool insert(RepItemDS repItemDS, ErrorData errorData)
		{
			setData(repItemDS, EntryEnum.Insert);
			this.isValidated = validate(repItemDS, errorData, EntryEnum.Insert);
			if (this.isValidated)
			{
				Mid.DAL.RepItemMastDB repItemMastDB = new Mid.DAL.RepItemMastDB();
				this.isValidated = repItemMastDB.post(repItemDS, EntryEnum.Insert);
			}
			return this.isValidated;		
		}
		
		/// <summary>
		/// Follows the same order as insert, with validation and posting done as Modify.
		/// </summary>
		public bool update(RepItemDS repItemDS, ErrorData errorData)
		{
			setData(repItemDS, EntryEnum.Insert);
			this.isValidated = validate(repItemDS, errorData, EntryEnum.Modify);
			if (this.isValidated)
			{
				Mid.DAL.RepItemMastDB repItemMastDB = new Mid.DAL.RepItemMastDB();
				this.isValidated = repItemMastDB.post(repItemDS, EntryEnum.Modify);
			}
			return this.isValidated;

		}
		
		/// <summary>
		/// No normalization or validation runs here. The table and key column names go to
		/// FillDeleteFlag, then the dataset is posted as Delete; an exception from either step
		/// returns false and adds nothing to errorData.
		/// </summary>
		public bool delete(RepItemDS repItemDS, ErrorData errorData)
		{
			try
			{
				BusinessRules.BusinessHelper.FillDeleteFlag(repItemDS,"RepItemMast","RepItemMastId");
				Mid.DAL.RepItemMastDB repItemMastDB = new Mid.DAL.RepItemMastDB();
				this.isValidated = repItemMastDB.post(repItemDS, EntryEnum.Delete);
				return this.isValidated;
			}
			catch
			{return false;}
		}

		/// <summary>
		/// Writes the dataset through DataBase.postanyway with the given entry type, skipping
		/// setData and validate; an exception yields false, otherwise true.
		/// </summary>
		public bool postAnyWay(RepItemDS repItemDS,EntryEnum entry)
		{
			try
			{
				 DataBase DB = new DataBase();
				DB.postanyway(repItemDS,entry);
				return true;
			}
			catch
			{return false;}
		}
		#region prepare data for posting
		
		/// <summary>
		/// For each non-deleted RepItemDet row, null or empty-string id columns become DBNull and a
		/// missing CalcOperator becomes "+". A row with AcSubId "" and CalcOperator null leaves
		/// with AcSubId DBNull and CalcOperator "+".
		/// </summary>
		private void setData(RepItemDS repItemDS,EntryEnum entry)
		{
			foreach (DataRow dr in repItemDS.Tables["RepItemDet"].Rows)
			{
				// Deleted rows are skipped because reading their current values throws
				// DeletedRowInaccessibleException.
				if(dr.RowState == DataRowState.Deleted)
				{}
				else
				{
					if(dr.IsNull("AcmastId") || dr["AcmastId"].ToString()==string.Empty)
						dr["AcmastId"] = DBNull.Value;
					if(dr.IsNull("AcHeadId") || dr["AcHeadId"].ToString()==string.Empty)
						dr["AcHeadId"] = DBNull.Value;
					if(dr.IsNull("AcSubId") || dr["AcSubId"].ToString()==string.Empty)
						dr["AcSubId"] = DBNull.Value;
					if(dr.IsNull("CalcOperator") || dr["CalcOperator"].ToString()==string.Empty)
						dr["CalcOperator"] = "+";
					if(dr.IsNull("RepNameId") || dr["RepNameId"].ToString()==string.Empty)
						dr["RepNameId"] = DBNull.Value;
					if(dr.IsNull("CalcRepMastId") || dr["CalcRepMastId"].ToString()==string.Empty)
						dr["CalcRepMastId"] = DBNull.Value;
					if(dr.IsNull("CalcRepDetId") || dr["CalcRepDetId"].ToString()==string.Empty)
						dr["CalcRepDetId"] = DBNull.Value;
				}
			}
		}
		#endregion
		#region Validate Voucher Details

		/// <summary>
		/// Account-sourced lines (type 1) need an AcmastId, and report-sourced lines (type 2) need
		/// both CalcRepMastId and CalcRepDetId. Each logerror result is ANDed into isValied. The
		/// circular-reference walk runs only when both checks pass, and it stops at the first line
		/// that leads back to this item master.
		/// </summary>
		private bool validate(RepItemDS repItemDS,ErrorData errorData,EntryEnum entry)
		{

			bool isValied =true;
			string strCondition;
			DataRow[] drSelected;
			//validate RepItemDet
			strCondition = "RepSourceType = 1 AND (AcmastId IS NULL OR Acmastid ='')";
			drSelected = repItemDS.Tables["RepItemDet"].Select(strCondition);			
			if(drSelected.Length > 0)
			{isValied &= BusinessRules.BusinessHelper.logerror(string.Empty,"Blank Account ref. is found Verify",errorData);}		
			strCondition = "RepSourceType = 2 AND (CalcRepMastId IS NULL OR CalcRepMastId = '' OR CalcRepDetId IS NULL OR CalcRepDetId ='')";
			drSelected = repItemDS.Tables["RepItemDet"].Select(strCondition);
			if(drSelected.Length > 0)
			{isValied &= BusinessRules.BusinessHelper.logerror(string.Empty,"Blank Report ref. is found Verify",errorData);}
			if(isValied)
			{
				drSelected = repItemDS.Tables["RepItemDet"].Select("RepSourceType = 2");
				if(drSelected.Length > 0)
				{
					foreach(DataRow dr in drSelected)
					{
						// Only the first item master row's id is compared, so
						// repItemDS.Tables["RepItemMast"] must hold at least one row.
						isValied = validateCalcRepDetRecurrssive(repItemDS.Tables["RepItemMast"].Rows[0]["RepItemMastId"].ToString(),dr["CalcRepDetId"].ToString());
						if(!isValied)
						{
							// The offending line's CalcRepDetName goes into the message, and the
							// loop then stops, so only the first cycle found is reported.
							isValied &= BusinessRules.BusinessHelper.logerror(string.Empty,"Recursively mentioned Report Item " + dr["CalcRepDetName"],errorData);
							break;
						}
					}
				}				
			}
			return isValied;
		}
		/// <summary>
		/// Returns false when report detail calcRepDetID leads back to item master repItemMastID,
		/// either directly or through the items and child details it reaches. With repItemMastID
		/// "M1" and calcRepDetID "D5": D5's item master is "M2", M2 has a type 2 line pointing at
		/// "D9", and D9's RepItemmastId is "M1", so false comes back. Each getRepDetList lookup is
		/// read at Rows[0], so the filter must match a row.
		/// </summary>
		private bool validateCalcRepDetRecurrssive(string repItemMastID,string calcRepDetID)
		{
			bool isValied = true;
			RepMast repMast = new RepMast();
			DataSet result = repMast.getRepDetList("RepDetId ='" + escapeSql(calcRepDetID) + "'");
			// The referenced line belongs to this item master, either as its own item or through
			// its base item, so it refers to itself directly.
			if(repItemMastID.Equals(result.Tables[0].Rows[0]["RepItemmastId"]))
				{isValied = false;}
			else if(repItemMastID.Equals(result.Tables[0].Rows[0]["RepItemBaseId"]))
				{isValied = false;}
			else
			{
				DataRow dr = result.Tables[0].Rows[0];
				bool isOwnRepItem = int.Parse(dr["IsOwnRepItem"].ToString())==1?true:false;
				// Next, the item lines of the referenced line's own item master are inspected.
				DataSet dsrepitems = getRepItems(dr["RepItemMastId"].ToString());
				if(dsrepitems.Tables[0].Rows.Count > 0)
				{
					foreach(DataRow dritem in dsrepitems.Tables[0].Rows)
					{
						int repSourceType = int.Parse(dritem["RepSourceType"].ToString());
						// Only report-sourced lines can lead further; account lines are passed
						// over.
						if(repSourceType == 2)
						{
							if(repItemMastID.Equals(dritem["RepItemMastId"].ToString()))
							{isValied = false;}
							else
							{
								// The detail this item points to is checked one step ahead before
								// the walk recurses from it.
								result = repMast.getRepDetList("RepDetId = '" + escapeSql(dritem["CalcRepDetId"].ToString()) + "'");
								if(repItemMastID.Equals(result.Tables[0].Rows[0]["RepItemmastId"].ToString()))
								{isValied = false;}
								else
								{isValied = validateCalcRepDetRecurrssive(repItemMastID,dritem["CalcRepDetId"].ToString());}
							}
							if(!isValied) 
							{break;}
						}
					}
				}
				if(isValied)
				{
					// When the referenced line has no item rows, its child details (rows whose
					// ParentId is calcRepDetID) are each checked in turn.
					if(dsrepitems == null || dsrepitems.Tables[0].Rows.Count == 0)
					{
						DataSet childrepDet = repMast.getRepDetList("ParentId ='" + escapeSql(calcRepDetID) + "'");
						foreach(DataRow dritem in childrepDet.Tables[0].Rows)
						{
							isValied = validateCalcRepDetRecurrssive(repItemMastID,dritem["RepDetID"].ToString());
							if(!isValied) 
							{break;}
						}
					}
				}
			}
			return isValied;		
		}
		#endregion
		#region Information returning methods
		public void fillByID(RepItemDS repItemDS,string repItemMastID)
		{
			Mid.DAL.RepItemMastDB repItemMastDB = new Mid.DAL.RepItemMastDB();
			repItemMastDB.fillByID(repItemDS,repItemMastID);
		}
		/// <summary>
		/// Returns the item rows for one master from RepItemMastDB.getRepItemsByRepItemMastID.
		/// </summary>
		public DataSet getentityproperty(string repItemMastID)
		{
			Mid.DAL.RepItemMastDB repItemMastDB = new Mid.DAL.RepItemMastDB();
			return repItemMastDB.getRepItemsByRepItemMastID(repItemMastID);
		}		

		/// <summary>
		/// Runs the SQL text unchanged; the callers in this class escape any values they embed.
		/// </summary>
		public DataSet getByCommandString(string cmdString)
		{
			Mid.DAL.RepItemMastDB RepItemMastDB = new Mid.DAL.RepItemMastDB();
			return RepItemMastDB.getByCommandString(cmdString);
		}
		public DataSet getRepItemMastList(string filterString)
		{
			Mid.DAL.RepItemMastDB RepItemMastDB = new Mid.DAL.RepItemMastDB();
			return RepItemMastDB.getRepItemMastList(filterString);
		}
		public DataSet getRepOtherItemMastList()
		{
			Mid.DAL.RepItemMastDB RepItemMastDB = new Mid.DAL.RepItemMastDB();
			return RepItemMastDB.getRepOtherItemMastList();
		}
		public DataSet getRepItems()
		{
			Mid.DAL.RepItemMastDB RepItemMastDB = new Mid.DAL.RepItemMastDB();
			return RepItemMastDB.getRepItems();
		}
		/// <summary>
		/// Returns the item lines of one master with their account fields. The left outer join
		/// keeps lines with no matching Account, whose account columns come back null. Only rows
		/// with R = 0 and T = 0 are returned, and Settings.dbNoLockString follows each table name.
		/// </summary>
		public DataSet getRepItems(string repItemMastID)
		{
			string query;
			string filterString = "RepItemDet.RepItemMastId ='" + escapeSql(repItemMastID) + "'";
			query = "SELECT RepItemDet.RepItemDetID"
				+ ",RepItemDet.RepItemMastID"
				+ ", RepItemDet.AcmastId"
				+ ", RepItemDet.AcHeadId"
				+ ", RepItemDet.AcSubId"
				+ ", RepItemDet.CalcOperator"
				+ ", RepItemDet.CalcRepMastId"
				+ ", RepItemDet.CalcRepDetId"
				+ ", RepItemDet.RepSourceType"
				+ ",  Account.Account"
				+ ",Account.DrCr"
				+ ",Account.BalSheet"
				+ ",Account.AcParentID"
				+ ",Account.AcActId"
				+ ",Account.HasSubAc"
				+ ",Account.LinkSub "
				+ " FROM RepItemDet "+Settings.dbNoLockString+" LEFT OUTER JOIN "
				+ " Account "+Settings.dbNoLockString+" ON RepItemDet.Acmastid = Account.AcmastId "
				+ " WHERE RepItemDet.R= 0 AND RepItemDet.T = 0 AND " + filterString;
			return getByCommandString(query);			
		}
		/// <summary>
		/// The inner join keeps only lines whose AcSubId matches an AcSub.AcMastId, limited to rows
		/// with R = 0.
		/// </summary>
		public DataSet getSubNoValuelistByRepItemMastID(string repItemMastID)
		{
			string query;
			query = " SELECT AcSub.Account,AcSub.Name,RepItemDet.AcmastId,RepItemDet.acheadid, RepItemDet.AcSubId FROM AcSub "+Settings.dbNoLockString+" INNER JOIN RepItemDet "+Settings.dbNoLockString+" "
					+ " ON AcSub.AcMastId = RepItemDet.AcSubId "
					+ " WHERE RepItemDet.R = 0 AND RepItemDet.RepItemMastID = '" + escapeSql(repItemMastID) + "'";
			return getByCommandString(query);			
		}
		public DataSet getCalcRepItems(string repItemMastID)
		{
			Mid.DAL.RepItemMastDB repItemMastDB = new Mid.DAL.RepItemMastDB();
			return repItemMastDB.getCalcRepItems(repItemMastID);
		}
		#endregion

		/// <summary>
		/// Doubles single quotes so the value stays inside a quoted SQL literal, so "A'1" becomes
		/// "A''1". Null returns null, and string concatenation then produces the empty literal ''.
		/// </summary>
		private static string escapeSql(string value)
		{
			return value == null ? null : value.Replace("'", "''");
		}
	}
}
