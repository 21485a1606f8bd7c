/*
 * Defines the columns, types, defaults and primary keys of two in-memory tables, VoAssetDet and
 * VoAssetExtra, and attaches both to a VoucherMidDS. Each table builder creates a new DataTable on
 * every call and adds its columns one by one. It then makes its id column the single-column
 * primary key. addAssetTranTranTables installs both tables together, while getVoAssetDetTable can
 * also be called on its own. Both tables start with the same columns, from their id through TNo,
 * followed by nullable links to a voucher and a bill.
 */
using System;
using System.Data;
using Mid.DS;

namespace Mid.DS
{
	/// <summary>
	/// Holds no state, so one instance can build tables for any number of data sets.
	/// </summary>
	public class AssetTranTables
	{
		
		/// <summary>
		/// Builds the VoAssetExtra table. Rows must supply VoAssetExtraId, LocID, EDt, PhID, qty
		/// and Amount, because these disallow nulls and have no default. Adding a row without them
		/// throws NoNullAllowedException. R, T and SlNo default to 0, and TNo defaults to an empty
		/// string.
		/// </summary>
		private DataTable getVoAssetExtraTable()
		{
 
			DataTable tblVoAssetExtra = new DataTable("VoAssetExtra");
			DataColumn col;

			// The key column is a string that later becomes the primary key, so each row needs a
			// distinct, non-null value.
			col = new DataColumn();
			col.ColumnName = "VoAssetExtraId";
			col.DataType = System.Type.GetType("System.String");
			col.AllowDBNull = false;
			tblVoAssetExtra.Columns.Add(col);
            col = new DataColumn();
            col.ColumnName = "R";
            col.DataType = System.Type.GetType("System.Int32");
            col.AllowDBNull = false;
            col.DefaultValue = 0;
            tblVoAssetExtra.Columns.Add(col);
            col = new DataColumn();
            col.ColumnName = "T";
            col.DataType = System.Type.GetType("System.Int32");
            col.AllowDBNull = false;
            col.DefaultValue = 0;
            tblVoAssetExtra.Columns.Add(col);
            col = new DataColumn();
            col.ColumnName = "SlNo";
            col.DataType = System.Type.GetType("System.Int32");
            col.AllowDBNull = false;
            col.DefaultValue = 0;
            tblVoAssetExtra.Columns.Add(col);
            // Location, entry date and PhID are required on every row and have no default.
            col = new DataColumn();
			col.ColumnName = "LocID";
			col.DataType = System.Type.GetType("System.String");
			col.AllowDBNull = false;
			tblVoAssetExtra.Columns.Add(col);
            col = new DataColumn();
			col.ColumnName = "EDt";
			col.DataType = System.Type.GetType("System.DateTime");
			col.AllowDBNull = false;
			tblVoAssetExtra.Columns.Add(col);
            col = new DataColumn();
			col.ColumnName = "PhID";
			col.DataType = System.Type.GetType("System.String");
			col.AllowDBNull = false;
			tblVoAssetExtra.Columns.Add(col);
            // TNo is required but defaults to an empty string, so rows that omit it still pass the
            // not-null rule.
            col = new DataColumn();
			col.ColumnName = "TNo";
			col.DataType = System.Type.GetType("System.String");
			col.AllowDBNull = false;
			col.DefaultValue = string.Empty;
			tblVoAssetExtra.Columns.Add(col);
            // From here the bill, party, payment, transfer, delivery-note and carrier details are
            // nullable, so a row can leave any of them unset.
            col = new DataColumn();
            col.ColumnName = "VoMastID";
            col.DataType = System.Type.GetType("System.String");
            col.AllowDBNull = true;
            tblVoAssetExtra.Columns.Add(col);
            col = new DataColumn();
			col.ColumnName = "BillMastId";
			col.DataType = System.Type.GetType("System.String");
			col.AllowDBNull = true;
			tblVoAssetExtra.Columns.Add(col);
            col = new DataColumn();
			col.ColumnName = "PartyMastId";
			col.DataType = System.Type.GetType("System.String");
			col.AllowDBNull = true;
			tblVoAssetExtra.Columns.Add(col);
            col = new DataColumn();
			col.ColumnName = "BillNo";
			col.DataType = System.Type.GetType("System.String");
			col.AllowDBNull = true;
			tblVoAssetExtra.Columns.Add(col);
            col = new DataColumn();
			col.ColumnName = "BillDt";
			col.DataType = System.Type.GetType("System.DateTime");
			col.AllowDBNull = true;
			tblVoAssetExtra.Columns.Add(col);
            col = new DataColumn();
			col.ColumnName = "DeliveryDt";
			col.DataType = System.Type.GetType("System.DateTime");
			col.AllowDBNull = true;
			tblVoAssetExtra.Columns.Add(col);
            col = new DataColumn();
			col.ColumnName = "ModeOfPay";
			col.DataType = System.Type.GetType("System.String");
			col.AllowDBNull = true;
			tblVoAssetExtra.Columns.Add(col);
            col = new DataColumn();
			col.ColumnName = "InstrumentNo";
			col.DataType = System.Type.GetType("System.String");
			col.AllowDBNull = true;
			tblVoAssetExtra.Columns.Add(col);
            col = new DataColumn();
			col.ColumnName = "PaymentDt";
			col.DataType = System.Type.GetType("System.DateTime");
			col.AllowDBNull = true;
			tblVoAssetExtra.Columns.Add(col);
            col = new DataColumn();
			col.ColumnName = "AssetTrCode";
			col.DataType = System.Type.GetType("System.String");
			col.AllowDBNull = true;
			tblVoAssetExtra.Columns.Add(col);
            // qty and Amount are required without defaults, so every row must set both.
            col = new DataColumn();
			col.ColumnName = "qty";
			col.DataType = System.Type.GetType("System.Int32");
			col.AllowDBNull = false;
			tblVoAssetExtra.Columns.Add(col);
            col = new DataColumn();
			col.ColumnName = "Amount";
			col.DataType = System.Type.GetType("System.Decimal");
			col.AllowDBNull = false;
			tblVoAssetExtra.Columns.Add(col);
            col = new DataColumn();
			col.ColumnName = "TransferLocID";
			col.DataType = System.Type.GetType("System.String");
			col.AllowDBNull = true;
			tblVoAssetExtra.Columns.Add(col);
            col = new DataColumn();
			col.ColumnName = "TransRefNo";
			col.DataType = System.Type.GetType("System.String");
			col.AllowDBNull = true;
			tblVoAssetExtra.Columns.Add(col);
            col = new DataColumn();
			col.ColumnName = "DCNo";
			col.DataType = System.Type.GetType("System.String");
			col.AllowDBNull = true;
			tblVoAssetExtra.Columns.Add(col);
            col = new DataColumn();
			col.ColumnName = "DCDT";
			col.DataType = System.Type.GetType("System.DateTime");
			col.AllowDBNull = true;
			tblVoAssetExtra.Columns.Add(col);
            col = new DataColumn();
			col.ColumnName = "DrCrNoteNo";
			col.DataType = System.Type.GetType("System.String");
			col.AllowDBNull = true;
			tblVoAssetExtra.Columns.Add(col);
            col = new DataColumn();
			col.ColumnName = "CarrierId";  
			col.DataType = System.Type.GetType("System.String");
			col.AllowDBNull = true;
			tblVoAssetExtra.Columns.Add(col);
            col = new DataColumn();
			col.ColumnName = "TransportCmp";  
			col.DataType = System.Type.GetType("System.String");
			col.AllowDBNull = true;
			tblVoAssetExtra.Columns.Add(col);
			// The key lookup spells the id column VoAssetExtraID, while it was added as
			// VoAssetExtraId. The column collection falls back to a case-insensitive match when
			// there is no exact one, so the lookup still resolves. Setting the key adds a unique
			// constraint, so a second row with the same id throws ConstraintException.
			DataColumn[] PrimaryKeyColumns = new DataColumn[1];
			PrimaryKeyColumns[0] = tblVoAssetExtra.Columns["VoAssetExtraID"];
			tblVoAssetExtra.PrimaryKey = PrimaryKeyColumns;

			return tblVoAssetExtra;

		}

        
		
