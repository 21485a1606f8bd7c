/*
 * Groups report settings in one mutable object; each public property only reads or writes its own
 * private field, with no checks, conversion or defaults beyond the field type's own.
 */
using Mid.DAL;
using System.Data;

namespace Mid
{
    class MidReportHelperProperties
    {
        private DataSet _ItemAcListDs;
        /// <summary>
        /// The getter returns the same DataTable instance that was assigned, not a copy, so changes
        /// made through either reference show in both.
        /// </summary>
        public DataTable sourceAcBalTbl
        {
            get { return _SourceAcBalTbl; }
            set { _SourceAcBalTbl = value; }
        }
        private DataTable _SourceAcBalTbl;
        public DataSet itemAcListDs
        {
            get { return _ItemAcListDs; }
            set { _ItemAcListDs = value; }
        }
        private string _RepItemMastID;
        public string repItemMastID
        {
            get { return _RepItemMastID; }
            set { _RepItemMastID = value; }
        }
        /// <summary>
        /// The date is held as a string, so any format or parsing is left to whoever sets or reads
        /// it.
        /// </summary>
        private string _Todate;        
        public string toDate
        {
            get { return _Todate; }
            set { _Todate = value; }
        }
        private string _ExtraFilterExpr;
        public string extraFilterExpr
        {
            get { return _ExtraFilterExpr; }
            set { _ExtraFilterExpr = value; }
        }
        /// <summary>
        /// Both round values start at 0 and accept any int, including negatives, because nothing
        /// here checks their range.
        /// </summary>
        private int _RoundVal;
        public int roundVal
        {
            get { return _RoundVal; }
            set { _RoundVal = value; }
        }
        private int _DecimalRoundVal;
        public int decimalRoundVal
        {
            get { return _DecimalRoundVal; }
            set { _DecimalRoundVal = value; }
        }
        /// <summary>
        /// This value is false until it is set.
        /// </summary>
        private bool _IsRecursinveItem;
        public bool isRecursinveItem
        {
            get { return _IsRecursinveItem; }
            set { _IsRecursinveItem = value; }
        }

        /// <summary>
        /// Unset string properties, this one included, return null rather than an empty string.
        /// </summary>
        private string _SourceAcBalFieldName;

        public string sourceAcBalFieldName
        {
            get { return _SourceAcBalFieldName; }
            set { _SourceAcBalFieldName = value; }
        }
    }
}
