/*
 * Works out a per-party deduction on interest at a tax rate and records it in in-memory
 * DataTables. One path runs gofillTDS, through calcAndUpdateTDStoVoucher. It scans a party's debit
 * rows in a voucher table and writes VoTDSDet rows. updateCalcedTDStoVoucher then replaces the
 * party's #TD vouchers with one grouped voucher per party. The other path runs
 * fillAndAdjustTDStoIntTrPrinceDs: it calls getTDS for each interest row through
 * fillTDSToSoureTbl, stores results in temporary columns, then rebalances rows whose deduction
 * exceeds their interest. Both paths test a party's prior yearly amounts against getTDSLimitAmount
 * and pick TaxRate or NPTaxRate by whether PANNO holds a value.
 */
using System;
using System.Data;
using SmUtils;
using BusinessRules;
using Share;
using Deposit;
using Mid.DAL;
using Common;

namespace Mid
{
    /// <summary>
    /// Holds no fields; each method creates the TdsDB, Loc or other helper it needs, so results
    /// depend only on the arguments, the tables passed in and Settings.
    /// </summary>
    public class TDS
	{
		/// <summary>
		/// Returns the later of the location's year start and a fixed earliest date, so an earlier
		/// year start is raised to it; both strings go through DateTime.Parse, so an unparsable
		/// year start throws.
		/// </summary>
		public string getTDSFromDt()
		{
			string strTDSFromDt = Settings.locationInfo.yearStartDt;
			string minValidTDSStartDt = "2015/06/01";
			if (DateTime.Parse(strTDSFromDt) < DateTime.Parse(minValidTDSStartDt))
			{
				strTDSFromDt = minValidTDSStartDt;
			}
			return strTDSFromDt;
		}
		/// <summary>
		/// Limit a party's amounts must reach before any deduction is made. Only limitflag 1 with
		/// dt on or after fy2018Start gets 50000; limitflag 1 before it and every other flag value
		/// get 10000. Example: flag 1 past the cutoff gives 50000, flag 0 on the same date gives
		/// 10000.
		/// </summary>
		private decimal getTDSLimitAmount(int limitflag, DateTime dt)
		{
			if (limitflag == 1)
			{
				DateTime fy2018Start = new DateTime(2018, 4, 1);
				if (dt >= fy2018Start)
					return new decimal(50000);
				else
				return new decimal(10000);
			}
			else
			{
				return new decimal(10000);
			}
		}
        /// <summary>
        /// Account id stamped on generated deduction vouchers and used again to find and delete
        /// them in updateCalcedTDStoVoucher; it differs from the getTDSDpIntAcmastID account used
        /// by fillTDSToSoureTbl and reverse entries.
        /// </summary>
        private string getTDSAcmastID()
        {
            return "#TD";
        }
        public string getTDSDpIntAcmastID()
		{
			return "#1101";
		}

		public DataSet getTDSRateList()
		{
			TdsDB tdsDB = new TdsDB();
			return tdsDB.getTDSRateList();
		}

		/// <summary>
		/// dt is cleaned before the lookup; insertupdateTDSRiverseEntry uses the returned rate on
		/// reverse rows.
		/// </summary>
		public decimal getLastTDSCrRate(string acsubid, string dt)
		{
			dt = Utility.CleanDate(dt);
			TdsDB tdsDB = new TdsDB();
			return tdsDB.getLastTDSCrRate(acsubid, dt);
		}
		/// <summary>
		/// Callers turn the first table's AcHeadId column into an IN-list body with
		/// BusinessHelper.getInListString.
		/// </summary>
		private DataSet getLinkedCtrlAcList(string acmastID)
		{
			TdsDB tdsDB = new TdsDB();
			DataSet ds = tdsDB.getLinkedCtrlAcList(acmastID);
			return ds;
		}

		/// <summary>
		/// Sum of #INT-NORMAL interest paid to partymastId from getTDSFromDt through date, plus
		/// opening interest from every location whose books began after the year start, leaving out
		/// #SB and #CA account types there.
		/// </summary>
		public decimal getTotalCurYrPaidIntByCustomerID(string partymastId, string date, string excludeBillmastid)
		{
            string milestoneDt = getTDSFromDt();
			date = Utility.CleanDate(date);
            string filterString = "Elementid ='#INT-NORMAL' AND partymastid ='" + partymastId + "'" +
                " AND VoDt >='" + milestoneDt + "' AND " +
                " VoDt <='" + date + "'";
            // A null or empty excludeBillmastid adds no bill clause, so every bill counts.
            if (excludeBillmastid != null && excludeBillmastid != string.Empty)
            {
                filterString = filterString + " AND BillmastId <>'" + excludeBillmastid + "'";
            }
			DpInterest dpInterest = new DpInterest();
			decimal retVal = dpInterest.getTotalPaidInterest(filterString);

			Loc locbr = new Loc();
			// Each location whose BookBeginDT is after the year start adds its opening interest;
			// with no such locations the result is just the voucher total.
			DataSet locds = locbr.getAllLocations("BookBeginDT >'"+Settings.locationInfo.yearStartDt+"'");
			if (locds != null && locds.Tables[0].Rows.Count > 0)
			{
				foreach (DataRow dr in locds.Tables[0].Rows)
				{
					retVal = retVal + getTotOpCurYrPaidInt(partymastId, dr["LocSecId"].ToString(), dr["BookBeginDT"].ToString(),"DepositViewAll.AcActId NOT IN('#SB','#CA')");
				}
			}
			return retVal;
		}

		/// <summary>
		/// Opening interest for one party at one location: deposits whose IntFromDt is before the
		/// location's book start, summed by TdsDB up to the day before that start.
		/// </summary>
		private decimal getTotOpCurYrPaidInt(string partymastid, string locid, string bookbegindt, string extrafilterstring)
		{
			bookbegindt = Utility.CleanDate(bookbegindt);
            string filterString = "DepositViewAll.Partymastid ='" + partymastid + "' AND DepositViewAll.LocId ='" + locid + "' AND DepositViewAll.IntFromDt <'"+bookbegindt+"'";
            // extrafilterstring is appended as it stands, so it must already be a valid expression
            // using the DepositViewAll prefix.
            if (extrafilterstring != null && extrafilterstring != string.Empty)
                filterString = filterString + " AND " + extrafilterstring;
            TdsDB tdsDB = new TdsDB();
			DateTime intCalcFromDt = DateTime.Parse(bookbegindt);
			// The day before the book start is sent, so the book start day itself is not counted
			// here; a BookBeginDT of day 10 is passed as day 9.
			intCalcFromDt = intCalcFromDt.AddDays(-1);
			decimal opPaidInt = tdsDB.getTotOpTDSIntInt(filterString, Utility.CleanDate(intCalcFromDt.ToString()), Settings.locationInfo.yearStartDt);
			return opPaidInt;
		}

