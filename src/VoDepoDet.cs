/*
 * Defines a data holder made only of public string, Int32 and decimal fields, and a list class
 * that stores these holders in the list supplied by CollectionBase and returns them by index with
 * a cast. Neither type validates or converts values, so callers fill and read the fields directly.
 */
using System;
using System.Collections.Generic;

namespace Mid
{
    /// <summary>
    /// Has no constructor or methods, so a new instance has every string field null and every Int32
    /// and decimal field zero until a caller sets it.
    /// </summary>
    public class VDepoDetChild
    {
        public string voDepoDetID;
        public string acmastId;
        public string acHeadId;
        public string acSubId;
        public string voMastId;
        public string cqMastId;
        public string elementID;
        public Int32 isManualFed;
        public string effectDt;
        public decimal dmdOd;
        public decimal dmdCur;
        public string dmdDt;
        public string fromDt;
        public decimal totDmd;
        public decimal amount;
        public string tillDt;
        public Int32 trIntPrince;
        public Int32 pt;
        public decimal minBal;
        public decimal minBalDmd;
        public decimal occBal;
        public Int32 isPreMat;
        public decimal clrBalance;
        public string cqLeafNo;
        public decimal intRate;
        public Int32 prdy;
        public Int32 prdm;
        public Int32 prdd;
        public decimal deductIntRate;
        public decimal discreaIntRate;
        public decimal netIntRate;
        public Int32 isDisInt;
        public Int32 isMemo;
        public decimal totAdj;
        public string nSheduleDt;
        public decimal pIntAmount;
        public Int32 drawType;
        public Int32 rcptType;
        public decimal modeAmt;
        public string modeDt;
        public string orgMastId;
        public string orgBrMastId;
        public Int32 drCrtype;
        public Int32 elementOrd;
        public Int32 isPostMat;
        public decimal postMatIntAmt;
        public decimal postMatIntRate;
        public string payeeName;
        public string voDepoRefId;
        public Int32 IsF60Rcv;
        public Int32 IsF61Rcv;
        public decimal unitCr;
        public decimal unitDr;
        public decimal taxRate;
        public string tAcmastID;
        public string taxRefId;
    }

    /// <summary>
    /// The typed Add only accepts VDepoDetChild, but the IList surface of CollectionBase still
    /// accepts any object, and such an object would make the indexer's cast throw
    /// InvalidCastException.
    /// </summary>
    public class VDepoDetChildRows : System.Collections.CollectionBase
    {
        public virtual void Add(VDepoDetChild vDepoDetChild)
        {
            this.List.Add(vDepoDetChild);
        }
        /// <summary>
        /// Read-only indexer. An Index outside 0 to Count-1 throws ArgumentOutOfRangeException from
        /// the underlying list.
        /// </summary>
        public virtual VDepoDetChild this[Int32 Index]
        {
            get
            {
                return ((VDepoDetChild)(this.List[Index]));
            }
        }
    }
}
