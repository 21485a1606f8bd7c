/*
 * Business-layer wrapper for the RcsMast data set. insert and update run setData and validate
 * before handing the data set to RCSPacsDB.post, while delete flags RcsMast rows and posts them
 * without validation. postAnyWay writes through DataBase.postanyway with no checks at all. Every
 * read method creates a fresh RCSPacsDB per call and returns its DataSet, and getRCSPACSLoanODList
 * is the only read that adds work of its own by running the loan list through LnStatus. The
 * getRcsPageNList methods all query getRcsDet1PageList, each narrowing the caller's filter to one
 * or two RcsGrpId values.
 */
using Mid.DS;
using Common;
using System.Data;
using SmUtils;
using Mid.DAL;
using DataAccess;
using BusinessRules;
using Loan;

namespace Mid
{
    public class RCSPacs
    {
        /// <summary>
        /// Overwritten and returned by insert, update and delete, so it always holds the outcome of
        /// the most recent of those calls on this instance.
        /// </summary>
        private bool isValidated;

        /// <summary>
        /// Returns false without touching the database when validate rejects the data set;
        /// otherwise returns whatever RCSPacsDB.post reports for an Insert post.
        /// </summary>
        public bool insert(RCSPacsDS rCSPacsDS,  Common.ErrorData errorData)
        {
            setData(rCSPacsDS,  Common.EntryEnum.Insert);
            isValidated = validate(rCSPacsDS, errorData, Common.EntryEnum.Insert);
            if (isValidated == true)
            {
                RCSPacsDB rCSPacsDB = new RCSPacsDB();
                isValidated = rCSPacsDB.post(rCSPacsDS, Common.EntryEnum.Insert);
            }
            return isValidated;
        }

        /// <summary>
        /// Follows the same sequence as insert, but validates and posts with EntryEnum.Update; a
        /// false from validate skips the post.
        /// </summary>
        public bool update(RCSPacsDS rCSPacsDS, Common.ErrorData errorData)
        {
            setData(rCSPacsDS, Common.EntryEnum.Insert);
            isValidated = validate(rCSPacsDS, errorData, Common.EntryEnum.Update);            
            if (isValidated == true)
            {
                RCSPacsDB rCSPacsDB = new RCSPacsDB();
                isValidated = rCSPacsDB.post(rCSPacsDS, Common.EntryEnum.Update);
            }
            return isValidated;
        }