		/// <summary>
		/// Opening interest at one location for the given heads, for the party or any party whose
		/// PriPartyMastId is it, up to the day before baldate. A null list returns 0 without
		/// querying; the list must already be an IN-list body.
		/// </summary>
		private decimal getTotOpTDSInt(string partymastid, string locid, string acparentidInList, string baldate)
		{
			if (acparentidInList == null) return new decimal(0);

            string filterString = "VoTDSOP.LocId ='" + locid + "' AND VoTDSOP.AcParentId IN(" + acparentidInList+")";

            filterString = filterString + " AND (Partymast.PartyMastId ='" + partymastid + 
                "' OR PartyMast.PriPartyMastId ='" + partymastid+"')";

            //send balance date -1
            TdsDB tdsDB = new TdsDB();
			// baldate must parse as a date; shifting back one day keeps the book start day out of
			// the opening figure.
			DateTime dt = DateTime.Parse(baldate);
			dt = dt.AddDays(-1);
			baldate = Utility.CleanDate(dt.ToString());
            return tdsDB.getTotOpTDSInt(filterString, baldate, Settings.locationInfo.yearStartDt);
		}
		/// <summary>
		/// Same filter and one-day shift as getTotOpTDSInt, but asks TdsDB.getTotOpTDS;
		/// isTDSDeducted treats any positive result as a deduction already made.
		/// </summary>
		private decimal getTotOpTDS(string partymastid, string locid, string acparentidInList, string baldate)
		{
			if (acparentidInList == null) return new decimal(0);

            string filterString = "VoTDSOP.LocId ='" + locid + "' AND VoTDSOP.AcParentId IN(" + acparentidInList+")";

            filterString = filterString + " AND (Partymast.PartyMastId ='" + partymastid +
                "' OR PartyMast.PriPartyMastId ='" + partymastid+"')";

            //send balance date -1
            TdsDB tdsDB = new TdsDB();
			DateTime dt = DateTime.Parse(baldate);
			dt = dt.AddDays(-1);
			baldate = Utility.CleanDate(dt.ToString());
            return tdsDB.getTotOpTDS(filterString, baldate, Settings.locationInfo.yearStartDt);
		}

		/// <summary>
		/// Prior debit amount for a party on acmastid's linked heads between fromdt and todt, plus
		/// opening amounts from each location whose books began after the year start. gofillTDS and
		/// getTDS compare this running total against the limit.
		/// </summary>
		public decimal getTotTDSAcLinkedDRAmount(string partymastid, string acmastid, string acheadidlist, string fromdt,
			string todt, DataSet allLocDS, string excludeBillmastid)
		{
			// With no list passed in, it is built from the linked control accounts; if still empty
			// there are no heads to sum and 0 is returned.
			if (string.IsNullOrEmpty(acheadidlist))
			{
				DataSet ds = getLinkedCtrlAcList(acmastid);
				acheadidlist = BusinessHelper.getInListString(ds.Tables[0], "AcHeadId");
			}
			if (string.IsNullOrEmpty(acheadidlist)) return new decimal(0);

			// An empty fromdt falls back to the clamped start from getTDSFromDt.
			if (string.IsNullOrEmpty(fromdt))
			{
				fromdt = getTDSFromDt();
			}
			string filterString = "VoTDSLinked.Acmastid ='" + acmastid + "' AND VoTDSLinked.AcHeadId IN(" + acheadidlist + ") AND VoTDSLinked.Dt >='" + Utility.CleanDate(fromdt) +
				"' AND VoTDSLinked.DT <='" + Utility.CleanDate(todt) + "'";
			if (!string.IsNullOrEmpty(excludeBillmastid))
			{
				filterString = filterString + " AND VoTDSLinked.Billmastid <>'" + excludeBillmastid + "'";
			}
			filterString = filterString + " AND (PartyMast.PartymastId ='" + partymastid +
				"' OR PartyMast.PriPartyMastId ='" + partymastid + "')";

			TdsDB tdsDB = new TdsDB();
			decimal retVal = tdsDB.getTotTDSAcLinkedDRAmount(filterString);
			// Locations are fetched only when the caller passed none, so gofillTDS can load them
			// once and reuse them for every row.
			if (allLocDS == null)
			{
				Loc br = new Loc();
				allLocDS = br.getAllLocations("BookBeginDT >'" + Settings.locationInfo.yearStartDt + "'");
			}
			if (allLocDS != null && allLocDS.Tables[0].Rows.Count > 0)
			{
				foreach (DataRow dr in allLocDS.Tables[0].Rows)
				{
					retVal = retVal + getTotOpTDSInt(partymastid, dr["LocSecId"].ToString(), acheadidlist, dr["BookBeginDT"].ToString());
				}
			}
			return retVal;
		}

		/// <summary>
		/// True when a deduction is already recorded for the party on the linked heads between
		/// fdate and tdate, checked first in vouchers and then in each location's opening figures.
		/// With an empty head list it returns false without querying.
		/// </summary>
		private bool isTDSDeducted(string partymastid, string acmastid, string fdate, string tdate, 
			string acheadidlist, DataSet allLocDS, string excludeBillmastid)
		{
			bool retVal = false;
			fdate = Utility.CleanDate(fdate);
			tdate = Utility.CleanDate(tdate);
			if (string.IsNullOrEmpty(acheadidlist))
			{
				DataSet ds = getLinkedCtrlAcList(acmastid);
				acheadidlist = BusinessHelper.getInListString(ds.Tables[0], "AcHeadId");
			}
			if (!string.IsNullOrEmpty(acheadidlist))
			{
				string filterString = "VoTDS.Acmastid ='" + acmastid + "' AND VoTDS.AcHeadId IN(" + acheadidlist + ") AND VoTDS.Dt >='" + 
					fdate + "' AND VoTDS.DT <='" + tdate + "'";
				
				if (!string.IsNullOrEmpty(excludeBillmastid))
				{
					filterString = filterString + " AND VoTDS.Billmastid <>'"+excludeBillmastid+"'";
				}
				filterString = filterString + " AND (VoTDS.PartymastId ='" + partymastid +
					"' OR VoTDS.PriPartyMastId ='" + partymastid + "')";

				TdsDB tdsDB = new TdsDB();
				decimal tdsNparmittedDRAmount = tdsDB.getTDSDeductedAmount(filterString);
				// A positive voucher amount is enough, so the location loop is skipped.
				if (tdsNparmittedDRAmount > 0)
				{
					retVal = true;
					return retVal;
				}
				if (allLocDS == null)
				{
					Loc br = new Loc();
					allLocDS = br.getAllLocations("BookBeginDT >'" + Settings.locationInfo.yearStartDt + "'");
				}
				if (allLocDS != null && allLocDS.Tables[0].Rows.Count > 0)
				{
					foreach (DataRow dr in allLocDS.Tables[0].Rows)
					{
						// Stops at the first location with a positive opening deduction.
						tdsNparmittedDRAmount = getTotOpTDS(partymastid, dr["LocSecId"].ToString(), acheadidlist, dr["BookBeginDT"].ToString());
						if (tdsNparmittedDRAmount > 0)
						{
							retVal = true;
							break;
						}
					}
				}
			}
			return retVal;
		}

