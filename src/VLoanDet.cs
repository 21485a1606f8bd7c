/*
 * Copies in-memory loan-detail entries into the VoLoanDet table of a DataSet, then rebuilds the
 * Voucher rows of the same voucher master from those detail rows. prepareVoLoanDet first flags the
 * master's existing detail rows with PostFlag 0. It then writes one row per child entry, which
 * resets the flag to 1, and deletes the rows still flagged 0. After that it can run a service tax
 * step and call prepareLoanVoucher. prepareLoanVoucher deletes the master's voucher rows and
 * creates new ones, merging adjacent detail rows by account according to the master's FillFlag and
 * netting Dr against Cr. The DataSet must hold a Billmast table with at least one row, keyed
 * VoLoanDet and Vomast tables for Rows.Find, and a Voucher table.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;



using SmUtils;
using BusinessRules;

using Mid.DAL;
using Common;


namespace Mid
{
	/// <summary>
	/// Summary description for VoLoanDet.
	/// </summary>
	public class VLoanDet
	{
		/// <summary>
		/// Voucher master key: it selects detail and voucher rows, finds the Vomast row, and is
		/// spliced as is into the quoted Select filters.
		/// </summary>
		public string voMastID;
		/// <summary>
		/// Copied into EffectDt of every detail row this object writes.
		/// </summary>
		public string effectDt;

		/// <summary>
		/// Entries written in collection order; that order sets each row's Slno, starting at 1.
		/// </summary>
		public VLoanDetChildRows vLoanDetChildRows = new VLoanDetChildRows();		

		public VLoanDet()
		{
		}

		/// <summary>
		/// Rebuilds the voucher, excludes zero-amount rows and skips the service tax step.
		/// </summary>
		public void prepareVoLoanDet( DataSet myParaDS , VLoanDet vLoanDet ){
			this.prepareVoLoanDet(myParaDS,vLoanDet,true,true);
		}
		
		/// <summary>
		/// Same as the full overload with processSTax false.
		/// </summary>
		public void prepareVoLoanDet( DataSet myParaDS, VLoanDet vLoanDet ,bool isUpdateVoucher,bool excludeZeroAmount) 
		{
			prepareVoLoanDet(myParaDS,vLoanDet,isUpdateVoucher,excludeZeroAmount,false);
		}
		
		public void prepareVoLoanDet( DataSet myParaDS, VLoanDet vLoanDet ,bool isUpdateVoucher,bool excludeZeroAmount,bool processSTax) 
		{
			DataRow aVoLoanDetRow;
			DataRow[] dRows;

			string vcTypeID = string.Empty;
			// VcTypeId of the first Billmast row, or empty when null; the value "#30" changes how
			// Dr and Cr are split here and in prepareLoanVoucher.
			if ( ! myParaDS.Tables["Billmast"].Rows[0].IsNull("VcTypeId") ) {
				vcTypeID = myParaDS.Tables["Billmast"].Rows[0]["VcTypeId"].ToString();
			}

			// Mark step of a mark-and-sweep: each live row of this master is set to PostFlag 0.
			// Deleted rows are skipped because writing a field of a deleted DataRow throws.
			dRows = myParaDS.Tables["VoLoanDet"].Select("VoMastId ='" + vLoanDet.voMastID + "'");			
			if ( dRows.Length > 0 ) {
				foreach ( DataRow aDr in dRows ) {
					if ( aDr.RowState == DataRowState.Deleted ) {
						continue;
					}
					aDr["PostFlag"] = 0;
				}
			}

			int slNo ;

			// Following process executed for Update VoLoanDet
			if ( vLoanDet != null ) {				
				slNo = 0;
				foreach( VLoanDetChild vLoanDetChild in vLoanDet.vLoanDetChildRows ) {
					slNo++;

					// Matches on the VoLoanDet primary key; when no row is found, a row with a new
					// id from BusinessHelper is added, so an entry with an unknown id is inserted
					// rather than updated.
					aVoLoanDetRow = myParaDS.Tables["VoLoanDet"].Rows.Find(vLoanDetChild.voLoanDetID);

					if ( aVoLoanDetRow == null ) {
						aVoLoanDetRow = myParaDS.Tables["VoLoanDet"].NewRow();
						aVoLoanDetRow["VoLoanDetId"] = BusinessHelper.NewPrimaryID("VoLoanDet");
						myParaDS.Tables["VoLoanDet"].Rows.Add(aVoLoanDetRow);		
					}

					aVoLoanDetRow["EffectDt"] = vLoanDet.effectDt;
					aVoLoanDetRow["VoMastId"] = vLoanDet.voMastID;
					// Flag 1 keeps this row out of the sweep after the loop.
					aVoLoanDetRow["PostFlag"] = 1;
					
					// Null or empty ids and dates in the entry are stored as DBNull, here and in
					// the similar checks below.
					if ( string.IsNullOrEmpty(vLoanDetChild.acMastID) ) {
						aVoLoanDetRow["AcmastId"] = System.DBNull.Value;
					} else {
						aVoLoanDetRow["AcmastId"] = vLoanDetChild.acMastID;
					}

					if ( string.IsNullOrEmpty(vLoanDetChild.acHeadID) ) {
						aVoLoanDetRow["AcHeadId"] = System.DBNull.Value;
					} else {
						aVoLoanDetRow["AcHeadId"] = vLoanDetChild.acHeadID;
					}

					if ( string.IsNullOrEmpty(vLoanDetChild.acSubID) ) {
						aVoLoanDetRow["AcSubId"] = System.DBNull.Value;
					} else {
						aVoLoanDetRow["AcSubId"] = vLoanDetChild.acSubID;
					}

					if ( string.IsNullOrEmpty(vLoanDetChild.elementID) ) {
						aVoLoanDetRow["ElementId"] = System.DBNull.Value;
					} else {
						aVoLoanDetRow["ElementId"] = vLoanDetChild.elementID;
					}

					aVoLoanDetRow["IsManualFed"] = vLoanDetChild.isManualFed;
					aVoLoanDetRow["TotIssue"] = vLoanDetChild.totIssue;
					
					aVoLoanDetRow["DmdOD"] = vLoanDetChild.dmdOD;
					aVoLoanDetRow["DmdCur"] = vLoanDetChild.dmdCur;
					
					if ( string.IsNullOrEmpty(vLoanDetChild.dmdDt) ) {
						aVoLoanDetRow["DmdDt"] = System.DBNull.Value;
					} else {
						aVoLoanDetRow["DmdDt"] = vLoanDetChild.dmdDt;
					}

					aVoLoanDetRow["TotDmd"] = vLoanDetChild.totDmd;					
					aVoLoanDetRow["Amount"] = vLoanDetChild.amount;

					if ( string.IsNullOrEmpty(vLoanDetChild.tillDt) ) {
						aVoLoanDetRow["TillDt"] = System.DBNull.Value;
					} else {
						aVoLoanDetRow["TillDt"] = vLoanDetChild.tillDt;
					}

					
					aVoLoanDetRow["TrIntPrince"] = vLoanDetChild.trIntPrince;
					aVoLoanDetRow["Issuetype"] = vLoanDetChild.issuetype;
					aVoLoanDetRow["IsAddRShedl"] = vLoanDetChild.isAddRShedl;
					aVoLoanDetRow["IsFinalIssue"] = vLoanDetChild.isFinalIssue;
					aVoLoanDetRow["Pt"] = vLoanDetChild.pt;
					aVoLoanDetRow["Hide"] = vLoanDetChild.hide;
					
					// Unlike the id fields, an empty ActionCode or ActionNo, and a null CqLeafNo
					// or PayeeName, are stored as an empty string, not DBNull.
					if ( string.IsNullOrEmpty(vLoanDetChild.actionCode) ) {
						aVoLoanDetRow["ActionCode"] = string.Empty;
					} else {
						aVoLoanDetRow["ActionCode"] = vLoanDetChild.actionCode;
					}

					if ( string.IsNullOrEmpty(vLoanDetChild.actionDt) ) {
						aVoLoanDetRow["ActionDt"] = System.DBNull.Value;
					} else {
						aVoLoanDetRow["ActionDt"] = vLoanDetChild.actionDt;
					}

                    if (string.IsNullOrEmpty(vLoanDetChild.actionNo))
                    {
						aVoLoanDetRow["ActionNo"] = string.Empty;
					} else {
						aVoLoanDetRow["ActionNo"] = vLoanDetChild.actionNo;
					}

					aVoLoanDetRow["IsMemo"] = vLoanDetChild.isMemo;
					aVoLoanDetRow["ActualDmd"] = vLoanDetChild.actualDmd;
					aVoLoanDetRow["LimitCCLAmount"] = vLoanDetChild.limitCCLAmount;
					aVoLoanDetRow["DrawCCLAmount"] = vLoanDetChild.drawCCLAmount;
					aVoLoanDetRow["DrawType"] = vLoanDetChild.drawType;

					if ( string.IsNullOrEmpty(vLoanDetChild.cqMastId) ) {
						aVoLoanDetRow["CqMastId"] = System.DBNull.Value;
					} else {
						aVoLoanDetRow["CqMastId"] = vLoanDetChild.cqMastId;
					}

					aVoLoanDetRow["CqLeafNo"] = vLoanDetChild.cqLeafNo == null ? string.Empty : vLoanDetChild.cqLeafNo;
					aVoLoanDetRow["ModeAmt"] = vLoanDetChild.modeAmt;
					if ( string.IsNullOrEmpty(vLoanDetChild.modeDt) ) {
						aVoLoanDetRow["ModeDt"] = System.DBNull.Value;
					} else {
						aVoLoanDetRow["ModeDt"] = vLoanDetChild.modeDt;
					}

					aVoLoanDetRow["PayeeName"] = vLoanDetChild.payeeName == null ? string.Empty : vLoanDetChild.payeeName;

					// Handle Dr/Cr
					if ( vLoanDetChild.drcrType == 1 ) {
						// With drcrType 1 and a type other than "#30", the sign picks the side:
						// amount 50 gives Dr 50, Cr 0; amount -50 gives Dr 0, Cr 50. With "#30"
						// the signed amount goes to Dr as is, so -50 stays Dr -50.
						if (vcTypeID == "#30"){
							aVoLoanDetRow["Dr"] = vLoanDetChild.amount;
							aVoLoanDetRow["Cr"] = 0;
						} else {
							aVoLoanDetRow["Dr"] = vLoanDetChild.amount > 0 ? vLoanDetChild.amount: 0;
							aVoLoanDetRow["Cr"] = vLoanDetChild.amount < 0 ? Math.Abs(vLoanDetChild.amount) : 0;
						}						
					} else {
						// Mirror of the case above for any other drcrType: amount 50 gives Cr 50,
						// -50 gives Dr 50; with "#30" the signed amount goes to Cr.
						if (vcTypeID == "#30"){
							aVoLoanDetRow["Dr"] = 0;
						aVoLoanDetRow["Cr"] = vLoanDetChild.amount;
						} else {
							aVoLoanDetRow["Dr"] = vLoanDetChild.amount < 0  ? Math.Abs(vLoanDetChild.amount) : 0;
							aVoLoanDetRow["Cr"] = vLoanDetChild.amount > 0 ? vLoanDetChild.amount: 0;
						}
					}				

					aVoLoanDetRow["ElementOrd"] = vLoanDetChild.elementOrd;
					
					if ( string.IsNullOrEmpty(vLoanDetChild.taxRefId) ) {
						aVoLoanDetRow["TaxRefId"] = System.DBNull.Value;
					} else {
						aVoLoanDetRow["TaxRefId"] = vLoanDetChild.taxRefId;
					}

					if ( string.IsNullOrEmpty(vLoanDetChild.tAcmastID) ) {
						aVoLoanDetRow["TAcmastId"] = System.DBNull.Value;
					} else {
						aVoLoanDetRow["TAcmastId"] = vLoanDetChild.tAcmastID;
					}
					
					aVoLoanDetRow["TaxRate"] = vLoanDetChild.taxRate;
					// Running position of the entry; prepareLoanVoucher sorts by it within each
					// ElementOrd.
					aVoLoanDetRow["Slno"] = slNo;

				}
			}

			// Remove Voucher Data
			dRows = myParaDS.Tables["VoLoanDet"].Select("VomastId ='" + vLoanDet.voMastID + "' And PostFlag = 0");
			// Sweep step: rows of this master that no entry matched still carry PostFlag 0 and are
			// deleted through TableHelper.
			if ( dRows.Length > 0 ) {		
				TableHelper.deleteRows(dRows);
			}

			// Needs a primary key on Vomast; the row supplies Dt and drcrtype to the tax step and
			// is handed to prepareLoanVoucher.
			DataRow dr = myParaDS.Tables["Vomast"].Rows.Find(vLoanDet.voMastID);

			if ( processSTax ) {
				ServiceTax objST = new ServiceTax();
				// Runs after the sweep, so the tax step sees only the final detail rows, and
				// before the voucher rebuild, so the rebuild reads the table as the tax step
				// leaves it.
				objST.autoFillServiceTax(myParaDS.Tables["VoLoanDet"],vLoanDet.voMastID,dr["Dt"].ToString(),Settings.locationInfo.locationID ,"LOAN","#GSTW",Settings.locationInfo.statecode,objST.getRoundOffType(),int.Parse(dr["drcrtype"].ToString()));
				
			}
			
			
			if (isUpdateVoucher){
				prepareLoanVoucher(myParaDS,dr,excludeZeroAmount);
			}			
		}

		/// <summary>
		/// Shortcut that drops detail rows whose Dr and Cr are both zero.
		/// </summary>
		public void prepareLoanVoucher( DataSet myParaDS, DataRow myActiveVoMastRow )
		{
			this.prepareLoanVoucher(myParaDS,myActiveVoMastRow,true);			
		}

		// Based on VoLoanDet, Fill Corresponding Voucher
		public void prepareLoanVoucher( DataSet myParaDS, DataRow myActiveVoMastRow, bool excludeZeroAmount ) 
		{
			// Both values are copied into every voucher row built below.
			object voMastID = myActiveVoMastRow["VoMastId"]; 
			object voTrTypeID = myActiveVoMastRow["VoTrTypeId"];

			string vcTypeID = string.Empty;
			if ( ! myParaDS.Tables["Billmast"].Rows[0].IsNull("VcTypeId") ) {
				vcTypeID = myParaDS.Tables["Billmast"].Rows[0]["VcTypeId"].ToString();
			}

			
			// excludeZeroAmount : Should be true for Journal / Contra

			removeVoucherRows(myParaDS.Tables["Voucher"],voMastID.ToString());
			// Rows without an account never produce a voucher; with excludeZeroAmount, rows with
			// Dr and Cr both zero are left out as well.
			string criteria = "VoMastId ='" + voMastID + "' AND AcmastId IS NOT NULL";
			if ( excludeZeroAmount ) {
				criteria += " AND (Cr <> 0 Or Dr <> 0)";
			}		
			
			// Sorted by ElementOrd descending, then slno; grouping below merges only adjacent
			// rows, so this order decides which rows share a voucher.
			DataRow[] dRows = myParaDS.Tables["VoLoanDet"].Select(criteria,"ElementOrd DESC,slno");

			// Reset Voucher Id we are about to create 
			if ( dRows.Length > 0 ) {
				int FillFlag = 0;
				DataRow aVoucherRow = null;
				DataRow activeRow;
				object limitAcMastId, limitHeadId, limitSubId;
				decimal crAmt, drAmt, diffAmt;
				
				int rowCount = 0;
				int drcrType = int.Parse(myActiveVoMastRow["DrCrType"].ToString());
				decimal diffAmount = myActiveVoMastRow["DiffAmount"] == System.DBNull.Value ? 0 : decimal.Parse(myActiveVoMastRow["DiffAmount"].ToString());
				
				// Each pass creates one voucher row and consumes one or more detail rows by
				// advancing rowCount.
				while ( rowCount < dRows.Length ) {		
					activeRow = dRows[rowCount];
					activeRow["VoucherId"] = System.DBNull.Value;

					drAmt = 0; crAmt = 0;

					aVoucherRow = myParaDS.Tables["Voucher"].NewRow();
					aVoucherRow["VoucherId"] = BusinessHelper.NewPrimaryID("Voucher");
					myParaDS.Tables["Voucher"].Rows.Add(aVoucherRow);
					activeRow["VoucherId"] = aVoucherRow["VoucherId"] ;

					
					// Values 1 to 3 merge adjacent rows; any other value, including DBNull read as
					// 0, gives one voucher per detail row.
					FillFlag = myActiveVoMastRow["FillFlag"] == System.DBNull.Value ? 0 : int.Parse(myActiveVoMastRow["FillFlag"].ToString());

					limitAcMastId = activeRow["AcmastId"]; 
					limitHeadId = activeRow["AcHeadId"];
					limitSubId = activeRow["AcSubId"];

					// Accumulate the amounts for all the rows with same limitation
					switch ( FillFlag ) {
						case 1:
						case 2:
						case 3:
							// The row at rowCount always matches its own keys (DBNull equals
							// DBNull), so each pass consumes at least one row. Example with
							// FillFlag 1 and accounts A, A, B: the first voucher sums both A rows,
							// the next pass builds B.
							while ( rowCount < dRows.Length ) {
								if ( ( FillFlag == 1 ) 
									&& ( dRows[rowCount]["Acmastid"].Equals(limitAcMastId) )
									) {

									// Null Dr or Cr counts as 0; each merged row is tagged with
									// the shared VoucherId.
									drAmt += dRows[rowCount]["Dr"] == System.DBNull.Value ? 0 : decimal.Parse(dRows[rowCount]["Dr"].ToString());
									crAmt += dRows[rowCount]["Cr"] == System.DBNull.Value ? 0 : decimal.Parse(dRows[rowCount]["Cr"].ToString());
									dRows[rowCount]["VoucherId"] = aVoucherRow["VoucherId"] ;
									rowCount++;

								} else if ( ( FillFlag == 2 ) 
									&& ( dRows[rowCount]["Acmastid"].Equals(limitAcMastId) 
									&& dRows[rowCount]["AcHeadId"].Equals(limitHeadId) )
									) {

									drAmt += dRows[rowCount]["Dr"] == System.DBNull.Value ? 0 : decimal.Parse(dRows[rowCount]["Dr"].ToString());
									crAmt += dRows[rowCount]["Cr"] == System.DBNull.Value ? 0 : decimal.Parse(dRows[rowCount]["Cr"].ToString());
									dRows[rowCount]["VoucherId"] = aVoucherRow["VoucherId"] ;
									rowCount++;
									
								} else if ( ( FillFlag == 3 ) 
									&& ( dRows[rowCount]["Acmastid"].Equals(limitAcMastId) 
									&& dRows[rowCount]["AcHeadId"].Equals(limitHeadId) 
									&& dRows[rowCount]["AcSubId"].Equals(limitSubId) )
									) {	
									drAmt += dRows[rowCount]["Dr"] == System.DBNull.Value ? 0 : decimal.Parse(dRows[rowCount]["Dr"].ToString());
									crAmt += dRows[rowCount]["Cr"] == System.DBNull.Value ? 0 : decimal.Parse(dRows[rowCount]["Cr"].ToString());
									dRows[rowCount]["VoucherId"] = aVoucherRow["VoucherId"] ;
									rowCount++;

								} else {
									break;
								}
							}

							break;

						default:
							// One detail row per voucher; VoucherId was already set on it above.
							crAmt = activeRow["Cr"] == System.DBNull.Value ? 0 : decimal.Parse(activeRow["Cr"].ToString());
							drAmt = activeRow["Dr"] == System.DBNull.Value ? 0 : decimal.Parse(activeRow["Dr"].ToString());				
							rowCount++;
							break;
					}	

					aVoucherRow["VoMastId"] = voMastID;
					aVoucherRow["VoTrTypeId"] = voTrTypeID;
					aVoucherRow["AcMastId"] = activeRow["AcmastId"] ;
					
					//For Fill flag 1 Acheadid and Acsubid are not saved
					if ( FillFlag == 1 ) {
						aVoucherRow["AcHeadId"] = System.DBNull.Value;
						aVoucherRow["AcSubId"] = System.DBNull.Value;
					} else if ( FillFlag == 2 ) {
						aVoucherRow["AcHeadId"] = activeRow["AcHeadId"];
						aVoucherRow["AcSubId"] = System.DBNull.Value;
					} else {
						aVoucherRow["AcHeadId"] = activeRow["AcHeadId"];
						aVoucherRow["AcSubId"] = activeRow["AcSubId"];
					}
					
					aVoucherRow["Remark"] = myActiveVoMastRow["Remark"];
					aVoucherRow["CqLeafNo"] = activeRow["CqleafNo"];

					// Tax reference and tax account come from the first row of the group only.
					aVoucherRow["VatClassId"] = activeRow["TaxRefId"];
					aVoucherRow["MandiMastId"] = activeRow["TacmastID"];
					
					// For "#30" the summed sides are kept separately; otherwise they are netted to
					// one side.
					if (vcTypeID == "#30"){
						aVoucherRow["Dr"] = drAmt;
						aVoucherRow["Cr"] = crAmt;
					} else {
						// Example: drcrType 1, drAmt 100, crAmt 30 gives diff 70, so Dr 70, Cr 0.
						// Any other drcrType with crAmt 30 and drAmt 100 gives diff -70, so also
						// Dr 70, Cr 0.
						if ( drcrType == 1 ) {
						diffAmt = drAmt - crAmt;
							aVoucherRow["Dr"] = Math.Abs((diffAmt>0?Math.Abs(diffAmt):0));
							aVoucherRow["Cr"] = Math.Abs((diffAmt<0? Math.Abs(diffAmt) : 0));
					} else {
						diffAmt = crAmt - drAmt;
							aVoucherRow["Dr"] = Math.Abs((diffAmt<0? Math.Abs(diffAmt) : 0));
							aVoucherRow["Cr"] = Math.Abs((diffAmt>0? Math.Abs(diffAmt) : 0));
					}
					}					
										
					// Prefix follows the non-zero side, Dr first; when both sides net to zero it
					// is DBNull.
					if ( decimal.Parse(aVoucherRow["Dr"].ToString()) != 0 ) {
						aVoucherRow["PrefixId"] = "#BY";
					} else if ( decimal.Parse(aVoucherRow["Cr"].ToString()) != 0 ) {
						aVoucherRow["PrefixId"] = "#TO";
					} else {
						aVoucherRow["PrefixId"] = System.DBNull.Value;
					}
					aVoucherRow["LocId"] = myActiveVoMastRow["LocId"]; 

				}

			}
		
		}


		// Remove all the rows with VoMastId from VoucherTable
		private void removeVoucherRows( DataTable voucherTable, string activeVoMastID ) 
		{
			// Called before the rebuild so a voucher master never keeps stale voucher rows next to
			// the new ones.
			DataRow[] dRows = voucherTable.Select("VoMastId ='" + activeVoMastID + "'");			
			if ( dRows.Length > 0 ) {				
				TableHelper.deleteRows(dRows);
			}
		}

		/// <summary>
		/// Delegates to VoucherMidDB with the id unchanged.
		/// </summary>
		public decimal getRebateAmountByBillmastId(string billmastId)
		{
			VoucherMidDB aVoucherMidDB = new VoucherMidDB();
			return aVoucherMidDB.getRebateAmountByBillmastId(billmastId);
		}
		
	}

	/// <summary>
	/// Summary description for VoLoanDetChild.
	/// </summary>
	public class VLoanDetChild
	{
		

		/// <summary>
		/// Key of an existing VoLoanDet row to update; an id that matches no row makes a new row
		/// with a new id.
		/// </summary>
		public string voLoanDetID;
		public string acMastID;
		public string acHeadID;
		public string acSubID;
		public string elementID;
		public int isManualFed;
		public decimal totIssue;
		public decimal dmdOD;
		public decimal dmdCur;
		public string dmdDt;
		public decimal totDmd;
		public decimal amount;
		public string tillDt;
		public int trIntPrince;
		public int issuetype;
		public int isAddRShedl;
		public int isFinalIssue;
		public int pt;
		public int hide;
		public string actionCode;
		public string actionDt;
		public string actionNo;
		public int isMemo;
		public decimal actualDmd;
		/// <summary>
		/// 1 puts a positive amount on Dr; any other value puts it on Cr.
		/// </summary>
		public int drcrType;
		/// <summary>
		/// Voucher building sorts descending on this value before slno.
		/// </summary>
		public int elementOrd;
		public decimal limitCCLAmount;
		public decimal drawCCLAmount;
		public int drawType;
		public string cqMastId;
		public string taxRefId;
		public string tAcmastID;
		public decimal taxRate;
		public string cqLeafNo;
		public decimal modeAmt;
		public string modeDt;
		public string payeeName;

		public VLoanDetChild() {}

	}

	/// <summary>
	/// Summary description for VLoanDetChildRows.
	/// </summary>
	public class VLoanDetChildRows : CollectionBase
	{
		
		/// <summary>
		/// Adds the entry to the end of the list, so it gets the next Slno when written.
		/// </summary>
		public virtual void Add(VLoanDetChild vLoanDetChild) 
		{			
			List.Add(vLoanDetChild);
		}

		/// <summary>
		/// Read-only typed access; casts the stored item back to VLoanDetChild.
		/// </summary>
		public virtual VLoanDetChild this[int Index]
		{
			get { 
				return ((VLoanDetChild)(List[Index])); 
			}
		}
	}

	/// <summary>
	/// Summary description for VoMastChild.
	/// </summary>
	public class VoMastChild
	{
		/// <summary>
		/// One account line of a voucher master: account keys, amount, date text, remark and
		/// grouping flag.
		/// </summary>
		public string acMastID;
		public string acHeadID;
		public string acSubID;
		public decimal amount;
		public string dt;
		public string remark;
		public int fillFlag;
		public int isSecuirtyOut;	

		public VoMastChild() {	}

	}
}