		/// <summary>
		/// Builds the VoAssetDet table for per-asset amounts. Only VoAssetDetId, LocID, EDt and
		/// PhID must be supplied. Every amount column is non-null with a default of 0, so an unset
		/// amount reads as 0 rather than DBNull. Only DepUpToDt and the links to voucher, bill,
		/// asset item and account heads may be null.
		/// </summary>
		public DataTable getVoAssetDetTable()
		{

			DataTable tblVoAssetDet = new DataTable("VoAssetDet");
			DataColumn col;

			col = new DataColumn();
			col.ColumnName = "VoAssetDetId";
			col.DataType = System.Type.GetType("System.String");
			col.AllowDBNull = false;
			tblVoAssetDet.Columns.Add(col);
            col = new DataColumn();
            col.ColumnName = "R";
            col.DataType = System.Type.GetType("System.Int32");
            col.AllowDBNull = false;
            col.DefaultValue = 0;
            tblVoAssetDet.Columns.Add(col);
            col = new DataColumn();
            col.ColumnName = "T";
            col.DataType = System.Type.GetType("System.Int32");
            col.AllowDBNull = false;
            col.DefaultValue = 0;
            tblVoAssetDet.Columns.Add(col);
            col = new DataColumn();
            col.ColumnName = "SlNo";
            col.DataType = System.Type.GetType("System.Int32");
            col.AllowDBNull = false;
            col.DefaultValue = 0;
            tblVoAssetDet.Columns.Add(col);
            col = new DataColumn();
			col.ColumnName = "LocID";
			col.DataType = System.Type.GetType("System.String");
			col.AllowDBNull = false;
			tblVoAssetDet.Columns.Add(col);
            col = new DataColumn();
			col.ColumnName = "EDt";
			col.DataType = System.Type.GetType("System.DateTime");
			col.AllowDBNull = false;
			tblVoAssetDet.Columns.Add(col);
            col = new DataColumn();
			col.ColumnName = "PhID";
			col.DataType = System.Type.GetType("System.String");
			col.AllowDBNull = false;
			tblVoAssetDet.Columns.Add(col);
            col = new DataColumn();
			col.ColumnName = "TNo";
			col.DataType = System.Type.GetType("System.String");
			col.AllowDBNull = false;
			col.DefaultValue = string.Empty;
			tblVoAssetDet.Columns.Add(col);
            col = new DataColumn();
			col.ColumnName = "VoMastId";
			col.DataType = System.Type.GetType("System.String");
			col.AllowDBNull = true;
			tblVoAssetDet.Columns.Add(col);
            col = new DataColumn();
			col.ColumnName = "BillMastId";
			col.DataType = System.Type.GetType("System.String");
			col.AllowDBNull = true;
			tblVoAssetDet.Columns.Add(col);
            col = new DataColumn();
			col.ColumnName = "AssetItemID";
			col.DataType = System.Type.GetType("System.String");
			col.AllowDBNull = true;
			tblVoAssetDet.Columns.Add(col);
            col = new DataColumn();
			col.ColumnName = "AssetAtID";
			col.DataType = System.Type.GetType("System.String");
			col.AllowDBNull = true;
			tblVoAssetDet.Columns.Add(col);
            // Setting DefaultValue to the integer 0 on a Decimal column stores it converted to
            // decimal 0, and the same holds for every amount column below.
            col = new DataColumn();
			col.ColumnName = "Amount";
			col.DataType = System.Type.GetType("System.Decimal");
			col.AllowDBNull = false;
			col.DefaultValue = 0;
			tblVoAssetDet.Columns.Add(col);
            // Credit and debit are kept in separate columns, each 0 until set.
            col = new DataColumn();
			col.ColumnName = "Cr";
			col.DataType = System.Type.GetType("System.Decimal");
			col.AllowDBNull = false;
			col.DefaultValue = 0;
			tblVoAssetDet.Columns.Add(col);
            col = new DataColumn();
			col.ColumnName = "Dr";
			col.DataType = System.Type.GetType("System.Decimal");
			col.AllowDBNull = false;
			col.DefaultValue = 0;
			tblVoAssetDet.Columns.Add(col);
            // The valuation figures (book value, depreciation, fund, current depreciation, net,
            // sales and difference) are all decimal and 0 by default.
            col = new DataColumn();
			col.ColumnName = "BookValue";
			col.DataType = System.Type.GetType("System.Decimal");
			col.AllowDBNull = false;
			col.DefaultValue = 0;
			tblVoAssetDet.Columns.Add(col);
            col = new DataColumn();
			col.ColumnName = "Depamount";
			col.DataType = System.Type.GetType("System.Decimal");
			col.AllowDBNull = false;
			col.DefaultValue = 0;
			tblVoAssetDet.Columns.Add(col);
            col = new DataColumn();
			col.ColumnName = "FundAmount";
			col.DataType = System.Type.GetType("System.Decimal");
			col.AllowDBNull = false;
			col.DefaultValue = 0;
			tblVoAssetDet.Columns.Add(col);
            col = new DataColumn();
			col.ColumnName = "CurDepamount";
			col.DataType = System.Type.GetType("System.Decimal");
			col.AllowDBNull = false;
			col.DefaultValue = 0;
			tblVoAssetDet.Columns.Add(col);
            col = new DataColumn();
			col.ColumnName = "NetValue";
			col.DataType = System.Type.GetType("System.Decimal");
			col.AllowDBNull = false;
			col.DefaultValue = 0;
			tblVoAssetDet.Columns.Add(col);
            col = new DataColumn();
			col.ColumnName = "SalesValue";
			col.DataType = System.Type.GetType("System.Decimal");
			col.AllowDBNull = false;
			col.DefaultValue = 0;
			tblVoAssetDet.Columns.Add(col);
            col = new DataColumn();
			col.ColumnName = "DiffAmount";
			col.DataType = System.Type.GetType("System.Decimal");
			col.AllowDBNull = false;
			col.DefaultValue = 0;
			tblVoAssetDet.Columns.Add(col);
            // ElementID is an integer that defaults to 0 rather than null.
            col = new DataColumn();
			col.ColumnName = "ElementID";
			col.DataType = System.Type.GetType("System.Int32");
			col.AllowDBNull = false;
			col.DefaultValue = 0;
			tblVoAssetDet.Columns.Add(col);
            // DepUpToDt is the only nullable date in this table, so code reading it must check for
            // DBNull.
            col = new DataColumn();
			col.ColumnName = "DepUpToDt";
			col.DataType = System.Type.GetType("System.DateTime");
			col.AllowDBNull = true;
			tblVoAssetDet.Columns.Add(col);
			
			// Depreciation and fund movements are again split into credit and debit columns, each
			// defaulting to 0.
			col = new DataColumn();
			col.ColumnName = "DepCr";
			col.DataType = System.Type.GetType("System.Decimal");
			col.AllowDBNull = false;
			col.DefaultValue = 0;
			tblVoAssetDet.Columns.Add(col);
            col = new DataColumn();
			col.ColumnName = "DepDr";
			col.DataType = System.Type.GetType("System.Decimal");
			col.AllowDBNull = false;
			col.DefaultValue = 0;
			tblVoAssetDet.Columns.Add(col);
            col = new DataColumn();
			col.ColumnName = "FundCr";
			col.DataType = System.Type.GetType("System.Decimal");
			col.AllowDBNull = false;
			col.DefaultValue = 0;
			tblVoAssetDet.Columns.Add(col);
            col = new DataColumn();
			col.ColumnName = "FundDr";
			col.DataType = System.Type.GetType("System.Decimal");
			col.AllowDBNull = false;
			col.DefaultValue = 0;
			tblVoAssetDet.Columns.Add(col);
            // The account links are nullable strings, so a row need not be tied to any account
            // head.
            col = new DataColumn();
			col.ColumnName = "AcMastID";
			col.DataType = System.Type.GetType("System.String");
			col.AllowDBNull = true;
			tblVoAssetDet.Columns.Add(col);
            col = new DataColumn();
			col.ColumnName = "AcHeadID";
			col.DataType = System.Type.GetType("System.String");
			col.AllowDBNull = true;
			tblVoAssetDet.Columns.Add(col);
            col = new DataColumn();
			col.ColumnName = "AcSubID";
			col.DataType = System.Type.GetType("System.String");
			col.AllowDBNull = true;
			tblVoAssetDet.Columns.Add(col);
			// The key lookup is case-insensitive here too, as in VoAssetExtra: VoAssetDetID
			// resolves to the VoAssetDetId column, which becomes a unique, non-null key.
			DataColumn[] PrimaryKeyColumns = new DataColumn[1];
			PrimaryKeyColumns[0] = tblVoAssetDet.Columns["VoAssetDetID"];
			tblVoAssetDet.PrimaryKey = PrimaryKeyColumns;

			return tblVoAssetDet;
		}
		
		
		/// <summary>
		/// Adds freshly built VoAssetDet and VoAssetExtra tables to the given data set. Table names
		/// must be unique within a DataSet, so calling this twice on the same instance, or on one
		/// that already holds either table, throws DuplicateNameException. A null argument throws
		/// NullReferenceException.
		/// </summary>
		public void addAssetTranTranTables(VoucherMidDS voucherMidDS)
		{
			// VoAssetDet is added first, so if it is rejected with an exception, VoAssetExtra is
			// not added either.
			voucherMidDS.Tables.Add(getVoAssetDetTable());
			voucherMidDS.Tables.Add(getVoAssetExtraTable());
		
		}
		
	}
}