		/// <summary>
		/// A deduction applies to an account pair only when TdsDB finds a group id for it; the id
		/// comes back through strItVatGrpID and selects the tax properties, and a null or empty id
		/// means no deduction.
		/// </summary>
		private bool isCalcTDS(string acmastid, string acheadid, out string strItVatGrpID)
		{
			bool retVal = false;
			TdsDB tdsDB = new TdsDB();
			strItVatGrpID = tdsDB.getItVatGrpID(acmastid, acheadid);
			if (strItVatGrpID != null && strItVatGrpID != string.Empty)
			{
				retVal = true;
			}
			return retVal;
		}

        /// <summary>
        /// Fills the temporary deduction columns, party by party. For an untagged row it selects
        /// all the party's rows with positive interest and calls getTDS on each in turn. The first
        /// call passes the party's other interest so the limit test sees the whole group; after one
        /// row gets a deduction the rest count as already deducted.
        /// </summary>
        public void fillTDSToSoureTbl(DataSet outputds, string date, string intcolName)
        {
            if (string.IsNullOrEmpty(intcolName))
            {
                intcolName = "TOTINTAMT";
            }
            DataRow[] drDps;
            string partymastId = null;

            string tdsAcMastId = getTDSDpIntAcmastID();
            DataSet dataSetForTDS = null;

            string partyKey;

            foreach (DataRow souceRow in outputds.Tables[0].Rows)
            {
                if (souceRow.RowState == DataRowState.Deleted) continue;
                // Rows finished in an earlier party group are skipped; int.Parse needs a number
                // here, so each row's TDSFlag must hold one before this runs.
                if (int.Parse(souceRow["TDSFlag"].ToString()) == 1) continue;
                // The primary party id groups joint holders; rows with no PriPartyMastId group
                // under their own PartyMastId.
                partymastId = souceRow.IsNull("PriPartyMastId") ? souceRow["PartyMastId"].ToString() :
                    souceRow["PriPartyMastId"].ToString();
                partyKey = "(Partymastid ='" + partymastId + "' OR PriPartymastid ='" + partymastId + "')";

                // Only rows with interest above zero take part; zero rows keep empty deduction
                // columns.
                drDps = outputds.Tables[0].Select(partyKey + " AND " + intcolName + "> 0");
                bool allParentUpdated = false;
                bool doTDSCalc = true;
                foreach(DataRow dr in drDps)
                {
                    if (dr.RowState == DataRowState.Deleted) continue;
                    if(doTDSCalc==false)break;
                    decimal tdsSourceAmt = decimal.Parse(dr[intcolName].ToString());
                    decimal prevTDSPaidAmt;
                    // Example: a party with rows of 6000 and 5000; for the 6000 row the sum is
                    // 11000, so prevTDSPaidAmt is 5000 and getTDS tests 6000 plus 5000 plus prior
                    // amounts against the limit.
                    if (!allParentUpdated)
                    {
                        object totTDSIntObj = outputds.Tables[0].Compute("SUM(" + intcolName + ")", partyKey);
                        decimal sumTDSAmt = totTDSIntObj == DBNull.Value ? new decimal(0) : decimal.Parse(totTDSIntObj.ToString());
                        prevTDSPaidAmt = sumTDSAmt - tdsSourceAmt;
                    }
                    else
                    {
                        // Once a row got a deduction the party is past the limit, so later rows
                        // pass no other amount and allParentUpdated true, making getTDS apply the
                        // rate to the row alone.
                        prevTDSPaidAmt = new decimal(0);
                    }
                    
                    dataSetForTDS = getTDS(
                                    partymastId, tdsAcMastId, dr["Acparentid"].ToString(), date,
                                    tdsSourceAmt,prevTDSPaidAmt, allParentUpdated);
                    // A null or empty result stops this party's remaining rows; rows left without
                    // TDSFlag 1 restart the party's group when the outer loop reaches them.
                    if (dataSetForTDS == null || dataSetForTDS.Tables[0].Rows.Count == 0)
                    {
                        doTDSCalc = false;
                    }
                    else
                    {
                        DataRow rowforTDS = dataSetForTDS.Tables[0].Rows[0];
                        dr["TdsAcmastID"] = rowforTDS["TdsAcMastId"];
                        dr["TdsVatClassId"] = rowforTDS["VatClassId"];
                        dr["TdsItVatGrpId"] = rowforTDS["ItVatGrpID"];
                        dr["TDSRemark"] = rowforTDS["TDSRemark"];

                        dr["OPDRCR"] = rowforTDS["OPDRCR"];
                        dr["CURDRCR"] = rowforTDS["CURDRCR"];
                        dr["Tdsamt"] = rowforTDS["amt"];
                        dr["TdsRATE"] = rowforTDS["RATE"];
                        // Interest left after the deduction: 6000 interest with a 600 deduction
                        // leaves 5400.
                        dr["TotIntPay"] = tdsSourceAmt - decimal.Parse(rowforTDS["Amt"].ToString());
                        dr["TDSFlag"] = 1;
                        allParentUpdated = true;
                    }
                }
            }
        }


		/// <summary>
		/// Deletes existing #TD rows on the deduction account, for one party when partymastID is
		/// given. Then it groups VoTDSDet rows with Flag 0, positive TDSCr and R null or 0 by
		/// PartyMastId. Each group gets one voucher pair for its summed TDSCr, and the total
		/// inserted is returned.
		/// </summary>
		private decimal updateCalcedTDStoVoucher(DataTable voucherTbl, DataTable vomastTbl, DataTable voTDSDetTbl,
			string partymastID, string dt)
		{
			string tdsAcmastID = getTDSAcmastID();
            string filterString = "Acmastid ='" + tdsAcmastID + "' AND VatClassId ='#TD'";
			if (!string.IsNullOrEmpty(partymastID))
			{
				filterString = filterString + " AND MandiMastId ='" + partymastID + "'";
			}
			// Deleting first keeps a second run over the same tables from adding the vouchers
			// twice.
			DataRow []voTDSdr =voucherTbl.Select(filterString);
			if (voTDSdr.Length > 0)
			{
				SmUtils.TableHelper.deleteRows(voTDSdr);
			}

            filterString = "Flag = 0 AND TDSCr>0 AND (R IS NULL OR R = 0)";
			if (!string.IsNullOrEmpty(partymastID))
			{
				filterString = filterString + " AND PartyMastId ='" + partymastID + "'";
			}
			DataSetHelper dsh = new DataSetHelper();
			string strcolumnnametosum = "SUM(TDSCr) TDSCr,TDSRemark,PartyMastId";
			DataTable workTable =
				dsh.SelectGroupByInto("VoTDSDetSummary", voTDSDetTbl, strcolumnnametosum, filterString, "PartyMastId");
			
			decimal totcalctdsamt=new decimal(0);
			if (workTable != null && workTable.Rows.Count > 0)
			{
				foreach (DataRow dr in workTable.Rows)
				{
					insertTDSVoucher(voucherTbl, vomastTbl, dr["partymastID"].ToString(), dt,
						decimal.Parse(dr["TDSCr"].ToString()), dr["TDSRemark"].ToString());
					totcalctdsamt = totcalctdsamt + decimal.Parse(dr["TDSCr"].ToString());
				}
			}
			return totcalctdsamt;
		}

