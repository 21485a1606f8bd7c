/*
 * Performs account and reference-data maintenance by building SQL UPDATE statements and posting
 * each one through SubAcMaintenanceDB. The account methods first check that the account belongs to
 * the active branch. They log any rule failure through BusinessHelper.logerror, whose result is
 * ANDed into retValue, so later checks and the update run only while it stays true.
 * changeCustomerAllmastReference repoints a lookup ID across the tables that use it, and
 * setDeleteMarkForVoAssetDet flags older asset detail rows. Each value placed inside a quoted
 * literal passes through escape.
 */
namespace Mid
{
  using System;
  using System.Data;
  using Common.Model;

  using Common;
  using Mid.DAL;

  public class SubAcMaintenance
  {
    /// <summary>
    /// Reopens a closed account: clears isclosed and its billmastid link, then sets R and T to 2 on
    /// its securityout rows. The second update runs only if the first posts successfully, and a
    /// branch mismatch stops both.
    /// </summary>
    public bool revokeClosedAccount(string acmastID, ErrorData errorData)
    {
      bool retValue=true;
      BusinessRules.SubAccount clsSubAccount=new BusinessRules.SubAccount();
      if (!Common.Settings.companyInfo.ActivePHID.Equals(clsSubAccount.getLocID(acmastID)))
      {
        retValue &= BusinessRules.BusinessHelper.logerror("", "Other Branches Account number modifications is not allowed", errorData);
      }

      if (retValue)
      {
        string sqlCommand="UPDATE acmast SET isclosed = 0 , billmastid = null  WHERE acmastid ='"+escape(acmastID)+"'";
        SubAcMaintenanceDB miSubAcMaintenance=new SubAcMaintenanceDB();
        retValue=miSubAcMaintenance.post(sqlCommand);
        if (retValue)
        {
          sqlCommand="UPDATE securityout SET R = 2 ,T = 2  WHERE AcMastID ='"+escape(acmastID)+"'";
          retValue=miSubAcMaintenance.post(sqlCommand);
        }        
      }

      return retValue;
    }

    /// <summary>
    /// Sets R to 1 on the account after three checks, made in order: same branch, a zero total
    /// balance with #ALL filters, and a zero PDA shadow balance. Each check runs only if the
    /// earlier ones passed.
    /// </summary>
    public bool setDeleteMarkForAccount(string acparentId ,string acmastID, ErrorData errorData)
    {
      bool retValue=true;
      BusinessRules.SubAccount clsSubAccount=new BusinessRules.SubAccount();
      if (!Common.Settings.companyInfo.ActivePHID.Equals(clsSubAccount.getLocID(acmastID)))
      {
        retValue &= BusinessRules.BusinessHelper.logerror("", "Other Branches Account number Deletion is not allowed", errorData);
      }

      if (retValue)
      {
        BusinessRules.Account clsAcMast = new BusinessRules.Account();
        decimal bal=clsAcMast.getTotAcBalance(acparentId,(object) acparentId,(object) acmastID, "#ALL", "#ALL");
        if (bal!=0)
        {
          retValue &= BusinessRules.BusinessHelper.logerror("", "Balance Amount found , So you can't make delete this", errorData);
        }
      }

      if (retValue)
      {
        if (clsSubAccount.getPDAShadowBalance(acmastID, null, "1=1")!=0)
        {
          retValue &= BusinessRules.BusinessHelper.logerror("", "Shadow Balance Amount found , So you can't make delete this", errorData);
        }
      }


      if (retValue)
      {
        string sqlCommand="UPDATE acmast SET R = 1 WHERE acmastid ='"+escape(acmastID)+"'";

        SubAcMaintenanceDB miSubAcMaintenance=new SubAcMaintenanceDB();
        retValue = miSubAcMaintenance.post(sqlCommand);
      }
      return retValue;
    }

