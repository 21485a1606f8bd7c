/*
 * Assembles the DataSets for a set of reports: monthly progress against budget, a loan DCB
 * summary, monthly loan transactions, two quarterly formats, and CRR and SLR figures. The methods
 * read report item rows and their linked accounts through MidReportHelper. They fill amount
 * columns through helper fill objects or DataTable.Compute sums, and pair amounts with ROUND
 * columns scaled by a configured divisor and decimal count. Within a method, one
 * MidReportHelperProperties object carries the rounding settings plus the account list or source
 * table for the next fill call, so it is reassigned before each call. Subtotal rows read rows that
 * come before them, so the row order of the item lists matters.
 */
using System;
using Common;
using System.Data;
using BusinessRules;
using Mid.BDPBL;
using Mid.DAL;

namespace Mid
{
  /// <summary>
  /// Apart from the two rounding fields, no state is kept between calls. Each report method builds
  /// its own helper objects and result DataSet. Calls on one instance share only the rounding
  /// settings that were loaded last.
  /// </summary>
  public  class BDPReports
    {
      /// <summary>
      /// Divisor applied to raw amounts to produce the ROUND and budget figures.
      /// getMonthlyProgress, getMonthlyProgress1, getBDPLoanDCB and getMonthlyLoanTransaction load
      /// it from configuration #CM569 before using it. Example: with 1000 here, an amount of
      /// 1234567 becomes 1234.567 before rounding.
      /// </summary>
      private int roundVal;
      /// <summary>
      /// Number of decimal places that Math.Round keeps after dividing by roundVal. It is loaded
      /// from configuration #CM593 together with roundVal. Example: with roundVal 1000 and 2 here,
      /// 1234567 becomes 1234.57. getMonthlyProgress copies it onto the helper properties, but it
      /// rounds its own budget columns to 0 places.
      /// </summary>
      private int decimalRoundVal;
      /// <summary>
      /// Returns the monthly progress tables: WORKINGCAPITAL and ASSETSCAPITALINV with budget and
      /// percentage columns, LoanDispRcpt when the loan items have linked accounts, and
      /// TRADINGACTIVITY. Balances run from the location's year start to date. Budget rows are
      /// matched on the month end of date. Each section reuses tempDs and the shared properties
      /// object, and it adds a copy of its table to the result before the next section overwrites
      /// them.
      /// </summary>
      public DataSet getMonthlyProgress(string date, string locID, string strActiveLocID, string bookBeginDT)
        {
          ConfigMast configMastObj = new ConfigMast();
          // The (int) casts drop any fraction in the configured values. Both values must be loaded
          // before the properties object below copies them. A roundVal of zero would make every
          // decimal division by it throw DivideByZeroException.
          roundVal = (int)configMastObj.getConfigNByID("#CM569");  //round val
          decimalRoundVal = (int)configMastObj.getConfigNByID("#CM593");

          string upToDate = date;
          // Budget rows are keyed by month-end date, so a mid-month date is moved to the last day
          // of its month and passed through CleanDate for the budget filter. A date already at
          // month end is used exactly as passed.
          if (!Utility.isMonthEndDate(DateTime.Parse(upToDate)))
          {
              upToDate = Utility.getMonthEndDt(DateTime.Parse(upToDate)).ToString();
              upToDate = Utility.CleanDate(upToDate);
          }
          DataSet tempDs;

          DataSet dt = new DataSet();
          Loc locObj = new Loc();

          // The location's year start. The year end derived from it is the start plus one year
          // minus one day, which is the day before the next year begins. Together they bound the
          // budget query for both budget sections.
          string strFYStartDt = locObj.getYearStartDate(locID);
          strFYStartDt = Utility.CleanDate(strFYStartDt);

          string strFYEndDt = DateTime.Parse(strFYStartDt).AddYears(1).AddDays(-1).ToString();

          strFYEndDt = Utility.CleanDate(strFYEndDt);

          MidReportHelper midReportHelperObj = new MidReportHelper();

          // This one properties object is shared by every fill call in the method. Each section
          // overwrites itemAcListDs, and the trading section also overwrites the source-table
          // fields, before its fill call. Those assignments must stay ahead of the calls that read
          // them.
          MidReportHelperProperties midReportHelperPropObj = new MidReportHelperProperties();
          midReportHelperPropObj.roundVal = roundVal;
          midReportHelperPropObj.decimalRoundVal = decimalRoundVal;


          // Balance filler for the period from the year start to date at this location. It is
          // reused below for working capital, assets and the inventory fills.
          BDPRandD4Col bdprandd4colObj = new BDPRandD4Col(strFYStartDt, date, locID);

          BudgetMast budgetmastObj = new BudgetMast();
          // Running totals of the budget columns since the last subtotal row. Both budget loops
          // below share them and do not reset them between the loops, so whatever the
          // working-capital loop leaves after its last subtotal carries into the asset section.
          decimal curYrBudgetSum = new decimal(0);
          decimal curMonBudgetSum = new decimal(0);
          decimal curPercentageSum = new decimal(0);

          // Working Capital
          tempDs = midReportHelperObj.getRepItemListByReportMastID("#REPMT16");
          // The item rows and their account links must come from the same report ID so the fill
          // can match them. The budget loop later parses CLBALROUND from these rows, so that
          // column must exist and hold a value by then.
          midReportHelperPropObj.itemAcListDs = midReportHelperObj.getRepItAcListByRepMastID("#REPMT16"); ;
          bdprandd4colObj.fillWorkingCapital(tempDs, midReportHelperPropObj, "OPBAL", "CLBAL");

          // These three columns are added after the balance fill. If no budget data comes back,
          // the loop below is skipped and the columns stay unassigned in the output table.
          BusinessHelper.createColumn(tempDs, "CurYrBudget", "DECIMAL");
          BusinessHelper.createColumn(tempDs, "CurMnBudget", "DECIMAL");
          BusinessHelper.createColumn(tempDs, "Percentage", "DECIMAL");

          DataSet tempBudgetDs = budgetmastObj.getBudgetDetList("#REPMT16", strFYStartDt, strFYEndDt);
          // Budget data is optional. A null DataSet or an empty first table skips the whole loop,
          // including the subtotal rows.
          if (tempBudgetDs != null && tempBudgetDs.Tables[0].Rows.Count != 0)
          {
              foreach (DataRow dr in tempDs.Tables[0].Rows)
              {
                  // Every row starts at zero, so rows skipped below, and unmatched rows with no
                  // subtotal case, show 0 rather than an empty cell.
                  dr["CurYrBudget"] = 0;
                  dr["CurMnBudget"] = 0;
                  dr["Percentage"] = 0;
                  // Rows without a RepItemBaseId also skip the subtotal switch below. A subtotal
                  // row therefore needs a base ID to receive its sums.
                  if (dr.IsNull("RepItemBaseId"))
                  {
                      continue;
                  }

                  // Finds the budget row for this item at the month-end date; only the first match
                  // is used. The date is compared inside the filter expression, so upToDate must
                  // be text that the filter can compare with the Dt column.
                  DataRow[] foundRows = tempBudgetDs.Tables[0].Select("RepDetId ='" + dr["RepDetId"] + "' AND Dt='" + upToDate + "'");
                  if (foundRows.Length > 0)
                  {
                      // Null budget amounts count as zero. TotAmount feeds the year column and
                      // Amount feeds the month column.
                      decimal yrBudget = foundRows[0].IsNull("TotAmount") ? new decimal(0) : decimal.Parse(foundRows[0]["TotAmount"].ToString());
                      decimal mnBudget = foundRows[0].IsNull("Amount") ? new decimal(0) : decimal.Parse(foundRows[0]["Amount"].ToString());
                      if (yrBudget != new decimal(0))
                      {
                          // Scaled and rounded to whole units here, whereas fillBudgetInfo keeps
                          // decimalRoundVal places. Example: TotAmount 2500600 with roundVal 1000
                          // gives 2500.6, which is stored as 2501.
                          dr["CurYrBudget"] = System.Math.Round(yrBudget / roundVal, 0);
                      }
                      if (mnBudget != new decimal(0))
                      {
                          dr["CurMnBudget"] = System.Math.Round(mnBudget / roundVal, 0);
                      }
                      dr["Percentage"] = 0;
                      // Share of the month budget reached by the rounded closing balance. It is
                      // computed only when both values are nonzero, so the divisor is never zero.
                      // Example: CLBALROUND 150 against CurMnBudget 600 gives 25.
                      if (decimal.Parse(dr["CurMnBudget"].ToString()) != new decimal(0) && decimal.Parse(dr["CLBALROUND"].ToString()) != new decimal(0))
                      {
                          dr["Percentage"] = decimal.Parse(dr["CLBALROUND"].ToString()) * 100 / decimal.Parse(dr["CurMnBudget"].ToString());
                      }
                      // The values just written, including any zeros, feed the running totals.
                      // Percentages are added together here, not recomputed from the totals.
                      curYrBudgetSum += decimal.Parse(dr["CurYrBudget"].ToString());
                      curMonBudgetSum += decimal.Parse(dr["CurMnBudget"].ToString());
                      curPercentageSum += decimal.Parse(dr["Percentage"].ToString());
                  }
                  else
                  {
                      // A row with no budget match is checked against the subtotal IDs. Any other
                      // unmatched row keeps its zeros and leaves the running totals unchanged.
                      switch (dr["RepDetId"].ToString())
                      {
                          case "#REPDT483":
                          case "#REPDT487":
                          case "#REPDT493":
                          case "#REPDT498":
                              // A subtotal takes the totals of the item rows since the previous
                              // subtotal, in row order, and then clears them so the next group
                              // starts from zero.
                              dr["CurYrBudget"] = curYrBudgetSum;
                              dr["CurMnBudget"] = curMonBudgetSum;
                              dr["Percentage"] = curPercentageSum;
                              curYrBudgetSum = new decimal(0);
                              curMonBudgetSum = new decimal(0);
                              curPercentageSum = new decimal(0);
                              break;
                          case "#REPDT500":
                              // The grand total sums the subtotal rows already written.
                              object yrSum = tempDs.Tables[0].Compute("SUM(CurYrBudget)", "RepDetId IN('#REPDT483','#REPDT487','#REPDT493','#REPDT498')");
                              object mnSum = tempDs.Tables[0].Compute("SUM(CurMnBudget)", "RepDetId IN('#REPDT483','#REPDT487','#REPDT493','#REPDT498')");
                              object percentSum = tempDs.Tables[0].Compute("SUM(Percentage)", "RepDetId IN('#REPDT483','#REPDT487','#REPDT493','#REPDT498')");
                              dr["CurYrBudget"] = yrSum == System.DBNull.Value ? new decimal(0) : decimal.Parse(yrSum.ToString());
                              dr["CurMnBudget"] = mnSum == System.DBNull.Value ? new decimal(0) : decimal.Parse(mnSum.ToString());
                              dr["Percentage"] = percentSum == System.DBNull.Value ? new decimal(0) : decimal.Parse(percentSum.ToString());
                              break;
                      }
                  }
              }
          }

          // A copy is added because tempDs is reassigned for the next section. The copy keeps this
          // section's columns and values under the new table name.
          DataTable wcTbl = tempDs.Tables[0].Copy();
          wcTbl.TableName = "WORKINGCAPITAL";
          dt.Tables.Add(wcTbl);


          // Assets & Capital Investment

          tempDs = midReportHelperObj.getRepItemListByReportMastID("#REPMT17");
          midReportHelperPropObj.itemAcListDs = midReportHelperObj.getRepItAcListByRepMastID("#REPMT17");
          // Follows the same procedure as the working-capital section, for the asset and
          // capital-investment items. Its five subtotal rows are handled in the switch further
          // down.
          bdprandd4colObj.fillAssetsCapitalInvestments(tempDs, midReportHelperPropObj, "OPBAL", "CLBAL");

          BusinessHelper.createColumn(tempDs, "CurYrBudget", "DECIMAL");
          BusinessHelper.createColumn(tempDs, "CurMnBudget", "DECIMAL");
          BusinessHelper.createColumn(tempDs, "Percentage", "DECIMAL");

          tempBudgetDs = budgetmastObj.getBudgetDetList("#REPMT17", strFYStartDt, strFYEndDt);
          if (tempBudgetDs != null && tempBudgetDs.Tables[0].Rows.Count != 0)
          {
              foreach (DataRow dr in tempDs.Tables[0].Rows)
              {
                  dr["CurYrBudget"] = 0;
                  dr["CurMnBudget"] = 0;
                  dr["Percentage"] = 0;
                  if (dr.IsNull("RepItemBaseId"))
                  {
                      continue;
                  }

                  DataRow[] foundRows = tempBudgetDs.Tables[0].Select("RepDetId ='" + dr["RepDetId"] + "' AND Dt='" + upToDate + "'");
                  if (foundRows.Length > 0)
                  {
                      decimal yrBudget = foundRows[0].IsNull("TotAmount") ? new decimal(0) : decimal.Parse(foundRows[0]["TotAmount"].ToString());
                      decimal mnBudget = foundRows[0].IsNull("Amount") ? new decimal(0) : decimal.Parse(foundRows[0]["Amount"].ToString());
                      if (yrBudget != new decimal(0))
                      {
                          dr["CurYrBudget"] = System.Math.Round(yrBudget / roundVal, 0);
                      }
                      if (mnBudget != new decimal(0))
                      {
                          dr["CurMnBudget"] = System.Math.Round(mnBudget / roundVal, 0);
                      }
                      dr["Percentage"] = 0;
                      // This block compares against CLBALROUND, as the working-capital block
                      // does.
                      if (decimal.Parse(dr["CurMnBudget"].ToString()) != new decimal(0) && decimal.Parse(dr["CLBALROUND"].ToString()) != new decimal(0))
                      {
                          dr["Percentage"] = decimal.Parse(dr["CLBALROUND"].ToString()) * 100 / decimal.Parse(dr["CurMnBudget"].ToString());
                      }
                      curYrBudgetSum += decimal.Parse(dr["CurYrBudget"].ToString());
                      curMonBudgetSum += decimal.Parse(dr["CurMnBudget"].ToString());
                      curPercentageSum += decimal.Parse(dr["Percentage"].ToString());
                  }
                  else
                  {
                      switch (dr["RepDetId"].ToString())
                      {
                          case "#REPDT505":
                          case "#REPDT511":
                          case "#REPDT515":
                          case "#REPDT519":
                          case "#REPDT523":
                              // Each of these five IDs closes a group of item rows. #REPDT524 then
                              // adds up the five subtotals once they have been written.
                              dr["CurYrBudget"] = curYrBudgetSum;
                              dr["CurMnBudget"] = curMonBudgetSum;
                              dr["Percentage"] = curPercentageSum;
                              curYrBudgetSum = new decimal(0);
                              curMonBudgetSum = new decimal(0);
                              curPercentageSum = new decimal(0);
                              break;
                          case "#REPDT524":
                              // The grand total sums the subtotal rows already written.
                              object yrSum = tempDs.Tables[0].Compute("SUM(CurYrBudget)", "RepDetId IN('#REPDT505','#REPDT511','#REPDT515','#REPDT519','#REPDT523')");
                              object mnSum = tempDs.Tables[0].Compute("SUM(CurMnBudget)", "RepDetId IN('#REPDT505','#REPDT511','#REPDT515','#REPDT519','#REPDT523')");
                              object percentSum = tempDs.Tables[0].Compute("SUM(Percentage)", "RepDetId IN('#REPDT505','#REPDT511','#REPDT515','#REPDT519','#REPDT523')");
                              dr["CurYrBudget"] = yrSum == System.DBNull.Value ? new decimal(0) : decimal.Parse(yrSum.ToString());
                              dr["CurMnBudget"] = mnSum == System.DBNull.Value ? new decimal(0) : decimal.Parse(mnSum.ToString());
                              dr["Percentage"] = percentSum == System.DBNull.Value ? new decimal(0) : decimal.Parse(percentSum.ToString());
                              break;
                      }
                  }
              }
          }

          DataTable assetTbl = tempDs.Tables[0].Copy();
          assetTbl.TableName = "ASSETSCAPITALINV";
          dt.Tables.Add(assetTbl);


          // Loan Balance, Disbursement & Recoveries
          string itemStr = "RepMastId ='#REPMT17' AND RepDetId IN('#REPDT507','#REPDT508','#REPDT509','#REPDT510')";
          // The loan items are four detail IDs of the asset report. Their account IDs are joined
          // into an IN list. When no accounts are linked, the list is null and the LoanDispRcpt
          // table is left out of the result.
          tempDs = midReportHelperObj.getRepItAcListByFilterCondiString(itemStr);
          string acIdStr = BusinessHelper.getInListString(tempDs.Tables[0], "AcmastId");

          if (acIdStr != null)
          {
              // Loan figures run from the year start to date. The status object is built from
              // LoanDrCrObj._LoanDrCrDs after fillLoanOpDrCrCl has run on the same item list, so
              // these two calls must stay in this order. Both write into itemListDs before it is
              // copied.
              BDPLoanDrCr LoanDrCrObj = new BDPLoanDrCr(strFYStartDt, date, locID, "#ALL", acIdStr);
              DataSet itemListDs = midReportHelperObj.getRepItemList(itemStr);
              LoanDrCrObj.fillLoanOpDrCrCl(itemListDs, midReportHelperPropObj);

              BDPLoanStatus loanStatusObj = new BDPLoanStatus(LoanDrCrObj._LoanDrCrDs, acIdStr, date, strActiveLocID, bookBeginDT);
              loanStatusObj.fillLoanOD(itemListDs, midReportHelperPropObj);

              DataTable tpTbl = itemListDs.Tables[0].Copy();
              tpTbl.TableName = "LoanDispRcpt";
              dt.Tables.Add(tpTbl);
          }

          // Trading Activites

          itemStr = "RepMastId ='#REPMT19' AND RepDetId IN('#REPDT526','#REPDT527','#REPDT528')";
          // The three trading items receive opening, purchase, sale, current-month and
          // previous-year figures. These are copied up from their detail items through
          // setInventoryData.
          tempDs = midReportHelperObj.getRepItemList(itemStr);

          midReportHelperPropObj.itemAcListDs = midReportHelperObj.getRepItAcListByFilterCondiString(itemStr);

          acIdStr = BusinessHelper.getInListString(midReportHelperPropObj.itemAcListDs.Tables[0], "AcmastId");

          // Each figure gets a value column and a matching ROUND column. setInventoryData relies
          // on this pairing, because it builds the second column name by appending ROUND to the
          // first.
          BusinessHelper.createColumn(tempDs, "PREVSALEAMT", "DECIMAL");
          BusinessHelper.createColumn(tempDs, "PREVSALEAMTROUND", "DECIMAL");

          BusinessHelper.createColumn(tempDs, "PURAMT", "DECIMAL");
          BusinessHelper.createColumn(tempDs, "PURAMTROUND", "DECIMAL");

          BusinessHelper.createColumn(tempDs, "SALEAMT", "DECIMAL");
          BusinessHelper.createColumn(tempDs, "SALEAMTROUND", "DECIMAL");

          BusinessHelper.createColumn(tempDs, "OPAMOUNT", "DECIMAL");
          BusinessHelper.createColumn(tempDs, "OPAMOUNTROUND", "DECIMAL");

          BusinessHelper.createColumn(tempDs, "CURMPAMT", "DECIMAL");
          BusinessHelper.createColumn(tempDs, "CURMPAMTROUND", "DECIMAL");

          BusinessHelper.createColumn(tempDs, "CURMSAMT", "DECIMAL");
          BusinessHelper.createColumn(tempDs, "CURMSAMTROUND", "DECIMAL");

          // With no linked accounts, the inventory columns stay unassigned, but the
          // TRADINGACTIVITY table is still added to the result.
          if (acIdStr != null)
          {
              Stock stockObj = new Stock();
              // Filter for the stock query. The location condition is added unless locID is empty
              // or #ALL, and single quotes in the ID are doubled so the ID stays inside its quoted
              // literal.
              string AcStr = "AcmastId IN(" + acIdStr + ")";
              if (!string.IsNullOrEmpty(locID) && locID != "#ALL")
              {
                  AcStr = AcStr + " AND LocId ='" + locID.Replace("'", "''") + "'";
              }


              // Stock values are taken as of the day before the year start and become the opening
              // amounts. fillInventoryAcClStock reads them from the amount field of this source
              // table into OPAMOUNT. toDate is set here for that fill to read.
              DataSet stockDs = stockObj.manualStockValue(AcStr, Utility.CleanDate(DateTime.Parse(strFYStartDt).AddDays(-1).ToString()));
              midReportHelperPropObj.sourceAcBalTbl = stockDs.Tables[0];
              midReportHelperPropObj.toDate = date;
              midReportHelperPropObj.sourceAcBalFieldName = "amount";

              BDPInventory bdpInvObj = new BDPInventory();
              bdpInvObj.fillInventoryAcClStock(tempDs, midReportHelperPropObj, "OPAMOUNT");


              //INVENTORY DETAILS
              itemStr = "RepMastId ='#REPMT19' AND RepDetId IN('#REPDT529','#REPDT532','#REPDT530','#REPDT533','#REPDT531','#REPDT534')";
              // Six detail items, two for each trading item. fillInventoryAcDrCr fills PURAMT and
              // SALEAMT on the detail rows, and the setInventoryData calls copy them up. For
              // example, #REPDT529 purchases and #REPDT532 sales both land on #REPDT526.
              DataSet itemListDs = midReportHelperObj.getRepItemList(itemStr);
              midReportHelperPropObj.itemAcListDs = midReportHelperObj.getRepItAcListByFilterCondiString(itemStr);

              bdprandd4colObj.fillInventoryAcDrCr(itemListDs, midReportHelperPropObj, "PURAMT", "SALEAMT");
              setInventoryData(tempDs, itemListDs, "#REPDT526", "#REPDT529", "PURAMT");
              setInventoryData(tempDs, itemListDs, "#REPDT526", "#REPDT532", "SALEAMT");
              setInventoryData(tempDs, itemListDs, "#REPDT527", "#REPDT530", "PURAMT");
              setInventoryData(tempDs, itemListDs, "#REPDT527", "#REPDT533", "SALEAMT");
              setInventoryData(tempDs, itemListDs, "#REPDT528", "#REPDT531", "PURAMT");
              setInventoryData(tempDs, itemListDs, "#REPDT528", "#REPDT534", "SALEAMT");

              // previous year sales
              acIdStr = BusinessHelper.getInListString(midReportHelperPropObj.itemAcListDs.Tables[0], "AcmastId");
              // The IN list above is built while itemAcListDs still holds all six detail items, so
              // the previous-year query covers both purchase and sale accounts. The window runs
              // from one year before the year start to the day before the year start.
              string startDate = Utility.CleanDate(DateTime.Parse(strFYStartDt).AddYears(-1).ToString());
              string endDate = Utility.CleanDate(DateTime.Parse(strFYStartDt).AddDays(-1).ToString());

              itemStr = "RepMastId ='#REPMT19' AND RepDetId IN('#REPDT532','#REPDT533','#REPDT534')";

              Account accObj = new Account();

              midReportHelperPropObj.sourceAcBalTbl = accObj.getRandD(acIdStr, startDate, endDate, locID, "#ALL").Tables[0];
              itemListDs = midReportHelperObj.getRepItemList(itemStr);
              midReportHelperPropObj.itemAcListDs = midReportHelperObj.getRepItAcListByFilterCondiString(itemStr);
              bdprandd4colObj.fillInventoryPrevYearCr(itemListDs, midReportHelperPropObj, "PREVSALEAMT");
              setInventoryData(tempDs, itemListDs, "#REPDT526", "#REPDT532", "PREVSALEAMT");
              setInventoryData(tempDs, itemListDs, "#REPDT527", "#REPDT533", "PREVSALEAMT");
              setInventoryData(tempDs, itemListDs, "#REPDT528", "#REPDT534", "PREVSALEAMT");
              // Balance Sheet

              itemStr = "RepMastId ='#REPMT19' AND RepDetId IN('#REPDT529','#REPDT532','#REPDT530','#REPDT533','#REPDT531','#REPDT534')";
              // The six-item account list is loaded again, because itemAcListDs was narrowed to
              // the three sale items above. The current-month figures need both the purchase and
              // the sale accounts.
              itemListDs = midReportHelperObj.getRepItemList(itemStr);
              midReportHelperPropObj.itemAcListDs = midReportHelperObj.getRepItAcListByFilterCondiString(itemStr);

              string currAcIdStr = BusinessHelper.getInListString(midReportHelperPropObj.itemAcListDs.Tables[0], "AcmastId");
              // The current month runs from the first day of date's month to date itself. The
              // result becomes the source table that fillInventoryAcCurDrCr reads for CURMPAMT and
              // CURMSAMT.
              DateTime dtMonthStartDt = Utility.getMonthStartDt(DateTime.Parse(date));

              DataSet bsDs = bdprandd4colObj.getBDPInvRandd(dtMonthStartDt.ToString(), date, locID, currAcIdStr);

              midReportHelperPropObj.sourceAcBalTbl = bsDs.Tables[0];

              bdprandd4colObj.fillInventoryAcCurDrCr(itemListDs, midReportHelperPropObj, "CURMPAMT", "CURMSAMT");
              setInventoryData(tempDs, itemListDs, "#REPDT526", "#REPDT529", "CURMPAMT");
              setInventoryData(tempDs, itemListDs, "#REPDT526", "#REPDT532", "CURMSAMT");
              setInventoryData(tempDs, itemListDs, "#REPDT527", "#REPDT530", "CURMPAMT");
              setInventoryData(tempDs, itemListDs, "#REPDT527", "#REPDT533", "CURMSAMT");
              setInventoryData(tempDs, itemListDs, "#REPDT528", "#REPDT531", "CURMPAMT");
              setInventoryData(tempDs, itemListDs, "#REPDT528", "#REPDT534", "CURMSAMT");

          }
          DataTable tpTbl2 = tempDs.Tables[0].Copy();
          tpTbl2.TableName = "TRADINGACTIVITY";
          dt.Tables.Add(tpTbl2);
          return dt;
        }
      /// <summary>
      /// Builds report #REPMT22 as a single table set. Working-capital balances are filled first,
      /// then profit or loss, loan-fund, deposit and inventory rows are rewritten, and budget
      /// columns are added through fillBudgetInfo. The result is tempDs itself. yrStartDt is used
      /// only by the loan balance query.
      /// </summary>
      public DataSet getMonthlyProgress1(string date, string locID,string yrStartDt)
      {
          ConfigMast configMastObj = new ConfigMast();
          roundVal = (int)configMastObj.getConfigNByID("#CM569");  //round val
          decimalRoundVal = (int)configMastObj.getConfigNByID("#CM593");

          string upToDate = date;
          if (!Utility.isMonthEndDate(DateTime.Parse(upToDate)))
          {
              upToDate = Utility.getMonthEndDt(DateTime.Parse(upToDate)).ToString();
              upToDate = Utility.CleanDate(upToDate);
          }

          DataSet dt = new DataSet();
          Loc locObj = new Loc();

          string strFYStartDt = locObj.getYearStartDate(locID);
          strFYStartDt = Utility.CleanDate(strFYStartDt);

          string strFYEndDt = DateTime.Parse(strFYStartDt).AddYears(1).AddDays(-1).ToString();

          strFYEndDt = Utility.CleanDate(strFYEndDt);

          // strFYBeginDt is the day before the year start. Together with strFinancialStartDt it
          // bounds the previous period used for profit or loss and for the deposit figures below.
          string strFYBeginDt = Utility.CleanDate(DateTime.Parse(strFYStartDt).AddDays(-1).ToString());
          string strFinancialStartDt = Utility.getFinancialStartDt(strFYBeginDt);

          MidReportHelper midReportHelperObj = new MidReportHelper();

          MidReportHelperProperties midReportHelperPropObj = new MidReportHelperProperties();
          midReportHelperPropObj.roundVal = roundVal;
          midReportHelperPropObj.decimalRoundVal = decimalRoundVal;

          BDPRandD4Col bdprandd4colObj = new BDPRandD4Col(strFYStartDt, date, locID);

          DataSet tempDs = midReportHelperObj.getRepItemListByReportMastID("#REPMT22");
          midReportHelperPropObj.itemAcListDs = midReportHelperObj.getRepItAcListByRepMastID("#REPMT22");

          // Fills OPBAL and CLBAL for every item from the year start to date. The switch below
          // then overwrites only the rows it names.
          bdprandd4colObj.fillWorkingCapital(tempDs, midReportHelperPropObj, "OPBAL", "CLBAL");

          // The budget columns are created here so that fillBudgetInfo can assign them. The switch
          // itself changes only the balance columns.
          BusinessHelper.createColumn(tempDs, "CurYrBudget", "DECIMAL");
          BusinessHelper.createColumn(tempDs, "CurMnBudget", "DECIMAL");
          BusinessHelper.createColumn(tempDs, "Percentage", "DECIMAL");

          /***********CALCULATE PROFIT OR LOSS start**************/

         FinalAc finalAcObj = new FinalAc();
         // Profit or loss for the current period (year start to date) and for the previous period.
         // Each is also scaled by roundVal to decimalRoundVal places, and a zero stays exactly
         // zero. Example: -45678 with roundVal 1000 and 2 places gives -45.68.
         decimal curClProfitOrLoss = finalAcObj.getBalanceSheetProfitOrLoss(strFYStartDt, date, locID, "#ALL");
         decimal curClProfitOrLossRound = curClProfitOrLoss == new decimal(0) ? new decimal(0) : System.Math.Round(curClProfitOrLoss / roundVal, decimalRoundVal);

         decimal prvClProfitOrLoss = finalAcObj.getBalanceSheetProfitOrLoss(strFinancialStartDt, strFYBeginDt, locID, "#ALL");
         decimal prvClProfitOrLossRound = prvClProfitOrLoss == new decimal(0) ? new decimal(0) : System.Math.Round(prvClProfitOrLoss / roundVal, decimalRoundVal);

         BDPRepDB bdpRepDBObj = new BDPRepDB();

         // Loan balance status per account. The asset rows read the balances whose source is
         // #AC25, and the loan rows read all other balances.
         DataSet lnFundDs = bdpRepDBObj.getBDPLoanBalStatus(strFYStartDt, date, locID, yrStartDt);

         //fill inventory information
         DataSet prvInvDs = finalAcObj.getMannualStockList(strFYBeginDt, locID, "#ALL");
         // Manual stock lists as of the previous period's closing date and as of date. Their
         // AMOUNT totals are added into the inventory row.
         DataSet currInvDs = finalAcObj.getMannualStockList(date, locID, "#ALL");

         object opSum;
         decimal strOp;

         // Rows are handled in table order, and total rows read earlier rows through Compute.
         // Items must therefore come before their totals in the item list.
         foreach (DataRow dr in tempDs.Tables[0].Rows)
         {
             switch (dr["RepDetId"].ToString())
             {
                 // The sign of the result decides which row carries it. A positive figure goes to
                 // #REPDT579, and a negative one goes to #REPDT580 as its absolute value. Where
                 // the condition fails, the row keeps what fillWorkingCapital wrote. Example: a
                 // previous figure of -300 leaves 579's OpBal as filled and sets 580's OpBal to
                 // 300.
                 case "#REPDT579":
                     if (prvClProfitOrLoss > new decimal(0))
                     {
                         dr["OpBal"] = prvClProfitOrLoss;
                         dr["OpBalRound"] = prvClProfitOrLossRound;
                     }
                     if (curClProfitOrLoss > new decimal(0))
                     {
                         dr["CLBAL"] = curClProfitOrLoss;
                         dr["CLBALRound"] = curClProfitOrLossRound;
                     }
                     break;

                 case "#REPDT580":
                     if (prvClProfitOrLoss < new decimal(0))
                     {
                         dr["OpBal"] = System.Math.Abs(prvClProfitOrLoss);
                         dr["OpBalRound"] = System.Math.Abs(prvClProfitOrLossRound);
                     }
                     if (curClProfitOrLoss < new decimal(0))
                     {
                         dr["CLBAL"] = System.Math.Abs(curClProfitOrLoss);
                         dr["CLBALRound"] = System.Math.Abs(curClProfitOrLossRound);
                     }
                     break;

                 // Adds the signed profit or loss to each balance: a positive figure is added, and
                 // a negative one is subtracted by its absolute value. Example: Opbal 1000 with a
                 // previous figure of -200 becomes 800. Names such as Opbal reach the OpBal column
                 // because DataRow column lookup falls back to a case-insensitive match.
                 case "#REPDT581":
                     decimal strData = decimal.Parse(dr["Opbal"].ToString());
                     strData += prvClProfitOrLoss > new decimal(0) ? prvClProfitOrLoss : new decimal(0);
                     strData -= prvClProfitOrLoss < new decimal(0) ? System.Math.Abs(prvClProfitOrLoss) : new decimal(0);
                     dr["OpBal"] = strData;

                     strData = decimal.Parse(dr["OpbalRound"].ToString());
                     strData += prvClProfitOrLossRound > new decimal(0) ? prvClProfitOrLossRound : new decimal(0);
                     strData -= prvClProfitOrLossRound < new decimal(0) ? System.Math.Abs(prvClProfitOrLossRound) : new decimal(0);
                     dr["OpBalRound"] = strData;

                     strData = decimal.Parse(dr["Clbal"].ToString());
                     strData += curClProfitOrLoss > new decimal(0) ? curClProfitOrLoss : new decimal(0);
                     strData -= curClProfitOrLoss < new decimal(0) ? System.Math.Abs(curClProfitOrLoss) : new decimal(0);
                     dr["ClBal"] = strData;

                     strData = decimal.Parse(dr["ClbalRound"].ToString());
                     strData += curClProfitOrLossRound > new decimal(0) ? curClProfitOrLossRound : new decimal(0);
                     strData -= curClProfitOrLossRound < new decimal(0) ? System.Math.Abs(curClProfitOrLossRound) : new decimal(0);
                     dr["ClbalRound"] = strData;
                     break;

                 case "#REPDT588": //ROAD & BUILDINGS
                 case "#REPDT589"://furtinure carrtiage
                 case "#REPDT590"://plant & machinery
                 case "#REPDT591"://FARM Equimnent
                 case "#REPDT592"://bore Machinery
                     // Without loan balance data, all four balance columns are zeroed and the case
                     // ends early through break.
                     if (lnFundDs == null || (lnFundDs!=null&&lnFundDs.Tables[0].Rows.Count == 0))
                     {
                         dr["OpBal"] = 0;
                         dr["OpBalRound"] = 0;

                         dr["CLBal"] = 0;
                         dr["CLBalRound"] = 0;

                         break;
                     }

                     // Accounts linked to this item row. When there are none, the IN list is null
                     // and the row is zeroed instead of summed.
                     DataRow[] foundRows = midReportHelperPropObj.itemAcListDs.Tables[0].Select("RepItemMastId ='" + dr["RepItemMastId"] + "'");
                     string acIdStr = BusinessHelper.getInListString(foundRows, "AcmastId");

                     if (acIdStr == null)
                     {
                         dr["OpBal"] = 0;
                         dr["OpBalRound"] = 0;

                         dr["CLBal"] = 0;
                         dr["CLBalRound"] = 0;
                     }
                     else
                     {
                         // Only balances whose source is #AC25 count here. Rows #REPDT595 to
                         // #REPDT599 take the balances with a null or different source, so for the
                         // same accounts each balance row falls into exactly one of the two
                         // groups.
                         opSum = lnFundDs.Tables[0].Compute("SUM(OPBAL)", "AcParentId IN(" + acIdStr + ") AND LnSourceActID = '#AC25'");
                         strOp = opSum == System.DBNull.Value ? new decimal(0) : decimal.Parse(opSum.ToString());
                         dr["OpBal"] = strOp;
                         // The rounded value comes from the raw total of this row, and a zero
                         // total stays exactly zero.
                         dr["OpBalRound"] = strOp == new decimal(0) ? new decimal(0) : System.Math.Round(strOp / roundVal, decimalRoundVal);

                         opSum = lnFundDs.Tables[0].Compute("SUM(CLBAL)", "AcParentId IN(" + acIdStr + ") AND LnSourceActID = '#AC25'");
                         strOp = opSum == System.DBNull.Value ? new decimal(0) : decimal.Parse(opSum.ToString());
                         dr["CLBal"] = strOp;
                         dr["CLBalRound"] = strOp == new decimal(0) ? new decimal(0) : System.Math.Round(strOp / roundVal, decimalRoundVal);
                     }
                     break;

                 case "#REPDT593":
                     // Totals the five rows above for both the raw and the rounded columns. The
                     // rounded total adds rounded figures, so it can differ from rounding the raw
                     // total: 1.236 and 2.236 at 2 places give 1.24 + 2.24 = 4.48, while the raw
                     // 4.472 rounds to 4.47.
                     opSum = tempDs.Tables[0].Compute("SUM(OPBAL)", "RepDetId IN('#REPDT588','#REPDT589','#REPDT590','#REPDT591','#REPDT592')");
                     dr["OpBal"] = opSum == System.DBNull.Value ? new decimal(0) : decimal.Parse(opSum.ToString());
                    
                     opSum = tempDs.Tables[0].Compute("SUM(OpBalRound)", "RepDetId IN('#REPDT588','#REPDT589','#REPDT590','#REPDT591','#REPDT592')");
                     dr["OpBalRound"] = opSum == System.DBNull.Value ? new decimal(0) : decimal.Parse(opSum.ToString());
                     
                     opSum = tempDs.Tables[0].Compute("SUM(CLBAL)", "RepDetId IN('#REPDT588','#REPDT589','#REPDT590','#REPDT591','#REPDT592')");
                     dr["CLBal"] = opSum == System.DBNull.Value ? new decimal(0) : decimal.Parse(opSum.ToString());

                     opSum = tempDs.Tables[0].Compute("SUM(CLBalRound)", "RepDetId IN('#REPDT588','#REPDT589','#REPDT590','#REPDT591','#REPDT592')");
                     dr["CLBalRound"] = opSum == System.DBNull.Value ? new decimal(0) : decimal.Parse(opSum.ToString());
                     break;
                 case "#REPDT595"://LOAN TO INDIVIDUALS
                 case "#REPDT596":// loan to institutions
                 case "#REPDT597":// loan to SHG/JLGs
                 case "#REPDT598": //loan from other BDPs
                 case "#REPDT599":// other loan balances
                     if (lnFundDs == null || (lnFundDs != null && lnFundDs.Tables[0].Rows.Count == 0))
                     {
                         dr["OpBal"] = 0;
                         dr["OpBalRound"] = 0;

                         dr["CLBal"] = 0;
                         dr["CLBalRound"] = 0;

                         break;
                     }

                     foundRows = midReportHelperPropObj.itemAcListDs.Tables[0].Select("RepItemMastId ='" + dr["RepItemMastId"] + "'");
                     acIdStr = BusinessHelper.getInListString(foundRows, "AcmastId");
                    
                     if (acIdStr == null)
                     {
                         dr["OpBal"] = 0;
                         dr["OpBalRound"] = 0;

                         dr["CLBal"] = 0;
                         dr["CLBalRound"] = 0;
                     }
                     else
                     {
                         opSum = lnFundDs.Tables[0].Compute("SUM(OPBAL)", "AcParentId IN(" + acIdStr + ") AND (LnSourceActID IS NULL OR LnSourceActID NOT IN('#AC25'))");
                         strOp = opSum == System.DBNull.Value ? new decimal(0) : decimal.Parse(opSum.ToString());
                         dr["OpBal"] = strOp;
                         dr["OpBalRound"] = strOp == new decimal(0) ? new decimal(0) : System.Math.Round(strOp / roundVal, decimalRoundVal);

                         opSum = lnFundDs.Tables[0].Compute("SUM(CLBAL)", "AcParentId IN(" + acIdStr + ") AND (LnSourceActID IS NULL OR LnSourceActID NOT IN('#AC25'))");
                         strOp = opSum == System.DBNull.Value ? new decimal(0) : decimal.Parse(opSum.ToString());
                         dr["CLBal"] = strOp;
                         dr["CLBalRound"] = strOp == new decimal(0) ? new decimal(0) : System.Math.Round(strOp / roundVal, decimalRoundVal);
                     }
                     break;
                 case "#REPDT600":
                     // Totals the five loan rows in the same way, raw and rounded columns
                     // separately.
                     opSum = tempDs.Tables[0].Compute("SUM(OPBAL)", "RepDetId IN('#REPDT595','#REPDT596','#REPDT597','#REPDT598','#REPDT599')");
                     dr["OpBal"] = opSum == System.DBNull.Value ? new decimal(0) : decimal.Parse(opSum.ToString());
                  
                     opSum = tempDs.Tables[0].Compute("SUM(OpBalRound)", "RepDetId IN('#REPDT595','#REPDT596','#REPDT597','#REPDT598','#REPDT599')");
                     dr["OpBalRound"] = opSum == System.DBNull.Value ? new decimal(0) : decimal.Parse(opSum.ToString());
                    
                     opSum = tempDs.Tables[0].Compute("SUM(CLBAL)", "RepDetId IN('#REPDT595','#REPDT596','#REPDT597','#REPDT598','#REPDT599')");
                     dr["CLBal"] = opSum == System.DBNull.Value ? new decimal(0) : decimal.Parse(opSum.ToString());

                     opSum = tempDs.Tables[0].Compute("SUM(CLBalRound)", "RepDetId IN('#REPDT595','#REPDT596','#REPDT597','#REPDT598','#REPDT599')");
                     dr["CLBalRound"] = opSum == System.DBNull.Value ? new decimal(0) : decimal.Parse(opSum.ToString());
                     break;

                 // The opening figure is the net of the previous period's entries on the item's
                 // accounts, SUM(CR) minus SUM(DR). Example: CR 5000 and DR 1200 give 3800. CLBal
                 // keeps the fillWorkingCapital value unless the item has no accounts.
                 case "#REPDT609": // insutrance deposit
                 case "#REPDT610"://nabard margine deposit
                     //Fetch All Acid For the Group
                     foundRows = midReportHelperPropObj.itemAcListDs.Tables[0].Select("RepItemMastId ='" + dr["RepItemMastId"] + "'");
                     acIdStr = BusinessHelper.getInListString(foundRows, "AcmastId");

                     if (acIdStr == null)
                     {
                         dr["OpBal"] = 0;
                         dr["OpBalRound"] = 0;

                         dr["CLBal"] = 0;
                         dr["CLBalRound"] = 0;
                     }
                     else
                     {
                         Account accObj = new Account();
                         // The query covers strFinancialStartDt to strFYBeginDt. When it returns
                         // no rows, only the two opening columns are zeroed.
                         DataSet randDDs = accObj.getRandD(acIdStr, strFinancialStartDt, strFYBeginDt, locID, "#ALL");
                         if (randDDs == null || randDDs.Tables[0].Rows.Count == 0)
                         {
                             dr["OpBal"] = 0;
                             dr["OpBalRound"] = 0;
                         }
                         else
                         {
                             opSum = randDDs.Tables[0].Compute("SUM(CR)", null);
                             strOp = opSum == System.DBNull.Value ? new decimal(0) : decimal.Parse(opSum.ToString());
                             opSum = randDDs.Tables[0].Compute("SUM(DR)", null);
                             strOp -= opSum == System.DBNull.Value ? new decimal(0) : decimal.Parse(opSum.ToString());
                             dr["OpBal"] = strOp;
                             dr["OpBalRound"] = strOp == new decimal(0) ? new decimal(0) : System.Math.Round(strOp / roundVal, decimalRoundVal);
                         }
                     }

                     break;
                 // Cash on hand (#REPDT577) keeps its account balances; the manual stock value
                 // counts in the inventory alone.
                 case "#REPDT578"://INVENTORY
                     // The opening inventory is the previous stock total plus the balance already
                     // on the row, and a null row value counts as zero. The closing figure repeats
                     // this with the current stock list.
                     opSum = prvInvDs.Tables[0].Compute("SUM(AMOUNT)", null);

                     strOp = opSum == System.DBNull.Value ? new decimal(0) : decimal.Parse(opSum.ToString());
                     strOp += dr.IsNull("OpBal") ? new decimal(0) : decimal.Parse(dr["OpBal"].ToString());

                     dr["OpBal"] = strOp;
                     dr["OpBalRound"] = strOp == new decimal(0) ? new decimal(0) : System.Math.Round(strOp / roundVal, decimalRoundVal);

                     opSum = currInvDs.Tables[0].Compute("SUM(AMOUNT)", null);

                     strOp = opSum == System.DBNull.Value ? new decimal(0) : decimal.Parse(opSum.ToString());
                     strOp += dr.IsNull("clbal") ? new decimal(0) : decimal.Parse(dr["ClBal"].ToString());

                     dr["CLBal"] = strOp;
                     dr["CLBalRound"] = strOp == new decimal(0) ? new decimal(0) : System.Math.Round(strOp / roundVal, decimalRoundVal);
                     break;

                 // Totals the two deposit rows, which are set earlier in this same switch.
                 case "#REPDT611":
                     opSum = tempDs.Tables[0].Compute("SUM(OPBAL)", "RepDetId IN('#REPDT609','#REPDT610')");
                     dr["OpBal"] = opSum == System.DBNull.Value ? new decimal(0) : decimal.Parse(opSum.ToString());

                     opSum = tempDs.Tables[0].Compute("SUM(OpBalRound)", "RepDetId IN('#REPDT609','#REPDT610')");
                     dr["OpBalRound"] = opSum == System.DBNull.Value ? new decimal(0) : decimal.Parse(opSum.ToString());

                     opSum = tempDs.Tables[0].Compute("SUM(CLBAL)", "RepDetId IN('#REPDT609','#REPDT610')");
                     dr["CLBal"] = opSum == System.DBNull.Value ? new decimal(0) : decimal.Parse(opSum.ToString());

                     opSum = tempDs.Tables[0].Compute("SUM(CLBalRound)", "RepDetId IN('#REPDT609','#REPDT610')");
                     dr["CLBalRound"] = opSum == System.DBNull.Value ? new decimal(0) : decimal.Parse(opSum.ToString());

                     break;
                 // #REPDT607 is not handled in this switch, so its balances are the ones
                 // fillWorkingCapital left.
                 case "#REPDT612":
                     opSum= tempDs.Tables[0].Compute("SUM(OPBAL)", "RepDetId IN('#REPDT607','#REPDT611')");
                     dr["OpBal"] = opSum == System.DBNull.Value ? new decimal(0) : decimal.Parse(opSum.ToString());

                     opSum = tempDs.Tables[0].Compute("SUM(OpBalRound)", "RepDetId IN('#REPDT607','#REPDT611')");
                     dr["OpBalRound"] = opSum == System.DBNull.Value ? new decimal(0) : decimal.Parse(opSum.ToString());

                     opSum = tempDs.Tables[0].Compute("SUM(CLBAL)", "RepDetId IN('#REPDT607','#REPDT611')");
                     dr["CLBal"] = opSum == System.DBNull.Value ? new decimal(0) : decimal.Parse(opSum.ToString());

                     opSum = tempDs.Tables[0].Compute("SUM(CLBalRound)", "RepDetId IN('#REPDT607','#REPDT611')");
                     dr["CLBalRound"] = opSum == System.DBNull.Value ? new decimal(0) : decimal.Parse(opSum.ToString());
                     break;

             }
            
         }

         /*****WORKING CAPITAL END**************/

          // Budget calculation
         BudgetMast budgetmastObj = new BudgetMast();

          // Budget rows for the whole year. fillBudgetInfo matches them on the month end of date.
          DataSet tempBudgetDs = budgetmastObj.getBudgetDetList("#REPMT22", strFYStartDt, strFYEndDt);
         fillBudgetInfo(tempBudgetDs, tempDs, upToDate, roundVal, decimalRoundVal);
        return tempDs;
      }