		/// <summary>
		/// Copies one filled source row's temporary columns into a new VoTDSDet row with a fresh
		/// id; only TdsCr carries the amount. No existing row is checked, so each call adds a row.
		/// </summary>
		public void insertVoTDSDet(DataTable voTDSDetTbl, string vomastid, string partymastid,
						string acmastid, string acheadid, string acsubid, DataRow sourceRow)
		{
			DataRow dr = voTDSDetTbl.NewRow();
			dr["VoTDSDetID"] = BusinessHelper.NewPrimaryID("VOTDSDET");
			dr["AcmastId"] = acmastid;
			dr["AcHeadId"] = acheadid;
			dr["AcSubId"] = acsubid;
			dr["OpDrCr"] = sourceRow["OPDRCR"];
			dr["CurDrCr"] = sourceRow["CURDRCR"];
			dr["TdsDr"] = 0;

            dr["TdsCr"] = sourceRow["Tdsamt"];
            dr["Rate"] = sourceRow["TdsRATE"];
            dr["ItVatGrpId"] = sourceRow["TdsItVatGrpId"];
			dr["VoMastId"] = vomastid;
			dr["PartyMastId"] = partymastid;
			voTDSDetTbl.Rows.Add(dr);
		}

		
		/// <summary>
		/// Adds a master row and one matching voucher line, each with a new id, crediting amount to
		/// the deduction account as #GENRECEIPT with the party in MandiMastId.
		/// </summary>
		public void insertTDSVoucher(DataTable voucherTbl, DataTable vomastTbl, string partymastid, 
			string dt, decimal amount, string remark)
		{
			DataRow voTDSVomaster = vomastTbl.NewRow();
			voTDSVomaster["VomastId"] = BusinessHelper.NewPrimaryID("Vomast");
			voTDSVomaster["AcmastId"] = getTDSAcmastID();
			voTDSVomaster["Dt"] = dt;
			voTDSVomaster["DrCrType"] = 2;
			voTDSVomaster["Amount"] = amount;
			voTDSVomaster["VoTrTypeId"] = "#GENRECEIPT";
			
			// LocId is set only for core-bank companies; otherwise both rows carry whatever the
			// new master row holds.
			if (Settings.companyInfo.isCoreBank)
				voTDSVomaster["LocId"] = Settings.companyInfo.ActivePHID;

			voTDSVomaster["remark"] = remark;
			vomastTbl.Rows.Add(voTDSVomaster);

			DataRow voTDSVoucher = voucherTbl.NewRow();
			voTDSVoucher["VoucherId"] = BusinessHelper.NewPrimaryID("Voucher");
			// The line reuses the master's id, account, type, location and remark so the pair
			// stays consistent.
			voTDSVoucher["VoMastId"] = voTDSVomaster["VomastId"];
			voTDSVoucher["PrefixId"] = "#TO";
			voTDSVoucher["AcMastId"] = voTDSVomaster["AcmastId"];
			voTDSVoucher["VoTrTypeId"] = voTDSVomaster["VoTrTypeId"];
			voTDSVoucher["Dr"] = 0;
			voTDSVoucher["Cr"] = amount;
			voTDSVoucher["LocId"] = voTDSVomaster["LocId"];
			// #TD on the deduction account with MandiMastId is the key updateCalcedTDStoVoucher
			// uses to find and delete these rows.
			voTDSVoucher["VatClassId"] = "#TD";
			voTDSVoucher["MandiMastId"] = partymastid;
			voTDSVoucher["remark"] = voTDSVomaster["Remark"];
			voucherTbl.Rows.Add(voTDSVoucher);
		}

		/// <summary>
		/// Order matters: gofillTDS writes the detail rows that updateCalcedTDStoVoucher then
		/// groups into vouchers; the result is the total deduction posted.
		/// </summary>
		public decimal calcAndUpdateTDStoVoucher(string billmastid, string partymastid, DataTable voucherTbl, DataTable vomastTbl, DataTable voTDSDetTbl, string date)
		{
			gofillTDS(billmastid, partymastid, voucherTbl, vomastTbl, voTDSDetTbl, date);
			return updateCalcedTDStoVoucher(voucherTbl, vomastTbl, voTDSDetTbl, partymastid, date);
		}

		/// <summary>
		/// Parties whose OrgTypeId is one of the two listed ids are exempt; every other id,
		/// including an empty one, is liable.
		/// </summary>
		public bool isValidOrgType(string orgTypeID)
		{
			if (orgTypeID == "#COOPSOCIETIES" || orgTypeID == "#SOUHARDASOC")
			{
				return false;
			}
			return true;
		}
		