    /// <summary>
    /// Validates first, then rewrites the account's prefix, number, suffix and account text in a
    /// single UPDATE. vcNo is numeric and is written without quotes.
    /// </summary>
    public bool changeAccountNumber(string acParentID, string acmastID, Common.Model.Number newAccountNumber, ErrorData errorData)
    {
      bool retValue=this.validateChangeAccountNumber(acParentID, acmastID, newAccountNumber, errorData);
	    if (retValue)
      {
		    string sqlCommand = "UPDATE acmast SET Pfix ='"+escape(newAccountNumber.pPfix)+"', Vcno = "+newAccountNumber.vcNo + ", Sfix ='"+escape(newAccountNumber.sPfix) + "', Account ='" + escape(newAccountNumber.no) + "' WHERE AcmastId ='"+escape(acmastID)+"'";
		    SubAcMaintenanceDB miSubAcMaintenance = new SubAcMaintenanceDB();			
        retValue = miSubAcMaintenance.post(sqlCommand);
      }
      return retValue;
    }

    /// <summary>
    /// Rejects a change in three cases: the account is in another branch, the new account text
    /// already exists under acParentID, or vcNo exceeds the last number issued. With a last number
    /// of 250, vcNo 250 passes and 251 fails with the message Account Number Greater than 250 is
    /// not allowed.
    /// </summary>
    private bool validateChangeAccountNumber(string acParentID, string acmastID, Common.Model.Number newAccountNumber, ErrorData errorData)
    {
      bool retValue=true;
      BusinessRules.SubAccount clsSubAccount=new BusinessRules.SubAccount();
      if (!Common.Settings.companyInfo.ActivePHID.Equals(clsSubAccount.getLocID(acmastID)))
      {
        retValue &= BusinessRules.BusinessHelper.logerror("", "Other Branches Account number modifications is not allowed", errorData);
      }

      if (retValue)
      {
        string accmastID =clsSubAccount.getByAccount(newAccountNumber.no, acParentID);
        if (string.IsNullOrEmpty(accmastID))
        {
          // The limit uses the parent, location and section stored for the existing account rather
          // than acParentID, and the property lookup must return at least one row.
          DataSet ds =clsSubAccount.getEntityproperty(acmastID);
          int maxNumber=clsSubAccount.getLastAccountNumber(ds.Tables[0].Rows[0]["AcParentId"].ToString(), ds.Tables[0].Rows[0]["LocId"].ToString(), ds.Tables[0].Rows[0]["SecId"].ToString());
          if (newAccountNumber.vcNo > maxNumber)
          {
            retValue &= BusinessRules.BusinessHelper.logerror("", "Account Number Greater than "+maxNumber.ToString().Trim() +" is not allowed", errorData);
          }
        }
        else
        {
          retValue &= BusinessRules.BusinessHelper.logerror("", "This Account Number already found", errorData);
        }
      }
      return retValue;
    }