        /// <summary>
        /// Marks the RcsMast rows for deletion before posting; any exception is swallowed and
        /// reported only as false, and the post result is stored and returned.
        /// </summary>
        public bool delete(RCSPacsDS rCSPacsDS, Common.ErrorData errorData)
        {
            try
            {
                // No setData or validate step runs on this path, so the delete is gated only by
                // exceptions, which the catch turns into false.
                BusinessHelper.FillDeleteFlag(rCSPacsDS, "RcsMast", "RcsMastId");

                RCSPacsDB rCSPacsDB = new RCSPacsDB();
                isValidated = rCSPacsDB.post(rCSPacsDS, Common.EntryEnum.Delete);
                return isValidated;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Skips setData, validate and RCSPacsDB entirely, posting straight through
        /// DataBase.postanyway with the caller's entry type; true only means no exception was
        /// thrown.
        /// </summary>
        public bool postAnyWay(RCSPacsDS rCSPacsDS, Common.EntryEnum entry)
        {
            try
            {
                new DataBase().postanyway(rCSPacsDS, entry);
                return true;
            }
            catch
            {
                return false;
            }
        }

        #region setData
        private void setData(RCSPacsDS rCSPacsDS, Common.EntryEnum entry)
        {
           
        }
        #endregion

        #region Validate
        /// <summary>
        /// Returns true for every input, so insert and update always reach post.
        /// </summary>
        private bool validate(RCSPacsDS rCSPacsDS, Common.ErrorData errorData, Common.EntryEnum entry)
        {
            bool returnValue = true;
            return returnValue;
        }
        #endregion

        #region fill methods
        /// <summary>
        /// Fills the caller's data set in place for rcsMastId rather than returning a new one.
        /// </summary>
        public void fillByID(RCSPacsDS rCSPacsDS, string rcsMastId)
        {
            RCSPacsDB rCSPacsDB = new RCSPacsDB();
            rCSPacsDB.fillByID(rCSPacsDS, rcsMastId);
        }
        public DataSet getentityproperty(string rcsMastId)
        {
            RCSPacsDB rCSPacsDB = new RCSPacsDB();
            return rCSPacsDB.getentityproperty(rcsMastId);
        }

        public DataSet getRcsMastList(string filterString)
        {
            RCSPacsDB rCSPacsDB = new RCSPacsDB();
            return rCSPacsDB.getRcsMastList(filterString);
        }
        /// <summary>
        /// date and yrStartDt are forwarded as strings unchanged; no date parsing happens in this
        /// class.
        /// </summary>
        public DataSet getRCSPACSMemberShipList(string filterString, string date, string yrStartDt)
        {
            RCSPacsDB rCSPacsDB = new RCSPacsDB();
            return rCSPacsDB.getRCSPACSMemberShipList(filterString, date, yrStartDt);
        }
        public DataSet getRCSPACSLoanList(string filterString, string date, string yrStartDt)
        {
            RCSPacsDB rCSPacsDB = new RCSPacsDB();
            return rCSPacsDB.getRCSPACSLoanList(filterString, date, yrStartDt);
        }
        /// <summary>
        /// Reuses the plain loan list query, then hands that same DataSet object to
        /// LnStatus.fillLoanStatus and returns it. strLocID and bookBeginDT are used only by the
        /// status step, not by the query.
        /// </summary>
        public DataSet getRCSPACSLoanODList(string filterString, string date, string strLocID, string yrStartDt,string bookBeginDT)
        {
            RCSPacsDB rCSPacsDB = new RCSPacsDB();
            DataSet rpcsLoanDS = rCSPacsDB.getRCSPACSLoanList(filterString, date, yrStartDt);
            LnStatusConfig lnstConfig = new LnStatusConfig();
            // The status cutoff reuses the date given to the list query, so the list and the
            // status step share one date.
            lnstConfig.lnStatusUpToDate = date;
            new LnStatus().fillLoanStatus(rpcsLoanDS, lnstConfig, strLocID, bookBeginDT);
            return rpcsLoanDS;            

        }
        public System.Data.DataSet getRCSPACSLoanIssueRecoverList(string filterString, string fdate, string tdate)
        {
            RCSPacsDB rCSPacsDB = new RCSPacsDB();
            return rCSPacsDB.getRCSPACSLoanIssueRecoverList(filterString, fdate, tdate);
        }
        public DataSet getLastRcsMast(string date,string strLocID)
        {
            RCSPacsDB rCSPacsDB = new RCSPacsDB();
            return rCSPacsDB.getLastRcsMast(date, strLocID);
        }

        /// <summary>
        /// Unlike pages 2 to 14, page 1 has its own query, getRcsPage1List, and adds no group
        /// clause.
        /// </summary>
        public DataSet getRcsPage1List(string filterString)
        {
            RCSPacsDB rCSPacsDB = new RCSPacsDB();
            return rCSPacsDB.getRcsPage1List(filterString);
        }

        public DataSet getRcsPage2List(string filterString)
        {
            // Appends a group restriction, so filterString must already be a complete condition
            // that AND can follow; for example a filter X becomes X AND RcsGrpId = '#1'.
            filterString = filterString + " AND RcsGrpId = '#1'";
            RCSPacsDB rCSPacsDB = new RCSPacsDB();            
            return rCSPacsDB.getRcsDet1PageList(filterString);
        }

        public DataSet getRcsPage3List(string filterString)
        {
            // Pages 2 to 7 map to groups '#1' to '#6', one less than the page number; for example
            // page 3 uses '#2'.
            filterString = filterString + " AND RcsGrpId = '#2'";
            RCSPacsDB rCSPacsDB = new RCSPacsDB();
            return rCSPacsDB.getRcsDet1PageList(filterString);
        }

        public DataSet getRcsPage4List(string filterString)
        {
            filterString = filterString + " AND RcsGrpId = '#3'";
            RCSPacsDB rCSPacsDB = new RCSPacsDB();
            return rCSPacsDB.getRcsDet1PageList(filterString);
        }

        public DataSet getRcsPage5List(string filterString)
        {
            filterString = filterString + " AND RcsGrpId = '#4'";
            RCSPacsDB rCSPacsDB = new RCSPacsDB();
            return rCSPacsDB.getRcsDet1PageList(filterString);
        }

        public DataSet getRcsPage6List(string filterString)
        {
            filterString = filterString + " AND RcsGrpId = '#5'";
            RCSPacsDB rCSPacsDB = new RCSPacsDB();
            return rCSPacsDB.getRcsDet1PageList(filterString);
        }

        public DataSet getRcsPage7List(string filterString)
        {
            filterString = filterString + " AND RcsGrpId = '#6'";
            RCSPacsDB rCSPacsDB = new RCSPacsDB();
            return rCSPacsDB.getRcsDet1PageList(filterString);
        }

        public DataSet getRcsPage8List(string filterString)
        {
            // Page 8 is the only page covering two groups, so it uses IN with '#7' and '#8'
            // instead of an equality test.
            filterString = filterString + " AND RcsGrpId IN('#7','#8')";
            RCSPacsDB rCSPacsDB = new RCSPacsDB();
            return rCSPacsDB.getRcsDet1PageList(filterString);
        }

        public DataSet getRcsPage9List(string filterString)
        {
            // From page 9 onward the group number equals the page number, for example page 9 uses
            // '#9' and page 14 uses '#14', because page 8 absorbed two groups.
            filterString = filterString + " AND RcsGrpId = '#9'";
            RCSPacsDB rCSPacsDB = new RCSPacsDB();
            return rCSPacsDB.getRcsDet1PageList(filterString);
        }

        public DataSet getRcsPage10List(string filterString)
        {
            filterString = filterString + " AND RcsGrpId = '#10'";
            RCSPacsDB rCSPacsDB = new RCSPacsDB();
            return rCSPacsDB.getRcsDet1PageList(filterString);
        }

        public DataSet getRcsPage11List(string filterString)
        {
            filterString = filterString + " AND RcsGrpId = '#11'";
            RCSPacsDB rCSPacsDB = new RCSPacsDB();
            return rCSPacsDB.getRcsDet1PageList(filterString);
        }

        public DataSet getRcsPage12List(string filterString)
        {
            filterString = filterString + " AND RcsGrpId = '#12'";
            RCSPacsDB rCSPacsDB = new RCSPacsDB();
            return rCSPacsDB.getRcsDet1PageList(filterString);
        }

        public DataSet getRcsPage13List(string filterString)
        {
            filterString = filterString + " AND RcsGrpId = '#13'";
            RCSPacsDB rCSPacsDB = new RCSPacsDB();
            return rCSPacsDB.getRcsDet1PageList(filterString);
        }

        public DataSet getRcsPage14List(string filterString)
        {
            filterString = filterString + " AND RcsGrpId = '#14'";
            RCSPacsDB rCSPacsDB = new RCSPacsDB();
            return rCSPacsDB.getRcsDet1PageList(filterString);
        }

        #endregion

    }
}
