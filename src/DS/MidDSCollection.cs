/*
 * Builds a VoucherMidDS and adds extra columns its tables may lack. Loan detail gets element
 * order, posting flag, old amount, account and name. Deposit and share detail get element order
 * and posting flag. Branch voucher detail, account reference, insurance and rent tables get a
 * posting flag, and TDS detail gets a remark. Each column is added only when its name is absent,
 * so a table that already defines it keeps its own definition. The dataset is the only state, and
 * it goes back to the caller.
 */
using System;
using System.Data;

namespace Mid.DS
{
	/// <summary>
	/// Holds no fields; each call to getVoucherMidDS builds and returns a new, separate dataset.
	/// </summary>
	public class MidDSCollection
	{
		
		/// <summary>
		/// VoucherMidDS must define every table named below, because the DataTableCollection
		/// indexer returns null for an unknown name and the Columns access that follows would then
		/// throw.
		/// </summary>
		public VoucherMidDS getVoucherMidDS()
		{			
			VoucherMidDS ds = new VoucherMidDS();

			// The Contains check stops Add from throwing DuplicateNameException when the schema
			// already has the column; each column below uses the same guard.
			if (!ds.Tables["VoLoanDet"].Columns.Contains("ElementOrd")) 
			{
				DataColumn colElementOrd= new DataColumn();
				colElementOrd.DataType = System.Type.GetType("System.Int32");
				colElementOrd.ColumnName="ElementOrd";
				// With DefaultValue 0, a row added without this field starts at 0 rather than
				// DBNull.
				colElementOrd.DefaultValue=0;
				ds.Tables["VoLoanDet"].Columns.Add(colElementOrd);
			}
			// Account no is required when updating a loan voucher whose transaction is unposted through a separate interface
			if (!ds.Tables["VoLoanDet"].Columns.Contains("Account"))
			{
				DataColumn colAccount= new DataColumn();
				colAccount.DataType = System.Type.GetType("System.String");
				colAccount.ColumnName="Account";				
				ds.Tables["VoLoanDet"].Columns.Add(colAccount);
			}
			if (!ds.Tables["VoLoanDet"].Columns.Contains("Name"))
			{
				DataColumn colName= new DataColumn();
				colName.DataType = System.Type.GetType("System.String");
				colName.ColumnName="Name";				
				ds.Tables["VoLoanDet"].Columns.Add(colName);
			}
			
			// No DefaultValue is set here, so new loan detail rows hold DBNull in PostFlag until
			// it is assigned, unlike the deposit, share, branch and rent tables below, which
			// default to 0.
			if (!ds.Tables["VoLoanDet"].Columns.Contains("PostFlag")) 
			{
				DataColumn colPostFlag= new DataColumn();
				colPostFlag.DataType = System.Type.GetType("System.Int32");
				colPostFlag.ColumnName="PostFlag";
				ds.Tables["VoLoanDet"].Columns.Add(colPostFlag);
			}
			if (!ds.Tables["VoLoanDet"].Columns.Contains("OldAmount")) 
			{
				DataColumn colOldAmount = new DataColumn();
				// Decimal keeps amounts as exact base-10 values; new rows start at 0 through the
				// default below.
				colOldAmount.DataType = System.Type.GetType("System.Decimal");
				colOldAmount.ColumnName="OldAmount";
				colOldAmount.DefaultValue=0;
				ds.Tables["VoLoanDet"].Columns.Add(colOldAmount);
			}

			if (!ds.Tables["VoDepoDet"].Columns.Contains("ElementOrd")) 
			{
				DataColumn colElementOrd= new DataColumn();
				colElementOrd.DataType = System.Type.GetType("System.Int32");
				colElementOrd.ColumnName="ElementOrd";
				colElementOrd.DefaultValue=0;
				ds.Tables["VoDepoDet"].Columns.Add(colElementOrd);
			}

			if (!ds.Tables["VoDepoDet"].Columns.Contains("PostFlag")) 
			{
				DataColumn colPostFlag= new DataColumn();
				colPostFlag.DataType = System.Type.GetType("System.Int32");
				colPostFlag.ColumnName="PostFlag";
				colPostFlag.DefaultValue=0;
				ds.Tables["VoDepoDet"].Columns.Add(colPostFlag);
			}
			if (!ds.Tables["VoShareDet"].Columns.Contains("ElementOrd")) 
			{
				DataColumn colElementOrd= new DataColumn();
				colElementOrd.DataType = System.Type.GetType("System.Int32");
				colElementOrd.ColumnName="ElementOrd";
				colElementOrd.DefaultValue=0;
				ds.Tables["VoShareDet"].Columns.Add(colElementOrd);
			}

			if (!ds.Tables["VoShareDet"].Columns.Contains("PostFlag")) 
			{
				DataColumn colPostFlag= new DataColumn();
				colPostFlag.DataType = System.Type.GetType("System.Int32");
				colPostFlag.ColumnName="PostFlag";
				colPostFlag.DefaultValue=0;
				ds.Tables["VoShareDet"].Columns.Add(colPostFlag);
			}
			
			if (!ds.Tables["BrVoDet"].Columns.Contains("PostFlag")) 
			{
				DataColumn colPostFlag= new DataColumn();
				colPostFlag.DataType = System.Type.GetType("System.Int32");
				colPostFlag.ColumnName="PostFlag";
				colPostFlag.DefaultValue=0;
				ds.Tables["BrVoDet"].Columns.Add(colPostFlag);
			}
			
			// AcRefMast, AcRefDet and VoInsuDet get PostFlag with no default, so their new rows
			// carry DBNull in that column.
			if (!ds.Tables["AcRefMast"].Columns.Contains("PostFlag")) 
			{
				DataColumn colPostFlag= new DataColumn();
				colPostFlag.DataType = System.Type.GetType("System.Int32");
				colPostFlag.ColumnName="PostFlag";
				ds.Tables["AcRefMast"].Columns.Add(colPostFlag);
			}
			if (!ds.Tables["AcRefDet"].Columns.Contains("PostFlag")) 
			{
				DataColumn colPostFlag= new DataColumn();
				colPostFlag.DataType = System.Type.GetType("System.Int32");
				colPostFlag.ColumnName="PostFlag";
				ds.Tables["AcRefDet"].Columns.Add(colPostFlag);
			}
			if (!ds.Tables["VoInsuDet"].Columns.Contains("PostFlag")) 
			{
				DataColumn colPostFlag= new DataColumn();
				colPostFlag.DataType = System.Type.GetType("System.Int32");
				colPostFlag.ColumnName="PostFlag";
				ds.Tables["VoInsuDet"].Columns.Add(colPostFlag);
			}
			if (!ds.Tables["VoRentDet"].Columns.Contains("PostFlag")) 
			{
				DataColumn colPostFlag= new DataColumn();
				colPostFlag.DataType = System.Type.GetType("System.Int32");
				colPostFlag.ColumnName="PostFlag";
				colPostFlag.DefaultValue=0;
				ds.Tables["VoRentDet"].Columns.Add(colPostFlag);
			}
			// TDS remark
			if (!ds.Tables["VoTDSDet"].Columns.Contains("TDSRemark")) 
			{
				DataColumn colTDSRemark= new DataColumn();
					colTDSRemark.DataType = System.Type.GetType("System.String");
					// AllowDBNull is already true for a new DataColumn; rows may leave the remark
					// null.
					colTDSRemark.AllowDBNull=true;
				colTDSRemark.ColumnName="TDSRemark";
				ds.Tables["VoTDSDet"].Columns.Add(colTDSRemark);
			}	
			
			

			// Only the column structure has been extended here; no rows are added.
			return ds;				
		}
	}
}