    /// <summary>
    /// Repoints each listed table column from oldAllmastId to newAllmastId for the given lookup
    /// type, which is upper-cased so case does not matter. An unrecognised type changes nothing and
    /// returns true. Because &amp;= always evaluates its right side, every table is updated even
    /// after one fails. The result is false if any update failed.
    /// </summary>
    public bool changeCustomerAllmastReference(string allmastType, string oldAllmastId, string newAllmastId)
    {
      bool retValue = true;
	    switch (allmastType.ToUpper()) 
      {
        case "#CAST":
          retValue &= this.changeCustomerAllmastReference("PartyMast", "CasteId", oldAllmastId, newAllmastId);
          retValue &= this.changeCustomerAllmastReference("AcMast", "CasteId", oldAllmastId, newAllmastId);
          retValue &= this.changeCustomerAllmastReference("PartyMem", "CasteId", oldAllmastId, newAllmastId);
          break;

        case "#OCCUPATION":
          retValue &= this.changeCustomerAllmastReference("PartyMast", "OccupationId", oldAllmastId, newAllmastId);
          retValue &= this.changeCustomerAllmastReference("AcMast", "OccupationId", oldAllmastId, newAllmastId);
          break;
        case "#DESIGNATION":
      	  retValue &= this.changeCustomerAllmastReference("PartyMast", "DesignationId", oldAllmastId, newAllmastId);
          retValue &= this.changeCustomerAllmastReference("AcMast", "DesignationId", oldAllmastId, newAllmastId);
          retValue &= this.changeCustomerAllmastReference("PayOrgMast", "DesignationId", oldAllmastId, newAllmastId);
          retValue &= this.changeCustomerAllmastReference("AcMem", "DesignationId", oldAllmastId, newAllmastId);
          retValue &= this.changeCustomerAllmastReference("PartyMem", "DesignationId", oldAllmastId, newAllmastId);
          retValue &= this.changeCustomerAllmastReference("PayOrgEmp", "DesignationId", oldAllmastId, newAllmastId);
          break;
      case "#CATEGORY":
          retValue &= this.changeCustomerAllmastReference("PartyMast", "CategoryId", oldAllmastId, newAllmastId);
          retValue &= this.changeCustomerAllmastReference("AcMast", "CategoryId", oldAllmastId, newAllmastId);
          break;
        case "#AREA":
		      retValue &= this.changeCustomerAllmastReference("PartyMast", "AreaId", oldAllmastId, newAllmastId);
          retValue &= this.changeCustomerAllmastReference("AcMast", "AreaId", oldAllmastId, newAllmastId);
          retValue &= this.changeCustomerAllmastReference("PayOrgMast", "AreaId", oldAllmastId, newAllmastId);
          break;
        case "#LNPURP":
          retValue &= this.changeCustomerAllmastReference("PartyMast", "AreaId", oldAllmastId, newAllmastId);
          retValue &= this.changeCustomerAllmastReference("AcMast", "AreaId", oldAllmastId, newAllmastId);
          retValue &= this.changeCustomerAllmastReference("PayOrgMast", "AreaId", oldAllmastId, newAllmastId);
          break;

        case "#VILLAGE":
        	retValue &= this.changeCustomerAllmastReference("PartyMast", "villageId", oldAllmastId, newAllmastId);
          retValue &= this.changeCustomerAllmastReference("LocSec", "villageId", oldAllmastId, newAllmastId);
          retValue &= this.changeCustomerAllmastReference("AcMast", "VillageId", oldAllmastId, newAllmastId);
          retValue &= this.changeCustomerAllmastReference("PartyLand", "villageId", oldAllmastId, newAllmastId);
          retValue &= this.changeCustomerAllmastReference("OrgBrMast", "villageId", oldAllmastId, newAllmastId);
          retValue &= this.changeCustomerAllmastReference("PayOrgMast", "VillageId", oldAllmastId, newAllmastId);
          retValue &= this.changeCustomerAllmastReference("addressTemple", "villageId", oldAllmastId, newAllmastId);
          retValue &= this.changeCustomerAllmastReference("PledgeLand", "villageId", oldAllmastId, newAllmastId);
          retValue &= this.changeCustomerAllmastReference("PartyMastTemple", "VillageId", oldAllmastId, newAllmastId);
          break;
      }
      return retValue; 
    }

    private bool changeCustomerAllmastReference(string tableName, string fieldName, string oldAllmastId, string newAllmastId)
    {
      // Every row holding the old ID is changed, and getdate stamps its edit time.
      string sqlCommand="UPDATE "+tableName+" SET "+fieldName+"='"+escape(newAllmastId)+"' , edt = getdate()  WHERE "+fieldName+"='"+escape(oldAllmastId)+"'";
      SubAcMaintenanceDB miSubAcMaintenance=new SubAcMaintenanceDB();
      return miSubAcMaintenance.post(sqlCommand);
    }

    /// <summary>
    /// Sets r to 2 and stamps edt on this location's VoAssetDet rows that still have r 0 and whose
    /// bill date is before strAssetImplimentDt. The date is sent as quoted text, so the server
    /// converts it, and it must be in a format the server accepts.
    /// </summary>
    public bool setDeleteMarkForVoAssetDet(string strLocId, string strAssetImplimentDt)
    {
      bool retValue = true;
      string nstrSql = " UPDATE VoAssetDet  set r = 2 , edt = getdate()   WHERE LOCID = '" + escape(strLocId) + "' and " + 
                         " VoAssetDetID in ( select voassetdet.VoAssetDetID  from voassetdet inner join Billmast on  voassetdet.BillmastID = Billmast.BillmastId " + 
                         "  where billmast.dt < '" + escape(strAssetImplimentDt) + "' and  VoAssetDet.r=0)";
      SubAcMaintenanceDB miSubAcMaintenance = new SubAcMaintenanceDB();
      retValue = miSubAcMaintenance.post(nstrSql);
      return retValue;
    }

    private static string escape(object value)
    {
      // Doubles every single quote so the value can sit inside a single-quoted SQL literal; for
      // example, it's becomes it''s. A null value becomes an empty string through
      // Convert.ToString.
      return Convert.ToString(value).Replace("'", "''");
    }
  }
}