      /// <summary>
      /// Copies one figure and its ROUND companion from a detail row (sourceBalDetID in
      /// sourceBalDs) to a summary row (sourceDetId in sourceDs). Both are zeroed when the detail
      /// row is absent. Only the first match on each side is used. The summary row must exist,
      /// because destRows[0] on an empty array throws IndexOutOfRangeException.
      /// </summary>
      private void setInventoryData(DataSet sourceDs, DataSet sourceBalDs, string sourceDetId, string sourceBalDetID, string strFieldName)
      {
          DataRow[] destRows = sourceDs.Tables[0].Select("RepDetId ='" + sourceDetId + "'");
          DataRow[] balRows = sourceBalDs.Tables[0].Select("RepDetId='" + sourceBalDetID + "'");
          if (balRows.Length > 0)
          {
              destRows[0][strFieldName] = balRows[0][strFieldName];
              destRows[0][strFieldName + "ROUND"] = balRows[0][strFieldName + "ROUND"];
          }
          else
          {
              destRows[0][strFieldName] = 0;
              destRows[0][strFieldName + "ROUND"] = 0;
          }
      }

      /// <summary>
      /// Writes year, month and percentage budget figures for budgetDate into tempDs, building
      /// subtotals in row order from running totals. The roundVal and decimalRoundVal parameters
      /// hide the fields of the same name. A null or empty budget set leaves the three columns
      /// unassigned.
      /// </summary>
      private void fillBudgetInfo(DataSet tempBudgetDs, DataSet tempDs, string budgetDate, int roundVal, int decimalRoundVal)
      {
          DataRow[] foundRows;
          decimal yrBudgetSum = new decimal(0);
          decimal mnBudgetSum = new decimal(0);
          decimal percentageSum = new decimal(0);
          // Total of the rounded closing balances of rows whose percentage was computed. It lets a
          // subtotal express its percentage as one ratio instead of adding item percentages.
          decimal clBalSum = new decimal(0);
          if (tempBudgetDs != null && tempBudgetDs.Tables[0].Rows.Count != 0)
          {
              decimal opBalRound, clBalRound;
              object yrObj, mnObj, percentObj, clBalObj;
              decimal yrBudget, mnBudget;
              string repDetId;
              foreach (DataRow dr in tempDs.Tables[0].Rows)
              {
                  dr["CurYrBudget"] = 0;
                  dr["CurMnBudget"] = 0;
                  dr["Percentage"] = 0;
                  repDetId = dr["RepDetId"].ToString();
                  // Rows without a base ID are skipped, except the totals #REPDT612, #REPDT593 and
                  // #REPDT600, which must reach the switch to receive their sums.
                  if (dr.IsNull("RepItemBaseId") && repDetId != "#REPDT612" && repDetId != "#REPDT593" && repDetId != "#REPDT600")
                  {
                      continue;
                  }

                  foundRows = tempBudgetDs.Tables[0].Select("RepDetId ='" + dr["RepDetId"] + "' AND Dt='" + budgetDate + "'");
                  if (foundRows.Length > 0)
                  {
                      yrBudget = foundRows[0].IsNull("TotAmount") ? new decimal(0) : decimal.Parse(foundRows[0]["TotAmount"].ToString());
                      mnBudget = foundRows[0].IsNull("Amount") ? new decimal(0) : decimal.Parse(foundRows[0]["Amount"].ToString());
                      // OPBALROUND and CLBALROUND are parsed without a null check, so every row
                      // that matches a budget row must hold values in both.
                      opBalRound = decimal.Parse(dr["OPBALROUND"].ToString());
                      clBalRound = decimal.Parse(dr["CLBALROUND"].ToString());
                      if (yrBudget != new decimal(0))
                      {
                          // Keeps decimalRoundVal places. Example: Amount 84250 with roundVal 1000
                          // and 2 places gives 84.25.
                          dr["CurYrBudget"] = System.Math.Round(yrBudget / roundVal, decimalRoundVal);
                      }
                      if (mnBudget != new decimal(0))
                      {
                          dr["CurMnBudget"] = System.Math.Round(mnBudget / roundVal, decimalRoundVal);
                      }
                      dr["Percentage"] = 0;
                      // Only rows with both a month budget and a closing balance add to clBalSum,
                      // so subtotal percentages leave out rows that show 0%.
                      if (decimal.Parse(dr["CurMnBudget"].ToString()) != new decimal(0) && clBalRound != new decimal(0))
                      {
                          dr["Percentage"] = clBalRound * 100 / decimal.Parse(dr["CurMnBudget"].ToString());
                          clBalSum += clBalRound;
                      }
                      // The two sign-split profit and loss rows show a budget only where a balance
                      // exists. The year figure is dropped when the opening balance is zero, and
                      // the month figure and percentage are dropped when the closing balance is
                      // zero. This runs before the totals are updated, so dropped values are not
                      // counted.
                      if (repDetId == "#REPDT579" || repDetId == "#REPDT580")
                      {
                          if (opBalRound == new decimal(0))
                          {
                              dr["CurYrBudget"] = 0;
                          }
                          if (clBalRound == new decimal(0))
                          {
                              dr["CurMnBudget"] = 0;
                              dr["Percentage"] = 0;
                          }
                      }
                      yrBudgetSum += decimal.Parse(dr["CurYrBudget"].ToString());
                      mnBudgetSum += decimal.Parse(dr["CurMnBudget"].ToString());
                      percentageSum += decimal.Parse(dr["Percentage"].ToString());
                  }
                  else
                  {
                      switch (repDetId)
                      {
                          // Plain subtotals copy the running totals as they stand, so this
                          // percentage is the sum of the item percentages.
                          case "#REPDT483":
                          case "#REPDT487":
                          case "#REPDT493":
                          case "#REPDT498":
                          case "#REPDT607":
                          case "#REPDT611":
                              dr["CurYrBudget"] = yrBudgetSum;
                              dr["CurMnBudget"] = mnBudgetSum;
                              dr["Percentage"] = percentageSum;
                              yrBudgetSum = new decimal(0);
                              mnBudgetSum = new decimal(0);
                              percentageSum = new decimal(0);
                              clBalSum = new decimal(0);
                              break;

                          // Adds up every row of the table as it stands, item and subtotal rows
                          // alike. Rows later in the order have not yet received budget values in
                          // this pass. The running totals are then cleared.
                          case "#REPDT500":
                              yrObj = tempDs.Tables[0].Compute("SUM(CurYrBudget)", null);
                              mnObj = tempDs.Tables[0].Compute("SUM(CurMnBudget)", null);
                              percentObj = tempDs.Tables[0].Compute("SUM(Percentage)", null);
                              dr["CurYrBudget"] = yrObj == System.DBNull.Value ? new decimal(0) : decimal.Parse(yrObj.ToString());
                              dr["CurMnBudget"] = mnObj == System.DBNull.Value ? new decimal(0) : decimal.Parse(mnObj.ToString());
                              dr["Percentage"] = percentObj == System.DBNull.Value ? new decimal(0) : decimal.Parse(percentObj.ToString());
                              yrBudgetSum = new decimal(0);
                              mnBudgetSum = new decimal(0);
                              percentageSum = new decimal(0);
                              clBalSum = new decimal(0);
                              break;

                          // These subtotals recompute their percentage for the group as closing
                          // balances over month budget. Example: two items with CLBALROUND 30 and
                          // 20 and month budgets of 100 each give 50 * 100 / 200 = 25, not 30 + 20
                          // = 50.
                          case "#REPDT545":
                          case "#REPDT549":
                          case "#REPDT557":
                          case "#REPDT563":
                          case "#REPDT567":
                          case "#REPDT586":
                          case "#REPDT593":
                          case "#REPDT600":
                              dr["CurYrBudget"] = yrBudgetSum;
                              dr["CurMnBudget"] = mnBudgetSum;
                              if (clBalSum != new decimal(0) && mnBudgetSum != new decimal(0))
                              {
                                  dr["Percentage"] = clBalSum * 100 / mnBudgetSum;
                              }
                              yrBudgetSum = new decimal(0);
                              mnBudgetSum = new decimal(0);
                              percentageSum = new decimal(0);
                              clBalSum = new decimal(0);
                              break;

                          // Totals the five group subtotals listed. The percentage uses this row's
                          // own CLBALROUND against the summed month budget.
                          case "#REPDT568":
                              yrObj = tempDs.Tables[0].Compute("SUM(CurYrBudget)", "RepDetId IN('#REPDT545','#REPDT549','#REPDT557','#REPDT563','#REPDT567')");
                              mnObj = tempDs.Tables[0].Compute("SUM(CurMnBudget)", "RepDetId IN('#REPDT545','#REPDT549','#REPDT557','#REPDT563','#REPDT567')");
                              mnBudgetSum = mnObj == System.DBNull.Value ? new decimal(0) : decimal.Parse(mnObj.ToString());
                              dr["CurYrBudget"] = yrObj == System.DBNull.Value ? new decimal(0) : decimal.Parse(yrObj.ToString());
                              dr["CurMnBudget"] = mnBudgetSum;
                              clBalSum = decimal.Parse(dr["CLBALROUND"].ToString());
                              if (clBalSum != new decimal(0) && mnBudgetSum != new decimal(0))
                              {
                                  dr["Percentage"] = clBalSum * 100 / mnBudgetSum;
                              }
                              yrBudgetSum = new decimal(0);
                              mnBudgetSum = new decimal(0);
                              percentageSum = new decimal(0);
                              clBalSum = new decimal(0);
                              break;

                          case "#REPDT612":
                              yrObj = tempDs.Tables[0].Compute("SUM(CurYrBudget)", "RepDetId IN('#REPDT607','#REPDT611')");
                              mnObj = tempDs.Tables[0].Compute("SUM(CurMnBudget)", "RepDetId IN('#REPDT607','#REPDT611')");
                              mnBudgetSum = mnObj == System.DBNull.Value ? new decimal(0) : decimal.Parse(mnObj.ToString());
                              dr["CurYrBudget"] = yrObj == System.DBNull.Value ? new decimal(0) : decimal.Parse(yrObj.ToString());
                              dr["CurMnBudget"] = mnBudgetSum;
                              clBalSum = decimal.Parse(dr["CLBALROUND"].ToString());
                              if (clBalSum != new decimal(0) && mnBudgetSum != new decimal(0))
                              {
                                  dr["Percentage"] = clBalSum * 100 / mnBudgetSum;
                              }
                              yrBudgetSum = new decimal(0);
                              mnBudgetSum = new decimal(0);
                              percentageSum = new decimal(0);
                              clBalSum = new decimal(0);
                              break;

                          // Totals the six listed rows and, like #REPDT568, takes its percentage
                          // from its own closing balance.
                          case "#REPDT578":
                              yrObj = tempDs.Tables[0].Compute("SUM(CurYrBudget)", "RepDetId IN('#REPDT570','#REPDT571','#REPDT573','#REPDT574','#REPDT576','#REPDT577')");
                              mnObj = tempDs.Tables[0].Compute("SUM(CurMnBudget)", "RepDetId IN('#REPDT570','#REPDT571','#REPDT573','#REPDT574','#REPDT576','#REPDT577')");
                              mnBudgetSum = mnObj == System.DBNull.Value ? new decimal(0) : decimal.Parse(mnObj.ToString());
                              dr["CurYrBudget"] = yrObj == System.DBNull.Value ? new decimal(0) : decimal.Parse(yrObj.ToString());
                              dr["CurMnBudget"] = mnBudgetSum;
                              clBalSum = decimal.Parse(dr["CLBALROUND"].ToString());
                              if (clBalSum != new decimal(0) && mnBudgetSum != new decimal(0))
                              {
                                  dr["Percentage"] = clBalSum * 100 / mnBudgetSum;
                              }
                              yrBudgetSum = new decimal(0);
                              mnBudgetSum = new decimal(0);
                              percentageSum = new decimal(0);
                              clBalSum = new decimal(0);
                              break;

                          // Derived row: #REPDT568 minus #REPDT578, plus #REPDT579 and minus
                          // #REPDT580. Each of the last two counts only when its CLBALROUND is
                          // nonzero. Example: month budgets of 500, 200, 50 and 30, with only 579
                          // holding a balance, give 500 - 200 + 50 = 350.
                          case "#REPDT581":
                              yrObj = tempDs.Tables[0].Compute("SUM(CurYrBudget)", "RepDetId = '#REPDT568'");
                              mnObj = tempDs.Tables[0].Compute("SUM(CurMnBudget)", "RepDetId = '#REPDT568'");
                              yrBudgetSum = yrObj == System.DBNull.Value ? new decimal(0) : decimal.Parse(yrObj.ToString());
                              mnBudgetSum = mnObj == System.DBNull.Value ? new decimal(0) : decimal.Parse(mnObj.ToString());

                              yrObj = tempDs.Tables[0].Compute("SUM(CurYrBudget)", "RepDetId = '#REPDT578'");
                              mnObj = tempDs.Tables[0].Compute("SUM(CurMnBudget)", "RepDetId = '#REPDT578'");
                              yrBudgetSum -= yrObj == System.DBNull.Value ? new decimal(0) : decimal.Parse(yrObj.ToString());
                              mnBudgetSum -= mnObj == System.DBNull.Value ? new decimal(0) : decimal.Parse(mnObj.ToString());

                              yrObj = tempDs.Tables[0].Compute("SUM(CurYrBudget)", "RepDetId = '#REPDT579'");
                              mnObj = tempDs.Tables[0].Compute("SUM(CurMnBudget)", "RepDetId = '#REPDT579'");
                              clBalObj = tempDs.Tables[0].Compute("SUM(CLBALROUND)", "RepDetId = '#REPDT579'");
                              clBalSum = clBalObj == System.DBNull.Value ? new decimal(0) : decimal.Parse(clBalObj.ToString());
                              if (clBalSum != new decimal(0))
                              {
                                  yrBudgetSum += yrObj == System.DBNull.Value ? new decimal(0) : decimal.Parse(yrObj.ToString());
                                  mnBudgetSum += mnObj == System.DBNull.Value ? new decimal(0) : decimal.Parse(mnObj.ToString());
                              }

                              yrObj = tempDs.Tables[0].Compute("SUM(CurYrBudget)", "RepDetId = '#REPDT580'");
                              mnObj = tempDs.Tables[0].Compute("SUM(CurMnBudget)", "RepDetId = '#REPDT580'");
                              clBalObj = tempDs.Tables[0].Compute("SUM(CLBALROUND)", "RepDetId = '#REPDT580'");
                              clBalSum = clBalObj == System.DBNull.Value ? new decimal(0) : decimal.Parse(clBalObj.ToString());
                              if (clBalSum != new decimal(0))
                              {
                                  yrBudgetSum -= yrObj == System.DBNull.Value ? new decimal(0) : decimal.Parse(yrObj.ToString());
                                  mnBudgetSum -= mnObj == System.DBNull.Value ? new decimal(0) : decimal.Parse(mnObj.ToString());
                              }

                              dr["CurYrBudget"] = yrBudgetSum;
                              dr["CurMnBudget"] = mnBudgetSum;
                              clBalSum = decimal.Parse(dr["CLBALROUND"].ToString());
                              if (clBalSum != new decimal(0) && mnBudgetSum != new decimal(0))
                              {
                                  dr["Percentage"] = clBalSum * 100 / mnBudgetSum;
                              }
                              yrBudgetSum = new decimal(0);
                              mnBudgetSum = new decimal(0);
                              percentageSum = new decimal(0);
                              clBalSum = new decimal(0);
                              break;
                      }
                  }
              }
          }
      }

