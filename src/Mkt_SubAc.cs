/*
 * Handles sub-account records together with their market order, AMC and module detail tables.
 * insert and update run setData and validate, and post through Mkt_SubAcDB only when validation
 * passes. delete sets delete flags and posts without validation. setData fills the AcMast row from
 * the parent account, the numbering configuration, the language setting and the linked party.
 * validate checks the master row first, then the detail tables, stopping at the first bad detail
 * row.
 */
using System;
using System.Collections;
using System.Data;
using DataAccess;
using Mid.DS;
using Mid.DAL;
using Common;
using Common.Model;
using BusinessRules;
namespace Mid
{
	public class Mkt_SubAc
	{
		bool isValidated;

		public bool insert( Mkt_SubAcDS mkt_SubAcDS, ErrorData errorData )
		{
			this.setData(mkt_SubAcDS, EntryEnum.New);

			//Do the Validation
			isValidated = this.validate(mkt_SubAcDS, errorData, EntryEnum.New);

			if(isValidated)
			{
				Mid.DAL.Mkt_SubAcDB mkt_SubAcDB= new Mkt_SubAcDB();

				isValidated = mkt_SubAcDB.post(mkt_SubAcDS, EntryEnum.New );
			}
		
			return isValidated;
		}

		public bool update( Mkt_SubAcDS mkt_SubAcDS,  ErrorData errorData )
		{
			this.setData(mkt_SubAcDS, EntryEnum.Modify);

			//Do the Validation
			isValidated = this.validate(mkt_SubAcDS, errorData, EntryEnum.Modify);

			if(isValidated)
			{
				Mid.DAL.Mkt_SubAcDB mkt_SubAcDB= new Mkt_SubAcDB();
				
				isValidated = mkt_SubAcDB.post( mkt_SubAcDS, EntryEnum.Modify );
			}
		
			return isValidated;
		}

