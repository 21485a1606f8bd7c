namespace Mid.DS {
/// <summary>
///Represents a strongly typed in-memory cache of data.
///</summary>
[global::System.Serializable()]
[global::System.ComponentModel.DesignerCategoryAttribute("code")]
[global::System.ComponentModel.ToolboxItem(true)]
[global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedDataSetSchema")]
[global::System.Xml.Serialization.XmlRootAttribute("VoucherMidDS")]
[global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.DataSet")]
public partial class VoucherMidDS : global::System.Data.DataSet {
    /// <summary>
    ///Represents the strongly named DataTable class.
    ///</summary>
    [global::System.Serializable()]
    [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
    public partial class AcRefDetDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
    }
    /// <summary>
    ///Represents the strongly named DataTable class.
    ///</summary>
    [global::System.Serializable()]
    [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
    public partial class AcRefMastDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
    }
    /// <summary>
    ///Represents the strongly named DataTable class.
    ///</summary>
    [global::System.Serializable()]
    [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
    public partial class BillExtraDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
    }
    /// <summary>
    ///Represents the strongly named DataTable class.
    ///</summary>
    [global::System.Serializable()]
    [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
    public partial class BillmastDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
    }
    /// <summary>
    ///Represents the strongly named DataTable class.
    ///</summary>
    [global::System.Serializable()]
    [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
    public partial class BillmastDetDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
    }
    /// <summary>
    ///Represents the strongly named DataTable class.
    ///</summary>
    [global::System.Serializable()]
    [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
    public partial class BillmastRefDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
    }
    /// <summary>
    ///Represents the strongly named DataTable class.
    ///</summary>
    [global::System.Serializable()]
    [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
    public partial class BrVoDetDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
    }
    /// <summary>
    ///Represents the strongly named DataTable class.
    ///</summary>
    [global::System.Serializable()]
    [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
    public partial class CcOutWardSetOffDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
    }
    /// <summary>
    ///Represents the strongly named DataTable class.
    ///</summary>
    [global::System.Serializable()]
    [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
    public partial class ChequeBookIsuueMastDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
    }
    /// <summary>
    ///Represents the strongly named DataTable class.
    ///</summary>
    [global::System.Serializable()]
    [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
    public partial class DispTrackDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
    }
    /// <summary>
    ///Represents the strongly named DataTable class.
    ///</summary>
    [global::System.Serializable()]
    [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
    public partial class DlRecordDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
    }
    /// <summary>
    ///Represents the strongly named DataTable class.
    ///</summary>
    [global::System.Serializable()]
    [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
    public partial class InterSoleDetDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
    }
    /// <summary>
    ///Represents the strongly named DataTable class.
    ///</summary>
    [global::System.Serializable()]
    [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
    public partial class InterSoleDetExtraDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
    }
    /// <summary>
    ///Represents the strongly named DataTable class.
    ///</summary>
    [global::System.Serializable()]
    [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
    public partial class LimitCCLDetDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
    }
    /// <summary>
    ///Represents the strongly named DataTable class.
    ///</summary>
    [global::System.Serializable()]
    [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
    public partial class LimitCCLMastDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
    }
    /// <summary>
    ///Represents the strongly named DataTable class.
    ///</summary>
    [global::System.Serializable()]
    [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
    public partial class OldBRMastDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
    }
    /// <summary>
    ///Represents the strongly named DataTable class.
    ///</summary>
    [global::System.Serializable()]
    [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
    public partial class OpActListDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
    }
    /// <summary>
    ///Represents the strongly named DataTable class.
    ///</summary>
    [global::System.Serializable()]
    [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
    public partial class PaySalDetDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
    }
    /// <summary>
    ///Represents the strongly named DataTable class.
    ///</summary>
    [global::System.Serializable()]
    [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
    public partial class PaySalTrDetDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
    }
    /// <summary>
    ///Represents the strongly named DataTable class.
    ///</summary>
    [global::System.Serializable()]
    [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
    public partial class PmcDetDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
    }
    /// <summary>
    ///Represents the strongly named DataTable class.
    ///</summary>
    [global::System.Serializable()]
    [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
    public partial class PPTranDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
    }
    /// <summary>
    ///Represents the strongly named DataTable class.
    ///</summary>
    [global::System.Serializable()]
    [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
    public partial class SalaryDetDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
    }
    /// <summary>
    ///Represents the strongly named DataTable class.
    ///</summary>
    [global::System.Serializable()]
    [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
    public partial class SaleDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
    }
    /// <summary>
    ///Represents the strongly named DataTable class.
    ///</summary>
    [global::System.Serializable()]
    [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
    public partial class SecurityOutDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
    }
    /// <summary>
    ///Represents the strongly named DataTable class.
    ///</summary>
    [global::System.Serializable()]
    [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
    public partial class SuggAdjDetDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
    }
    /// <summary>
    ///Represents the strongly named DataTable class.
    ///</summary>
    [global::System.Serializable()]
    [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
    public partial class ThriftActListDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
    }
    /// <summary>
    ///Represents the strongly named DataTable class.
    ///</summary>
    [global::System.Serializable()]
    [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
    public partial class ThriftActSummeryDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
    }
    /// <summary>
    ///Represents the strongly named DataTable class.
    ///</summary>
    [global::System.Serializable()]
    [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
    public partial class VodepoDetDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
    }
    /// <summary>
    ///Represents the strongly named DataTable class.
    ///</summary>
    [global::System.Serializable()]
    [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
    public partial class VoDepoRefDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
    }
    /// <summary>
    ///Represents the strongly named DataTable class.
    ///</summary>
    [global::System.Serializable()]
    [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
    public partial class VoDetWithRemarkDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
    }
    /// <summary>
    ///Represents the strongly named DataTable class.
    ///</summary>
    [global::System.Serializable()]
    [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
    public partial class VoInsuDetDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
    }
    /// <summary>
    ///Represents the strongly named DataTable class.
    ///</summary>
    [global::System.Serializable()]
    [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
    public partial class VoLnUsedDetDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
    }
    /// <summary>
    ///Represents the strongly named DataTable class.
    ///</summary>
    [global::System.Serializable()]
    [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
    public partial class VoLoanDetDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
    }
    /// <summary>
    ///Represents the strongly named DataTable class.
    ///</summary>
    [global::System.Serializable()]
    [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
    public partial class VoMastDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
    }
    /// <summary>
    ///Represents the strongly named DataTable class.
    ///</summary>
    [global::System.Serializable()]
    [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
    public partial class VoRentDetDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
    }
    /// <summary>
    ///Represents the strongly named DataTable class.
    ///</summary>
    [global::System.Serializable()]
    [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
    public partial class CustomInfoDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
    }
    /// <summary>
    ///Represents the strongly named DataTable class.
    ///</summary>
    [global::System.Serializable()]
    [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
    public partial class VoTDSDetDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
    }
    /// <summary>
    ///Represents the strongly named DataTable class.
    ///</summary>
    [global::System.Serializable()]
    [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
    public partial class VoucherDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
    }
    /// <summary>
    ///Represents the strongly named DataTable class.
    ///</summary>
    [global::System.Serializable()]
    [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
    public partial class VoucherNarrationDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
    }
    /// <summary>
    ///Represents the strongly named DataRow class.
    ///</summary>
    public partial class AcRefDetRow : global::System.Data.DataRow {
    }
    /// <summary>
    ///Represents the strongly named DataRow class.
    ///</summary>
    public partial class AcRefMastRow : global::System.Data.DataRow {
    }
    /// <summary>
    ///Represents the strongly named DataRow class.
    ///</summary>
    public partial class BillExtraRow : global::System.Data.DataRow {
    }
    /// <summary>
    ///Represents the strongly named DataRow class.
    ///</summary>
    public partial class BillmastRow : global::System.Data.DataRow {
    }
    /// <summary>
    ///Represents the strongly named DataRow class.
    ///</summary>
    public partial class BillmastDetRow : global::System.Data.DataRow {
    }
    /// <summary>
    ///Represents the strongly named DataRow class.
    ///</summary>
    public partial class BillmastRefRow : global::System.Data.DataRow {
    }
    /// <summary>
    ///Represents the strongly named DataRow class.
    ///</summary>
    public partial class BrVoDetRow : global::System.Data.DataRow {
    }
    /// <summary>
    ///Represents the strongly named DataRow class.
    ///</summary>
    public partial class CcOutWardSetOffRow : global::System.Data.DataRow {
    }
    /// <summary>
    ///Represents the strongly named DataRow class.
    ///</summary>
    public partial class ChequeBookIsuueMastRow : global::System.Data.DataRow {
    }
    /// <summary>
    ///Represents the strongly named DataRow class.
    ///</summary>
    public partial class DispTrackRow : global::System.Data.DataRow {
    }
    /// <summary>
    ///Represents the strongly named DataRow class.
    ///</summary>
    public partial class DlRecordRow : global::System.Data.DataRow {
    }
    /// <summary>
    ///Represents the strongly named DataRow class.
    ///</summary>
    public partial class InterSoleDetRow : global::System.Data.DataRow {
    }
    /// <summary>
    ///Represents the strongly named DataRow class.
    ///</summary>
    public partial class InterSoleDetExtraRow : global::System.Data.DataRow {
    }
    /// <summary>
    ///Represents the strongly named DataRow class.
    ///</summary>
    public partial class LimitCCLDetRow : global::System.Data.DataRow {
    }
    /// <summary>
    ///Represents the strongly named DataRow class.
    ///</summary>
    public partial class LimitCCLMastRow : global::System.Data.DataRow {
    }
    /// <summary>
    ///Represents the strongly named DataRow class.
    ///</summary>
    public partial class OldBRMastRow : global::System.Data.DataRow {
    }
    /// <summary>
    ///Represents the strongly named DataRow class.
    ///</summary>
    public partial class OpActListRow : global::System.Data.DataRow {
    }
    /// <summary>
    ///Represents the strongly named DataRow class.
    ///</summary>
    public partial class PaySalDetRow : global::System.Data.DataRow {
    }
    /// <summary>
    ///Represents the strongly named DataRow class.
    ///</summary>
    public partial class PaySalTrDetRow : global::System.Data.DataRow {
    }
    /// <summary>
    ///Represents the strongly named DataRow class.
    ///</summary>
    public partial class PmcDetRow : global::System.Data.DataRow {
    }
    /// <summary>
    ///Represents the strongly named DataRow class.
    ///</summary>
    public partial class PPTranRow : global::System.Data.DataRow {
    }
    /// <summary>
    ///Represents the strongly named DataRow class.
    ///</summary>
    public partial class SalaryDetRow : global::System.Data.DataRow {
    }
    /// <summary>
    ///Represents the strongly named DataRow class.
    ///</summary>
    public partial class SaleRow : global::System.Data.DataRow {
    }
    /// <summary>
    ///Represents the strongly named DataRow class.
    ///</summary>
    public partial class SecurityOutRow : global::System.Data.DataRow {
    }
    /// <summary>
    ///Represents the strongly named DataRow class.
    ///</summary>
    public partial class SuggAdjDetRow : global::System.Data.DataRow {
    }
    /// <summary>
    ///Represents the strongly named DataRow class.
    ///</summary>
    public partial class ThriftActListRow : global::System.Data.DataRow {
    }
    /// <summary>
    ///Represents the strongly named DataRow class.
    ///</summary>
    public partial class ThriftActSummeryRow : global::System.Data.DataRow {
    }
    /// <summary>
    ///Represents the strongly named DataRow class.
    ///</summary>
    public partial class VodepoDetRow : global::System.Data.DataRow {
    }
    /// <summary>
    ///Represents the strongly named DataRow class.
    ///</summary>
    public partial class VoDepoRefRow : global::System.Data.DataRow {
    }
    /// <summary>
    ///Represents the strongly named DataRow class.
    ///</summary>
    public partial class VoDetWithRemarkRow : global::System.Data.DataRow {
    }
    /// <summary>
    ///Represents the strongly named DataRow class.
    ///</summary>
    public partial class VoInsuDetRow : global::System.Data.DataRow {
    }
    /// <summary>
    ///Represents the strongly named DataRow class.
    ///</summary>
    public partial class VoLnUsedDetRow : global::System.Data.DataRow {
    }
    /// <summary>
    ///Represents the strongly named DataRow class.
    ///</summary>
    public partial class VoLoanDetRow : global::System.Data.DataRow {
    }
    /// <summary>
    ///Represents the strongly named DataRow class.
    ///</summary>
    public partial class VoMastRow : global::System.Data.DataRow {
    }
    /// <summary>
    ///Represents the strongly named DataRow class.
    ///</summary>
    public partial class VoRentDetRow : global::System.Data.DataRow {
    }
    /// <summary>
    ///Represents the strongly named DataRow class.
    ///</summary>
    public partial class CustomInfoRow : global::System.Data.DataRow {
    }
    /// <summary>
    ///Represents the strongly named DataRow class.
    ///</summary>
    public partial class VoTDSDetRow : global::System.Data.DataRow {
    }
    /// <summary>
    ///Represents the strongly named DataRow class.
    ///</summary>
    public partial class VoucherRow : global::System.Data.DataRow {
    }
    /// <summary>
    ///Represents the strongly named DataRow class.
    ///</summary>
    public partial class VoucherNarrationRow : global::System.Data.DataRow {
    }
    /// <summary>
    ///Row event argument class
    ///</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "18.0.0.0")]
    public class AcRefDetRowChangeEvent : global::System.EventArgs {
    }
    /// <summary>
    ///Row event argument class
    ///</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "18.0.0.0")]
    public class AcRefMastRowChangeEvent : global::System.EventArgs {
    }
    /// <summary>
    ///Row event argument class
    ///</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "18.0.0.0")]
    public class BillExtraRowChangeEvent : global::System.EventArgs {
    }
    /// <summary>
    ///Row event argument class
    ///</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "18.0.0.0")]
    public class BillmastRowChangeEvent : global::System.EventArgs {
    }
    /// <summary>
    ///Row event argument class
    ///</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "18.0.0.0")]
    public class BillmastDetRowChangeEvent : global::System.EventArgs {
    }
    /// <summary>
    ///Row event argument class
    ///</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "18.0.0.0")]
    public class BillmastRefRowChangeEvent : global::System.EventArgs {
    }
    /// <summary>
    ///Row event argument class
    ///</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "18.0.0.0")]
    public class BrVoDetRowChangeEvent : global::System.EventArgs {
    }
    /// <summary>
    ///Row event argument class
    ///</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "18.0.0.0")]
    public class CcOutWardSetOffRowChangeEvent : global::System.EventArgs {
    }
    /// <summary>
    ///Row event argument class
    ///</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "18.0.0.0")]
    public class ChequeBookIsuueMastRowChangeEvent : global::System.EventArgs {
    }
    /// <summary>
    ///Row event argument class
    ///</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "18.0.0.0")]
    public class DispTrackRowChangeEvent : global::System.EventArgs {
    }
    /// <summary>
    ///Row event argument class
    ///</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "18.0.0.0")]
    public class DlRecordRowChangeEvent : global::System.EventArgs {
    }
    /// <summary>
    ///Row event argument class
    ///</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "18.0.0.0")]
    public class InterSoleDetRowChangeEvent : global::System.EventArgs {
    }
    /// <summary>
    ///Row event argument class
    ///</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "18.0.0.0")]
    public class InterSoleDetExtraRowChangeEvent : global::System.EventArgs {
    }
    /// <summary>
    ///Row event argument class
    ///</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "18.0.0.0")]
    public class LimitCCLDetRowChangeEvent : global::System.EventArgs {
    }
    /// <summary>
    ///Row event argument class
    ///</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "18.0.0.0")]
    public class LimitCCLMastRowChangeEvent : global::System.EventArgs {
    }
    /// <summary>
    ///Row event argument class
    ///</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "18.0.0.0")]
    public class OldBRMastRowChangeEvent : global::System.EventArgs {
    }
    /// <summary>
    ///Row event argument class
    ///</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "18.0.0.0")]
    public class OpActListRowChangeEvent : global::System.EventArgs {
    }
    /// <summary>
    ///Row event argument class
    ///</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "18.0.0.0")]
    public class PaySalDetRowChangeEvent : global::System.EventArgs {
    }
    /// <summary>
    ///Row event argument class
    ///</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "18.0.0.0")]
    public class PaySalTrDetRowChangeEvent : global::System.EventArgs {
    }
    /// <summary>
    ///Row event argument class
    ///</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "18.0.0.0")]
    public class PmcDetRowChangeEvent : global::System.EventArgs {
    }
    /// <summary>
    ///Row event argument class
    ///</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "18.0.0.0")]
    public class PPTranRowChangeEvent : global::System.EventArgs {
    }
    /// <summary>
    ///Row event argument class
    ///</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "18.0.0.0")]
    public class SalaryDetRowChangeEvent : global::System.EventArgs {
    }
    /// <summary>
    ///Row event argument class
    ///</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "18.0.0.0")]
    public class SaleRowChangeEvent : global::System.EventArgs {
    }
    /// <summary>
    ///Row event argument class
    ///</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "18.0.0.0")]
    public class SecurityOutRowChangeEvent : global::System.EventArgs {
    }
    /// <summary>
    ///Row event argument class
    ///</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "18.0.0.0")]
    public class SuggAdjDetRowChangeEvent : global::System.EventArgs {
    }
    /// <summary>
    ///Row event argument class
    ///</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "18.0.0.0")]
    public class ThriftActListRowChangeEvent : global::System.EventArgs {
    }
    /// <summary>
    ///Row event argument class
    ///</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "18.0.0.0")]
    public class ThriftActSummeryRowChangeEvent : global::System.EventArgs {
    }
    /// <summary>
    ///Row event argument class
    ///</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "18.0.0.0")]
    public class VodepoDetRowChangeEvent : global::System.EventArgs {
    }
    /// <summary>
    ///Row event argument class
    ///</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "18.0.0.0")]
    public class VoDepoRefRowChangeEvent : global::System.EventArgs {
    }
    /// <summary>
    ///Row event argument class
    ///</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "18.0.0.0")]
    public class VoDetWithRemarkRowChangeEvent : global::System.EventArgs {
    }
    /// <summary>
    ///Row event argument class
    ///</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "18.0.0.0")]
    public class VoInsuDetRowChangeEvent : global::System.EventArgs {
    }
    /// <summary>
    ///Row event argument class
    ///</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "18.0.0.0")]
    public class VoLnUsedDetRowChangeEvent : global::System.EventArgs {
    }
    /// <summary>
    ///Row event argument class
    ///</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "18.0.0.0")]
    public class VoLoanDetRowChangeEvent : global::System.EventArgs {
    }
    /// <summary>
    ///Row event argument class
    ///</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "18.0.0.0")]
    public class VoMastRowChangeEvent : global::System.EventArgs {
    }
    /// <summary>
    ///Row event argument class
    ///</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "18.0.0.0")]
    public class VoRentDetRowChangeEvent : global::System.EventArgs {
    }
    /// <summary>
    ///Row event argument class
    ///</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "18.0.0.0")]
    public class CustomInfoRowChangeEvent : global::System.EventArgs {
    }
    /// <summary>
    ///Row event argument class
    ///</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "18.0.0.0")]
    public class VoTDSDetRowChangeEvent : global::System.EventArgs {
    }
    /// <summary>
    ///Row event argument class
    ///</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "18.0.0.0")]
    public class VoucherRowChangeEvent : global::System.EventArgs {
    }
    /// <summary>
    ///Row event argument class
    ///</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "18.0.0.0")]
    public class VoucherNarrationRowChangeEvent : global::System.EventArgs {
    }
}
}