      /// <summary>
      /// Returns the #REPMT9 item list with balance, demand, collection, overdue and action figures
      /// from the loan DCB data, each as a raw total, a rounded value and a count. Loan data runs
      /// from the financial start of date to date. It is limited to the accounts of four detail
      /// items and, unless locID is null or #ALL, to one location.
      /// </summary>
      public DataSet getBDPLoanDCB(string date, string locID, string strActiveLocId, string yrStartDt, string bookBeginDT)
      {
          string itemStr = "RepMastId ='#REPMT9' AND RepDetId IN('#REPDT1324','#REPDT1325','#REPDT1326','#REPDT1236')";

          MidReportHelper midHelperObj = new MidReportHelper();
          DataSet reflectingAcDs = midHelperObj.getRepItAcListByFilterCondiString(itemStr);
          string reflectingAcStr = BusinessHelper.getInListString(reflectingAcDs.Tables[0], "AcmastId");
          string acIdFilterCondi = "LOANVIEWALL.ACPARENTID IN(" + reflectingAcStr + ")";
          if (locID != null && locID != "#ALL")
          {
              acIdFilterCondi = acIdFilterCondi + " AND LOANVIEWALL.LOCID ='" + locID.Replace("'", "''") + "'";
          }
          string strFinancialStartDt = Utility.getFinancialStartDt(date);
          // Loan status is taken up to date, with interest processing turned off and loan actions
          // shown.
          Loan.LnStatusConfig lnStatusConfigObj = new Loan.LnStatusConfig(); 
          lnStatusConfigObj.processInterest = false;
          lnStatusConfigObj.showLnAction = true;
          lnStatusConfigObj.lnStatusUpToDate = date;
          Loan.LnDcB lnDCBobj = new Loan.LnDcB();
          DataSet lnDCBDs = lnDCBobj.getDCB(acIdFilterCondi, strFinancialStartDt, date, "1=1", null, lnStatusConfigObj,
              strActiveLocId, yrStartDt, bookBeginDT);

          DataSet dt = midHelperObj.getRepItemListByReportMastID("#REPMT9");
          // Each measure gets three columns: the raw amount, the amount scaled by roundVal, and a
          // count of contributing loans.
          BusinessHelper.createColumn(dt, "BAL", "DECIMAL");
          BusinessHelper.createColumn(dt, "BALROUND", "DECIMAL");
          BusinessHelper.createColumn(dt, "BALNO", "INTEGER");

          BusinessHelper.createColumn(dt, "DMD", "DECIMAL");
          BusinessHelper.createColumn(dt, "DMDROUND", "DECIMAL");
          BusinessHelper.createColumn(dt, "DMDNO", "INTEGER");

          BusinessHelper.createColumn(dt, "COLECT", "DECIMAL");
          BusinessHelper.createColumn(dt, "COLECTROUND", "DECIMAL");
          BusinessHelper.createColumn(dt, "COLECTNO", "INTEGER");

          BusinessHelper.createColumn(dt, "OD", "DECIMAL");
          BusinessHelper.createColumn(dt, "ODROUND", "DECIMAL");
          BusinessHelper.createColumn(dt, "ODNO", "INTEGER");

          BusinessHelper.createColumn(dt, "ACTION", "DECIMAL");
          BusinessHelper.createColumn(dt, "ACTIONROUND", "DECIMAL");
          BusinessHelper.createColumn(dt, "ACTIONNO", "INTEGER");

          // The rounding settings are loaded after the DCB query, and only the loop below uses
          // them.
          ConfigMast configMastObj = new ConfigMast();
          roundVal = (int)configMastObj.getConfigNByID("#CM569");  //round val
          decimalRoundVal = (int)configMastObj.getConfigNByID("#CM593");

          foreach (DataRow dr in dt.Tables[0].Rows)
          {
              // Item rows without linked accounts keep their new columns unassigned.
              DataRow[] foundRows = reflectingAcDs.Tables[0].Select("RepItemMastId ='" + dr["RepItemMastId"] + "'");
              if (foundRows.Length > 0)
              {
                  reflectingAcStr = BusinessHelper.getInListString(foundRows, "AcmastId");
                  // reflectingAcStr is replaced with this row's accounts, so every Compute below
                  // covers only this item. COUNT(column) counts the rows with a non-null value in
                  // that column.
                  decimal tempVal = getSUMAmt(lnDCBDs, "SUM(BAL)", "Acparentid in(" + reflectingAcStr + ")");
                  decimal tempValRound = tempVal == new decimal(0) ? new decimal(0) : System.Math.Round(tempVal / roundVal, decimalRoundVal);
                  int tempNos = getCOUNTAmt(lnDCBDs, "COUNT(BAL)", "Acparentid in(" + reflectingAcStr + ")");

                  dr["BAL"] = tempVal;
                  dr["BALROUND"] = tempValRound;
                  dr["BALNO"] = tempNos;

                  tempVal = getSUMAmt(lnDCBDs, "SUM(TOTDEMAND)", "Acparentid in(" + reflectingAcStr + ")");
                  tempValRound = tempVal == new decimal(0) ? new decimal(0) : System.Math.Round(tempVal / roundVal, decimalRoundVal);
                  tempNos = getCOUNTAmt(lnDCBDs, "COUNT(TOTDEMAND)", "Acparentid in(" + reflectingAcStr + ")");

                  dr["DMD"] = tempVal;
                  dr["DMDROUND"] = tempValRound;
                  dr["DMDNO"] = tempNos;

                  tempVal = getSUMAmt(lnDCBDs, "SUM(TOTCOLLECTION)", "Acparentid in(" + reflectingAcStr + ")");
                  tempValRound = tempVal == new decimal(0) ? new decimal(0) : System.Math.Round(tempVal / roundVal, decimalRoundVal);
                  tempNos = getCOUNTAmt(lnDCBDs, "COUNT(TOTCOLLECTION)", "Acparentid in(" + reflectingAcStr + ")");

                  dr["COLECT"] = tempVal;
                  dr["COLECTROUND"] = tempValRound;
                  dr["COLECTNO"] = tempNos;

                  tempVal = getSUMAmt(lnDCBDs, "SUM(TOTDCBBAL)", "Acparentid in(" + reflectingAcStr + ")");
                  tempValRound = tempVal == new decimal(0) ? new decimal(0) : System.Math.Round(tempVal / roundVal, decimalRoundVal);
                  tempNos = getCOUNTAmt(lnDCBDs, "COUNT(TOTDCBBAL)", "Acparentid in(" + reflectingAcStr + ")");

                  dr["OD"] = tempVal;
                  dr["ODROUND"] = tempValRound;
                  dr["ODNO"] = tempNos;


                  // The action figures total TOTOD only for loans carrying one of the four listed
                  // action codes.
                  tempVal = getSUMAmt(lnDCBDs, "SUM(TOTOD)","LnActionCode IN('EP','DCR','ARB','REG') AND Acparentid in(" + reflectingAcStr + ")");
                  tempValRound = tempVal == new decimal(0) ? new decimal(0) : System.Math.Round(tempVal / roundVal, decimalRoundVal);
                  tempNos = getCOUNTAmt(lnDCBDs, "COUNT(TOTOD)", "LnActionCode IN('EP','DCR','ARB','REG') AND Acparentid in(" + reflectingAcStr + ")");

                  dr["ACTION"] = tempVal;
                  dr["ACTIONROUND"] = tempValRound;
                  dr["ACTIONNO"] = tempNos;
              }
          }

          return dt;
      }
      /// <summary>
      /// Runs the aggregate over the first table. An aggregate over no matching rows returns
      /// DBNull, which becomes zero.
      /// </summary>
      private decimal getSUMAmt(DataSet ds, string sumString, string strFilterExpr)
      {
          object tpObj = ds.Tables[0].Compute(sumString, strFilterExpr);
          return tpObj == System.DBNull.Value ? new decimal(0) : decimal.Parse(tpObj.ToString());
      }
      /// <summary>
      /// Count counterpart of getSUMAmt. A DBNull result becomes 0.
      /// </summary>
      private int getCOUNTAmt(DataSet ds, string countString, string strFilterExpr)
      {
          object tpObj = ds.Tables[0].Compute(countString, strFilterExpr);
          return tpObj == System.DBNull.Value ? 0 : int.Parse(tpObj.ToString());
      }
      /// <summary>
      /// Returns two tables for the month that contains dt. The first holds loan debits and credits
      /// by sex and caste plus a total row; the second holds debits by loan source. Transactions
      /// come from the accounts of two #REPMT9 detail items, from the first of the month to dt.
      /// </summary>
      public DataSet getMonthlyLoanTransaction(string dt, string locID)
      {
          DateTime dtMonthStartDt = Utility.getMonthStartDt(DateTime.Parse(dt));
          dt = Utility.CleanDate(dt);
          string monthStartDt =  Utility.CleanDate(dtMonthStartDt.ToString());
          string itemStr = "RepMastId ='#REPMT9' AND RepDetId IN('#REPDT1324','#REPDT1325')";
          MidReportHelper midHelperObj = new MidReportHelper();
          DataSet reflectingAcDs = midHelperObj.getRepItAcListByFilterCondiString(itemStr);

          string reflectingAcStr = BusinessHelper.getInListString(reflectingAcDs.Tables[0], "AcmastId");

          BDPRepDB bdpRepDBObj = new BDPRepDB();
          DataSet lnTransDs = bdpRepDBObj.getBDPLoanTransaction(reflectingAcStr, monthStartDt, dt, locID);
          object tempObj;
          DataSet tempDs = new DataSet();
          DataRow tempDr;
          ConfigMast configMastObj = new ConfigMast();
          roundVal = (int)configMastObj.getConfigNByID("#CM569");  //round val
          decimalRoundVal = (int)configMastObj.getConfigNByID("#CM593");


          DataTable dt1 = new DataTable();
          BusinessHelper.createColumn(dt1, "slno", "INTEGER");
          BusinessHelper.createColumn(dt1, "Particulars", "STRING");

          BusinessHelper.createColumn(dt1, "TOTDRNO", "INTEGER");
          BusinessHelper.createColumn(dt1, "TOTDR", "DECIMAL");
          BusinessHelper.createColumn(dt1, "TOTDRROUND", "DECIMAL");

          BusinessHelper.createColumn(dt1, "TOTCRNO", "INTEGER");
          BusinessHelper.createColumn(dt1, "TOTCR", "DECIMAL");
          BusinessHelper.createColumn(dt1, "TOTCRROUND", "DECIMAL");

          // Eight fixed sex and caste rows. Transactions with any other values appear in no row,
          // so they are also missing from the total.
          setSexCasteLnRow(lnTransDs, dt1, 1, "Male-SC", "Sex ='M' AND CasteActId = '#SC'", roundVal, decimalRoundVal);
          setSexCasteLnRow(lnTransDs, dt1, 2, "Male-ST", "Sex ='M' AND CasteActId = '#ST'", roundVal, decimalRoundVal);
          setSexCasteLnRow(lnTransDs, dt1, 3, "Male-Minority", "Sex ='M' AND CasteActId = '#MINORITY'", roundVal, decimalRoundVal);
          setSexCasteLnRow(lnTransDs, dt1, 4, "Male-General", "Sex ='M' AND CasteActId = '#AC26'", roundVal, decimalRoundVal);

          setSexCasteLnRow(lnTransDs, dt1, 5, "FeMale-SC", "Sex ='F' AND CasteActId = '#SC'", roundVal, decimalRoundVal);
          setSexCasteLnRow(lnTransDs, dt1, 6, "FeMale-ST", "Sex ='F' AND CasteActId = '#ST'", roundVal, decimalRoundVal);
          setSexCasteLnRow(lnTransDs, dt1, 7, "FeMale-Minority", "Sex ='F' AND CasteActId = '#MINORITY'", roundVal, decimalRoundVal);
          setSexCasteLnRow(lnTransDs, dt1, 8, "FeMale-General", "Sex ='F' AND CasteActId = '#AC26'", roundVal, decimalRoundVal);
          
          // The total row is computed before it is added to the table, so it does not count
          // itself. Its slno stays unset.
          tempDr = dt1.NewRow();
          tempDr["Particulars"] = "Total";
          tempObj = dt1.Compute("SUM(TOTDRNO)", null);
          tempDr["TOTDRNO"] =tempObj ==System.DBNull.Value ?0: int.Parse(tempObj.ToString());

          tempObj = dt1.Compute("SUM(TOTDR)", null);
          tempDr["TOTDR"] = tempObj == System.DBNull.Value ? new decimal(0) : decimal.Parse(tempObj.ToString());
          tempObj = dt1.Compute("SUM(TOTDRROUND)", null);
          tempDr["TOTDRROUND"] = tempObj == System.DBNull.Value ? new decimal(0) : decimal.Parse(tempObj.ToString());

          tempObj = dt1.Compute("SUM(TOTCRNO)", null);
          tempDr["TOTCRNO"] = tempObj == System.DBNull.Value ? 0 : int.Parse(tempObj.ToString());
          tempObj = dt1.Compute("SUM(TOTCR)", null);
          tempDr["TOTCR"] = tempObj == System.DBNull.Value ? new decimal(0) : decimal.Parse(tempObj.ToString());
          tempObj = dt1.Compute("SUM(TOTCRROUND)", null);
          tempDr["TOTCRROUND"] = tempObj == System.DBNull.Value ? new decimal(0) : decimal.Parse(tempObj.ToString());

          dt1.Rows.Add(tempDr);
          tempDs.Tables.Add(dt1);

          DataTable dt2 = new DataTable();
          BusinessHelper.createColumn(dt2, "slno", "INTEGER");
          BusinessHelper.createColumn(dt2, "Particulars", "STRING");

          BusinessHelper.createColumn(dt2, "TOTDRNO", "INTEGER");
          BusinessHelper.createColumn(dt2, "TOTDR", "DECIMAL");
          BusinessHelper.createColumn(dt2, "TOTDRROUND", "DECIMAL");

          // One row per loan source, numbered in the order the sources are returned. Each row
          // counts and sums only positive DR amounts for the listed sex and caste values.
          DataSet lnSourceDs = bdpRepDBObj.getBDPLoanSource();
          int slno = 0;
          string strFilter;
          foreach (DataRow lnSourceDr in lnSourceDs.Tables[0].Rows)
          {
              slno++;
              strFilter = "sex IN('M','F') AND CasteActId IN('#SC','#ST','#MINORITY','#AC26')" + " AND DR > 0 AND LNSOURCEID ='" + lnSourceDr["AllmastId"] + "'";

              tempDr = dt2.NewRow();
              tempDr["slno"] = slno;
              tempDr["Particulars"] = lnSourceDr["namek"];

              tempObj = lnTransDs.Tables[0].Compute("COUNT(DR)", strFilter);
              tempDr["TOTDRNO"] = tempObj == System.DBNull.Value ? 0 : int.Parse(tempObj.ToString());
              tempObj = lnTransDs.Tables[0].Compute("SUM(DR)", strFilter);
              decimal drSum = tempObj == System.DBNull.Value ? new decimal(0) : decimal.Parse(tempObj.ToString());
              tempDr["TOTDR"] = drSum;
              if (drSum == new decimal(0))
              {
                  tempDr["TOTDRROUND"] = 0;
              }
              else
              {
                  tempDr["TOTDRROUND"] = System.Math.Round(drSum / roundVal, decimalRoundVal);
              }

              dt2.Rows.Add(tempDr);
          }

          // Transactions without a source get one extra row with empty Particulars. The row is
          // added only when at least one such transaction exists, and its slno continues from the
          // source rows.
          strFilter = "sex IN('M','F') AND CasteActId IN('#SC','#ST','#MINORITY','#AC26')" + " AND DR>0 AND (LNSOURCEID IS NULL OR LNSOURCEID ='')";
          tempObj = lnTransDs.Tables[0].Compute("COUNT(DR)", strFilter);
          int othersCount = tempObj == System.DBNull.Value ? 0 : int.Parse(tempObj.ToString());
          if (othersCount > 0)
          {
              slno++;
              tempDr = dt2.NewRow();
              tempDr["slno"] = slno;
              tempDr["Particulars"] =string.Empty;

              tempDr["TOTDRNO"] = othersCount ;
              tempObj = lnTransDs.Tables[0].Compute("SUM(DR)", strFilter);
              decimal drSum = tempObj == System.DBNull.Value ? new decimal(0) : decimal.Parse(tempObj.ToString());
              tempDr["TOTDR"] = drSum;
              if (drSum == new decimal(0))
              {
                  tempDr["TOTDRROUND"] = 0;
              }
              else
              {
                  tempDr["TOTDRROUND"] = System.Math.Round(drSum / roundVal, decimalRoundVal);
              }

              dt2.Rows.Add(tempDr);
          }
          // An empty row is appended after the source rows before the table is added.
          dt2.Rows.Add(dt2.NewRow());
          tempDs.Tables.Add(dt2);

          return tempDs;
      }
      /// <summary>
      /// Adds one row to destTbl. It counts and sums the positive DR amounts and, separately, the
      /// positive CR amounts of the sourceds rows that match filterExpr. The divisor is the
      /// roundVal field, which the caller sets before these calls, and decRndVal gives the places.
      /// Example: DR 15000 and 25000 with roundVal 1000 and 2 places give TOTDRNO 2, TOTDR 40000
      /// and TOTDRROUND 40.
      /// </summary>
      private void setSexCasteLnRow(DataSet sourceds, DataTable destTbl, int slno, string strParticulars, string filterExpr, int rndVal, int decRndVal)
      {
          decimal tempSum = new decimal(0);

          DataRow destDr = destTbl.NewRow();
          // Slno reaches the created slno column through the case-insensitive name lookup.
          destDr["Slno"] = slno;
          destDr["Particulars"] = strParticulars;

          object totDRno = sourceds.Tables[0].Compute("COUNT(DR)", "Dr >0  AND " + filterExpr);
          destDr["TOTDRNO"] = totDRno == System.DBNull.Value ? 0 : int.Parse(totDRno.ToString());

          totDRno = sourceds.Tables[0].Compute("SUM(DR)", "Dr > 0 AND " + filterExpr);
          tempSum = totDRno == System.DBNull.Value ? new decimal(0) : decimal.Parse(totDRno.ToString());
          destDr["TOTDR"] = tempSum;
          if (tempSum == new decimal(0))
          {
              destDr["TOTDRROUND"] = 0;
          }
          else
          {
              destDr["TOTDRROUND"] = System.Math.Round(tempSum / roundVal, decRndVal);
          }

          totDRno = sourceds.Tables[0].Compute("COUNT(CR)", "Cr > 0 AND " + filterExpr);
          destDr["TOTCRNO"] = totDRno == System.DBNull.Value ? 0 : int.Parse(totDRno.ToString());
          totDRno = sourceds.Tables[0].Compute("SUM(CR)", "Cr > 0 AND " + filterExpr);

          tempSum = totDRno == System.DBNull.Value ? new decimal(0) : decimal.Parse(totDRno.ToString());
          destDr["TOTCR"] = tempSum;
          if (tempSum == new decimal(0))
          {
              destDr["TOTCRROUND"] = 0;
          }
          else
          {
              destDr["TOTCRROUND"] = System.Math.Round(tempSum / roundVal, decRndVal);
          }

          destTbl.Rows.Add(destDr);
      }
      /// <summary>
      /// Returns an empty DataSet with no tables.
      /// </summary>
      public DataSet getFormate1()
      {

          DataSet dt = new DataSet();
          return dt;
      }
      /// <summary>
      /// Returns the quarterly format tables: Liabilities and Assets at three snapshots;
      /// LoanDispRcpt, LoanActions and SHG when the #REPMT9 items have accounts; InvRandD; and
      /// ExpIncome. Only roundVal is loaded, into a local that hides the field.
      /// </summary>
      public DataSet getFormate2(string date, string locID, string strActiveLocID, string bookBeginDT)
      {
          ConfigMast configMastObj = new ConfigMast();
          int roundVal = (int)configMastObj.getConfigNByID("#CM569");//rounding

          DataSet dt = new DataSet();
          DataSet tempDs;

          Loc locObj = new Loc();
          string strFYStartDt = locObj.getYearStartDate(locID);

          // The date returned here ends the loan, inventory and expense periods. The third balance
          // snapshot below uses date itself.
          DateTime qtlyStartDt = Utility.getLastCalendarQuarter(DateTime.Parse(date));
          string strQtlyStartDt = Utility.CleanDate(qtlyStartDt.ToString());

          MidReportHelper midReportHelperObj = new MidReportHelper();

          // Used by the loan, inventory and expense fills. Its itemAcListDs is not assigned before
          // the loan calls and is set to null before the expense section.
          MidReportHelperProperties midReportHelperPropObj = new MidReportHelperProperties();
          midReportHelperPropObj.roundVal = roundVal;
         

          /***********LIABILITIES AND ASSERTS***********************/

          tempDs = midReportHelperObj.getRepItemListByReportMastID("#REPMT7");
          // Liabilities and assets each get their own properties object, so each fill reads its
          // own item account list.
          MidReportHelperProperties midReportHelperPropObj2 = new MidReportHelperProperties();
          midReportHelperPropObj2.roundVal = roundVal;
          midReportHelperPropObj2.itemAcListDs = midReportHelperObj.getRepItAcListByRepMastID("#REPMT7");

          DataSet tempDs2 = midReportHelperObj.getRepItemListByReportMastID("#REPMT8");
          MidReportHelperProperties midReportHelperPropObj3 = new MidReportHelperProperties();
          midReportHelperPropObj3.roundVal = roundVal;
          midReportHelperPropObj3.itemAcListDs = midReportHelperObj.getRepItAcListByRepMastID("#REPMT8");

          /******SET PREVIOUS YEAR FOR LIABILITIES & ASSETS*************/
          string strPrevYrBeginDt = Utility.CleanDate(DateTime.Parse(strFYStartDt).AddYears(-1).AddDays(-1).ToString());
          // Three snapshots fill Amount1 to Amount3. They are taken at the day before the previous
          // year's start, the day before this year's start, and date.
          BDPAssetLiability assetLiabilityObj = new BDPAssetLiability(strPrevYrBeginDt, locID, "#ALL");
          assetLiabilityObj.fillLiabilty(tempDs, midReportHelperPropObj2, "Amount1", "AmountRound1");
          assetLiabilityObj.fillAssets(tempDs2, midReportHelperPropObj3, "Amount1", "AmountRound1");

          string strYrBeginDt = Utility.CleanDate(DateTime.Parse(strFYStartDt).AddDays(-1).ToString());
          assetLiabilityObj = new BDPAssetLiability(strYrBeginDt, locID, "#ALL");
          assetLiabilityObj.fillLiabilty(tempDs, midReportHelperPropObj2, "Amount2", "AmountRound2");
          assetLiabilityObj.fillAssets(tempDs2, midReportHelperPropObj3, "Amount2", "AmountRound2");

          /******SET CURRENT YEAR ASSET&LIABILTIES***********************/
          assetLiabilityObj = new BDPAssetLiability(date, locID, "#ALL");
          assetLiabilityObj.fillLiabilty(tempDs, midReportHelperPropObj2, "Amount3", "AmountRound3");
          assetLiabilityObj.fillAssets(tempDs2, midReportHelperPropObj3, "Amount3", "AmountRound3");

          /******SET PREVIOUS&CURRENT YEAR ASSET&LIABILTIES END***********************/

          /*LIABILITIES CHANGED TO VALID FORMAT */
          DataTable tpTbl1 = tempDs.Tables[0].Copy();
          tpTbl1.TableName = "Liabilities";
          dt.Tables.Add(tpTbl1);
          /*ASSETS CHANGED TO VALID FORMAT */
          DataTable tpTbl2 = tempDs2.Tables[0].Copy();
          tpTbl2.TableName = "Assets";
          dt.Tables.Add(tpTbl2);
          /***********END LIABILITIES AND ASSERTS***********************/
          /********SOW LOAN******************/
          tempDs = midReportHelperObj.getRepItAcListByRepMastID("#REPMT9");
          string acIdStr = BusinessHelper.getInListString(tempDs.Tables[0], "AcmastId");

          if (acIdStr != null)
          {
              // Loan activity runs from the year start to the quarter date. As in
              // getMonthlyProgress, the status object works from the loan data that was just
              // filled.
              BDPLoanDrCr LoanDrCrObj = new BDPLoanDrCr(strFYStartDt, strQtlyStartDt, locID, "#ALL", acIdStr);
              tempDs2 = midReportHelperObj.getRepItemListByReportMastID("#REPMT9");
              LoanDrCrObj.fillLoanOpDrCrCl(tempDs2, midReportHelperPropObj);

              BDPLoanStatus loanStatusObj = new BDPLoanStatus(LoanDrCrObj._LoanDrCrDs, acIdStr, strQtlyStartDt, strActiveLocID, bookBeginDT);
              loanStatusObj.fillLoanOD(tempDs2, midReportHelperPropObj);

              DataTable tpTble = tempDs2.Tables[0].Copy();
              tpTble.TableName = "LoanDispRcpt";
              dt.Tables.Add(tpTble);

              // The #REPMT10 items reuse the same status object, first for overdue figures and
              // then for loan actions.
              tempDs2 = midReportHelperObj.getRepItemListByReportMastID("#REPMT10");
              loanStatusObj.fillLoanOD(tempDs2, midReportHelperPropObj);
              loanStatusObj.fillLoanActions(tempDs2, acIdStr, midReportHelperPropObj);
              DataTable tpTble1 = tempDs2.Tables[0].Copy();
              tpTble1.TableName = "LoanActions";
              dt.Tables.Add(tpTble1);


              DataTable tempDt1 = new DataTable();
              tempDt1.TableName = "SHG";
              loanStatusObj.fillSHGLoans(tempDt1, strFYStartDt, strQtlyStartDt, locID, midReportHelperPropObj);
              dt.Tables.Add(tempDt1);
          }
          /********SOW LOAN END******************/

          /********Inventory START - REPRAID & ICDS******************/
          BDPInventory bdpInventoryObj = new BDPInventory(strFYStartDt, strQtlyStartDt, locID);
          // Inventory figures for the same year-start to quarter-date period fill a new table
          // through fillInventoryOpDrCr.
          DataTable tempDt2 = new DataTable();
          tempDt2.TableName = "InvRandD";
          bdpInventoryObj.fillInventoryOpDrCr(tempDt2, midReportHelperPropObj);
          dt.Tables.Add(tempDt2);
          /********Inventory END - REPRAID & ICDS******************/

          /********Expence & Income******************/

          midReportHelperPropObj.itemAcListDs = null;

          tempDs = midReportHelperObj.getRepItemListByReportMastID("#REPMT13");
          // The previous year runs from one year before the year start to the day before the year
          // start. These strings are passed without CleanDate.
          DateTime dt3 = DateTime.Parse(strFYStartDt);
          dt3 = dt3.AddYears(-1);
          string exPrevYrStartDt = dt3.ToString();
          dt3 = dt3.AddYears(1).AddDays(-1);
          string exPreYrEndDt = dt3.ToString();
          BDPExpenceIncome expenceIncomeObj = new BDPExpenceIncome(exPrevYrStartDt, exPreYrEndDt, locID);

          expenceIncomeObj.fillExpIncome(tempDs, midReportHelperPropObj, "PrevYrAmount", "PrevYrAmountRound");

          // The current month runs from the first of the quarter date's month to that date, and
          // the current year runs from the year start to it. All three fills write different
          // column pairs on the same rows.
          dt3 = Utility.getMonthStartDt(DateTime.Parse(strQtlyStartDt));

          expenceIncomeObj = new BDPExpenceIncome(dt3.ToString(), strQtlyStartDt, locID);
          expenceIncomeObj.fillExpIncome(tempDs, midReportHelperPropObj, "CurMnAmount", "CurMnAmountRound");


          expenceIncomeObj = new BDPExpenceIncome(strFYStartDt, strQtlyStartDt, locID);
          expenceIncomeObj.fillExpIncome(tempDs, midReportHelperPropObj, "CurYrAmount", "CurYrAmountRound");

          DataTable tempDt3 = tempDs.Tables[0].Copy();
          tempDt3.TableName = "ExpIncome";
          dt.Tables.Add(tempDt3);
          /********Expence & Income End******************/
          return dt;
      }