		public bool delete(Mkt_SubAcDS mkt_SubAcDS, ErrorData errorData )
		{
			try
			{
	
				BusinessHelper.FillDeleteFlag( mkt_SubAcDS, "AcMast", "AcMastId" );

				Mid.DAL.Mkt_SubAcDB mkt_SubAcDB= new Mkt_SubAcDB();
				
				return mkt_SubAcDB.post(mkt_SubAcDS,EntryEnum.Delete);
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Needs one row in AcMast and one in AcmastK. Type is fixed at 3. For new entries, the
		/// numbering master comes from the parent account, location and section. noEntryType is set
		/// only when AcOpenDt is filled.
		/// </summary>
		private void setData(Mkt_SubAcDS mkt_SubAcDS, EntryEnum entry)
		{
			//Master
			BusinessRules.Account acBr = new BusinessRules.Account();

			DataRow dr = mkt_SubAcDS.Tables["AcMast"].Rows[0];

			dr["Type"] = 3;

			string strNomastid; DateTime acOpenDt;

			Nomast nomastBR;
			Number numModel;

			if(entry == EntryEnum.New)
			{
				//set the nomastid
				strNomastid = acBr.getNomastid(dr["AcParentId"].ToString(),dr["LocId"].ToString(),dr["SecId"].ToString());

				dr["NomastId"] = strNomastid;


				//set EntryType
				if(dr["AcOpenDt"].ToString() != string.Empty)
				{
					acOpenDt = DateTime.Parse(dr["AcOpenDt"].ToString());

					nomastBR = new Nomast();

					numModel = nomastBR.getNoConfig(strNomastid,acOpenDt);
				
					dr["noEntryType"] = numModel.noEntryType; 
				}

			}
			//set the other properties of the account
			 Common.Model.Account acMod = acBr.getAcProperties(dr["AcParentId"].ToString());
	
			dr["BalSheet"]=acMod.balsheet;
			dr["HasSubAc"]=acMod.hassubac;
			dr["LinkSub"]=acMod.linksub;
			dr["Inveffect"]=acMod.inveffect;	
	
			//Set the Language part
			mkt_SubAcDS.Tables["AcmastK"].Rows[0]["Lang"] = Settings.generalSetting.lang;   

			//set the data part from Party BR
			if( (dr["PartyMastId"] != null) && (dr["PartyMastId"] != System.DBNull.Value ))
			{
				Party  partyBR = new Party();
				partyBR.updatePartySharedFieldList(mkt_SubAcDS, dr["PartymastId"].ToString());
			}

			DataTable dt = mkt_SubAcDS.Tables["Mkt_OrdDet"];

			// Order rows with both PayToPartyID and VoAcMastID empty are deleted, so validate sees
			// only rows with at least one of them set. Select returns a separate array, so
			// deleting inside the loop does not disturb it.
			string sql1="(PayToPartyID is  null OR PayToPartyID='') AND (VoAcMastID is  null OR VoAcMastID='')";
				
			DataRow[] dr1 = mkt_SubAcDS.Tables["Mkt_OrdDet"].Select(sql1); 
			
			foreach(DataRow drfilter in dr1) 
			{	
				drfilter.Delete();
			}
	

		}

		/// <summary>
		/// Master-row checks all run and log their errors. Detail checks return at the first
		/// failing row, giving the flag combined with logerror's result.
		/// </summary>
		private bool validate(Mkt_SubAcDS mkt_SubAcDS, ErrorData errorData, EntryEnum entry)
		{
			bool isEverythingOK = true;

			DataRow drmain = mkt_SubAcDS.Tables["Acmast"].Rows[0];
				
			if(drmain["AcOpenDt"].ToString() == string.Empty ||
				drmain["AcOpenDt"].ToString() == null )
			{
				isEverythingOK &= BusinessHelper.logerror("#CMSAC1",errorData);
			}
	
			if(drmain["Name"].ToString() == string.Empty ||
				drmain["Name"].ToString() == string.Empty)
			{
				isEverythingOK &= BusinessHelper.logerror("#CMSAC2",errorData);
			}
	
			// With NoEntryType "1", a missing or zero Vcno is an error. The Account value also
			// must not belong to another sub-account under the same parent. Finding this row's own
			// AcmastId is accepted, so a modify keeps its account.
			if(drmain["NoEntryType"].ToString() == "1")
			{
				if(drmain["Vcno"] == null || drmain.IsNull("Vcno") ||
					drmain["Vcno"].ToString() == "0") 
				{
					isEverythingOK &= BusinessHelper.logerror("#CMSUBACCOUNTNOBLANK",errorData);
				}
			}
	
			//check duplicate Account
			if(drmain["NoEntryType"].ToString() == "1")
			{
				SubAccount acBR = new SubAccount();
				string strAcmastid = acBR.getByAccount(drmain["Account"].ToString(), drmain["acparentid"].ToString());

				if( (strAcmastid != null ) && (strAcmastid != string.Empty))
				{
					if(strAcmastid != drmain["AcmastId"].ToString())
					{
						isEverythingOK &= (BusinessHelper.logerror("#CMAC2",errorData));
					}
				}
			}

			//multiple branch updation
			if(entry == EntryEnum.New)
			{
				// A new entry taken from another center is rejected when LocId still equals PhId.
				// Equals compares the boxed field values.
				if(drmain["isFromCenter"].ToString() == "1")
				{
					if(drmain["LocId"].Equals(drmain["PhId"]))
					{
						isEverythingOK &=  BusinessHelper.logerror(string.Empty,"Get from Other Center is Selected,But Location not changed,Verify",errorData);
					}
				}
			}

			//end of addon


			foreach(DataRow  dr in mkt_SubAcDS.Tables["Mkt_OrdDet"].Rows)
			{
				if( (dr.RowState == DataRowState.Deleted) || (dr.RowState == DataRowState.Detached))
				{
					continue;
				}
				
				// Only rows with R equal to "0" are checked. Party and account must be set
				// together, an account needs a control head, and a control head needs a
				// sub-account number.
				if(dr["R"].ToString() == "0")
				{
					if(dr["PayToPartyID"].ToString() == string.Empty && dr["VoAcMastID"].ToString() != string.Empty)
					{
						return (isEverythingOK = isEverythingOK & BusinessHelper.logerror(string.Empty,"Market PartyID is not selected !",errorData));
					}

					if(dr["PayToPartyID"].ToString() != string.Empty && dr["VoAcMastID"].ToString() == string.Empty)
					{
						return (isEverythingOK = isEverythingOK & BusinessHelper.logerror(string.Empty,"Account is not selected !",errorData));
					}

					if(dr["VoAcMastID"].ToString() !=string.Empty && dr["VoAcHeadID"].ToString() == string.Empty)
					{
						return (isEverythingOK = isEverythingOK & BusinessHelper.logerror(string.Empty,"Ctrl A/c is not selected !",errorData));
					}

					if(dr["VoAcHeadID"].ToString() != string.Empty && dr["VoAcSubID"].ToString() == string.Empty)
					{
						return (isEverythingOK = isEverythingOK & BusinessHelper.logerror(string.Empty,"Select the A/c No",errorData));
					}

				}
			}


			foreach(DataRow dr in mkt_SubAcDS.Tables["Mkt_AmcDet"].Rows)
			{
				if( (dr.RowState == DataRowState.Deleted) || (dr.RowState == DataRowState.Detached))
				{
					continue;
				}

				// Each live AMC row needs a start date. A sub-contract row also needs a contract
				// type and a contract party.
				if(dr["StartDt"].ToString() == string.Empty)
				{
					return (isEverythingOK = isEverythingOK & BusinessHelper.logerror(string.Empty, "Enter the AMC Start Date !",errorData));
				}

				if(dr["IsSubContract"].ToString() == "1")
				{
					
					if(dr["ContractCode"].ToString() == string.Empty)
					{
						return (isEverythingOK = isEverythingOK & BusinessHelper.logerror(string.Empty,"Select the Type of Contract !",errorData));
					}

					if(dr["ConPartyID"].ToString() == string.Empty)
					{
						return (isEverythingOK = isEverythingOK & BusinessHelper.logerror(string.Empty,"Select the Contract PartyID",errorData));
					}
				}
			}

			//MODULE part

			//first delete all the Module with R =5

			Hashtable moduleHash = new Hashtable();

			// Module rows with no ModuleID or with R=5 are deleted first, so the duplicate check
			// skips them. An added row becomes Detached on Delete, which is why the loops also
			// skip Detached.
			string strsql ="ModuleID is NULL OR ModuleID='' OR R=5";
		
			DataRow[] dr3= mkt_SubAcDS.Tables["Mkt_Module"].Select(strsql);
			
			int ROWCOUNT = dr3.Length;
			
			int Irow;
			
			for (Irow = 0; Irow < ROWCOUNT; Irow++)  
				
			{
				dr3[Irow].Delete();
			
			}


			foreach(DataRow dr in mkt_SubAcDS.Tables["Mkt_Module"].Rows)
			{
				
				if( (dr.RowState == DataRowState.Deleted) || (dr.RowState == DataRowState.Detached))
				{
					continue;
				}

				if(dr["ModuleID"].ToString() != string.Empty)
				{
					// Two live rows with ModuleID M1 make the second one fail with the duplicate
					// message.
					if(moduleHash.Contains(dr["ModuleID"]))
					{
						return (isEverythingOK = isEverythingOK & BusinessHelper.logerror(string.Empty,"Duplicate...Modules are Repeated !",errorData));
					}

					moduleHash.Add(dr["ModuleID"],string.Empty);				
	
				}
			}

			//end of MODULE part


			return isEverythingOK;
		}//end of validate function
	
		/// <summary>
		/// Posts without setData or validate. Any exception returns false.
		/// </summary>
		public bool postAnyWay( Mkt_SubAcDS mkt_SubAcDS, EntryEnum entry)
		{
			try
			{
				DataAccess.DataBase dbEngine = new DataBase();

				dbEngine.postanyway(mkt_SubAcDS,entry);

				return true;
			}
			catch
			{
				return false;
			}
		}
		

		public void fillByID(Mid.DS.Mkt_SubAcDS mkt_SubAcDS, string strAcMastID)
		{
			Mid.DAL.Mkt_SubAcDB mkt_SubAcDB = new Mkt_SubAcDB();
			mkt_SubAcDB.fillByID(mkt_SubAcDS, strAcMastID);
		}

	}
}