		/// <summary>
		/// Computes the deduction for a party's debit rows and writes or removes one VoTDSDet row
		/// per VomastId. It returns early when deductions are off, the date is before getTDSFromDt,
		/// or a form is received. The group id, tax properties and linked heads carry over from the
		/// previous row and are refetched only on change. Once the limit test fails, buildTDSFlag
		/// stops every later row.
		/// </summary>
		private void gofillTDS(string billmastid, string partymastID, DataTable voucherTbl, DataTable vomastTbl, DataTable voTDSDetTbl, string date)
		{
			if (!Settings.generalSetting.isTDSEnabled) return;
			
			string milestoneDt = getTDSFromDt();
			// date is parsed before CleanDate, so it must already parse.
			if (DateTime.Parse(date) < DateTime.Parse(milestoneDt))
			{
				return;
			}
			date = Utility.CleanDate(date);
			TDSDocM tdsdocM = new TDSDocM();
			bool isFormReceivedflag = tdsdocM.isFormReceived(partymastID, null, date);
			if (isFormReceivedflag) return;


			// Source rows are the party's debit lines whose AcmastId differs from AcHeadId.
			DataRow []voTDSSourceTBl = voucherTbl.Select("MandiMastId ='" + partymastID + 
				"' AND AcmastId <> AcHeadId AND DR >0","MandiMastId");
			if (voTDSSourceTBl.Length > 0)
			{
                string tdsAcmastID = null;
				string strLinkedAcheadList = null;

				bool isCalcTDSFlag = false;
				bool isTDSDeductedFlag = false;
				bool buildTDSFlag = true;

				object prevAcmastId = null;
				object prevAcheadId = null;
				string itvatgrptoupdate = null;
				DataSet tdsTaxPropertiesDS = null;
				DataSet linkedDS = null;
				DataSet tdsGroupDS =null;
				DataRow rowTDSGroup = null;
                decimal rate;
				decimal prevTotCalcedTDS;
				decimal amt;
                decimal tdsIntSum = new decimal(0);

                Share.PartyMast partyBr = new Share.PartyMast();
				Loc br = new Loc();
                TdsDB tdsDB = new TdsDB();
                // Loaded once and handed to the helpers so locations are not fetched per row.
                DataSet allLocDS = br.getAllLocations("BookBeginDT >'" + Settings.locationInfo.yearStartDt + "'");
				
				int limitflag = 0;
				if (!isFormReceivedflag)
				{
					tdsGroupDS = partyBr.getPartyTDSProperty(partymastID);
					// getPartyTDSProperty must return a row, since Rows[0] is read with no count
					// check.
					if (tdsGroupDS.Tables[0].Rows[0].IsNull("BirthDt") == false)
					{
						ConfigMast confmast = new ConfigMast();
						int minSrCitizenAge = (int)confmast.getConfigNByID("#CM401");

						int partyAge = BusinessHelper.calcAge(tdsGroupDS.Tables[0].Rows[0]["BirthDt"]);

						// A zero or negative config value turns the age rule off; otherwise a
						// party at or above that age gets limitflag 1.
						if (minSrCitizenAge > 0 && partyAge >= minSrCitizenAge)
						{
							limitflag = 1;
						}
					}
				}
                decimal limitedAmount = getTDSLimitAmount(limitflag, DateTime.Parse(date));
				foreach (DataRow dr in voTDSSourceTBl)
				{
					if (dr.RowState == DataRowState.Deleted) continue;
					// Any earlier #TD tag is cleared, so the row is tagged again only if this run
					// counts it.
					dr["VatClassId"] = DBNull.Value;

					if (!isValidOrgType(tdsGroupDS.Tables[0].Rows[0]["OrgTypeId"].ToString())) continue;

					if (isFormReceivedflag || dr.IsNull("AcHeadId") || ! buildTDSFlag )
					{
						continue;
					}

                    // isCalcTDS runs only when the account pair differs from the previous row;
                    // otherwise the earlier flag and group id in tdsAcmastID are reused.
                    if (prevAcmastId == null || prevAcheadId == null ||
                        (!(prevAcmastId.Equals(dr["AcMastId"]) && prevAcheadId.Equals(dr["AcHeadId"]))))
					{
						tdsAcmastID = null;
						isCalcTDSFlag = isCalcTDS(dr["AcmastId"].ToString(), dr["AcHeadId"].ToString(), out tdsAcmastID);
					}

					if (isCalcTDSFlag)
					{
						if (!isFormReceivedflag)
						{
							// Tax properties are refetched only when the group id changed since
							// the last row.
							if((itvatgrptoupdate == null || ! itvatgrptoupdate.Equals(tdsAcmastID)))
							{
								tdsTaxPropertiesDS = tdsDB.getTDSTaxProperties(tdsAcmastID, date, "#ALL");
							}
							if(tdsTaxPropertiesDS == null || tdsTaxPropertiesDS.Tables[0].Rows.Count == 0)
								continue;
                            rowTDSGroup = tdsTaxPropertiesDS.Tables[0].Rows[0];

                            // Linked heads depend only on AcmastId, so they are refetched when it
                            // changes; accounts with none are skipped below.
                            if ((prevAcmastId == null || !prevAcmastId.Equals(dr["Acmastid"])))
                            {
                                linkedDS = getLinkedCtrlAcList(dr["Acmastid"].ToString());
                                strLinkedAcheadList = BusinessHelper.getInListString(linkedDS.Tables[0], "AcHeadId");
                            }
							if (linkedDS == null || linkedDS.Tables[0].Rows.Count == 0)
								continue;

							// Once true, isTDSDeductedFlag stays true for the rest of the party's
							// rows.
							if (!isTDSDeductedFlag)
							{
								isTDSDeductedFlag = isTDSDeducted(partymastID, dr["AcmastId"].ToString(), getTDSFromDt(), date,
									strLinkedAcheadList, allLocDS, billmastid);
							}

							// Example: TaxRate 10 and NPTaxRate 20 give 10 when PANNO holds a
							// value and 20 when it is null or empty.
							if (tdsGroupDS.Tables[0].Rows[0].IsNull("PANNO") || tdsGroupDS.Tables[0].Rows[0]["PANNO"].ToString() ==string.Empty)
							{
								rate = decimal.Parse(rowTDSGroup["NPTaxRate"].ToString());
							}
							else
							{
								rate = decimal.Parse(rowTDSGroup["TaxRate"].ToString());
							}

							amt = decimal.Parse(dr["Dr"].ToString());
							if (isTDSDeductedFlag)
							{
								// A deduction already exists, so the rate applies to this row
								// alone: 8000 at 10 gives 800.
								tdsIntSum = amt * rate / 100;
                                prevTotCalcedTDS = new decimal(0);

							}
							else
							{
                                // The prior linked amount for the year, leaving out billmastid's
                                // own rows.
                                prevTotCalcedTDS = getTotTDSAcLinkedDRAmount(partymastID, dr["AcmastId"].ToString(), strLinkedAcheadList, getTDSFromDt(),
									date, allLocDS, billmastid);

                                // Tagging the row #TD makes the Compute below count it along with
                                // the party's earlier tagged rows.
                                dr["VatClassId"] = "#TD";
                                object tdsIntDrObj = voucherTbl.Compute("SUM(DR)", "VatClassId ='#TD' AND MandiMastId ='" + partymastID + "'");
                                decimal tdsIntDr = tdsIntDrObj == DBNull.Value ? new decimal(0) : decimal.Parse(tdsIntDrObj.ToString());
                                // Example: limit 10000, prior 4000 and this row's DR 7000 as the
                                // only tagged debit give 11000, so tdsIntSum is (4000 + 7000) * 10
                                // / 100 = 1100.
                                if (prevTotCalcedTDS +tdsIntDr >= limitedAmount)
                                {
                                    tdsIntSum = (prevTotCalcedTDS + amt) * rate / 100;
                                    isTDSDeductedFlag = true;
                                }
                                else
                                {
                                    // With several source rows, all the party's untagged rows on
                                    // the linked heads are tagged and the test repeats on their
                                    // combined debit, so small rows can reach the limit together.
                                    if (voTDSSourceTBl.Length > 1)
                                    {
                                        DataRow[] drs = voucherTbl.Select("AcmastId ='" + dr["AcmastId"] + "' AND MandiMastId = '" + partymastID +
                                            "' AND AcHeadId IN(" + strLinkedAcheadList + ") AND VatClassId IS NULL");
                                        foreach (DataRow linkdr in drs)
                                        {
                                            linkdr["VatClassId"] = "#TD";
                                        }
                                        tdsIntDrObj = voucherTbl.Compute("SUM(DR)", "VatClassId ='#TD' AND MandiMastId ='" + partymastID + "'");
                                        tdsIntDr = tdsIntDrObj == DBNull.Value ? new decimal(0) : decimal.Parse(tdsIntDrObj.ToString());
                                        if (prevTotCalcedTDS + tdsIntDr >= limitedAmount)
                                        {
                                            tdsIntSum = (prevTotCalcedTDS + amt) * rate / 100;
                                            isTDSDeductedFlag = true;
                                        }
                                        else
                                        {
                                            // Still below the limit, so every later row skips the
                                            // calculation.
                                            buildTDSFlag = false;
                                        }
                                    }
                                    else
                                    {
                                        buildTDSFlag = false;
                                    }
                                }
							}

							DataRow voTDSDet =null;
                            // One VoTDSDet row per VomastId: reused when a deduction is due,
                            // deleted when it is not.
                            DataRow[] voTDSDetdrs = voTDSDetTbl.Select("VomastId = '" + dr["VomastId"] + "'");
                            if (voTDSDetdrs.Length > 0)
                            {
                                if (tdsIntSum > new decimal(0))
                                {
                                    voTDSDet = voTDSDetdrs[0];
                                }
                                else
                                {
                                    SmUtils.TableHelper.deleteRows(voTDSDetdrs);
                                }
                            }
                            if (tdsIntSum > new decimal(0))
                            {
                                if(voTDSDet==null)
                                {
								    voTDSDet = voTDSDetTbl.NewRow();
                                    voTDSDet["VoTDSDetId"] = BusinessHelper.NewPrimaryID("VoTDSDet");
								    voTDSDetTbl.Rows.Add(voTDSDet);
                                }

                                voTDSDet.BeginEdit();
								voTDSDet["AcmastId"] = dr["AcmastId"];
								voTDSDet["AcHeadId"] = dr["AcHeadId"];
								voTDSDet["AcSubId"] = dr["AcSubId"];
								voTDSDet["OpDrCr"] = prevTotCalcedTDS;
								voTDSDet["CurDrCr"] = amt;
								voTDSDet["TdsDr"] = 0;
								// Rounded by Utility.roundToNearest with 0; OpDrCr keeps the prior
								// amount and CurDrCr this row's debit.
								voTDSDet["TdsCr"] = Utility.roundToNearest(tdsIntSum,0);
								voTDSDet["Rate"] = rate;
								voTDSDet["ItVatGrpId"] = tdsAcmastID;
								voTDSDet["VoMastId"] = dr["VoMastId"];
								// Flag 0 makes the row eligible for grouping in
								// updateCalcedTDStoVoucher.
								voTDSDet["Flag"] = 0;
								voTDSDet["PartyMastId"] = partymastID;
								voTDSDet["TDSRemark"] = tdsGroupDS.Tables[0].Rows[0]["PARTYNO"] + "-" + tdsGroupDS.Tables[0].Rows[0]["NAME"];
								voTDSDet.EndEdit();

								dr["VatClassId"] = "#TD";
							}
						}
					}
					// Rows that hit a continue above leave these unchanged, so the next row is
					// compared with the last one that got this far.
					prevAcmastId = dr["AcmastId"];
					prevAcheadId = dr["AcHeadId"];
					itvatgrptoupdate = tdsAcmastID;
				}
			}
		}

