/*
 * Holds one voucher line as plain get/set properties with no validation or logic of its own.
 */
using System;

namespace Mid
{
	public class VoucherMidItem
	{
		private string _VoucherId;
		private string _BillMastId;
		/// <summary>
		/// DateTime is a value type, so dt reads as DateTime.MinValue until set, while every string
		/// property reads as null.
		/// </summary>
		private DateTime _dt;
		private string _VcTypeID;
		private string _VcTypeSubId;
		private string _PrefixId;
		private string _AcMastId;
		private string _AcHeadId;
		private string _AcSubId;
		/// <summary>
		/// Debit and credit amounts are kept as separate decimals, each 0 until set; nothing here
		/// requires one of them to be zero.
		/// </summary>
		private decimal _Dr;
		private decimal _Cr;
		private string _Remarks;
		/// <summary>
		/// The desc-prefixed ids are stored apart from acMastId and acSubId, and nothing here keeps
		/// them in step.
		/// </summary>
		private string _DescAcMastId;
		private string _descAcSubId;
		private string _LocId;
		private string _SecId;

        #region VoucherMidItem properties

        public string voucherId
		{
			get {return _VoucherId;}
			set {_VoucherId = value;}
		}

	    public string billMastID
		{
			get {return _BillMastId;}
			set {_BillMastId = value;}
		}

		public DateTime dt
		{
			get {return _dt;}
			set {_dt = value;}
		}

	    public string vcTypeID
		{
			get {return _VcTypeID;}
			set {_VcTypeID = value;}
		}

	    public string vcTypeSubID
		{
			get {return _VcTypeSubId;}
			set {_VcTypeSubId = value;}
		}

		public string prefixId
		{
			get {return _PrefixId;}
			set {_PrefixId = value;}
		}

		public string acMastId
		{
			get {return _AcMastId;}
			set {_AcMastId = value;}
		}

		public string acHeadId
		{
			get {return _AcHeadId;}
			set {_AcHeadId = value;}
		}

		public string acSubId
		{
			get {return _AcSubId;}
			set {_AcSubId = value;}
		}

		public decimal dr
		{
			get {return _Dr;}
			set {_Dr = value;}
		}

		public decimal cr
		{
			get {return _Cr;}
			set {_Cr = value;}
		}

		public string remarks
		{
			get {return _Remarks;}
			set {_Remarks = value;}
		}

		public string descAcMastId
		{
			get {return _DescAcMastId;}
			set {_DescAcMastId = value;}
		}

		/// <summary>
		/// The backing field for this property is _descAcSubId, the only field whose name starts in
		/// lowercase.
		/// </summary>
		public string descAcSubId
		{
			get {return _descAcSubId;}
			set {_descAcSubId = value;}
		}

		public string locId
		{
			get {return _LocId;}
			set {_LocId = value;}
		}

		public string secId
		{
			get {return _SecId;}
			set {_SecId = value;}
		}
		#endregion
	}
}