      /// <summary>
      /// Builds the same layout as getFormate2 with two balance snapshots: OpAmount at the day
      /// before the year start and CurAmount at the quarter date. It also adds a KCC table and,
      /// when loan accounts exist, a JLG table. Both of these tables have columns only and no rows.
      /// </summary>
      public DataSet getFormate3(string date, string locID, string strActiveLocId, string bookBeginDT)
      {
          ConfigMast configMastObj = new ConfigMast();
           int roundVal=(int) configMastObj.getConfigNByID("#CM569");//rounding

          DataSet dt = new DataSet();
          DataSet tempDs;

          Loc locObj = new Loc();
          string strFYStartDt = locObj.getYearStartDate(locID);

          DateTime qtlyStartDt = Utility.getLastCalendarQuarter(DateTime.Parse(date));
          string strQtlyStartDt = Utility.CleanDate(qtlyStartDt.ToString());

          MidReportHelper midReportHelperObj = new MidReportHelper();

          MidReportHelperProperties midReportHelperPropObj = new MidReportHelperProperties();
          midReportHelperPropObj.roundVal = roundVal;
         

          /***********LIABILITIES AND ASSERTS***********************/
          tempDs = midReportHelperObj.getRepItemListByReportMastID("#REPMT7");
          MidReportHelperProperties midReportHelperPropObj2 = new MidReportHelperProperties();
          midReportHelperPropObj2.roundVal = roundVal;
          midReportHelperPropObj2.itemAcListDs = midReportHelperObj.getRepItAcListByRepMastID("#REPMT7");

          DataSet tempDs2 = midReportHelperObj.getRepItemListByReportMastID("#REPMT8");
          MidReportHelperProperties midReportHelperPropObj3 = new MidReportHelperProperties();
          midReportHelperPropObj3.roundVal = roundVal;
          midReportHelperPropObj3.itemAcListDs = midReportHelperObj.getRepItAcListByRepMastID("#REPMT8");

          /******SET PREVIOUS YEAR FOR LIABILITIES & ASSETS*************/
          string strYrBeginDt = Utility.CleanDate(DateTime.Parse(strFYStartDt).AddDays(-1).ToString());
          // The opening snapshot is taken at the day before the year start, so it shows the
          // balances that close the previous year.
          BDPAssetLiability assetLiabilityObj = new BDPAssetLiability(strYrBeginDt, locID, "#ALL");
          assetLiabilityObj.fillLiabilty(tempDs, midReportHelperPropObj2, "OpAmount", "OpAmountRound");
          assetLiabilityObj.fillAssets(tempDs2, midReportHelperPropObj3, "OpAmount", "OpAmountRound");

          /******SET CURRENT YEAR ASSET&LIABILTIES***********************/
          assetLiabilityObj = new BDPAssetLiability(strQtlyStartDt, locID, "#ALL");
          assetLiabilityObj.fillLiabilty(tempDs, midReportHelperPropObj2, "CurAmount", "CurAmountRound");
          assetLiabilityObj.fillAssets(tempDs2, midReportHelperPropObj3, "CurAmount", "CurAmountRound");

          /******SET PREVIOUS&CURRENT YEAR ASSET&LIABILTIES END***********************/

          /*LIABILITIES CHANGED TO VALID FORMAT */
          DataTable tpTbl1 = tempDs.Tables[0].Copy();
          tpTbl1.TableName = "Liabilities";
          dt.Tables.Add(tpTbl1);
          /*ASSETS CHANGED TO VALID FORMAT */
          DataTable tpTbl2 = tempDs2.Tables[0].Copy();
          tpTbl2.TableName = "Assets";
          dt.Tables.Add(tpTbl2);
          /***********END LIABILITIES AND ASSERTS***********************/
          /***********KCC ***********************/
          //new table with only columns will return the caller
          DataTable tpTbl3 = new DataTable();
          tpTbl3.TableName = "KCC";
          tpTbl3.Columns.Add("TotMember", typeof(System.Int32));
          tpTbl3.Columns.Add("TotAgriMember", typeof(System.Int32));

          tpTbl3.Columns.Add("TotKCCMember", typeof(System.Int32));
          tpTbl3.Columns.Add("TotKCCMemAmount", typeof(System.Decimal));
          tpTbl3.Columns.Add("TotKCCMemAmountRound", typeof(System.Decimal));

          tpTbl3.Columns.Add("TotNonKCCMember", typeof(System.Int32));
          tpTbl3.Columns.Add("TotNonKCCMemAmount", typeof(System.Decimal));
          tpTbl3.Columns.Add("TotNonKCCMemAmountRound", typeof(System.Decimal));

          tpTbl3.Columns.Add("TotInsuMember", typeof(System.Int32));
          tpTbl3.Columns.Add("TotNonInsuMember", typeof(System.Int32));

          dt.Tables.Add(tpTbl3);
          /***********KCC END ***********************/


          /********SOW LOAN******************/
          tempDs = midReportHelperObj.getRepItAcListByRepMastID("#REPMT9");
          string acIdStr = BusinessHelper.getInListString(tempDs.Tables[0], "AcmastId");

          if (acIdStr != null)
          {
              // The loan tables are built as in getFormate2, with the period ending at the quarter
              // date.
              BDPLoanDrCr LoanDrCrObj = new BDPLoanDrCr(strFYStartDt, strQtlyStartDt, locID, "#ALL", acIdStr);
              tempDs2 = midReportHelperObj.getRepItemListByReportMastID("#REPMT9");
              LoanDrCrObj.fillLoanOpDrCrCl(tempDs2, midReportHelperPropObj);

              BDPLoanStatus loanStatusObj = new BDPLoanStatus(LoanDrCrObj._LoanDrCrDs, acIdStr, strQtlyStartDt, strActiveLocId, bookBeginDT);
              loanStatusObj.fillLoanOD(tempDs2, midReportHelperPropObj);

              DataTable tpTble = tempDs2.Tables[0].Copy();
              tpTble.TableName = "LoanDispRcpt";
              dt.Tables.Add(tpTble);

              tempDs2 = midReportHelperObj.getRepItemListByReportMastID("#REPMT10");
              loanStatusObj.fillLoanOD(tempDs2, midReportHelperPropObj);
              loanStatusObj.fillLoanActions(tempDs2, acIdStr, midReportHelperPropObj);
              DataTable tpTble1 = tempDs2.Tables[0].Copy();
              tpTble1.TableName = "LoanActions";
              dt.Tables.Add(tpTble1);



              DataTable tempDt1 = new DataTable();
              tempDt1.TableName = "SHG";
              loanStatusObj.fillSHGLoans(tempDt1, strFYStartDt, strQtlyStartDt, locID, midReportHelperPropObj);
              dt.Tables.Add(tempDt1);


              // Added only inside the loan branch, so without loan accounts the JLG table is
              // missing along with the loan tables.
              tempDt1 = new DataTable();
              tempDt1.TableName = "JLG";
              tempDt1.Columns.Add("slno", typeof(System.Int32));

              tempDt1.Columns.Add("TotJLGOPNo",typeof(System.Int32));
              tempDt1.Columns.Add("TotJLGAddNo",typeof(System.Int32));
              tempDt1.Columns.Add("TotJLGCLNo",typeof(System.Int32));

              tempDt1.Columns.Add("TotJLGLoanOpNo",typeof(System.Int32));
              tempDt1.Columns.Add("TotJLGLoanOpAmount",typeof(System.Decimal));
              tempDt1.Columns.Add("TotJLGLoanOpAmountRound",typeof(System.Decimal));

              tempDt1.Columns.Add("TotJLGLoanRcptNo",typeof(System.Int32));
              tempDt1.Columns.Add("TotJLGLoanRcptAmount",typeof(System.Decimal));
              tempDt1.Columns.Add("TotJLGLoanRcptAmountRound",typeof(System.Decimal));

              tempDt1.Columns.Add("TotJLGLoanClNo",typeof(System.Int32));
              tempDt1.Columns.Add("TotJLGLoanClAmount",typeof(System.Decimal));
              tempDt1.Columns.Add("TotJLGLoanClAmountRound",typeof(System.Decimal));

              tempDt1.Columns.Add("TotJLGLoanODNo",typeof(System.Int32));
              tempDt1.Columns.Add("TotJLGLoanODAmount",typeof(System.Decimal));
              tempDt1.Columns.Add("TotJLGLoanODAmountRound",typeof(System.Decimal));
              dt.Tables.Add(tempDt1);
          }
          /********SOW LOAN END******************/

          /********Inventory START - REPRAID & ICDS******************/
          BDPInventory bdpInventoryObj = new BDPInventory(strFYStartDt, strQtlyStartDt, locID);
          DataTable tempDt2 = new DataTable();
          tempDt2.TableName = "InvRandD";
          bdpInventoryObj.fillInventoryOpDrCr(tempDt2, midReportHelperPropObj);
          dt.Tables.Add(tempDt2);
          /********Inventory END - REPRAID & ICDS******************/

          /********Expence & Income******************/

          midReportHelperPropObj.itemAcListDs = null;

          tempDs = midReportHelperObj.getRepItemListByReportMastID("#REPMT13");
          // The expense and income periods match getFormate2: the full previous year, the quarter
          // date's month, and the year to the quarter date.
          DateTime dt3 = DateTime.Parse(strFYStartDt);
          dt3 = dt3.AddYears(-1);
          string exPrevYrStartDt = dt3.ToString();
          dt3 = dt3.AddYears(1).AddDays(-1);
          string exPreYrEndDt = dt3.ToString();
          BDPExpenceIncome expenceIncomeObj = new BDPExpenceIncome(exPrevYrStartDt, exPreYrEndDt, locID);

          expenceIncomeObj.fillExpIncome(tempDs, midReportHelperPropObj, "PrevYrAmount", "PrevYrAmountRound");

          dt3 = Utility.getMonthStartDt(DateTime.Parse(strQtlyStartDt));
          expenceIncomeObj = new BDPExpenceIncome(dt3.ToString(), strQtlyStartDt, locID);
          expenceIncomeObj.fillExpIncome(tempDs, midReportHelperPropObj, "CurMnAmount", "CurMnAmountRound");


          expenceIncomeObj = new BDPExpenceIncome(strFYStartDt, strQtlyStartDt, locID);
          expenceIncomeObj.fillExpIncome(tempDs, midReportHelperPropObj, "CurYrAmount", "CurYrAmountRound");

          DataTable tempDt3 = tempDs.Tables[0].Copy();
          tempDt3.TableName = "ExpIncome";
          dt.Tables.Add(tempDt3);
          /********Expence & Income End******************/
          return dt;
      }
      /// <summary>
      /// Returns an empty DataSet with no tables.
      /// </summary>
      public DataSet getFormate4()
      {
          DataSet dt = new DataSet();
          return dt;
      }
      /// <summary>
      /// Builds one-row CRR and SLR tables for date. Balances come from the accounts of report
      /// #REPMT20 plus every account returned for #ACACTCASH, which are tagged #CASH. CRR requires
      /// 3% and SLR 25% of the #REPIM367 deposit total. Each table shows the held amount and how
      /// far it falls short of, or exceeds, that requirement.
      /// </summary>
      public DataSet getFluidResource(string date, string locID)
      {
          DataSet dt = new DataSet();

          DataTable crrTbl = new DataTable("CRR");
          crrTbl.Columns.Add("Dt", typeof(System.DateTime));
          crrTbl.Columns.Add("SLNO", typeof(System.Int16));
          crrTbl.Columns.Add("TotDpamt", typeof(System.Decimal));
          crrTbl.Columns.Add("TotDpPrcntamt", typeof(System.Decimal));
          crrTbl.Columns.Add("TotCashAmt", typeof(System.Decimal));
          crrTbl.Columns.Add("TotDccCAamt", typeof(System.Decimal));
          crrTbl.Columns.Add("TotDCCSbamt", typeof(System.Decimal));
          crrTbl.Columns.Add("TotAmt", typeof(System.Decimal));
          crrTbl.Columns.Add("CRRDeficit", typeof(System.Decimal));
          crrTbl.Columns.Add("CRRExcess", typeof(System.Decimal));
          dt.Tables.Add(crrTbl);



          DataTable slrTbl = new DataTable("SLR");
          slrTbl.Columns.Add("Dt", typeof(System.DateTime));
          slrTbl.Columns.Add("SLNO", typeof(System.Int16));
          slrTbl.Columns.Add("TotDpamt", typeof(System.Decimal));
          slrTbl.Columns.Add("TotDpPrcntamt", typeof(System.Decimal));
          slrTbl.Columns.Add("TotTermDPAmt", typeof(System.Decimal));
          slrTbl.Columns.Add("TotDccDLamt", typeof(System.Decimal));
          slrTbl.Columns.Add("TotSLRAmt", typeof(System.Decimal));
          slrTbl.Columns.Add("SLRDeficit", typeof(System.Decimal));
          slrTbl.Columns.Add("SLRExcess", typeof(System.Decimal));
          dt.Tables.Add(slrTbl);

          MidReportHelper midReportHelperObj = new MidReportHelper();
          DataSet itemListDs = midReportHelperObj.getRepItAcListByRepMastID("#REPMT20");
          // Balance is filled from the closing balances below. Rows without a closing balance keep
          // a null value, which SUM skips.
          itemListDs.Tables[0].Columns.Add("Balance", typeof(System.Decimal));

          Account accObj = new Account();
          DataSet tempDs = accObj.getByActId("#ACACTCASH");
          DataRow dr, tempDr;

          // Cash accounts are added as extra item rows marked #CASH, so they can be summed by
          // RepItemMastId like the report items.
          foreach (DataRow drItem in tempDs.Tables[0].Rows)
          {
              tempDr = drItem;

              dr = itemListDs.Tables[0].NewRow();
              dr["AcmastId"] = tempDr["AcmastId"];
              dr["Account"] = tempDr["Account"];
              dr["RepItemMastId"] = "#CASH";

              itemListDs.Tables[0].Rows.Add(dr);
          }


          // With no accounts at all, the balance query is skipped and every sum below is zero.
          string acStr = BusinessHelper.getInListString(itemListDs.Tables[0], "AcmastId");
          if (!string.IsNullOrEmpty(acStr))
          {
              DataSet acTransDs = accObj.getClbalList("AcMastID IN(" + acStr + ")", date, locID, "#ALL");

              foreach (DataRow itemDr in itemListDs.Tables[0].Rows)
              {
                  tempDr = itemDr;
                  // Only the first closing-balance row for each account is used.
                  DataRow[] foundRows = acTransDs.Tables[0].Select("AcmastId ='" + tempDr["AcmastId"] + "'");
                  if (foundRows.Length > 0)
                  {
                      tempDr["Balance"] = foundRows[0]["Amount"];
                  }
              }
          }

          // Commits the added cash rows and the balance edits before the sums are taken.
          itemListDs.AcceptChanges();
          dr = crrTbl.NewRow();
          dr["SLNO"] = 1;
          dr["Dt"] = date;
          object d = itemListDs.Tables[0].Compute("SUM(Balance)", "RepItemMastId ='#REPIM367'");
          dr["TotDpamt"] = d == System.DBNull.Value ? new decimal(0) : decimal.Parse(d.ToString());
          // The required reserve is 3% of deposits. Example: deposits of 500000 require 15000.
          dr["TotDpPrcntamt"] = decimal.Parse(dr["TotDpamt"].ToString()) * 3 / 100;

          d = itemListDs.Tables[0].Compute("Sum(Balance)", "RepItemMastId ='#CASH'");
          // Cash and the #REPIM368 and #REPIM369 balances have their sign flipped, so a balance of
          // -20000 counts as 20000 held. When no rows match, the figure is 0.
          dr["TotCashAmt"] = d == System.DBNull.Value ? new decimal(0) : decimal.Parse(d.ToString()) * -1;

          d = itemListDs.Tables[0].Compute("Sum(Balance)", "RepItemMastId ='#REPIM368'");
          dr["TotDccCAamt"] = d == System.DBNull.Value ? new decimal(0) : decimal.Parse(d.ToString()) * -1;

          d = itemListDs.Tables[0].Compute("Sum(Balance)", "RepItemMastId ='#REPIM369'");
          dr["TotDCCSbamt"] = d == System.DBNull.Value ? new decimal(0) : decimal.Parse(d.ToString()) * -1;

          dr["TotAmt"] = decimal.Parse(dr["TotCashAmt"].ToString()) + decimal.Parse(dr["TotDccCAamt"].ToString()) + decimal.Parse(dr["TotDCCSbamt"].ToString());

          // Deficit and excess are the same difference with opposite signs, so one is negative
          // whenever the other is positive. Example: 15000 required and 12000 held give a deficit
          // of 3000 and an excess of -3000.
          dr["CRRDeficit"] = decimal.Parse(dr["TotDpPrcntamt"].ToString()) - decimal.Parse(dr["TotAmt"].ToString());
          dr["CRRExcess"] = decimal.Parse(dr["TotAmt"].ToString()) - decimal.Parse(dr["TotDpPrcntamt"].ToString());

          crrTbl.Rows.Add(dr);


          /*slr sheet start*/
          DataRow slrTblDr = slrTbl.NewRow();
          slrTblDr["SLNO"] = 1;
          slrTblDr["Dt"] = date;
          slrTblDr["TotDpamt"] = dr["TotDpamt"];
          // SLR uses the same deposit total at 25%: deposits of 500000 require 125000.
          slrTblDr["TotDpPrcntamt"] = decimal.Parse(slrTblDr["TotDpamt"].ToString()) * 25 / 100;

          d = itemListDs.Tables[0].Compute("Sum(Balance)", "RepItemMastId ='#REPIM370'");
          slrTblDr["TotTermDPAmt"] = d == System.DBNull.Value ? new decimal(0) : decimal.Parse(d.ToString()) * -1;

          d = itemListDs.Tables[0].Compute("Sum(Balance)", "RepItemMastId ='#REPIM371'");
          slrTblDr["TotDccDLamt"] = d == System.DBNull.Value ? new decimal(0) : decimal.Parse(d.ToString());


          // The term balance has its sign flipped but the #REPIM371 balance does not, and the
          // second is subtracted from the first. Example: a term balance of -300000 becomes
          // 300000, and 300000 less 40000 gives 260000 held.
          slrTblDr["TotSLRAmt"] = decimal.Parse(slrTblDr["TotTermDPAmt"].ToString()) - decimal.Parse(slrTblDr["TotDccDLamt"].ToString());

          slrTblDr["SLRDeficit"] = decimal.Parse(slrTblDr["TotDpPrcntamt"].ToString()) - decimal.Parse(slrTblDr["TotSLRAmt"].ToString());
          slrTblDr["SLRExcess"] = decimal.Parse(slrTblDr["TotSLRAmt"].ToString()) - decimal.Parse(slrTblDr["TotDpPrcntamt"].ToString());


          slrTbl.Rows.Add(slrTblDr);



          /************slr sheet end*******/

          return dt;
      }
    }
}