        /// <summary>
        /// Computes one deduction for a single amount. It returns a one-row DataSet with the
        /// columns fillTDSToSoureTbl copies, or null. Null comes back when deductions are off, the
        /// date is early, a form is received, the org type is exempt, no group id or tax properties
        /// exist, or the amount stays below the limit.
        /// </summary>
        public DataSet getTDS(
            string partymastID, string strAcmastID, string acHeadID, string date,
            decimal curdrAmount, decimal curPartyOtherDrAmount, bool isTDSDeducted)
        {
            DataSet dsRet = null;
            if (!Settings.generalSetting.isTDSEnabled) return dsRet;

            date = Utility.CleanDate(date);
            string milestoneDt = getTDSFromDt();
            if (DateTime.Parse(date) < DateTime.Parse(milestoneDt))
            {
                return dsRet;
            }
            

            TDSDocM tdsdocM = new TDSDocM();
            bool isFormReceivedflag = tdsdocM.isFormReceived(partymastID, null, date);
            if (!isFormReceivedflag)
            {
                ConfigMast confmast;
                bool isCalcTDSFlag = false;
                
                Share.PartyMast partyBr = new Share.PartyMast();
                DataSet tdsGroupDS = partyBr.getPartyTDSProperty(partymastID);
                string itVatGrpID =null;
                if (isValidOrgType(tdsGroupDS.Tables[0].Rows[0]["OrgTypeId"].ToString()))
                {
                    isCalcTDSFlag = isCalcTDS(strAcmastID, acHeadID, out itVatGrpID);
                }
                if (isCalcTDSFlag)
                {
                    TdsDB tdsDB = new TdsDB();
                    DataSet tdsTaxPropertiesDS = tdsDB.getTDSTaxProperties(itVatGrpID, date, "#ALL");
                    if (tdsTaxPropertiesDS != null && tdsTaxPropertiesDS.Tables[0].Rows.Count > 0)
                    {
                        DataRow dr = tdsTaxPropertiesDS.Tables[0].Rows[0];
                        // When the caller knows of no deduction, existing ones are checked over
                        // the linked heads from getTDSFromDt.
                        if (!isTDSDeducted)
                        {
                            isTDSDeducted = this.isTDSDeducted(partymastID, strAcmastID, getTDSFromDt(), date,
                            null, null, null);
                        }
                        decimal rate = new decimal(0);
                        if (tdsGroupDS.Tables[0].Rows[0].IsNull("PANNO") || tdsGroupDS.Tables[0].Rows[0]["PANNO"].ToString() == string.Empty)
                        {
                            rate = decimal.Parse(dr["NPTaxRate"].ToString());
                        }
                        else
                        {
                            rate = decimal.Parse(dr["TaxRate"].ToString());
                        }

                        decimal tdsIntSum = new decimal(0);
                        decimal prevTotCalcedTDS = new decimal(0);
                        if (isTDSDeducted)
                        {
                            // Example: already deducted, curdrAmount 6000 at rate 10 gives 600.
                            tdsIntSum = curdrAmount * rate / 100;
                        }
                        else
                        {
                            prevTotCalcedTDS = getTotTDSAcLinkedDRAmount(partymastID, strAcmastID, null, getTDSFromDt(),
                                            date, null, null);
                            int limitflag = 0;
                            if (tdsGroupDS.Tables[0].Rows[0].IsNull("BirthDt") == false)
                            {
                                confmast = new ConfigMast();
                                int minSrCitizenAge = (int)confmast.getConfigNByID("#CM401");

                                int partyAge = BusinessHelper.calcAge(tdsGroupDS.Tables[0].Rows[0]["BirthDt"]);

                                if (minSrCitizenAge > 0 && partyAge >= minSrCitizenAge)
                                {
                                    limitflag = 1;
                                }
                            }
                            decimal limitedAmount = getTDSLimitAmount(limitflag, DateTime.Parse(date));
                            // curPartyOtherDrAmount counts toward the limit but is not taxed here.
                            // Example: limit 10000, prior 2000, current 6000, other 5000 give
                            // 13000, so tdsIntSum is (2000 + 6000) * 10 / 100 = 800.
                            if (prevTotCalcedTDS + curdrAmount+curPartyOtherDrAmount >= limitedAmount)
                            {
                                tdsIntSum = (prevTotCalcedTDS + curdrAmount) * rate / 100;
                            }
                        }
                        if (tdsIntSum > new decimal(0))
                        {
                            tdsIntSum = Utility.roundToNearest(tdsIntSum, 0);
                            // A fresh table is built on each call; its column names are what
                            // fillTDSToSoureTbl reads back.
                            DataTable souceTbl = new DataTable();
                            BusinessHelper.createColumn(souceTbl, "VatClassId", "STRING");
                            BusinessHelper.createColumn(souceTbl, "ItVatGrpID", "STRING");
                            BusinessHelper.createColumn(souceTbl, "TdsAcMastId", "STRING");
                            BusinessHelper.createColumn(souceTbl, "TDSRemark", "STRING");
                            BusinessHelper.createColumn(souceTbl, "OPDRCR", "DECIMAL");
                            BusinessHelper.createColumn(souceTbl, "CURDRCR", "DECIMAL");
                            BusinessHelper.createColumn(souceTbl, "amt", "DECIMAL");
                            BusinessHelper.createColumn(souceTbl, "RATE", "DECIMAL");
                            DataRow newRow = souceTbl.NewRow();
                            newRow["VatClassId"] = "#TD";
                            newRow["ItVatGrpID"] = itVatGrpID;
                            // This is the voucher deduction account, not the account passed in as
                            // strAcmastID.
                            newRow["TdsAcMastId"] = getTDSAcmastID();
                            
                            newRow["OPDRCR"] = prevTotCalcedTDS;
                            newRow["CURDRCR"] = curdrAmount;
                            newRow["amt"] = tdsIntSum;
                            newRow["RATE"] = rate;
                            newRow["TDSRemark"] = tdsGroupDS.Tables[0].Rows[0]["PARTYNO"].ToString() + "-" + tdsGroupDS.Tables[0].Rows[0]["Name"].ToString().Trim();
                            souceTbl.Rows.Add(newRow);

                            dsRet = new DataSet();
                            dsRet.Tables.Add(souceTbl);
                        }
                    }
                }
            }
            return dsRet;
        }

		/// <summary>
		/// Writes a reversing row for vomastid. It reuses the first VoTDSDet row for that voucher
		/// or adds one. It puts tdsDr in TdsDr and zeros TdsCr, OpDrCr and CurDrCr on the
		/// getTDSDpIntAcmastID account, taking the rate from getLastTDSCrRate for acsubid at dt.
		/// </summary>
		public void insertupdateTDSRiverseEntry(DataTable votdsDetTbl, string vomastid, string dt, string locid,
			string acheadid, string acsubid, string partymastid, string itvatgrpid, decimal tdsrate, decimal tdsDr)
		{
			string tdsAcmastID = getTDSDpIntAcmastID();
			DataRow[] existingRows = votdsDetTbl.Select("VoMastId ='" + vomastid + "'");
			DataRow voTDSDet = null;
			if (existingRows.Length == 0)
			{
				voTDSDet = votdsDetTbl.NewRow();
				voTDSDet["VoTDSDetID"] = BusinessHelper.NewPrimaryID("VOTDSDET");
				votdsDetTbl.Rows.Add(voTDSDet);
			}
			else
			{
				voTDSDet = existingRows[0];
			}
			voTDSDet.BeginEdit();
			voTDSDet["AcmastId"] = tdsAcmastID;
			voTDSDet["AcHeadId"] = acheadid;
			voTDSDet["AcSubId"] = acsubid;
			voTDSDet["OpDrCr"] = 0;
			voTDSDet["CurDrCr"] = 0;
			voTDSDet["TdsDr"] = tdsDr;
			voTDSDet["TdsCr"] = 0;
			voTDSDet["Rate"] = getLastTDSCrRate(acsubid, dt);
			// A missing group id is looked up for the account pair; if that also comes back empty
			// the column is set to DBNull.
			if (string.IsNullOrEmpty(itvatgrpid))
			{
				TdsDB tdsDB = new TdsDB();
				itvatgrpid = tdsDB.getItVatGrpID(tdsAcmastID, acheadid);
			}
			if (string.IsNullOrEmpty(itvatgrpid))
			{
				voTDSDet["ItVatGrpId"] = DBNull.Value;
			}
			else
			{
				voTDSDet["ItVatGrpId"] = itvatgrpid;
			}
			voTDSDet["VoMastId"] = vomastid;
			// Without partymastid the party comes from acsubid through Party.getPriPartyMastID.
			if (string.IsNullOrEmpty(partymastid))
			{
				BusinessRules.Party party = new BusinessRules.Party();
				voTDSDet["PartyMastId"] = party.getPriPartyMastID(acsubid);
			}
			else
			{
				voTDSDet["PartyMastId"] = partymastid;
			}
			voTDSDet.EndEdit();
		}

		/// <summary>
		/// Adds the working columns that fillTDSToSoureTbl reads and writes; it must run before
		/// that method.
		/// </summary>
		public void addTDSTempColumns(DataSet sourceds)
		{
			BusinessHelper.createColumn(sourceds, "TDSFlag", "INTEGER");
			BusinessHelper.createColumn(sourceds, "TdsAcmastID", "STRING");
			BusinessHelper.createColumn(sourceds, "TdsVatClassId", "STRING");
			BusinessHelper.createColumn(sourceds, "TdsItVatGrpId", "STRING");
			BusinessHelper.createColumn(sourceds, "TDSRemark", "STRING");
			BusinessHelper.createColumn(sourceds, "OPDRCR", "DECIMAL");
			BusinessHelper.createColumn(sourceds, "CURDRCR", "DECIMAL");
			BusinessHelper.createColumn(sourceds, "Tdsamt", "DECIMAL");
			BusinessHelper.createColumn(sourceds, "TotIntPay", "DECIMAL");
			BusinessHelper.createColumn(sourceds, "TdsRATE", "DECIMAL");
		}

		/// <summary>
		/// Fills deductions, then handles rows whose deduction exceeds their interest, taken in
		/// PartyMastId order. If a party's total deduction exceeds its total interest, its exceeded
		/// rows get ISFAILED 1 and keep their amounts. Otherwise each exceeded row is capped at its
		/// interest and the excess moves onto the party's rows that still have room.
		/// </summary>
		public void fillAndAdjustTDStoIntTrPrinceDs(DataSet intTrPrinceDs, string date, string intcolname)
		{
			addTDSTempColumns(intTrPrinceDs);
			if (string.IsNullOrEmpty(intcolname))
			{
				intcolname = "TOTINTAMT";
			}
			fillTDSToSoureTbl(intTrPrinceDs, date, intcolname);
			BusinessHelper.createColumn(intTrPrinceDs, "ISFAILED", "INTEGER");
			DataRow[] exceededRows = intTrPrinceDs.Tables[0].Select("TdsAmt > 0 AND TdsAmt > " + intcolname, "PartyMastId");
			if (exceededRows.Length > 0)
			{
				string partymastId = string.Empty;
				string prevPartymastId = string.Empty;
				string filterString;
				int failedFlag = 0;
				foreach (DataRow exceededRow in exceededRows)
				{
					if (exceededRow.RowState == DataRowState.Deleted) continue;
					partymastId = exceededRow.IsNull("PriPartyMastId") ? exceededRow["PartyMastId"].ToString() :
						exceededRow["PriPartyMastId"].ToString();
					// Later exceeded rows of the same party reuse the decision made on its first
					// one.
					if (partymastId.Equals(prevPartymastId))
					{
						exceededRow["IsFailed"] = failedFlag;
						if (failedFlag == 0)
						{
							exceededRow["tdsamt"] = exceededRow[intcolname];
							exceededRow["TotIntPay"] = new decimal(0);
						}
						continue;
					}

					failedFlag = 0;
					filterString = "PartyMastId ='" + partymastId + "' OR PriPartyMastId ='" + partymastId + "'";
					object totIntObj = intTrPrinceDs.Tables[0].Compute("SUM(" + intcolname + ")", filterString);
					object totTDSObj = intTrPrinceDs.Tables[0].Compute("SUM(TDSAMT)", filterString);
					decimal totInt = totIntObj == DBNull.Value ? new decimal(0) : decimal.Parse(totIntObj.ToString());
					decimal totTDS = totTDSObj == DBNull.Value ? new decimal(0) : decimal.Parse(totTDSObj.ToString());
					// Example: total interest 8000 against total deduction 9000 cannot be balanced
					// within the party, so the row is marked failed.
					if (totTDS > totInt)
					{
						failedFlag = 1;
						exceededRow["IsFailed"] = failedFlag;
					}
					else
					{
						// The excess is measured only over exceeded rows: interest 1000 with
						// deduction 1500 gives 500.
						filterString = "TdsAmt >0 AND TdsAmt > " + intcolname + " AND (PartyMastId ='" + partymastId +
							"' OR PriPartyMastId ='" + partymastId + "')";
						object exceededIntObj = intTrPrinceDs.Tables[0].Compute("SUM(" + intcolname + ")", filterString);
						object exceededTDSObj = intTrPrinceDs.Tables[0].Compute("SUM(TDSAMT)", filterString);
						decimal exceededInt = exceededIntObj == DBNull.Value ? new decimal(0) : decimal.Parse(exceededIntObj.ToString());
						decimal exceededTDS = exceededTDSObj == DBNull.Value ? new decimal(0) : decimal.Parse(exceededTDSObj.ToString());
						decimal excessTDS = exceededTDS - exceededInt;

						filterString = "TdsAmt >0 AND TdsAmt < " + intcolname + " AND (Partymastid ='" + partymastId +
							"' OR PriPartyMastId ='" + partymastId + "')";
						DataRow[] shortRows = intTrPrinceDs.Tables[0].Select(filterString);
						// Spreads the excess over short rows in Select order: interest 3000 with
						// deduction 300 has room 2700, so an excess of 500 raises it to 800 and
						// leaves 2200 payable.
						foreach (DataRow shortRow in shortRows)
						{
							if (shortRow.RowState == DataRowState.Deleted) continue;
							// Once the excess reaches zero the remaining short rows are left as
							// they are.
							if (excessTDS <= new decimal(0)) continue;
							decimal rowTDS = decimal.Parse(shortRow["TdsAmt"].ToString());
							decimal rowInt = decimal.Parse(shortRow[intcolname].ToString());
							decimal room = rowInt - rowTDS;
							if (room >= excessTDS)
							{
								shortRow["TdsAmt"] = rowTDS + excessTDS;
								shortRow["TotIntPay"] = rowInt - rowTDS - excessTDS;
								excessTDS = new decimal(0);
								break;
							}
							shortRow["TdsAmt"] = rowTDS + room;
							shortRow["TotIntPay"] = new decimal(0);
							excessTDS = excessTDS - room;
						}
					}
					// Caps the exceeded row at its interest with nothing payable; when the excess
					// fit in the short rows the party's total deduction is unchanged.
					if (failedFlag == 0)
					{
						exceededRow["tdsamt"] = exceededRow[intcolname];
						exceededRow["TotIntPay"] = new decimal(0);
					}
					prevPartymastId = partymastId;
				}
			}
		}

        public DataSet getTDSStatement(string filterString, string orderString, string clbaldt, string yrstartdt)
        {
            TdsDB obj = new TdsDB();
            return obj.getTDSStatement(filterString, orderString,clbaldt,yrstartdt);
        }

		/// <summary>
		/// Shorthand passing null for both the closing balance date and the year start.
		/// </summary>
		public DataSet getTDSStatement(string filterString, string orderString)
		{
			return getTDSStatement(filterString, orderString,null,null);
		}

        /// <summary>
        /// Filters VoTDS by party or primary party over an inclusive, cleaned date range and runs
        /// it through getTDSQueryByCondi.
        /// </summary>
        public DataSet getTDSQuery(string partymastID, string fdate, string tdate)
		{
            string filterString = "(VoTDS.PartyMastId = '" + partymastID
						+ "' OR VoTDS.PriPartyMastId ='" + partymastID + "') AND VoTDS.Dt >='" + Utility.CleanDate(fdate) +
				"' AND VoTDS.DT <='" + Utility.CleanDate(tdate) + "'";
            return getTDSQueryByCondi(filterString);
        }
        /// <summary>
        /// Takes a filter already written against VoTDS columns.
        /// </summary>
        public DataSet getTDSQueryByCondi(string filterString)
        {
            TdsDB obj = new TdsDB();
            return obj.getTDSQuery(filterString);
        }
	}
}
