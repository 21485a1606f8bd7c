-- The database of the Mid library: the tables, views, functions and procedures that its jobs
-- use. Written in plain SQL that SQL Server and PostgreSQL both read where they can; load
-- stubs/SqlServerStandIn/compat.sql first on PostgreSQL.

-- Change log written by DataBase.TrackUpdate (Common.Schema.logmast).
CREATE TABLE LogMast (
    LogMastId varchar(50) NOT NULL PRIMARY KEY,
    TableName varchar(50),
    FactId varchar(50),
    EntryType int,
    LogDesc varchar(500),
    LocId varchar(20),
    UserId varchar(50),
    UN varchar(50),
    EDt datetime
);

-- Changed rows for the head office to take, written by DataBase.UpdateDataForHO.
CREATE TABLE DataForHO (
    DataForHOId varchar(50) NOT NULL PRIMARY KEY,
    TableName varchar(50),
    FactId varchar(50),
    EntryType int,
    LocId varchar(20),
    EDt datetime
);

-- Tables of Mid.DS.Schema (src/DS/schema.cs, Schema.2.cs ... Schema.10.cs), column for column.
CREATE TABLE IFSCBKMast (
    IFSCBKMastID varchar(50) NOT NULL PRIMARY KEY,
    R smallint DEFAULT 0,
    T smallint DEFAULT 0,
    SlNo int DEFAULT 0,
    LocID varchar(50),
    EDt datetime,
    PhID varchar(50),
    MID varchar(50),
    OID varchar(50),
    UN varchar(50),
    UCID varchar(50),
    UC varchar(50),
    AID varchar(50),
    AP varchar(50),
    SecID varchar(50),
    TNo varchar(50),
    BKName varchar(50)
);

CREATE TABLE MTMast (
    MTMastID varchar(50) NOT NULL PRIMARY KEY,
    R smallint DEFAULT 0,
    T smallint DEFAULT 0,
    SlNo int DEFAULT 0,
    LocID varchar(50),
    EDt datetime,
    PhID varchar(50),
    MID varchar(50),
    OID varchar(50),
    UN varchar(50),
    UCID varchar(50),
    UC varchar(50),
    AID varchar(50),
    AP varchar(50),
    SecID varchar(50),
    TNo varchar(50),
    Dt datetime,
    MTTypeId varchar(50),
    Pfix varchar(50),
    Vcno int DEFAULT 0,
    Sfix varchar(50),
    MTNo varchar(50),
    StatusCode varchar(50),
    BillMastId varchar(50),
    NoEntryType smallint DEFAULT 0,
    NomastId varchar(50),
    MTTypeSubId varchar(50)
);

CREATE TABLE MTDet (
    MTDetID varchar(50) NOT NULL PRIMARY KEY,
    R smallint DEFAULT 0,
    T smallint DEFAULT 0,
    SlNo int DEFAULT 0,
    LocID varchar(50),
    EDt datetime,
    PhID varchar(50),
    TNo varchar(50),
    MTMastId varchar(50),
    DrAcmastId varchar(50),
    DrAcSubId varchar(50),
    AcBal decimal(18,2) DEFAULT 0,
    Dr decimal(18,2) DEFAULT 0,
    Cr decimal(18,2) DEFAULT 0,
    CrAcmastId varchar(50),
    CrAcSubId varchar(50),
    CqMastId varchar(50),
    CqLeafNo varchar(50),
    IFSCMastId varchar(50),
    AcTypeId varchar(50),
    OthAmount decimal(18,2) DEFAULT 0,
    Remark varchar(100),
    MsgStr varchar(100),
    MTAccountNo varchar(50),
    DrVomastId varchar(50),
    CrVomastId varchar(50),
    OrdBkMastId varchar(50)
);

CREATE TABLE DocIssueReg (
    DocIssueRegID varchar(50) NOT NULL PRIMARY KEY,
    R smallint DEFAULT 0,
    T smallint DEFAULT 0,
    SlNo int DEFAULT 0,
    LocID varchar(50),
    EDt datetime,
    PhID varchar(50),
    MID varchar(50),
    OID varchar(50),
    UN varchar(50),
    UCID varchar(50),
    UC varchar(50),
    AID varchar(50),
    AP varchar(50),
    SecID varchar(50),
    TNo varchar(50),
    AcMastID varchar(50),
    AcHeadID varchar(50),
    AcSubID varchar(50),
    Dt datetime,
    DocType smallint DEFAULT 0,
    LedgerSlno varchar(50),
    IssueDt datetime,
    Remark varchar(100)
);

CREATE TABLE TDSDocM (
    TDSDocMID varchar(50) NOT NULL PRIMARY KEY,
    R smallint DEFAULT 0,
    T smallint DEFAULT 0,
    SlNo int DEFAULT 0,
    LocID varchar(50),
    EDt datetime,
    PhID varchar(50),
    MID varchar(50),
    OID varchar(50),
    UN varchar(50),
    UCID varchar(50),
    UC varchar(50),
    AID varchar(50),
    AP varchar(50),
    SecID varchar(50),
    TNo varchar(50),
    PartyMastId varchar(50),
    Dt datetime,
    FormType smallint DEFAULT 0,
    FYSdt datetime,
    FYEdt datetime,
    Amount decimal(18,2) DEFAULT 0
);

CREATE TABLE NoticeTrMast (
    NoticeTrMastID varchar(500) NOT NULL PRIMARY KEY,
    R smallint DEFAULT 0,
    T smallint DEFAULT 0,
    SlNo int DEFAULT 0,
    LocID varchar(500),
    EDt datetime,
    PhID varchar(500),
    MID varchar(500),
    UID varchar(500),
    UN varchar(500),
    UCID varchar(500),
    UC varchar(500),
    AID varchar(500),
    AP varchar(500),
    TNo varchar(500),
    SecID varchar(500),
    BillMastId varchar(500),
    VoMastId varchar(500),
    NoticeActId varchar(500),
    NoticeMastId varchar(500),
    AcmastId varchar(500),
    AcHeadId varchar(500),
    AcSubId varchar(500),
    DrAcmastId varchar(500),
    DrAcHeadId varchar(500),
    DrAcSubId varchar(500),
    Amount decimal(18,2) DEFAULT 0,
    Dt datetime,
    EffectDt datetime,
    IsChargable smallint DEFAULT 0,
    MAcmastId varchar(500),
    MAcHeadId varchar(500),
    MAcSubId varchar(500),
    AcFilterType smallint DEFAULT 0,
    AcSubLocId varchar(500),
    AcSubSecId varchar(500),
    FltEffectDt datetime,
    FltOdAmtId varchar(500),
    FltOdFAmt decimal(18,2) DEFAULT 0,
    FltOdTAmt decimal(18,2) DEFAULT 0,
    FltInstlMnt smallint DEFAULT 0,
    FltInstlMntId varchar(500),
    FltGracePrd smallint DEFAULT 0,
    FltGracePrdType smallint DEFAULT 0,
    MastFilterType smallint DEFAULT 0,
    FltMEffectdt datetime,
    FltMGrcprd smallint DEFAULT 0,
    FltMGrcprdType smallint DEFAULT 0,
    FltMSancToDt datetime,
    StatusDt datetime
);

CREATE TABLE NoticeTrDet (
    NoticeTrDetID varchar(500) NOT NULL PRIMARY KEY,
    R smallint DEFAULT 0,
    T smallint DEFAULT 0,
    SlNo int DEFAULT 0,
    LocID varchar(500),
    EDt datetime,
    PhID varchar(500),
    TNo varchar(500),
    SecID varchar(500),
    BillMastId varchar(500),
    NoticeTrMastId varchar(500),
    VoMastId varchar(500),
    VoLoanDetId varchar(500),
    VoDepoDetId varchar(500),
    VoucherId varchar(500),
    Dt datetime,
    AcMastId varchar(500),
    AcHeadId varchar(500),
    AcSubId varchar(500),
    IsPrintaply smallint DEFAULT 0,
    Amount decimal(18,2) DEFAULT 0,
    AcBalance decimal(18,2) DEFAULT 0,
    TotDispAmt decimal(18,2) DEFAULT 0,
    TotDmd decimal(18,2) DEFAULT 0,
    TotOD decimal(18,2) DEFAULT 0,
    Oddt datetime,
    TotInstalment smallint DEFAULT 0,
    BalInt decimal(18,2) DEFAULT 0,
    BalPInt decimal(18,2) DEFAULT 0,
    BalRInt decimal(18,2) DEFAULT 0,
    NextInstDt datetime,
    NextInstAmt decimal(18,2) DEFAULT 0,
    PrvIssueDt datetime,
    BalOthAmt decimal(18,2) DEFAULT 0,
    OdWoCrdmd decimal(18,2) DEFAULT 0,
    OdWoCrdmdDt datetime,
    BalOtherInt decimal(18,2) DEFAULT 0,
    ActionCode varchar(500),
    ActionDt datetime,
    ActionNo varchar(500)
);

CREATE TABLE StiRemTrMast (
    StiRemTrMastID varchar(500) NOT NULL PRIMARY KEY,
    R smallint DEFAULT 0,
    T smallint DEFAULT 0,
    SlNo int DEFAULT 0,
    LocID varchar(500),
    EDt datetime,
    PhID varchar(500),
    MID varchar(500),
    OID varchar(500),
    UN varchar(500),
    UCID varchar(500),
    UC varchar(500),
    AID varchar(500),
    AP varchar(500),
    SecID varchar(500),
    TNo varchar(500),
    Pfix varchar(500),
    VcNo int DEFAULT 0,
    Sfix varchar(500),
    RemTrNo varchar(500),
    NomastId varchar(500),
    NoEntryType smallint DEFAULT 0,
    Dt datetime
);

CREATE TABLE StInstMast (
    StInstMastID varchar(50) NOT NULL PRIMARY KEY,
    R smallint DEFAULT 0,
    T smallint DEFAULT 0,
    SlNo int DEFAULT 0,
    LocID varchar(50),
    EDt datetime,
    PhID varchar(50),
    MID varchar(50),
    UID varchar(50),
    UN varchar(50),
    UCID varchar(50),
    UC varchar(50),
    AID varchar(50),
    AP varchar(50),
    TNo varchar(50),
    SecID varchar(50),
    Dt datetime,
    Pfix varchar(50),
    Vcno int DEFAULT 0,
    Sfix varchar(50),
    StInstNo varchar(50),
    NoMastId varchar(50),
    NoEntryType smallint DEFAULT 0,
    DrAcmastId varchar(50),
    DrAcHeadId varchar(50),
    DrAcSubId varchar(50),
    SInstPrdType smallint DEFAULT 0,
    FromDt datetime,
    ToDt datetime,
    SInstTrType smallint DEFAULT 0,
    SInstModeType smallint DEFAULT 0,
    IntwlPrd smallint DEFAULT 0,
    IntwlPrdType smallint DEFAULT 0,
    IsEndOfMonth smallint DEFAULT 0,
    AmountType smallint DEFAULT 0,
    Amount decimal(18,2) DEFAULT 0,
    DueDtType smallint DEFAULT 0,
    CrAcmastId varchar(50),
    CrAcHeadId varchar(50),
    CrAcSubId varchar(50),
    CrAcAtType smallint DEFAULT 0,
    CrOrgMastId varchar(50),
    CrOrgBrMastId varchar(50),
    CrLocId varchar(50),
    IsStop smallint DEFAULT 0,
    StopDt datetime,
    StopReason varchar(50),
    CrRemark varchar(1000),
    DrRemark varchar(1000),
    VcTypeSubId varchar(50),
    ToUserId varchar(50),
    IsUserLevel smallint DEFAULT 0,
    ReminDays smallint DEFAULT 0,
    IsRemind smallint DEFAULT 0,
    StEntityID varchar(50),
    IsStopEndDt smallint DEFAULT 0
);

CREATE TABLE StIRefMast (
    StIRefMastID varchar(500) NOT NULL PRIMARY KEY,
    R smallint DEFAULT 0,
    T smallint DEFAULT 0,
    SlNo int DEFAULT 0,
    LocID varchar(500),
    EDt datetime,
    PhID varchar(500),
    TNo varchar(500),
    SecID varchar(500),
    Dt datetime,
    StInstMastId varchar(500),
    StIRefParentId varchar(500),
    StIRefBaseId varchar(500),
    FactStInstMastId varchar(500),
    BillMastId varchar(500),
    StiRefExeId varchar(500),
    StiRemTrMastID varchar(500)
);

CREATE TABLE StIRefTrack (
    StIRefTrackID varchar(500) NOT NULL PRIMARY KEY,
    R smallint DEFAULT 0,
    T smallint DEFAULT 0,
    SlNo int DEFAULT 0,
    LocID varchar(500),
    EDt datetime,
    PhID varchar(500),
    TNo varchar(500),
    SecID varchar(500),
    Dt datetime,
    StInstMastId varchar(500),
    StIRefMastID varchar(500),
    StIRefParentId varchar(500),
    StIRefBaseId varchar(500),
    FactStInstMastId varchar(500),
    StiIn smallint DEFAULT 0,
    StiOut smallint DEFAULT 0,
    BillMastId varchar(500),
    StiRefExeId varchar(500),
    ToUserId varchar(500),
    DueDt datetime,
    StiRemTrMastID varchar(500)
);

CREATE TABLE VoTrType (
    VoTrTypeId varchar(500) NOT NULL PRIMARY KEY,
    Name varchar(500),
    Type int DEFAULT 0,
    VoParentId varchar(500),
    VoSuperId varchar(500),
    DrCr int DEFAULT 0,
    TNo varchar(500),
    Slno int DEFAULT 0,
    UID varchar(500),
    UCID varchar(500),
    R smallint DEFAULT 0,
    T smallint DEFAULT 0,
    BID varchar(500),
    UN varchar(500),
    UC varchar(500),
    AP varchar(500),
    AID varchar(500),
    EDT datetime,
    Mid varchar(500),
    LocId varchar(500),
    PhId varchar(500),
    SecId varchar(500),
    VoActId varchar(500),
    PrintOrder smallint DEFAULT 0
);

CREATE TABLE VoTrAc (
    VoTrAcID varchar(500) NOT NULL PRIMARY KEY,
    VoTrTypeId varchar(500),
    AcActID varchar(500),
    R smallint DEFAULT 0,
    T smallint DEFAULT 0,
    BID varchar(500),
    SlNo int DEFAULT 0,
    LocID varchar(500),
    Edt datetime,
    PhID varchar(500),
    Tno varchar(500)
);

CREATE TABLE BkReconcileM (
    BkReconcileMID varchar(500) NOT NULL PRIMARY KEY,
    R smallint DEFAULT 0,
    T smallint DEFAULT 0,
    SlNo int DEFAULT 0,
    LocID varchar(500),
    EDt datetime,
    PhID varchar(500),
    MID varchar(500),
    OID varchar(500),
    UN varchar(500),
    UCID varchar(500),
    UC varchar(500),
    AID varchar(500),
    AP varchar(500),
    SecID varchar(500),
    TNo varchar(500),
    Dt datetime,
    AcMastId varchar(500),
    BillNo varchar(500),
    pfix varchar(500),
    Vcno int DEFAULT 0,
    Sfix varchar(500),
    NoMastId varchar(500),
    NoEntryType smallint DEFAULT 0
);

CREATE TABLE BkReconcileDet (
    BkReconcileDetID varchar(50) NOT NULL PRIMARY KEY,
    R smallint DEFAULT 0,
    T smallint DEFAULT 0,
    SlNo int DEFAULT 0,
    LocID varchar(50),
    EDt datetime,
    PhID varchar(50),
    SecID varchar(50),
    TNo varchar(50),
    BkReconcileMID varchar(50),
    BillMastID varchar(50),
    VoucherID varchar(50),
    Dt datetime,
    Dr decimal(18,2) DEFAULT 0,
    CR decimal(18,2) DEFAULT 0,
    ReconcilDt datetime,
    IsReconcil smallint DEFAULT 0
);

CREATE TABLE BudgetMast (
    BudgetMastID varchar(500) NOT NULL PRIMARY KEY,
    R smallint DEFAULT 0,
    T smallint DEFAULT 0,
    SlNo int DEFAULT 0,
    LocID varchar(500),
    EDt datetime,
    PhID varchar(500),
    MID varchar(500),
    OID varchar(500),
    UN varchar(500),
    UCID varchar(500),
    UC varchar(500),
    AID varchar(500),
    AP varchar(500),
    SecID varchar(500),
    TNo varchar(500),
    RepDetId varchar(500),
    TotAmount decimal(18,2) DEFAULT 0,
    YearStartDt datetime,
    YearEndDt datetime
);

CREATE TABLE BudgetDet (
    BudgetDetID varchar(500) NOT NULL PRIMARY KEY,
    R smallint DEFAULT 0,
    T smallint DEFAULT 0,
    SlNo int DEFAULT 0,
    LocID varchar(500),
    EDt datetime,
    PhID varchar(500),
    TNo varchar(500),
    BudgetMastId varchar(500),
    Dt datetime,
    Amount decimal(18,2) DEFAULT 0
);

CREATE TABLE P20Mast (
    P20MastID varchar(500) NOT NULL PRIMARY KEY,
    R smallint DEFAULT 0,
    T smallint DEFAULT 0,
    SlNo int DEFAULT 0,
    LocID varchar(500),
    EDt datetime,
    PhID varchar(500),
    MID varchar(500),
    OID varchar(500),
    UN varchar(500),
    UCID varchar(500),
    UC varchar(500),
    AID varchar(500),
    AP varchar(500),
    SecID varchar(500),
    TNo varchar(500),
    Dt datetime,
    Pfix varchar(500),
    Vcno int DEFAULT 0,
    Sfix varchar(500),
    RefNo varchar(500),
    NomastId varchar(500),
    NoEntryType smallint DEFAULT 0,
    Fdt datetime,
    Tdt datetime,
    Name varchar(500),
    CodeNo varchar(500),
    Post varchar(500),
    PinCode varchar(500),
    District varchar(500),
    PhoneNo varchar(500),
    TotBranch int DEFAULT 0,
    TotVlg int DEFAULT 0,
    ManagerName varchar(500),
    PresidentName varchar(500),
    TotDirectors int DEFAULT 0,
    TotWDirectors int DEFAULT 0,
    ElectedDt datetime,
    TotStaffPT int DEFAULT 0,
    TotStaffFT int DEFAULT 0,
    StaffTr int DEFAULT 0,
    EsgChgAmt decimal(18,2) DEFAULT 0,
    AuditClass varchar(500),
    AuditYr varchar(500),
    PandLAmt decimal(18,2) DEFAULT 0,
    PandLYr varchar(500),
    DivPercent decimal(18,4) DEFAULT 0,
    DivYr varchar(500),
    BadDebtAmt decimal(18,2) DEFAULT 0,
    TotLockers int DEFAULT 0,
    TotLockersLet int DEFAULT 0,
    Office varchar(500),
    Capacity varchar(500),
    InfraStru varchar(500),
    TotFarmerCOg int DEFAULT 0,
    TotFarmerC int DEFAULT 0,
    PlaceName varchar(500),
    AuthDesig varchar(500),
    GdwnDetails varchar(500),
    IsShrLocWise smallint DEFAULT 0,
    InsurdAmtDt varchar(500),
    TotStaff int DEFAULT 0
);

CREATE TABLE P20Share (
    P20ShareID varchar(500) NOT NULL PRIMARY KEY,
    R smallint DEFAULT 0,
    T smallint DEFAULT 0,
    SlNo int DEFAULT 0,
    LocID varchar(500),
    EDt datetime,
    PhID varchar(500),
    TNo varchar(500),
    P20MastId varchar(500),
    PrintOrder smallint DEFAULT 0,
    DescriptionID varchar(500),
    Description varchar(500),
    TotFmly int DEFAULT 0,
    FmlyEnrold int DEFAULT 0,
    MemAdd int DEFAULT 0,
    MemRmv int DEFAULT 0,
    BalNo decimal(18,2) DEFAULT 0,
    BalAmt decimal(18,2) DEFAULT 0
);

CREATE TABLE P20Deposit (
    P20DepositID varchar(500) NOT NULL PRIMARY KEY,
    R smallint DEFAULT 0,
    T smallint DEFAULT 0,
    SlNo int DEFAULT 0,
    LocID varchar(500),
    EDt datetime,
    PhID varchar(500),
    TNo varchar(500),
    P20MastId varchar(500),
    PrintOrder smallint DEFAULT 0,
    DescriptionID varchar(500),
    Description varchar(500),
    DpOpbalAmt decimal(18,2) DEFAULT 0,
    DpClbalAmt decimal(18,2) DEFAULT 0,
    Description1ID varchar(500),
    Description1 varchar(500),
    BalAmt decimal(18,2) DEFAULT 0
);

CREATE TABLE P20Cbl (
    P20CblID varchar(500) NOT NULL PRIMARY KEY,
    R smallint DEFAULT 0,
    T smallint DEFAULT 0,
    SlNo int DEFAULT 0,
    LocID varchar(500),
    EDt datetime,
    PhID varchar(500),
    TNo varchar(500),
    P20MastId varchar(500),
    PrintOrder smallint DEFAULT 0,
    DescriptionID varchar(500),
    Description varchar(500),
    OpBalAmt decimal(18,2) DEFAULT 0,
    Dr decimal(18,2) DEFAULT 0,
    Cr decimal(18,2) DEFAULT 0,
    ClBalAmt decimal(18,2) DEFAULT 0,
    OdAmt decimal(18,2) DEFAULT 0,
    CurCrAmt decimal(18,2) DEFAULT 0
);

CREATE TABLE P20Loan1 (
    P20Loan1ID varchar(500) NOT NULL PRIMARY KEY,
    R smallint DEFAULT 0,
    T smallint DEFAULT 0,
    SlNo int DEFAULT 0,
    LocID varchar(500),
    EDt datetime,
    PhID varchar(500),
    TNo varchar(500),
    P20MastId varchar(500),
    PrintOrder smallint DEFAULT 0,
    DescriptionID varchar(500),
    Description varchar(500),
    OpBalAmt decimal(18,2) DEFAULT 0,
    IssueAmt decimal(18,2) DEFAULT 0,
    IssueNo smallint DEFAULT 0,
    RcvAmt decimal(18,2) DEFAULT 0,
    ClBalNo smallint DEFAULT 0,
    ClBalAmt decimal(18,2) DEFAULT 0,
    OdAmt decimal(18,2) DEFAULT 0,
    OdNo smallint DEFAULT 0
);

CREATE TABLE P20Loan2 (
    P20Loan2ID varchar(500) NOT NULL PRIMARY KEY,
    R smallint DEFAULT 0,
    T smallint DEFAULT 0,
    SlNo int DEFAULT 0,
    LocID varchar(500),
    EDt datetime,
    PhID varchar(500),
    TNo varchar(500),
    P20MastId varchar(500),
    PrintOrder smallint DEFAULT 0,
    DescriptionID varchar(500),
    Description varchar(500),
    StAgriNo smallint DEFAULT 0,
    StAgriAmt decimal(18,2) DEFAULT 0,
    StNAgriNo smallint DEFAULT 0,
    StNAgriAmt decimal(18,2) DEFAULT 0,
    MtAgriNo smallint DEFAULT 0,
    MtAgriAmt decimal(18,2) DEFAULT 0,
    MtNAgriNo smallint DEFAULT 0,
    MtNAgriAmt decimal(18,2) DEFAULT 0,
    CurStAgriNo smallint DEFAULT 0,
    CurStAgriAmt decimal(18,2) DEFAULT 0,
    CurStNAgriNo smallint DEFAULT 0,
    CurStNAgriAmt decimal(18,2) DEFAULT 0,
    CurMtAgriNo smallint DEFAULT 0,
    CurMtAgriAmt decimal(18,2) DEFAULT 0,
    CurMtNAgriNo smallint DEFAULT 0,
    CurMtNAgriAmt decimal(18,2) DEFAULT 0
);

CREATE TABLE P20Loan3 (
    P20Loan3ID varchar(500) NOT NULL PRIMARY KEY,
    R smallint DEFAULT 0,
    T smallint DEFAULT 0,
    SlNo int DEFAULT 0,
    LocID varchar(500),
    EDt datetime,
    PhID varchar(500),
    TNo varchar(500),
    P20MastId varchar(500),
    PrintOrder smallint DEFAULT 0,
    DescriptionID varchar(500),
    Description varchar(500),
    StAgriNo smallint DEFAULT 0,
    StAgriAmt decimal(18,2) DEFAULT 0,
    StNAgriNo smallint DEFAULT 0,
    StNAgriAmt decimal(18,2) DEFAULT 0,
    MtAgriNo smallint DEFAULT 0,
    MtAgriAmt decimal(18,2) DEFAULT 0,
    MtNAgriNo smallint DEFAULT 0,
    MtNAgriAmt decimal(18,2) DEFAULT 0
);

CREATE TABLE P20Loan4 (
    P20Loan4ID varchar(500) NOT NULL PRIMARY KEY,
    R smallint DEFAULT 0,
    T smallint DEFAULT 0,
    SlNo int DEFAULT 0,
    LocID varchar(500),
    EDt datetime,
    PhID varchar(500),
    TNo varchar(500),
    P20MastId varchar(500),
    PrintOrder smallint DEFAULT 0,
    DescriptionID varchar(500),
    Description varchar(500),
    StAgriNo smallint DEFAULT 0,
    StAgriAmt decimal(18,2) DEFAULT 0,
    StNAgriNo smallint DEFAULT 0,
    StNAgriAmt decimal(18,2) DEFAULT 0,
    MtAgriNo smallint DEFAULT 0,
    MtAgriAmt decimal(18,2) DEFAULT 0,
    MtNAgriNo smallint DEFAULT 0,
    MtNAgriAmt decimal(18,2) DEFAULT 0
);

CREATE TABLE P20Loan5 (
    P20Loan5ID varchar(500) NOT NULL PRIMARY KEY,
    R smallint DEFAULT 0,
    T smallint DEFAULT 0,
    SlNo int DEFAULT 0,
    LocID varchar(500),
    EDt datetime,
    PhID varchar(500),
    TNo varchar(500),
    P20MastId varchar(500),
    PrintOrder smallint DEFAULT 0,
    DescriptionID varchar(500),
    Description varchar(500),
    TotOdNo smallint DEFAULT 0,
    TotOdAmt decimal(18,2) DEFAULT 0,
    TotRegNo smallint DEFAULT 0,
    TotRegAmt decimal(18,2) DEFAULT 0,
    TotArbNo smallint DEFAULT 0,
    TotArbAmt decimal(18,2) DEFAULT 0,
    TotDcreNo smallint DEFAULT 0,
    TotDcreAmt decimal(18,2) DEFAULT 0,
    TotEpNo smallint DEFAULT 0,
    TotEpAmt decimal(18,2) DEFAULT 0
);

CREATE TABLE P20Loan6 (
    P20Loan6ID varchar(500) NOT NULL PRIMARY KEY,
    R smallint DEFAULT 0,
    T smallint DEFAULT 0,
    SlNo int DEFAULT 0,
    LocID varchar(500),
    EDt datetime,
    PhID varchar(500),
    TNo varchar(500),
    P20MastId varchar(500),
    DescriptionID varchar(500),
    Description varchar(500),
    TotDmdAmt decimal(18,2) DEFAULT 0,
    TotColAmt decimal(18,2) DEFAULT 0,
    TotOdAmt decimal(18,2) DEFAULT 0,
    DmdPercent decimal(18,4) DEFAULT 0,
    EpClsNo smallint DEFAULT 0,
    EpClsAmt decimal(18,2) DEFAULT 0,
    PrintOrder smallint DEFAULT 0,
    DmdOdAmt decimal(18,2) DEFAULT 0,
    DmdOdIntAmt decimal(18,2) DEFAULT 0,
    TotdmdIntAmt decimal(18,2) DEFAULT 0,
    ColOdAmt decimal(18,2) DEFAULT 0,
    ColOdIntAmt decimal(18,2) DEFAULT 0,
    TotColIntAmt decimal(18,2) DEFAULT 0,
    DmdOdNo smallint DEFAULT 0,
    DmdOdIntNo smallint DEFAULT 0,
    TotDmdNo smallint DEFAULT 0,
    TotdmdIntNo smallint DEFAULT 0,
    ColOdNo smallint DEFAULT 0,
    ColOdIntNo smallint DEFAULT 0,
    TotColNo smallint DEFAULT 0,
    TotColIntNo smallint DEFAULT 0
);

CREATE TABLE P20Loan7 (
    P20Loan7ID varchar(500) NOT NULL PRIMARY KEY,
    R smallint DEFAULT 0,
    T smallint DEFAULT 0,
    SlNo int DEFAULT 0,
    LocID varchar(500),
    EDt datetime,
    PhID varchar(500),
    TNo varchar(500),
    P20MastId varchar(500),
    DescriptionID varchar(500),
    Description varchar(500),
    PrintOrder smallint DEFAULT 0,
    MenNo smallint DEFAULT 0,
    MenAmt decimal(18,2) DEFAULT 0,
    WMenNo smallint DEFAULT 0,
    WMenAmt decimal(18,2) DEFAULT 0,
    MixedNo smallint DEFAULT 0,
    MixedAmt decimal(18,2) DEFAULT 0,
    TotNo smallint DEFAULT 0,
    TotAmt decimal(18,2) DEFAULT 0,
    OthrNo smallint DEFAULT 0,
    OthrAmt decimal(18,2) DEFAULT 0
);

CREATE TABLE P20Loan8 (
    P20Loan8ID varchar(500) NOT NULL PRIMARY KEY,
    R smallint DEFAULT 0,
    T smallint DEFAULT 0,
    SlNo int DEFAULT 0,
    LocID varchar(500),
    EDt datetime,
    PhID varchar(500),
    TNo varchar(500),
    P20MastId varchar(500),
    DescriptionID varchar(500),
    Description varchar(500),
    PrintOrder smallint DEFAULT 0,
    MenNo smallint DEFAULT 0,
    MenAmt decimal(18,2) DEFAULT 0,
    WMenNo smallint DEFAULT 0,
    WMenAmt decimal(18,2) DEFAULT 0,
    MixedNo smallint DEFAULT 0,
    MixedAmt decimal(18,2) DEFAULT 0,
    TotNo smallint DEFAULT 0,
    TotAmt decimal(18,2) DEFAULT 0,
    OthrNo smallint DEFAULT 0,
    OthrAmt decimal(18,2) DEFAULT 0
);

CREATE TABLE P20Loan9 (
    P20Loan9ID varchar(500) NOT NULL PRIMARY KEY,
    R smallint DEFAULT 0,
    T smallint DEFAULT 0,
    SlNo int DEFAULT 0,
    LocID varchar(500),
    EDt datetime,
    PhID varchar(500),
    TNo varchar(500),
    P20MastId varchar(500),
    IssueNo smallint DEFAULT 0,
    IssueAmt decimal(18,2) DEFAULT 0,
    TotIssueNo smallint DEFAULT 0,
    TotLimitAmt decimal(18,2) DEFAULT 0,
    TotBalAmt decimal(18,2) DEFAULT 0,
    BalssueNo smallint DEFAULT 0,
    PacsIssueNo smallint DEFAULT 0,
    PrevIssueNo smallint DEFAULT 0,
    PrevIssueAmt decimal(18,2) DEFAULT 0
);

CREATE TABLE P20Loan10 (
    P20Loan10ID varchar(500) NOT NULL PRIMARY KEY,
    R smallint DEFAULT 0,
    T smallint DEFAULT 0,
    SlNo int DEFAULT 0,
    LocID varchar(500),
    EDt datetime,
    PhID varchar(500),
    TNo varchar(500),
    P20MastId varchar(500),
    DescriptionID varchar(500),
    Description varchar(500),
    PrintOrder smallint DEFAULT 0,
    TotIssueAmt decimal(18,2) DEFAULT 0,
    TotRcvdAmt decimal(18,2) DEFAULT 0,
    TotBalAmt decimal(18,2) DEFAULT 0,
    TotOdAmt decimal(18,2) DEFAULT 0,
    TotOpBalAmt decimal(18,2) DEFAULT 0
);

CREATE TABLE P20Trade (
    P20TradeID varchar(500) NOT NULL PRIMARY KEY,
    R smallint DEFAULT 0,
    T smallint DEFAULT 0,
    SlNo int DEFAULT 0,
    LocID varchar(500),
    EDt datetime,
    PhID varchar(500),
    TNo varchar(500),
    P20MastId varchar(500),
    DescriptionID varchar(500),
    Description varchar(500),
    PrintOrder smallint DEFAULT 0,
    InAmt decimal(18,2) DEFAULT 0,
    OutAmt decimal(18,2) DEFAULT 0,
    BalAmt decimal(18,2) DEFAULT 0,
    OpAmt decimal(18,2) DEFAULT 0,
    OtherAmt decimal(18,2) DEFAULT 0
);

CREATE TABLE Pig_License (
    Pig_LicenseId varchar(500) NOT NULL PRIMARY KEY,
    AgentHeadId varchar(500),
    AgentID varchar(500),
    AgentNo varchar(500),
    IsGPRS smallint DEFAULT 0,
    NoOfTran int DEFAULT 3,
    ReqCode varchar(500),
    IMEINo varchar(500),
    SMSKind smallint DEFAULT 0,
    R smallint DEFAULT 0,
    T smallint DEFAULT 0,
    SlNo int DEFAULT 0,
    Edt datetime,
    LocId varchar(500),
    PhId varchar(500),
    Tno varchar(500),
    SecID varchar(500),
    MID varchar(500),
    OID varchar(500),
    UN varchar(500),
    UCID varchar(500),
    UC varchar(500),
    AID varchar(500),
    AP varchar(500)
);

CREATE TABLE VoterMast (
    VoterMastID varchar(50) NOT NULL PRIMARY KEY,
    R smallint DEFAULT 0,
    T smallint DEFAULT 0,
    SlNo int DEFAULT 0,
    LocID varchar(50),
    EDt datetime,
    PhID varchar(50),
    MID varchar(50),
    OID varchar(50),
    UN varchar(50),
    UCID varchar(50),
    UC varchar(50),
    AID varchar(50),
    AP varchar(50),
    SecID varchar(50),
    TNo varchar(50),
    Dt datetime,
    AcParentId varchar(50),
    MinTermAmt decimal(18,2) DEFAULT 0,
    MinSbAmt decimal(18,2) DEFAULT 0,
    MinLnIntAmt decimal(18,2) DEFAULT 0,
    LnOdPrdS smallint DEFAULT 0,
    LnOdPrdM smallint DEFAULT 0,
    LnOdPrdOD smallint DEFAULT 0,
    SbTotTrnType smallint DEFAULT 0,
    SbTotTrns smallint DEFAULT 0,
    CATotTrnType smallint DEFAULT 0,
    CATotTrns smallint DEFAULT 0,
    ConnectLocId varchar(50),
    Fdt datetime,
    Tdt datetime,
    SbTotTrnPrd smallint DEFAULT 0,
    CATotTrnPrd smallint DEFAULT 0,
    IsPrevYr smallint DEFAULT 0,
    PrevFdt datetime,
    PrevTdt datetime,
    MinLnDrAmt decimal(18,2) DEFAULT 0,
    IsLnExclOd smallint DEFAULT 0,
    GBAttNo smallint DEFAULT 0,
    GBAttFDt datetime,
    GBAttTDt datetime,
    MinLoanAmt decimal(18,2) DEFAULT 0,
    SBalDt datetime,
    SCutDt datetime
);

CREATE TABLE VoterDet (
    VoterDetID varchar(50) NOT NULL PRIMARY KEY,
    R smallint DEFAULT 0,
    T smallint DEFAULT 0,
    SlNo int DEFAULT 0,
    LocID varchar(50),
    EDt datetime,
    PhID varchar(50),
    TNo varchar(50),
    AcmastId varchar(50),
    EligibleType smallint DEFAULT 0,
    VoterMastId varchar(50),
    OrginElgType smallint DEFAULT 0
);

CREATE TABLE VoAssetDet (
    VoAssetDetID varchar(50) NOT NULL PRIMARY KEY,
    R smallint DEFAULT 0,
    T smallint DEFAULT 0,
    SlNo int DEFAULT 0,
    LocID varchar(50),
    EDt datetime,
    PhID varchar(50),
    TNo varchar(50),
    VoMastID varchar(50),
    BillmastID varchar(50),
    AssetItemID varchar(50),
    AssetAtID varchar(50),
    Amount decimal(18,2) DEFAULT 0,
    Cr decimal(18,2) DEFAULT 0,
    Dr decimal(18,2) DEFAULT 0,
    BookValue decimal(18,2) DEFAULT 0,
    DepAmount decimal(18,2) DEFAULT 0,
    FundAmount decimal(18,2) DEFAULT 0,
    CurDepAmount decimal(18,2) DEFAULT 0,
    NetValue decimal(18,2) DEFAULT 0,
    SalesValue decimal(18,2) DEFAULT 0,
    DiffAmount decimal(18,2) DEFAULT 0,
    ElementID varchar(50),
    DepUpToDt datetime,
    DepCr decimal(18,2) DEFAULT 0,
    DepDr decimal(18,2) DEFAULT 0,
    FundCr decimal(18,2) DEFAULT 0,
    FundDr decimal(18,2) DEFAULT 0,
    AcMastID varchar(50),
    AcHeadID varchar(50),
    AcSubID varchar(50)
);

CREATE TABLE RcsMast (
    RcsMastID varchar(50) NOT NULL PRIMARY KEY,
    R smallint DEFAULT 0,
    T smallint DEFAULT 0,
    SlNo int DEFAULT 0,
    LocID varchar(50),
    EDt datetime,
    PhID varchar(50),
    MID varchar(50),
    OID varchar(50),
    UN varchar(50),
    UCID varchar(50),
    UC varchar(50),
    AID varchar(50),
    AP varchar(50),
    SecID varchar(50),
    TNo varchar(50),
    Dt datetime,
    CEOName varchar(50),
    MobileNo varchar(50),
    WKStatus varchar(50),
    VBLStatus varchar(50),
    MngCtrl varchar(50),
    SHCbtn varchar(50),
    NE varchar(50),
    BSType varchar(100),
    OFType varchar(50),
    VlgCvd varchar(100),
    IsGdwn smallint DEFAULT 0,
    TotTonCP varchar(50),
    CededName varchar(50),
    CededBrName varchar(50),
    Dt1 datetime,
    Dt2 datetime,
    Dt3 datetime,
    Dt4 datetime
);

CREATE TABLE RcsDet1 (
    RcsDet1ID varchar(50) NOT NULL PRIMARY KEY,
    R smallint DEFAULT 0,
    T smallint DEFAULT 0,
    SlNo int DEFAULT 0,
    LocID varchar(50),
    EDt datetime,
    PhID varchar(50),
    TNo varchar(50),
    RcsMastId varchar(50),
    RepCode varchar(50),
    TotNo1 int DEFAULT 0,
    TotNo2 int DEFAULT 0,
    PrintOrder smallint DEFAULT 0,
    DescriptionID varchar(50),
    Description varchar(50),
    RcsGrpId varchar(50),
    TotAmount decimal(18,2) DEFAULT 0
);

CREATE TABLE BillmastDet (
    BillmastDetID varchar(50) NOT NULL PRIMARY KEY,
    R smallint DEFAULT 0,
    T smallint DEFAULT 0,
    SlNo int DEFAULT 0,
    LocID varchar(50),
    EDt datetime,
    PhID varchar(50),
    TNo varchar(50),
    BillmastId varchar(50),
    RefBillmastid varchar(50)
);

CREATE TABLE LocEntityM (
    LocEntityMID varchar(50) NOT NULL PRIMARY KEY,
    R smallint DEFAULT 0,
    T smallint DEFAULT 0,
    SlNo int DEFAULT 0,
    LocID varchar(50),
    EDt datetime,
    PhID varchar(50),
    MID varchar(50),
    OID varchar(50),
    UN varchar(50),
    UCID varchar(50),
    UC varchar(50),
    AID varchar(50),
    AP varchar(50),
    SecID varchar(50),
    TNo varchar(50),
    Dt varchar(50),
    EntityCode varchar(50),
    IntSlabTrId varchar(50),
    Remark varchar(500)
);

CREATE TABLE LocEntityD (
    LocEntityDID varchar(50) NOT NULL PRIMARY KEY,
    R smallint DEFAULT 0,
    T smallint DEFAULT 0,
    SlNo int DEFAULT 0,
    LocID varchar(50),
    EDt datetime,
    PhID varchar(50),
    TNo varchar(50),
    ConLocId varchar(50),
    FlagY smallint DEFAULT 0,
    LocEntityMID varchar(50)
);

CREATE TABLE IFSCMast (
    IFSCMastID varchar(50) NOT NULL PRIMARY KEY,
    R smallint DEFAULT 0,
    T smallint DEFAULT 0,
    SlNo int DEFAULT 0,
    LocID varchar(50),
    EDt datetime,
    PhID varchar(50),
    MID varchar(50),
    OID varchar(50),
    UN varchar(50),
    UCID varchar(50),
    UC varchar(50),
    AID varchar(50),
    AP varchar(50),
    SecID varchar(50),
    TNo varchar(50),
    IFSCBKMastId varchar(50),
    MICRCode varchar(50),
    BranchName varchar(100),
    BranchAdd varchar(250),
    ContactNo varchar(50),
    City varchar(50),
    District varchar(50),
    State varchar(50)
);

CREATE TABLE PaySalTrDet (
    PaySalTrDetID varchar(500) NOT NULL PRIMARY KEY,
    R smallint DEFAULT 0,
    T smallint DEFAULT 0,
    SlNo int DEFAULT 0,
    LocID varchar(500),
    EDt datetime,
    PhID varchar(500),
    TNo varchar(500),
    PayOrgEmpId varchar(500),
    PaySalDmdDetId varchar(500),
    AcmastId varchar(500),
    AcSubId varchar(500),
    DmdElementCode varchar(500),
    Dt datetime,
    BillmastId varchar(500),
    Amount decimal(18,2) DEFAULT 0,
    DmdDt datetime,
    AmountType smallint DEFAULT 0,
    TotDmd decimal(18,2) DEFAULT 0,
    VomastId varchar(500)
);

CREATE TABLE RepItemMast (
    RepItemMastID varchar(500) NOT NULL PRIMARY KEY,
    R smallint DEFAULT 0,
    T smallint DEFAULT 0,
    SlNo int DEFAULT 0,
    LocID varchar(500),
    EDt datetime,
    PhID varchar(500),
    MID varchar(500),
    OID varchar(500),
    UN varchar(500),
    UCID varchar(500),
    UC varchar(500),
    AID varchar(500),
    AP varchar(500),
    SecID varchar(500),
    TNo varchar(500),
    Name varchar(500),
    Remark varchar(500),
    RepMastId varchar(500),
    InheritId varchar(500)
);

CREATE TABLE RepItemDet (
    RepItemDetID varchar(500) NOT NULL PRIMARY KEY,
    R smallint DEFAULT 0,
    T smallint DEFAULT 0,
    SlNo int DEFAULT 0,
    LocID varchar(500),
    EDt datetime,
    PhID varchar(500),
    TNo varchar(500),
    RepItemMastID varchar(500),
    AcmastId varchar(500),
    AcHeadId varchar(500),
    AcSubId varchar(500),
    CalcOperator varchar(500),
    RepSourceType smallint DEFAULT 0,
    CalcRepMastId varchar(500),
    CalcRepDetId varchar(500),
    RepNameId varchar(500)
);

CREATE TABLE RepMast (
    RepMastID varchar(500) NOT NULL PRIMARY KEY,
    R smallint DEFAULT 0,
    T smallint DEFAULT 0,
    SlNo int DEFAULT 0,
    LocID varchar(500),
    EDt datetime,
    PhID varchar(500),
    MID varchar(500),
    OID varchar(500),
    UN varchar(500),
    UCID varchar(500),
    UC varchar(500),
    AID varchar(500),
    AP varchar(500),
    SecID varchar(500),
    TNo varchar(500),
    Name varchar(500),
    Remark varchar(500),
    RepOrder smallint DEFAULT 0,
    NameK varchar(500)
);

CREATE TABLE RepDet (
    RepDetID varchar(500) NOT NULL PRIMARY KEY,
    R smallint DEFAULT 0,
    T smallint DEFAULT 0,
    SlNo int DEFAULT 0,
    LocID varchar(500),
    EDt datetime,
    PhID varchar(500),
    TNo varchar(500),
    RepMastID varchar(500),
    RepItemMastId varchar(500),
    Description varchar(500),
    IsBold smallint DEFAULT 0,
    IsOwnRepItem smallint DEFAULT 0,
    PrintOrder smallint DEFAULT 0,
    PrintSlNo varchar(500),
    Pname varchar(500),
    ParentId varchar(500),
    RepItemBaseId varchar(500),
    Flag smallint DEFAULT 0,
    DescriptionK varchar(500)
);

CREATE TABLE NoticeMast (
    NoticeMastID varchar(500) NOT NULL PRIMARY KEY,
    R smallint DEFAULT 0,
    T smallint DEFAULT 0,
    SlNo int DEFAULT 0,
    LocID varchar(500),
    EDt datetime,
    PhID varchar(500),
    MID varchar(500),
    UID varchar(500),
    UN varchar(500),
    UCID varchar(500),
    UC varchar(500),
    AID varchar(500),
    AP varchar(500),
    TNo varchar(500),
    SecID varchar(500),
    Name varchar(500),
    NoticeActId varchar(500),
    RepName varchar(500),
    GpIntwlPrd smallint DEFAULT 0,
    GpIntwlPrdType smallint DEFAULT 0,
    IsGap smallint DEFAULT 0,
    RepSourceType smallint DEFAULT 0,
    LayoutType smallint DEFAULT 0,
    RepXLayoutID varchar(500)
);

-- Menu items of the user interface (BusinessRules.MenuMast): the MID that rows entered through a
-- form carry.
CREATE TABLE MenuItem (
    MenuItemID varchar(50) NOT NULL PRIMARY KEY,
    MenuName varchar(200),
    FormID varchar(200),
    EntityID varchar(50)
);

-- Interest slab transactions of the deposit module, named by location entities.
CREATE TABLE IntSlabTr (
    IntSlabTrId varchar(50) NOT NULL PRIMARY KEY,
    R smallint DEFAULT 0,
    Remark varchar(200)
);

-- The shared tables of Common.Schema: the voucher tables, the account tables. The columns are
-- those of the DataTables that Common.Schema builds.
CREATE TABLE AcExtra (
    AcExtraId varchar(50) NOT NULL PRIMARY KEY,
    R smallint NOT NULL DEFAULT 0,
    T smallint NOT NULL DEFAULT 0,
    SlNo int NOT NULL DEFAULT 0,
    LocID varchar(50),
    EDt datetime,
    PhID varchar(50),
    TNo varchar(30) NOT NULL DEFAULT '',
    AcMastId varchar(50),
    BillMastId varchar(50),
    ReferPartyId varchar(50),
    AcSubBaseId varchar(50),
    AcSubParentId varchar(50),
    CollectorAcId varchar(50),
    CollectorSubId varchar(50),
    DpAcMastId varchar(50),
    DpAcParentId varchar(50),
    LicExpDt datetime,
    ActiveType int,
    IsStndInstuYN int,
    IgnorePay int
);

CREATE TABLE AcNote (
    AcNoteId varchar(50) NOT NULL PRIMARY KEY,
    R smallint NOT NULL DEFAULT 0,
    T smallint NOT NULL DEFAULT 0,
    SlNo int NOT NULL DEFAULT 0,
    LocID varchar(50),
    EDt datetime,
    PhID varchar(50),
    TNo varchar(30) NOT NULL DEFAULT '',
    AcMastId varchar(50),
    Note varchar(500)
);

CREATE TABLE AcRefDet (
    AcRefDetId varchar(50) NOT NULL PRIMARY KEY,
    R smallint NOT NULL DEFAULT 0,
    T smallint NOT NULL DEFAULT 0,
    SlNo int NOT NULL DEFAULT 0,
    LocID varchar(50),
    EDt datetime,
    PhID varchar(50),
    TNo varchar(30) NOT NULL DEFAULT '',
    SecID varchar(50),
    BillMastId varchar(50),
    VoMastId varchar(50),
    VoucherId varchar(50),
    AcRefMastId varchar(50),
    AcMastId varchar(50),
    AcHeadId varchar(50),
    AcSubId varchar(50),
    ConAcMastId varchar(50),
    RefNo varchar(50),
    Dt datetime,
    BillDt datetime,
    Dr decimal(18,2),
    Cr decimal(18,2),
    TDSDr decimal(18,2),
    TDSCr decimal(18,2),
    SurChargeDr decimal(18,2),
    SurChargeCr decimal(18,2),
    CessDr decimal(18,2),
    CessCr decimal(18,2),
    RefType int
);

CREATE TABLE AcRefMast (
    AcRefMastId varchar(50) NOT NULL PRIMARY KEY,
    R smallint NOT NULL DEFAULT 0,
    T smallint NOT NULL DEFAULT 0,
    SlNo int NOT NULL DEFAULT 0,
    LocID varchar(50),
    EDt datetime,
    PhID varchar(50),
    TNo varchar(30) NOT NULL DEFAULT '',
    SecID varchar(50),
    BillMastId varchar(50),
    VoMastId varchar(50),
    VoucherId varchar(50),
    AcMastId varchar(50),
    AcHeadId varchar(50),
    AcSubId varchar(50),
    RefNo varchar(50),
    BillDt datetime,
    RefType int
);

CREATE TABLE AcMast (
    AcMastId varchar(50) NOT NULL PRIMARY KEY,
    R smallint NOT NULL DEFAULT 0,
    T smallint NOT NULL DEFAULT 0,
    SlNo int NOT NULL DEFAULT 0,
    LocID varchar(50),
    EDt datetime,
    PhID varchar(50),
    MID varchar(50),
    OID varchar(50),
    UN varchar(50) NOT NULL DEFAULT '',
    UCID varchar(50),
    UC varchar(50) NOT NULL DEFAULT '',
    AID varchar(50),
    AP varchar(50) NOT NULL DEFAULT '',
    SecID varchar(50),
    TNo varchar(30) NOT NULL DEFAULT '',
    UID varchar(50),
    BID varchar(50),
    CDT datetime,
    Account varchar(200),
    Accountk varchar(200),
    Name varchar(200),
    Pname varchar(200),
    AcSuperId varchar(50),
    AcActId varchar(50),
    AcParentId varchar(50),
    PartyMastId varchar(50),
    Pfix varchar(20),
    Sfix varchar(20),
    Pzero varchar(20),
    DoorNo varchar(200),
    Add1 varchar(200),
    Add2 varchar(200),
    Add3 varchar(200),
    Post varchar(200),
    PinCode varchar(20),
    PinMastId varchar(50),
    VillageId varchar(50),
    AreaId varchar(50),
    OccupationId varchar(50),
    DesignationId varchar(50),
    vatClassId varchar(50),
    TinNo varchar(50),
    CstNo varchar(50),
    EccNo varchar(50),
    TaxNo varchar(50),
    PanNo varchar(50),
    Contactperson varchar(200),
    faxNo varchar(50),
    Email varchar(200),
    Prelation varchar(20),
    CasteId varchar(50),
    MobileCode varchar(20),
    MobileNo varchar(50),
    ResPhoneCode varchar(20),
    ResPhoneNo varchar(50),
    OfficePhoneCode varchar(20),
    OfficePhoneNo varchar(50),
    CategoryId varchar(50),
    salute varchar(20),
    RefAcmastId varchar(50),
    RefAcSubId varchar(50),
    NoLocid varchar(50),
    sex varchar(20),
    Grade varchar(20),
    KindId varchar(50),
    BillMastId varchar(50),
    NomastId varchar(50),
    AcOpenDt datetime,
    BirthDt datetime,
    PrintOrder decimal(18,2),
    Type int,
    BalSheet int,
    HasSubAc int,
    LinkSub int,
    Vcno int,
    isvatHead int,
    BillToBill int,
    QuickAdd int,
    ShrinkType int,
    isFromCenter int,
    DrCr int,
    Inveffect smallint,
    PartyRefType smallint,
    NoEntryType smallint,
    AddToParty smallint,
    IsClosed smallint
);

CREATE TABLE BillExtra (
    BillExtraId varchar(50) NOT NULL PRIMARY KEY,
    R smallint NOT NULL DEFAULT 0,
    T smallint NOT NULL DEFAULT 0,
    SlNo int NOT NULL DEFAULT 0,
    LocID varchar(50),
    EDt datetime,
    PhID varchar(50),
    TNo varchar(30) NOT NULL DEFAULT '',
    SecID varchar(50),
    BillMastId varchar(50),
    DefVomastId varchar(50),
    MandiMastId varchar(50),
    ReportId varchar(50),
    RefBillMastId varchar(50),
    RefId varchar(50),
    ConAcMastId varchar(50),
    CollectorSubId varchar(50),
    Dt datetime,
    DayBeginDt datetime,
    TotInt decimal(18,2),
    DataPostType int,
    IsExpired int
);

CREATE TABLE BillMast (
    BillMastId varchar(50) NOT NULL PRIMARY KEY,
    R smallint NOT NULL DEFAULT 0,
    T smallint NOT NULL DEFAULT 0,
    SlNo int NOT NULL DEFAULT 0,
    LocID varchar(50),
    EDt datetime,
    PhID varchar(50),
    MID varchar(50),
    OID varchar(50),
    UN varchar(50) NOT NULL DEFAULT '',
    UCID varchar(50),
    UC varchar(50) NOT NULL DEFAULT '',
    AID varchar(50),
    AP varchar(50) NOT NULL DEFAULT '',
    SecID varchar(50),
    TNo varchar(30) NOT NULL DEFAULT '',
    UID varchar(50),
    BID varchar(50),
    CDT datetime,
    VcTypeId varchar(50),
    VcTypeSubId varchar(50),
    VoTrTypeId varchar(50),
    NoMastId varchar(50),
    BillNo varchar(50),
    Pfix varchar(20),
    Sfix varchar(20),
    RefNo varchar(50),
    AcMastId varchar(50),
    AcHeadId varchar(50),
    AcSubId varchar(50),
    FactTableId varchar(50),
    Dt datetime,
    Tm datetime,
    TotDr decimal(18,2),
    TotCr decimal(18,2),
    VcNo int,
    VoFormType int,
    IsTranSkip int,
    NoEntryType smallint
);

CREATE TABLE BrVoDet (
    BrVoDetId varchar(50) NOT NULL PRIMARY KEY,
    R smallint NOT NULL DEFAULT 0,
    T smallint NOT NULL DEFAULT 0,
    SlNo int NOT NULL DEFAULT 0,
    LocID varchar(50),
    EDt datetime,
    PhID varchar(50),
    TNo varchar(30) NOT NULL DEFAULT '',
    SecID varchar(50),
    BillMastId varchar(50),
    VoMastId varchar(50),
    VoucherId varchar(50),
    AcMastId varchar(50),
    AcHeadId varchar(50),
    AcSubId varchar(50),
    BrVoBaseId varchar(50),
    RefNo varchar(50),
    ConnectLocId varchar(50),
    TrLocId varchar(50),
    HomeAcMastId varchar(50),
    HomeAcHeadId varchar(50),
    HomeAcSubId varchar(50),
    HomeAcNo varchar(50),
    TranRefNo varchar(50),
    Remark varchar(200),
    Dt datetime,
    OriginDt datetime,
    TranRefDt datetime,
    Amount decimal(18,2),
    Dr decimal(18,2),
    Cr decimal(18,2),
    BrVoType int,
    BrDivEntryType int,
    TranModeType int
);

CREATE TABLE CQTrack (
    CQTrackId varchar(50) NOT NULL PRIMARY KEY,
    R smallint NOT NULL DEFAULT 0,
    T smallint NOT NULL DEFAULT 0,
    SlNo int NOT NULL DEFAULT 0,
    LocID varchar(50),
    EDt datetime,
    PhID varchar(50),
    TNo varchar(30) NOT NULL DEFAULT '',
    SecID varchar(50),
    BillMastId varchar(50),
    VoMastId varchar(50),
    CqMastId varchar(50),
    Dt datetime
);

CREATE TABLE DispTrack (
    DispTrackId varchar(50) NOT NULL PRIMARY KEY,
    R smallint NOT NULL DEFAULT 0,
    T smallint NOT NULL DEFAULT 0,
    SlNo int NOT NULL DEFAULT 0,
    LocID varchar(50),
    EDt datetime,
    PhID varchar(50),
    TNo varchar(30) NOT NULL DEFAULT '',
    SecID varchar(50),
    BillMastId varchar(50),
    VoMastId varchar(50),
    DispMastId varchar(50),
    AcMastId varchar(50),
    Dt datetime,
    FulfillAmount decimal(18,2)
);

CREATE TABLE Narration (
    NarrationId varchar(50) NOT NULL PRIMARY KEY,
    R smallint NOT NULL DEFAULT 0,
    T smallint NOT NULL DEFAULT 0,
    SlNo int NOT NULL DEFAULT 0,
    LocID varchar(50),
    EDt datetime,
    PhID varchar(50),
    TNo varchar(30) NOT NULL DEFAULT '',
    SecID varchar(50),
    BillMastId varchar(50),
    Narration varchar(500),
    NarrationK varchar(500)
);

CREATE TABLE PmcDet (
    PmcDetId varchar(50) NOT NULL PRIMARY KEY,
    R smallint NOT NULL DEFAULT 0,
    T smallint NOT NULL DEFAULT 0,
    SlNo int NOT NULL DEFAULT 0,
    LocID varchar(50),
    EDt datetime,
    PhID varchar(50),
    TNo varchar(30) NOT NULL DEFAULT '',
    SecID varchar(50),
    BillMastId varchar(50),
    AcMastId varchar(50),
    AcHeadId varchar(50),
    AcSubId varchar(50),
    CollectorSubId varchar(50),
    Dt datetime,
    CollectionDt datetime,
    Dr decimal(18,2),
    Cr decimal(18,2)
);

CREATE TABLE ProvTrDet (
    ProvTrDetId varchar(50) NOT NULL PRIMARY KEY,
    R smallint NOT NULL DEFAULT 0,
    T smallint NOT NULL DEFAULT 0,
    SlNo int NOT NULL DEFAULT 0,
    LocID varchar(50),
    EDt datetime,
    PhID varchar(50),
    TNo varchar(30) NOT NULL DEFAULT '',
    ProvTrMastId varchar(50),
    BillMastId varchar(50)
);

CREATE TABLE ProvTrMast (
    ProvTrMastId varchar(50) NOT NULL PRIMARY KEY,
    R smallint NOT NULL DEFAULT 0,
    T smallint NOT NULL DEFAULT 0,
    SlNo int NOT NULL DEFAULT 0,
    LocID varchar(50),
    EDt datetime,
    PhID varchar(50),
    MID varchar(50),
    OID varchar(50),
    UN varchar(50) NOT NULL DEFAULT '',
    UCID varchar(50),
    UC varchar(50) NOT NULL DEFAULT '',
    AID varchar(50),
    AP varchar(50) NOT NULL DEFAULT '',
    SecID varchar(50),
    TNo varchar(30) NOT NULL DEFAULT '',
    BillMastId varchar(50),
    VcTypeSubId varchar(50)
);

CREATE TABLE VoDepoDet (
    VoDepoDetId varchar(50) NOT NULL PRIMARY KEY,
    R smallint NOT NULL DEFAULT 0,
    T smallint NOT NULL DEFAULT 0,
    SlNo int NOT NULL DEFAULT 0,
    LocID varchar(50),
    EDt datetime,
    PhID varchar(50),
    TNo varchar(30) NOT NULL DEFAULT '',
    SecID varchar(50),
    BillMastId varchar(50),
    VoMastId varchar(50),
    VoucherId varchar(50),
    AcMastId varchar(50),
    AcHeadId varchar(50),
    AcSubId varchar(50),
    ElementId varchar(50),
    CqMastId varchar(50),
    VoDepoRefId varchar(50),
    OrgMastId varchar(50),
    OrgBrMastId varchar(50),
    TaxRefId varchar(50),
    TAcMastId varchar(50),
    CqLeafNo varchar(20),
    PayeeName varchar(200),
    EffectDt datetime,
    DmdDt datetime,
    FromDt datetime,
    TillDt datetime,
    NSheduleDt datetime,
    ModeDt datetime,
    Amount decimal(18,2),
    Dr decimal(18,2),
    Cr decimal(18,2),
    DmdOd decimal(18,2),
    DmdCur decimal(18,2),
    TotDmd decimal(18,2),
    MinBal decimal(18,2),
    MinBalDmd decimal(18,2),
    OccBal decimal(18,2),
    ClrBalance decimal(18,2),
    TotAdj decimal(18,2),
    PIntAmount decimal(18,2),
    ModeAmt decimal(18,2),
    PostMatIntAmt decimal(18,2),
    UnitCr decimal(18,2),
    UnitDr decimal(18,2),
    IntRate decimal(18,4),
    NetIntRate decimal(18,4),
    DeductIntRate decimal(18,4),
    DiscreaIntRate decimal(18,4),
    PostMatIntRate decimal(18,4),
    TaxRate decimal(18,4),
    IsManualFed int,
    TrIntPrince int,
    Pt int,
    IsPreMat int,
    Prdy int,
    Prdm int,
    Prdd int,
    IsDisInt int,
    IsMemo int,
    DrawType int,
    RcptType int,
    IsPostMat int,
    IsF60Rcv int,
    IsF61Rcv int
);

CREATE TABLE VoDepoRef (
    VoDepoRefId varchar(50) NOT NULL PRIMARY KEY,
    R smallint NOT NULL DEFAULT 0,
    T smallint NOT NULL DEFAULT 0,
    SlNo int NOT NULL DEFAULT 0,
    LocID varchar(50),
    EDt datetime,
    PhID varchar(50),
    TNo varchar(30) NOT NULL DEFAULT '',
    SecID varchar(50),
    BillMastId varchar(50),
    VoMastId varchar(50),
    AcMastId varchar(50),
    AcHeadId varchar(50),
    AcSubId varchar(50),
    Dt datetime,
    MatDt datetime,
    Amount decimal(18,2)
);

CREATE TABLE VoInsuDet (
    VoInsuDetId varchar(50) NOT NULL PRIMARY KEY,
    R smallint NOT NULL DEFAULT 0,
    T smallint NOT NULL DEFAULT 0,
    SlNo int NOT NULL DEFAULT 0,
    LocID varchar(50),
    EDt datetime,
    PhID varchar(50),
    TNo varchar(30) NOT NULL DEFAULT '',
    SecID varchar(50),
    BillMastId varchar(50),
    VoMastId varchar(50),
    AcMastId varchar(50),
    AcHeadId varchar(50),
    AcSubId varchar(50),
    InsuMastId varchar(50),
    InsuMemId varchar(50),
    ClimeMastId varchar(50),
    Remark varchar(200),
    Amount decimal(18,2),
    Dr decimal(18,2),
    Cr decimal(18,2)
);

CREATE TABLE VoLnUsedDet (
    VoLnUsedDetId varchar(50) NOT NULL PRIMARY KEY,
    R smallint NOT NULL DEFAULT 0,
    T smallint NOT NULL DEFAULT 0,
    SlNo int NOT NULL DEFAULT 0,
    LocID varchar(50),
    EDt datetime,
    PhID varchar(50),
    TNo varchar(30) NOT NULL DEFAULT '',
    SecID varchar(50),
    BillMastId varchar(50),
    VoMastId varchar(50),
    LnUsedMastId varchar(50),
    LnToolMastId varchar(50),
    LnSourceId varchar(50),
    AcMastId varchar(50),
    AcSubId varchar(50),
    Dt datetime,
    Dr decimal(18,2),
    Cr decimal(18,2)
);

CREATE TABLE VoLoanDet (
    VoLoanDetId varchar(50) NOT NULL PRIMARY KEY,
    R smallint NOT NULL DEFAULT 0,
    T smallint NOT NULL DEFAULT 0,
    SlNo int NOT NULL DEFAULT 0,
    LocID varchar(50),
    EDt datetime,
    PhID varchar(50),
    TNo varchar(30) NOT NULL DEFAULT '',
    SecID varchar(50),
    BillMastId varchar(50),
    VoMastId varchar(50),
    VoucherId varchar(50),
    AcMastId varchar(50),
    AcHeadId varchar(50),
    AcSubId varchar(50),
    ElementId varchar(50),
    CqMastId varchar(50),
    TaxRefId varchar(50),
    TAcMastId varchar(50),
    CqLeafNo varchar(20),
    ActionCode varchar(20),
    ActionNo varchar(20),
    PayeeName varchar(200),
    EffectDt datetime,
    DmdDt datetime,
    TillDt datetime,
    ActionDt datetime,
    ModeDt datetime,
    Amount decimal(18,2),
    Dr decimal(18,2),
    Cr decimal(18,2),
    TotIssue decimal(18,2),
    DmdOD decimal(18,2),
    DmdCur decimal(18,2),
    TotDmd decimal(18,2),
    ActualDmd decimal(18,2),
    LimitCCLAmount decimal(18,2),
    DrawCCLAmount decimal(18,2),
    ModeAmt decimal(18,2),
    TaxRate decimal(18,4),
    IsManualFed int,
    TrIntPrince int,
    Issuetype int,
    IsAddRShedl int,
    IsFinalIssue int,
    Pt int,
    Hide int,
    IsMemo int,
    DrawType int
);

CREATE TABLE VoMast (
    VoMastId varchar(50) NOT NULL PRIMARY KEY,
    R smallint NOT NULL DEFAULT 0,
    T smallint NOT NULL DEFAULT 0,
    SlNo int NOT NULL DEFAULT 0,
    LocID varchar(50),
    EDt datetime,
    PhID varchar(50),
    TNo varchar(30) NOT NULL DEFAULT '',
    SecID varchar(50),
    BillMastId varchar(50),
    AcMastId varchar(50),
    AcHeadId varchar(50),
    AcSubId varchar(50),
    VoTrTypeId varchar(50),
    VoTrTypeSubId varchar(50),
    ElementId varchar(50),
    StInstTrId varchar(50),
    StiRefExeId varchar(50),
    BmrNo varchar(20),
    Remark varchar(200),
    Dt datetime,
    UptoIntDt datetime,
    BmrDt datetime,
    Amount decimal(18,2),
    AcSubBal decimal(18,2),
    DiffAmount decimal(18,2),
    DrCrType int,
    FillFlag int,
    IsClosed int,
    IsSecuirtyOut int,
    SInstTrType int
);

CREATE TABLE VoRentDet (
    VoRentDetId varchar(50) NOT NULL PRIMARY KEY,
    R smallint NOT NULL DEFAULT 0,
    T smallint NOT NULL DEFAULT 0,
    SlNo int NOT NULL DEFAULT 0,
    LocID varchar(50),
    EDt datetime,
    PhID varchar(50),
    TNo varchar(30) NOT NULL DEFAULT '',
    SecID varchar(50),
    BillMastId varchar(50),
    VoMastId varchar(50),
    VoucherId varchar(50),
    AcMastId varchar(50),
    AcHeadId varchar(50),
    AcSubId varchar(50),
    RentMastId varchar(50),
    ElementId varchar(50),
    Dt datetime,
    Amount decimal(18,2),
    Dr decimal(18,2),
    Cr decimal(18,2),
    DmdOd decimal(18,2),
    DmdCur decimal(18,2),
    TotDmd decimal(18,2)
);

CREATE TABLE VoShareDet (
    VoShareDetId varchar(50) NOT NULL PRIMARY KEY,
    R smallint NOT NULL DEFAULT 0,
    T smallint NOT NULL DEFAULT 0,
    SlNo int NOT NULL DEFAULT 0,
    LocID varchar(50),
    EDt datetime,
    PhID varchar(50),
    TNo varchar(30) NOT NULL DEFAULT '',
    SecID varchar(50),
    BillMastId varchar(50),
    VoMastId varchar(50),
    VoucherId varchar(50),
    AcMastId varchar(50),
    AcHeadId varchar(50),
    AcSubId varchar(50),
    ElementId varchar(50),
    TaxRefId varchar(50),
    TAcMastId varchar(50),
    EffectDt datetime,
    TillDt datetime,
    Amount decimal(18,2),
    Dr decimal(18,2),
    Cr decimal(18,2),
    TotDmd decimal(18,2),
    TaxRate decimal(18,4),
    IsManualFed int,
    Pt int,
    ShareNos int,
    RcptType int
);

CREATE TABLE VoTDSDet (
    VoTDSDetId varchar(50) NOT NULL PRIMARY KEY,
    R smallint NOT NULL DEFAULT 0,
    T smallint NOT NULL DEFAULT 0,
    SlNo int NOT NULL DEFAULT 0,
    LocID varchar(50),
    EDt datetime,
    PhID varchar(50),
    TNo varchar(30) NOT NULL DEFAULT '',
    SecID varchar(50),
    BillMastId varchar(50),
    VoMastId varchar(50),
    AcMastId varchar(50),
    AcHeadId varchar(50),
    AcSubId varchar(50),
    PartyMastId varchar(50),
    ItVatGrpId varchar(50),
    TdsDr decimal(18,2),
    TdsCr decimal(18,2),
    OpDrCr decimal(18,2),
    CurDrCr decimal(18,2),
    Rate decimal(18,4),
    Flag int
);

CREATE TABLE Voucher (
    VoucherId varchar(50) NOT NULL PRIMARY KEY,
    R smallint NOT NULL DEFAULT 0,
    T smallint NOT NULL DEFAULT 0,
    SlNo int NOT NULL DEFAULT 0,
    LocID varchar(50),
    EDt datetime,
    PhID varchar(50),
    TNo varchar(30) NOT NULL DEFAULT '',
    SecID varchar(50),
    BillMastId varchar(50),
    VoMastId varchar(50),
    VoTrTypeId varchar(50),
    VcTypeId varchar(50),
    VcTypeSubId varchar(50),
    PrefixId varchar(50),
    AcMastId varchar(50),
    AcHeadId varchar(50),
    AcSubId varchar(50),
    DescAcMastId varchar(50),
    DescAcSubId varchar(50),
    VatClassId varchar(50),
    MandiMastId varchar(50),
    CCMastId varchar(50),
    CCTrId varchar(50),
    CqLeafNo varchar(20),
    Remark varchar(200),
    Dt datetime,
    Tm datetime,
    Dr decimal(18,2),
    Cr decimal(18,2),
    Pt int,
    PtAccount int,
    PtDrCr int,
    PtPrefix int,
    PtSubAc int,
    Flag int
);

-- The interest amendment tables of Loan.DS.Schema.
CREATE TABLE IntAmend (
    IntAmendId varchar(50) NOT NULL PRIMARY KEY,
    R smallint NOT NULL DEFAULT 0,
    T smallint NOT NULL DEFAULT 0,
    SlNo int NOT NULL DEFAULT 0,
    LocID varchar(50),
    EDt datetime,
    PhID varchar(50),
    MID varchar(50),
    OID varchar(50),
    UN varchar(50) NOT NULL DEFAULT '',
    UCID varchar(50),
    UC varchar(50) NOT NULL DEFAULT '',
    AID varchar(50),
    AP varchar(50) NOT NULL DEFAULT '',
    SecID varchar(50),
    TNo varchar(30) NOT NULL DEFAULT '',
    AmendTypeId varchar(50),
    RefNo varchar(50),
    Dt datetime
);

CREATE TABLE IntTran (
    IntTranId varchar(50) NOT NULL PRIMARY KEY,
    R smallint NOT NULL DEFAULT 0,
    T smallint NOT NULL DEFAULT 0,
    SlNo int NOT NULL DEFAULT 0,
    LocID varchar(50),
    EDt datetime,
    PhID varchar(50),
    TNo varchar(30) NOT NULL DEFAULT '',
    IntAmendId varchar(50),
    AcParentId varchar(50),
    AcMastId varchar(50),
    ElementId varchar(50),
    WefDt datetime,
    IntRate decimal(18,4)
);

-- Number series (DataAccess.NomastDB): NoEntryType 0 numbers automatically, 1 by hand.
CREATE TABLE NoMast (
    NoMastId varchar(50) NOT NULL PRIMARY KEY,
    Name varchar(200),
    NoEntryType smallint NOT NULL DEFAULT 0,
    Pfix varchar(20),
    Sfix varchar(20),
    R smallint NOT NULL DEFAULT 0
);

-- The last number given per series, location and financial year.
CREATE TABLE NoTrack (
    NoTrackId varchar(120) NOT NULL PRIMARY KEY,
    NoMastId varchar(50),
    LocId varchar(50),
    YrStartDt varchar(20),
    LastNo int NOT NULL DEFAULT 0
);

-- Numbered masters: configuration values, general masters, the
-- company, and what the notices, reports, document issues, interest amendments, TDS documents
-- and voucher transaction types read.

-- Configuration values by id (BusinessRules.ConfigMast): NumValue a number, AnyValue a text or
-- a date.
CREATE TABLE ConfigMast (
    ConfigMastId varchar(50) NOT NULL PRIMARY KEY,
    Name varchar(200),
    NumValue decimal(18,4) NOT NULL DEFAULT 0,
    AnyValue varchar(500),
    R smallint NOT NULL DEFAULT 0
);

-- A configuration's number for one account (AcMastId) or one user (UserId).
CREATE TABLE ConfigDet (
    ConfigDetId varchar(50) NOT NULL PRIMARY KEY,
    ConfigMastId varchar(50),
    AcMastId varchar(50),
    UserId varchar(50),
    NumValue decimal(18,4) NOT NULL DEFAULT 0,
    R smallint NOT NULL DEFAULT 0
);

-- General masters (BusinessRules.Allmast): types and their sub-types (AllParentId), each with
-- the number series and the section of the entries made under it.
CREATE TABLE AllMast (
    AllMastId varchar(50) NOT NULL PRIMARY KEY,
    R smallint NOT NULL DEFAULT 0,
    T smallint NOT NULL DEFAULT 0,
    Type int DEFAULT 0,
    AllParentId varchar(50),
    Name varchar(200),
    NameK varchar(200),
    PhId varchar(50),
    EDt datetime,
    NoMastId varchar(50),
    SecId varchar(50)
);

-- The company (BusinessRules.Company), one row per head office.
CREATE TABLE Company (
    CompanyId varchar(50) NOT NULL PRIMARY KEY,
    Name varchar(200),
    ActivePHID varchar(50),
    OrgBrMastId varchar(50),
    LastLogDt datetime,
    R smallint NOT NULL DEFAULT 0
);

-- Elements of an account's amount (principal, interest, ...; CRR/SLR ratios).
CREATE TABLE Element (
    ElementId varchar(50) NOT NULL PRIMARY KEY,
    ElementName varchar(200),
    R smallint NOT NULL DEFAULT 0
);

-- What a notice is for: loans (#ACMASLOANSASSET) or deposits (#ACMASDEPOSITLIABILITIES).
CREATE TABLE NoticeAct (
    NoticeActId varchar(50) NOT NULL PRIMARY KEY,
    Name varchar(200),
    AcSuperId varchar(50),
    R smallint NOT NULL DEFAULT 0,
    T smallint NOT NULL DEFAULT 0
);

-- Report names (RBI, BDP and other returns) and the report formats under each name.
CREATE TABLE RepName (
    RepNameId varchar(50) NOT NULL PRIMARY KEY,
    Name varchar(200),
    NameK varchar(200),
    ParentId varchar(50),
    RepOrder smallint NOT NULL DEFAULT 0,
    R smallint NOT NULL DEFAULT 0,
    T smallint NOT NULL DEFAULT 0
);

CREATE TABLE RepNameDet (
    RepNameDetId varchar(50) NOT NULL PRIMARY KEY,
    RepNameId varchar(50),
    RepMastId varchar(50),
    R smallint NOT NULL DEFAULT 0
);

-- Customers (Share.PartyMast; the accounts area reads the same table): AgeOnOpDt is the age
-- given when the party was opened, OrgTypeId the kind of organisation (#INSTITUTIONS, ...).
-- Dt is the day the party was opened, ComAddressId the category of its address that letters go
-- to (AddressAll.AddCategoryId); a self-help group has the sex of its members (GroupSexId) and
-- its promoter (ShgPromoterId).
CREATE TABLE PartyMast (
    PartyMastId varchar(50) NOT NULL PRIMARY KEY,
    R smallint NOT NULL DEFAULT 0,
    T smallint NOT NULL DEFAULT 0,
    SlNo int NOT NULL DEFAULT 0,
    LocID varchar(50),
    EDt datetime,
    PhID varchar(50),
    TNo varchar(30) NOT NULL DEFAULT '',
    SecID varchar(50),
    Pfix varchar(20),
    Vcno int DEFAULT 0,
    Sfix varchar(20),
    PartyNo varchar(50),
    salute varchar(20),
    Name varchar(200),
    Pname varchar(200),
    Prelation varchar(20),
    DoorNo varchar(200),
    Add1 varchar(200),
    Add2 varchar(200),
    Add3 varchar(200),
    Post varchar(200),
    PinCode varchar(20),
    PinMastId varchar(50),
    VillageId varchar(50),
    AreaId varchar(50),
    OccupationId varchar(50),
    DesignationId varchar(50),
    CasteId varchar(50),
    CategoryId varchar(50),
    sex varchar(20),
    BirthDt datetime,
    MobileCode varchar(20),
    MobileNo varchar(50),
    ResPhoneCode varchar(20),
    ResPhoneNo varchar(50),
    OfficePhoneCode varchar(20),
    OfficePhoneNo varchar(50),
    Email varchar(200),
    faxNo varchar(50),
    PanNo varchar(50),
    AadharIdNo varchar(50),
    RationCrdNo varchar(50),
    VoterIdNo varchar(50),
    IdNtMark1 varchar(200),
    IdNtMark2 varchar(200),
    Minor smallint DEFAULT 0,
    GnPartyMastId varchar(50),
    MemId varchar(50),
    AgeOnOpDt int,
    OrgTypeId varchar(50),
    Dt datetime,
    ComAddressId varchar(50),
    GroupSexId varchar(50),
    ShgPromoterId varchar(50)
);

-- The income-tax forms of TDSDocM.FormType (IntCode).
CREATE TABLE TDSFormType (
    TDSFormTypeId varchar(50) NOT NULL PRIMARY KEY,
    IntCode smallint NOT NULL,
    TDSFormTypeName varchar(100)
);

-- Voucher transaction type groups (type 1) with the account acts that their transaction types
-- (type 2, VoParentId the group) are linked to in VoTrAc.
CREATE VIEW VoTrTypeGrpWithAcAct AS
SELECT Grp.VoTrTypeId, Grp.Name, Grp.DrCr, Grp.VoActId, Grp.PrintOrder, VoTrAc.AcActId
FROM VoTrAc
INNER JOIN VoTrType Tr ON VoTrAc.VoTrTypeId = Tr.VoTrTypeId
INNER JOIN VoTrType Grp ON Tr.VoParentId = Grp.VoTrTypeId
WHERE VoTrAc.R = 0 AND Tr.R = 0 AND Tr.T = 0 AND Grp.Type = 1 AND Grp.R = 0 AND Grp.T = 0;

-- The procedure getTDSFormBasicDetails (TDSDocMDB.getITBasicDetails): the forms of the type
-- received from fdt to tdt for the financial years from yrstartdt to yrenddt that meet the
-- condition wheremastcondi (on TDSDocM and PartyMast), each with its party, and the number and
-- the declared amount of the forms of the type that the party gave for the years from
-- PvYrStartDt to the year before yrstartdt.
CREATE FUNCTION getTDSFormBasicDetails(wheremastcondi varchar, fdt datetime, tdt datetime,
    formtype int, yrstartdt datetime, yrenddt datetime, PvYrStartDt datetime)
RETURNS TABLE (TDSDocMId varchar, PartyMastId varchar, PartyNo varchar, Name varchar,
    PanNo varchar, BirthDt datetime, Add1 varchar, Add2 varchar, Add3 varchar, Post varchar,
    PinCode varchar, Dt datetime, FYSdt datetime, FYEdt datetime, Amount decimal,
    PvYrFormCount bigint, PvYrAmount decimal)
LANGUAGE plpgsql STABLE AS $$
BEGIN
    RETURN QUERY EXECUTE
        'SELECT TDSDocM.TDSDocMId, TDSDocM.PartyMastId, PartyMast.PartyNo, PartyMast.Name, PartyMast.PanNo,'
        || ' PartyMast.BirthDt, PartyMast.Add1, PartyMast.Add2, PartyMast.Add3, PartyMast.Post, PartyMast.PinCode,'
        || ' TDSDocM.Dt, TDSDocM.FYSdt, TDSDocM.FYEdt, TDSDocM.Amount,'
        || ' coalesce(PvYr.FormCount, 0), coalesce(PvYr.Amount, 0)'
        || ' FROM TDSDocM INNER JOIN PartyMast ON TDSDocM.PartyMastId = PartyMast.PartyMastId'
        || ' LEFT OUTER JOIN (SELECT PartyMastId, count(*) AS FormCount, sum(Amount) AS Amount FROM TDSDocM'
        || '   WHERE R = 0 AND FormType = $3 AND FYSdt >= $6 AND FYSdt < $4 GROUP BY PartyMastId) PvYr'
        || '   ON TDSDocM.PartyMastId = PvYr.PartyMastId'
        || ' WHERE TDSDocM.R = 0 AND TDSDocM.T = 0 AND TDSDocM.FormType = $3'
        || ' AND TDSDocM.Dt >= $1 AND TDSDocM.Dt <= $2 AND TDSDocM.FYSdt >= $4 AND TDSDocM.FYEdt <= $5'
        || CASE WHEN coalesce(wheremastcondi, '') = '' THEN '' ELSE ' AND ' || wheremastcondi END
        || ' ORDER BY TDSDocM.Dt, PartyMast.PartyNo'
    USING fdt, tdt, formtype, yrstartdt, yrenddt, PvYrStartDt;
END $$;


-- Accounts and sub-accounts (BusinessRules.Account, SubAccount, Party, UserConfig; Mid.MidSubAc,
-- Mkt_SubAc, BookMast, SubAcMaintenance, MidAccount). Every account is an AcMast row: Type 1 a
-- group, Type 2 a ledger account (head), Type 3 a sub-account under its head (AcParentId).
-- Balances are Cr - Dr of the posted (R = 0, T = 0) Voucher lines: a ledger account's lines carry
-- its id in AcMastId, a sub-account's lines carry the head in AcMastId and AcHeadId and the
-- sub-account in AcSubId (a line of a plain ledger has all three the same).

-- The NPA classification (A, B, C, D) of a loan sub-account; on a head, the one its accounts
-- take. The tax kind of a ledger account.
ALTER TABLE AcMast ADD COLUMN NpaLnCode varchar(10);
ALTER TABLE AcMast ADD COLUMN TaxActId varchar(50);

-- What the salary recovery and PDA lists read of an account: the member of a group customer it
-- belongs to and the group's reference number; the employer (organisation and branch), the
-- account's number there and the provident fund number.
ALTER TABLE AcExtra ADD COLUMN PartyMemId varchar(50);
ALTER TABLE AcExtra ADD COLUMN PartyRefNo varchar(50);
ALTER TABLE AcExtra ADD COLUMN OrgMastId varchar(50);
ALTER TABLE AcExtra ADD COLUMN OrgBrMastId varchar(50);
ALTER TABLE AcExtra ADD COLUMN OrgAcNo varchar(50);
ALTER TABLE AcExtra ADD COLUMN PfNo varchar(50);

-- Extra attributes of an account read by the lists: the booking purpose of a booking account
-- (#BM), the education of a staff member, the account's code in an imported book.
ALTER TABLE AcExtra ADD COLUMN BookPurposeId varchar(50);
ALTER TABLE AcExtra ADD COLUMN EduId varchar(50);
ALTER TABLE AcExtra ADD COLUMN ExtCode varchar(50);
-- How a deposit account is operated (PLCodeMast #MODEOPERATION: alone, jointly, either or survivor).
ALTER TABLE AcExtra ADD COLUMN OperateType int;

-- The local-language name and address of an account (SubAccountDS, Mkt_SubAcDS AcmastK).
CREATE TABLE AcmastK (
    AcMastKId varchar(50) NOT NULL PRIMARY KEY,
    R smallint NOT NULL DEFAULT 0,
    T smallint NOT NULL DEFAULT 0,
    BID varchar(50),
    SlNo int NOT NULL DEFAULT 0,
    LocId varchar(50),
    EDT datetime,
    PhId varchar(50),
    Tno varchar(30) NOT NULL DEFAULT '',
    AcMastId varchar(50),
    PartyMastId varchar(50),
    SaluteK varchar(50),
    NameK varchar(200),
    PNameK varchar(200),
    DoorNoK varchar(200),
    Add1K varchar(200),
    Add2K varchar(200),
    Add3K varchar(200),
    PostK varchar(200),
    Lang varchar(20)
);

-- The opening figures of an account taken over when the books began (SubAccountDS AcOp): OpAmt
-- is OpCr, or -OpDr.
CREATE TABLE AcOp (
    AcOpId varchar(50) NOT NULL PRIMARY KEY,
    R smallint NOT NULL DEFAULT 0,
    T smallint NOT NULL DEFAULT 0,
    SlNo int NOT NULL DEFAULT 0,
    LocID varchar(50),
    EDt datetime,
    PhID varchar(50),
    TNo varchar(30) NOT NULL DEFAULT '',
    AcMastId varchar(50),
    BookBeginDT datetime,
    OpAmt decimal(18,2) DEFAULT 0,
    OpCr decimal(18,2) DEFAULT 0,
    OpDr decimal(18,2) DEFAULT 0,
    OpInt decimal(18,2) DEFAULT 0,
    OpProduct decimal(18,2) DEFAULT 0,
    OpIntDt datetime,
    OpActualInt decimal(18,2) DEFAULT 0,
    OpPaidInt decimal(18,2) DEFAULT 0,
    OpIntDiff decimal(18,2) DEFAULT 0,
    OpTDSInt decimal(18,2) DEFAULT 0,
    DivDue decimal(18,2) DEFAULT 0,
    LastTranDt datetime
);

-- Accounts picked for a configuration (BusinessRules.UserConfig): AcMastId is in the list of
-- ConfigMastId; AnyValue holds a number of the pick (1: yes).
CREATE TABLE UserConfig (
    UserConfigId varchar(50) NOT NULL PRIMARY KEY,
    R smallint NOT NULL DEFAULT 0,
    T smallint NOT NULL DEFAULT 0,
    SlNo int NOT NULL DEFAULT 0,
    LocID varchar(50),
    EDt datetime,
    PhID varchar(50),
    TNo varchar(30) NOT NULL DEFAULT '',
    ConfigMastId varchar(50),
    AcMastId varchar(50),
    UserId varchar(50),
    AnyValue int DEFAULT 0
);

-- The kinds of account (AcMast.AcActId).
CREATE TABLE AcAct (
    AcActId varchar(50) NOT NULL PRIMARY KEY,
    Name varchar(200),
    R smallint NOT NULL DEFAULT 0
);

-- The order, AMC and module details of an Mkt_ sub-account (Mid.DS.Mkt_SubAcDS).
CREATE TABLE Mkt_OrdDet (
    Mkt_OrdDetId varchar(50) NOT NULL PRIMARY KEY,
    R smallint NOT NULL DEFAULT 0,
    T smallint NOT NULL DEFAULT 0,
    SlNo int NOT NULL DEFAULT 0,
    LocID varchar(50),
    EDt datetime,
    PhID varchar(50),
    TNo varchar(30) NOT NULL DEFAULT '',
    AcMastId varchar(50),
    PayToPartyID varchar(50),
    VoAcMastID varchar(50),
    VoAcHeadID varchar(50),
    VoAcSubID varchar(50)
);

CREATE TABLE Mkt_AmcDet (
    Mkt_AmcDetId varchar(50) NOT NULL PRIMARY KEY,
    R smallint NOT NULL DEFAULT 0,
    T smallint NOT NULL DEFAULT 0,
    SlNo int NOT NULL DEFAULT 0,
    LocID varchar(50),
    EDt datetime,
    PhID varchar(50),
    TNo varchar(30) NOT NULL DEFAULT '',
    AcMastId varchar(50),
    ContractCode varchar(50),
    ConPartyID varchar(50),
    StartDt datetime,
    IsSubContract int DEFAULT 0
);

CREATE TABLE Mkt_Module (
    Mkt_ModuleId varchar(50) NOT NULL PRIMARY KEY,
    R smallint NOT NULL DEFAULT 0,
    T smallint NOT NULL DEFAULT 0,
    SlNo int NOT NULL DEFAULT 0,
    LocID varchar(50),
    EDt datetime,
    PhID varchar(50),
    TNo varchar(30) NOT NULL DEFAULT '',
    AcMastId varchar(50),
    ModuleID varchar(50)
);

-- The masters whose local-language names MIScClass keeps (AcMast, AllMast, PinMast), the
-- documents it lists (DocMast) and the entries waiting to be undone (UndoRule).
CREATE TABLE PinMast (
    PinMastId varchar(50) NOT NULL PRIMARY KEY,
    R smallint NOT NULL DEFAULT 0,
    T smallint NOT NULL DEFAULT 0,
    PhId varchar(50),
    EDt datetime,
    Post varchar(200),
    PostK varchar(200),
    PinCode varchar(20)
);

CREATE TABLE DocMast (
    DocMastId varchar(50) NOT NULL PRIMARY KEY,
    R smallint NOT NULL DEFAULT 0,
    T smallint NOT NULL DEFAULT 0,
    Type int DEFAULT 0,
    PhId varchar(50),
    EDt datetime,
    DocName varchar(200)
);

CREATE TABLE UndoRule (
    UndoRuleId varchar(50) NOT NULL PRIMARY KEY,
    R smallint NOT NULL DEFAULT 0,
    T smallint NOT NULL DEFAULT 0,
    FactId varchar(50),
    mid varchar(50),
    Reason varchar(500),
    EDT datetime,
    UN varchar(50)
);

-- Tables of other modules that the account lists read; each is created here only where its
-- module has not created it.
-- Branches and sections (locations).
CREATE TABLE IF NOT EXISTS LocSec (
    LocSecId varchar(50) NOT NULL PRIMARY KEY,
    R smallint NOT NULL DEFAULT 0,
    T smallint NOT NULL DEFAULT 0,
    Name varchar(200),
    NameK varchar(200),
    BrPfix varchar(20),
    VillageId varchar(50),
    PhId varchar(50),
    EDt datetime
);



-- Service details of staff and directors (AcActId #STAFFAC, #DIRECTORS) with their designations.
CREATE TABLE HrAcExtra (
    HrAcExtraId varchar(50) NOT NULL PRIMARY KEY,
    R smallint NOT NULL DEFAULT 0,
    T smallint NOT NULL DEFAULT 0,
    AcMastId varchar(50),
    ServEntryDt datetime,
    ServLveDt datetime,
    EmpType int,
    EmpDesigId varchar(50),
    Basic decimal(18,2) DEFAULT 0,
    ElectPlace varchar(200),
    ElectPlaceK varchar(200),
    Period int DEFAULT 0,
    PeriodType int DEFAULT 0
);

CREATE TABLE EmpDesig (
    EmpDesigId varchar(50) NOT NULL PRIMARY KEY,
    R smallint NOT NULL DEFAULT 0,
    Name varchar(200),
    NameK varchar(200),
    PrintOrder int DEFAULT 0
);

CREATE TABLE EmpType (
    IntCode int NOT NULL PRIMARY KEY,
    EmpTypeName varchar(200),
    EmpTypeNameK varchar(200)
);

-- Ledger heads and groups: the AcMast rows of Type 1 and 2 with their parent's name; AcPrintOrder
-- is the account's own print order, as the sub-account views give their head's.
CREATE VIEW Account AS
SELECT Ac.AcMastId, Ac.Account, Ac.Accountk, Ac.Name, Ac.Pname, Ac.Type, Ac.AcSuperId, Ac.AcActId, Ac.AcParentId,
    Ac.BalSheet, Ac.HasSubAc, Ac.LinkSub, Ac.Inveffect, Ac.Pfix, Ac.Vcno, Ac.Sfix, Ac.DrCr, Ac.PrintOrder,
    Ac.vatClassId, Ac.isvatHead, Ac.NomastId, Ac.NpaLnCode, Ac.TaxActId, Ac.Grade, Ac.RefAcmastId, Ac.BillToBill,
    Ac.LocID, Ac.SecID, Ac.PhID, Ac.R, Ac.T, Ac.EDt, Ac.TNo,
    Pr.Account AS AcParentName, Pr.Accountk AS AcParentNameK, Pr.Type AS AcParentType, Pr.PrintOrder AS AcParentPrintOrder,
    Ac.PrintOrder AS AcPrintOrder
FROM AcMast Ac
    LEFT OUTER JOIN AcMast Pr ON Pr.AcMastId = Ac.AcParentId
WHERE Ac.R = 0 AND Ac.Type IN (1, 2);

-- The live accounts with their head's names and kind, their extra attributes and their branch.
-- AcSuperId and AcActId are the head's where the account has a head.
CREATE VIEW AcSub AS
SELECT Sub.AcMastId, Sub.R, Sub.T, Sub.SlNo, Sub.LocID, Sub.EDt, Sub.PhID, Sub.MID, Sub.OID, Sub.UN, Sub.UCID, Sub.UC,
    Sub.AID, Sub.AP, Sub.SecID, Sub.TNo, Sub.UID, Sub.BID, Sub.CDT, Sub.Account, Sub.Accountk, Sub.Account AS ShortAc,
    Sub.Name, Sub.Pname, Sub.AcParentId, Sub.PartyMastId, Sub.PartyMastId AS PriPartyMastId, Sub.Pfix, Sub.Sfix,
    Sub.Pzero, Sub.DoorNo, Sub.Add1, Sub.Add2, Sub.Add3, Sub.Post, Sub.PinCode, Sub.PinMastId, Sub.VillageId,
    Sub.AreaId, Sub.OccupationId, Sub.DesignationId, Sub.vatClassId, Sub.TinNo, Sub.CstNo, Sub.EccNo, Sub.TaxNo,
    Sub.PanNo, Sub.Contactperson, Sub.faxNo, Sub.Email, Sub.Prelation, Sub.CasteId, Sub.MobileCode, Sub.MobileNo,
    Sub.ResPhoneCode, Sub.ResPhoneNo, Sub.OfficePhoneCode, Sub.OfficePhoneNo, Sub.CategoryId, Sub.salute,
    Sub.RefAcmastId, Sub.RefAcSubId, Sub.NoLocid, Sub.sex, Sub.Grade, Sub.KindId, Sub.BillMastId, Sub.NomastId,
    Sub.AcOpenDt, Sub.BirthDt, Sub.PrintOrder, Sub.Type, Sub.BalSheet, Sub.HasSubAc, Sub.LinkSub, Sub.Vcno,
    Sub.isvatHead, Sub.BillToBill, Sub.QuickAdd, Sub.ShrinkType, Sub.isFromCenter, Sub.DrCr, Sub.Inveffect,
    Sub.PartyRefType, Sub.NoEntryType, Sub.AddToParty, coalesce(Sub.IsClosed, 0) AS IsClosed, Sub.NpaLnCode,
    coalesce(Hd.AcSuperId, Sub.AcSuperId) AS AcSuperId, coalesce(Hd.AcActId, Sub.AcActId) AS AcActId,
    Hd.Account AS AcParentName, Hd.Accountk AS AcParentNameK, Hd.Pfix AS AcPfix, Hd.PrintOrder AS AcPrintOrder,
    Ex.AcExtraId, Ex.ReferPartyId, Ex.AcSubBaseId, Ex.AcSubParentId, Ex.CollectorAcId, Ex.CollectorSubId,
    Ex.DpAcMastId, Ex.DpAcParentId, Ex.LicExpDt, Ex.ActiveType, Ex.IsStndInstuYN, Ex.IgnorePay, Ex.BookPurposeId,
    Ex.EduId, Ex.ExtCode, Ex.OperateType,
    Loc.BrPfix, Loc.Name AS BrName,
    Party.PartyNo, Party.MemId, Mem.Account AS MemberNo, MemHd.Pfix AS MemHdPfix,
    Ex.PartyMemId, Ex.PartyRefNo, Ex.OrgMastId, Ex.OrgBrMastId, Ex.OrgAcNo, Ex.PfNo
FROM AcMast Sub
    LEFT OUTER JOIN AcMast Hd ON Hd.AcMastId = Sub.AcParentId
    LEFT OUTER JOIN AcExtra Ex ON Ex.AcMastId = Sub.AcMastId AND Ex.R = 0
    LEFT OUTER JOIN LocSec Loc ON Loc.LocSecId = Sub.LocID
    LEFT OUTER JOIN PartyMast Party ON Party.PartyMastId = Sub.PartyMastId
    LEFT OUTER JOIN AcMast Mem ON Mem.AcMastId = Party.MemId
    LEFT OUTER JOIN AcMast MemHd ON MemHd.AcMastId = Mem.AcParentId
WHERE Sub.R = 0;

-- The live accounts with the whole of their customer: its numbers, member account, guardian
-- and the names of its area, occupation and designation.
CREATE VIEW AcSubAll AS
SELECT AcSub.*, Party.AadharIdNo, Party.RationCrdNo, Party.VoterIdNo, Party.IdNtMark1, Party.IdNtMark2,
    coalesce(Party.Minor, 0) AS Minor, Party.GnPartyMastId, Mem.Account AS MemShortAc, MemHd.Pfix AS MemAcPfix,
    MemHd.Account AS MemAcParentName, MemHd.Accountk AS MemAcParentNameK, AcSub.KindId AS OrgTypeId,
    AcSub.AcPrintOrder AS PartyPrintOrder, Area.Name AS AreaName, Occupation.Name AS OccupationName,
    Designation.Name AS DesignationName, CASE WHEN AcSub.LicExpDt < getdate() THEN 1 ELSE 0 END AS IsExpired
FROM AcSub
    LEFT OUTER JOIN PartyMast Party ON Party.PartyMastId = AcSub.PartyMastId
    LEFT OUTER JOIN AcMast Mem ON Mem.AcMastId = Party.MemId
    LEFT OUTER JOIN AcMast MemHd ON MemHd.AcMastId = Mem.AcParentId
    LEFT OUTER JOIN AllMast Area ON Area.AllMastId = AcSub.AreaId
    LEFT OUTER JOIN AllMast Occupation ON Occupation.AllMastId = AcSub.OccupationId
    LEFT OUTER JOIN AllMast Designation ON Designation.AllMastId = AcSub.DesignationId;

-- The local-language names of the live accounts.
CREATE VIEW AcSubK AS
SELECT AcMastId, PartyMastId, SaluteK, NameK, PNameK, DoorNoK, Add1K, Add2K, Add3K, PostK, Lang,
    CAST(NULL AS varchar(20)) AS PartyLang
FROM AcmastK
WHERE R = 0;

-- The posted voucher lines summed per ledger account, head, sub-account, branch and day: Bal is
-- Cr - Dr.
CREATE VIEW AcSubSum AS
SELECT AcMastId, AcHeadId, AcSubId, LocID, SecID, Dt, sum(coalesce(Dr, 0)) AS Dr, sum(coalesce(Cr, 0)) AS Cr,
    sum(coalesce(Cr, 0) - coalesce(Dr, 0)) AS Bal
FROM Voucher
WHERE R = 0 AND T = 0
GROUP BY AcMastId, AcHeadId, AcSubId, LocID, SecID, Dt;

-- The columns of the user tables, upper case, as SQL Server's catalog gives them (TblType 'U'),
-- with the column's description (FldDesc); names compare without regard to case, as there.
CREATE COLLATION NoCase (provider = icu, locale = 'und-u-ks-level2', deterministic = false);
CREATE VIEW FieldList AS
SELECT upper(c.table_name) COLLATE NoCase AS TblName, upper(c.column_name) COLLATE NoCase AS Name, 'U' AS TblType,
    col_description(format('%I.%I', c.table_schema, c.table_name)::regclass, c.ordinal_position) AS FldDesc
FROM information_schema.columns c
    INNER JOIN information_schema.tables t ON t.table_schema = c.table_schema AND t.table_name = c.table_name
WHERE t.table_type = 'BASE TABLE' AND c.table_schema NOT IN ('pg_catalog', 'information_schema');

-- Sum of the posted lines (Cr - Dr) of a ledger account (p_sub empty) or of a sub-account under
-- its head, dated before p_before; a ledger account that is not a balance-sheet account (an
-- income or expense account, BalSheet 0) counts from the financial year start p_yrstart. '#ALL'
-- takes every branch or section.
CREATE FUNCTION dbo.acBalBefore(p_ac varchar, p_sub varchar, p_before timestamp, p_yrstart varchar, p_loc varchar, p_sec varchar)
    RETURNS decimal(18,2) LANGUAGE sql STABLE AS $$
    SELECT coalesce(sum(coalesce(V.Cr, 0) - coalesce(V.Dr, 0)), 0) FROM Voucher V
    WHERE V.AcMastId = p_ac AND (p_sub = '' OR V.AcSubId = p_sub) AND V.R = 0 AND V.T = 0 AND V.Dt < p_before
      AND (p_loc = '#ALL' OR V.LocID = p_loc) AND (p_sec = '#ALL' OR V.SecID = p_sec)
      AND (coalesce(p_yrstart, '') = '' OR V.Dt >= CAST(p_yrstart AS timestamp)
           OR (SELECT coalesce(BalSheet, 1) FROM AcMast WHERE AcMastId = p_ac) <> 0)
$$;

-- Opening balance of a sub-account under its head on a date (before the date).
CREATE FUNCTION dbo.SubAcOpBal(p_sub varchar, p_parent varchar, p_date varchar, p_yrstart varchar, p_loc varchar, p_sec varchar)
    RETURNS decimal(18,2) LANGUAGE sql STABLE AS $$
    SELECT dbo.acBalBefore(p_parent, p_sub, CAST(tsql_date(p_date) AS date), p_yrstart, p_loc, p_sec)
$$;

-- Closing balance of a sub-account under its head on a date (the date's lines included).
CREATE FUNCTION dbo.SubAcClBal(p_sub varchar, p_parent varchar, p_date varchar, p_yrstart varchar, p_loc varchar, p_sec varchar)
    RETURNS decimal(18,2) LANGUAGE sql STABLE AS $$
    SELECT dbo.acBalBefore(p_parent, p_sub, CAST(tsql_date(p_date) AS date) + 1, p_yrstart, p_loc, p_sec)
$$;

-- The closing balance with the collections the agent has taken (PmcDet) and not yet posted.
CREATE FUNCTION dbo.SubAcClBalWithShadow(p_sub varchar, p_parent varchar, p_date varchar, p_yrstart varchar, p_loc varchar, p_sec varchar)
    RETURNS decimal(18,2) LANGUAGE sql STABLE AS $$
    SELECT dbo.SubAcClBal(p_sub, p_parent, p_date, p_yrstart, p_loc, p_sec)
        + coalesce((SELECT sum(coalesce(Cr, 0) - coalesce(Dr, 0)) FROM PmcDet
                    WHERE AcSubId = p_sub AND AcMastId = p_parent AND R = 0
                      AND Dt < CAST(tsql_date(p_date) AS date) + 1), 0)
$$;

-- Opening and closing balance of a ledger account, all its lines (its sub-accounts') together.
CREATE FUNCTION dbo.AcOpBal(p_ac varchar, p_date varchar, p_yrstart varchar, p_loc varchar, p_sec varchar)
    RETURNS decimal(18,2) LANGUAGE sql STABLE AS $$
    SELECT dbo.acBalBefore(p_ac, '', CAST(tsql_date(p_date) AS date), p_yrstart, p_loc, p_sec)
$$;

CREATE FUNCTION dbo.AcClBal(p_ac varchar, p_date varchar, p_yrstart varchar, p_loc varchar, p_sec varchar)
    RETURNS decimal(18,2) LANGUAGE sql STABLE AS $$
    SELECT dbo.acBalBefore(p_ac, '', CAST(tsql_date(p_date) AS date) + 1, p_yrstart, p_loc, p_sec)
$$;

-- The date of the last debit of a sub-account on or before a date.
CREATE FUNCTION dbo.subAcLastDrDt(p_parent varchar, p_sub varchar, p_date varchar, p_loc varchar, p_sec varchar)
    RETURNS timestamp LANGUAGE sql STABLE AS $$
    SELECT max(Dt) FROM Voucher
    WHERE AcMastId = p_parent AND AcSubId = p_sub AND R = 0 AND T = 0 AND coalesce(Dr, 0) > 0
      AND Dt < CAST(tsql_date(p_date) AS date) + 1
      AND (p_loc = '#ALL' OR LocID = p_loc) AND (p_sec = '#ALL' OR SecID = p_sec)
$$;

-- Balances of the customers' accounts picked by wheremastcondi (a condition on AcSub) on tdt,
-- for the customers whose accounts come to ctrlimitamount or more either way: one row per
-- account, or with issummerised 1 one row per customer with the total.
CREATE FUNCTION getPartyWiseLBal(wheremastcondi varchar, tdt timestamp, ctrlimitamount numeric, issummerised int, yrstartdt varchar)
    RETURNS TABLE (PartyMastId varchar, PartyNo varchar, Name varchar, AcParentId varchar, AcParentName varchar,
                   AcMastId varchar, Account varchar, Bal decimal(18,2))
    LANGUAGE plpgsql STABLE AS $$
BEGIN
    RETURN QUERY EXECUTE
        'WITH B AS (SELECT AcSub.PartyMastId, AcSub.PartyNo, AcSub.Name, AcSub.AcParentId, AcSub.AcParentName,'
        || ' AcSub.AcMastId, AcSub.Account, dbo.SubAcClBal(AcSub.AcMastId, AcSub.AcParentId, $1, $2, ''#ALL'', ''#ALL'') AS Bal'
        || ' FROM AcSub WHERE AcSub.Type = 3 AND AcSub.PartyMastId IS NOT NULL AND (' || wheremastcondi || ')),'
        || ' P AS (SELECT B.PartyMastId FROM B GROUP BY B.PartyMastId HAVING abs(sum(B.Bal)) >= $3)'
        || CASE WHEN issummerised = 1 THEN
              ' SELECT B.PartyMastId, max(B.PartyNo)::varchar, max(B.Name)::varchar, NULL::varchar, NULL::varchar, NULL::varchar,'
           || ' NULL::varchar, sum(B.Bal)::decimal(18,2) FROM B WHERE B.PartyMastId IN (SELECT P.PartyMastId FROM P)'
           || ' GROUP BY B.PartyMastId ORDER BY B.PartyMastId'
           ELSE
              ' SELECT B.PartyMastId, B.PartyNo, B.Name, B.AcParentId, B.AcParentName, B.AcMastId, B.Account, B.Bal'
           || ' FROM B WHERE B.PartyMastId IN (SELECT P.PartyMastId FROM P) ORDER BY B.PartyMastId, B.AcParentId, B.Account'
           END
        USING to_char(tdt, 'YYYY-MM-DD'), yrstartdt, ctrlimitamount;
END $$;

-- Loan, deposit and share modules (Loan.*, Deposit.*, Share.*): their masters, the views that
-- join them to the sub-account (AcMast, AcParentId = the ledger head, also an AcMast row) and
-- the dbo. loan functions. Balances come from the Voucher lines of the sub-account
-- (AcHeadId = head, AcSubId = sub-account), element-wise figures from VoLoanDet/VoDepoDet.

-- Loan master: one row per loan sub-account.
CREATE TABLE LoanMast (
    LoanMastId varchar(50) NOT NULL PRIMARY KEY,
    R smallint NOT NULL DEFAULT 0,
    T smallint NOT NULL DEFAULT 0,
    LocID varchar(50),
    EDt datetime,
    TNo varchar(30) NOT NULL DEFAULT '',
    AcMastId varchar(50),
    AcParentId varchar(50),
    PaySalDmdMastId varchar(50),
    LnSourceId varchar(50),
    LnPurpId varchar(50),
    LnPurpDesc varchar(200),
    SancDt datetime,
    DueDt datetime,
    SancAmt decimal(18,2) DEFAULT 0,
    InstAmt decimal(18,2) DEFAULT 0,
    PayDmdPrincipalAmt decimal(18,2) DEFAULT 0,
    PayDmdIntAmt decimal(18,2) DEFAULT 0,
    IntRate decimal(18,4) DEFAULT 0,
    PIntRate decimal(18,4) DEFAULT 0,
    NoOfInst int DEFAULT 0,
    LnTermType int DEFAULT 0,
    IsAgriculture int DEFAULT 0
);

-- Repayment schedules of a loan (RepayMast) and their instalments.
CREATE TABLE RPayMast (
    RPayMastId varchar(50) NOT NULL PRIMARY KEY,
    R smallint NOT NULL DEFAULT 0,
    LocID varchar(50),
    EDt datetime,
    AcMastId varchar(50),
    Dt datetime,
    FirstDt datetime,
    EndDt datetime,
    InstAmt decimal(18,2) DEFAULT 0,
    EMIAmt decimal(18,2) DEFAULT 0,
    NoOfInst int DEFAULT 0
);

CREATE TABLE RPayDet (
    RPayDetId varchar(50) NOT NULL PRIMARY KEY,
    R smallint NOT NULL DEFAULT 0,
    RPayMastId varchar(50),
    AcMastId varchar(50),
    DueDt datetime,
    Principal decimal(18,2) DEFAULT 0,
    Interest decimal(18,2) DEFAULT 0,
    InstNo int DEFAULT 0
);

-- Release of a loan's security (written by VoucherMid when a loan is closed).
CREATE TABLE SecurityOut (
    SecurityOutId varchar(50) NOT NULL PRIMARY KEY,
    R smallint NOT NULL DEFAULT 0,
    T smallint NOT NULL DEFAULT 0,
    LocID varchar(50),
    EDt datetime,
    MID varchar(50),
    UID varchar(50),
    UN varchar(50),
    UCID varchar(50),
    UC varchar(50),
    AID varchar(50),
    AP varchar(50),
    SecID varchar(50),
    TNo varchar(30),
    BillMastId varchar(50),
    VoMastId varchar(50),
    AcMastId varchar(50),
    AcHeadId varchar(50),
    Dt datetime,
    IsSecuirtyOut int DEFAULT 0,
    IsAuction int DEFAULT 0
);

-- Disbursement stages of a loan; DispTrack rows fulfil them.
CREATE TABLE DispMast (
    DispMastId varchar(50) NOT NULL PRIMARY KEY,
    R smallint NOT NULL DEFAULT 0,
    AcMastId varchar(50),
    SlNo int DEFAULT 0,
    DispName varchar(200),
    Amount decimal(18,2) DEFAULT 0
);

-- Loan usage purposes and tools (VoLnUsedDet).
CREATE TABLE LnUsedMast (
    LnUsedMastId varchar(50) NOT NULL PRIMARY KEY,
    R smallint NOT NULL DEFAULT 0,
    Name varchar(200)
);

CREATE TABLE LnToolMast (
    LnToolMastId varchar(50) NOT NULL PRIMARY KEY,
    R smallint NOT NULL DEFAULT 0,
    Name varchar(200)
);

-- Salary demands of a pay organisation and their elements; the employees of the organisation.
CREATE TABLE PaySalDmdMast (
    PaySalDmdMastId varchar(50) NOT NULL PRIMARY KEY,
    R smallint NOT NULL DEFAULT 0,
    LocID varchar(50),
    PayOrgMastId varchar(50),
    Name varchar(200)
);

CREATE TABLE PaySalDmdDet (
    PaySalDmdDetId varchar(50) NOT NULL PRIMARY KEY,
    R smallint NOT NULL DEFAULT 0,
    PaySalDmdMastId varchar(50),
    AcMastId varchar(50),
    DmdElementCode varchar(10),
    AmountType int DEFAULT 0,
    Amount decimal(18,2) DEFAULT 0,
    RcptAdjOrder int DEFAULT 0
);

CREATE TABLE PayOrgEmp (
    PayOrgEmpId varchar(50) NOT NULL PRIMARY KEY,
    R smallint NOT NULL DEFAULT 0,
    PayOrgMastId varchar(50),
    PartyMastId varchar(50),
    PayDeptId varchar(50),
    PaySubDeptId varchar(50),
    DesignationId varchar(50),
    EmpNo varchar(50),
    PrintOrdName varchar(200),
    EDt datetime
);

-- Period slabs (overdue and maturity periods): a slab set per date, its slabs in days (or, for
-- an amount slab set, in amounts).
CREATE TABLE PrdSlabTr (
    PrdSlabTrId varchar(50) NOT NULL PRIMARY KEY,
    R smallint NOT NULL DEFAULT 0,
    PrdSlabActId varchar(50),
    Dt datetime
);

CREATE TABLE PrdSlabTrDet (
    PrdSlabTrDetId varchar(50) NOT NULL PRIMARY KEY,
    R smallint NOT NULL DEFAULT 0,
    PrdSlabTrId varchar(50),
    SlNo int DEFAULT 0,
    Name varchar(200),
    PrdSlabSubId varchar(50),
    PrdSlabSubName varchar(200),
    FromDays int DEFAULT 0,
    ToDays int DEFAULT 0,
    FromAmt decimal(18,2) DEFAULT 0,
    ToAmt decimal(18,2) DEFAULT 0
);

-- Deposit master: one row per deposit sub-account. RenewedFromId is the account renewed into
-- this one; LnAcMastId the loan that holds a lien on it until ReleaseDt.
CREATE TABLE DepoMast (
    DepoMastId varchar(50) NOT NULL PRIMARY KEY,
    R smallint NOT NULL DEFAULT 0,
    T smallint NOT NULL DEFAULT 0,
    LocID varchar(50),
    EDt datetime,
    TNo varchar(30) NOT NULL DEFAULT '',
    AcMastId varchar(50),
    AcParentId varchar(50),
    RenewedFromId varchar(50),
    LnAcMastId varchar(50),
    IntFromDt datetime,
    MatDt datetime,
    ReleaseDt datetime,
    DpAmt decimal(18,2) DEFAULT 0,
    InstAmt decimal(18,2) DEFAULT 0,
    DpUnitRate decimal(18,2) DEFAULT 0,
    IntRate decimal(18,4) DEFAULT 0,
    InstPrd int DEFAULT 0,
    InstPrdType int DEFAULT 0,
    NoOfInst int DEFAULT 0,
    IntPrd int DEFAULT 0,
    AcFreezeType int DEFAULT 0,
    IsCqFacilty int DEFAULT 0
);

-- Interest rates of current and cash-credit accounts from a date (Deposit.IntSlab).
CREATE TABLE IntSlab (
    IntSlabId varchar(50) NOT NULL PRIMARY KEY,
    R smallint NOT NULL DEFAULT 0,
    PhID varchar(50),
    AcMastId varchar(50),
    Dt datetime,
    DrIntRate decimal(18,4) DEFAULT 0,
    CrIntRate decimal(18,4) DEFAULT 0,
    IntRate decimal(18,4) DEFAULT 0
);

-- Cheque books issued to an account (CqType 1 deposit, 2 cash-credit loan).
CREATE TABLE CqMast (
    CqMastId varchar(50) NOT NULL PRIMARY KEY,
    R smallint NOT NULL DEFAULT 0,
    AcMastId varchar(50),
    CqDocNo varchar(50),
    CqType int DEFAULT 1,
    DocMastId varchar(50)
);

-- Freezes of an account: FreezeStatus 1 freezes, 0 releases; the details allow a debit
-- (FreezeActionType 1) or credit (2) only within FAmount..TAmount.
CREATE TABLE AcFreezeMast (
    AcFreezeMastId varchar(50) NOT NULL PRIMARY KEY,
    R smallint NOT NULL DEFAULT 0,
    AcMastId varchar(50),
    EffectDt datetime,
    FreezeStatus int DEFAULT 1,
    IsMinBal int DEFAULT 0,
    Remark varchar(200)
);

CREATE TABLE AcFreezeDet (
    AcFreezeDetId varchar(50) NOT NULL PRIMARY KEY,
    R smallint NOT NULL DEFAULT 0,
    AcFreezeMastId varchar(50),
    FreezeActionType int,
    FAmount decimal(18,2) DEFAULT 0,
    TAmount decimal(18,2) DEFAULT 0
);

-- Lockers rented to a sub-account, with the deposit pledged for them until ReleaseDt.
CREATE TABLE AcRentMast (
    AcRentMastId varchar(50) NOT NULL PRIMARY KEY,
    R smallint NOT NULL DEFAULT 0,
    AcMastId varchar(50),
    DpAcSubId varchar(50),
    Dt datetime,
    ReleaseDt datetime,
    RentAmt decimal(18,2) DEFAULT 0
);

-- Share instalment plan of a share sub-account.
CREATE TABLE ShareMast (
    ShareMastId varchar(50) NOT NULL PRIMARY KEY,
    R smallint NOT NULL DEFAULT 0,
    AcMastId varchar(50),
    FaceValue decimal(18,2) DEFAULT 0,
    PayInstAmt decimal(18,2) DEFAULT 0
);

-- Code lists that the returns of the loan and share modules group by: castes and categories of
-- members (AllActId: #SC, #ST, #MINORITY, #SF, #MF, ...), sources of loan funds, and the
-- coded answers of the returns (PLCodeMast: one list per PLEntityId).
CREATE TABLE Caste (
    CasteId varchar(50) NOT NULL PRIMARY KEY,
    R smallint NOT NULL DEFAULT 0,
    Name varchar(200),
    AllActId varchar(50)
);

CREATE TABLE Category (
    CategoryId varchar(50) NOT NULL PRIMARY KEY,
    R smallint NOT NULL DEFAULT 0,
    Name varchar(200),
    AllActId varchar(50)
);

CREATE TABLE LoanSource (
    AllMastId varchar(50) NOT NULL PRIMARY KEY,
    R smallint NOT NULL DEFAULT 0,
    Name varchar(200),
    NameK varchar(200),
    AllActId varchar(50)
);

CREATE TABLE PLCodeMast (
    PLCodeMastId varchar(50) NOT NULL PRIMARY KEY,
    R smallint NOT NULL DEFAULT 0,
    T smallint NOT NULL DEFAULT 0,
    PLEntityId varchar(50),
    StrCode varchar(50),
    IntCode int,
    PlCodeName varchar(200),
    Type int DEFAULT 0
);

-- How each ledger head is reported in the P20 return (loan, deposit/investment and trade types).
CREATE TABLE P20AcHdExtra (
    P20AcHdExtraId varchar(50) NOT NULL PRIMARY KEY,
    R smallint NOT NULL DEFAULT 0,
    T smallint NOT NULL DEFAULT 0,
    AcMastId varchar(50),
    LnP20Type int,
    LnP20AreaType int,
    DpInvP20Type int,
    TradeP20Type int
);

-- The sub-accounts of each module with their head and master. AcSuperId and AcActId are the
-- head's; BrPfix is the branch's prefix, AreaName the name of the account's area (AllMast);
-- PartyNo, the member (share) account (MemId) and the communication address (ComAddressId) are
-- the customer's (PartyMast).
CREATE VIEW LoanViewAll AS
SELECT Sub.AcMastId, Sub.AcMastId AS AcSubId, Sub.LocID, Sub.SecID, Sub.R, Sub.T, Sub.Account, Sub.Account AS ShortAc,
    Sub.Accountk, Sub.Name, Sub.Pname, Sub.Prelation, Sub.salute, Sub.DoorNo, Sub.Add1, Sub.Add2, Sub.Add3, Sub.Post,
    Sub.PinCode, Sub.PinMastId, Sub.VillageId, Sub.AreaId, Sub.Email, Sub.MobileNo, Sub.sex, Sub.CasteId,
    Sub.CategoryId, Sub.KindId AS OrgTypeId, Sub.PartyMastId, Sub.PartyMastId AS PriPartyMastId, Party.PartyNo,
    Sub.Pfix, Sub.Vcno, Sub.Sfix, Sub.AcOpenDt, Sub.BirthDt, Sub.PrintOrder, ISNULL(Sub.IsClosed, 0) AS IsClosed,
    Sub.AcParentId, Hd.Account AS AcParentName, Hd.Accountk AS AcParentNameK, Hd.Pfix AS AcPfix, Hd.PrintOrder AS AcPrintOrder,
    Hd.AcSuperId, Hd.AcActId, Loc.BrPfix, Party.ComAddressId, Area.Name AS AreaName,
    LoanMast.LoanMastId, Party.MemId, Mem.AcParentId AS MemHdId, Mem.Account AS MemberNo, Mem.Account AS MemShortAc,
    MemHd.Pfix AS MemAcPfix, Mem.Pfix AS MemNoPfix, Mem.Vcno AS MemNoVcno, Mem.Sfix AS MemNoSfix,
    LoanMast.SancAmt, LoanMast.SancDt, LoanMast.DueDt, LoanMast.IntRate, LoanMast.PIntRate, LoanMast.InstAmt,
    LoanMast.NoOfInst, LoanMast.LnPurpDesc, LoanMast.LnSourceId, LoanMast.LnTermType, LoanMast.IsAgriculture,
    Sub.NpaLnCode, LoanMast.PaySalDmdMastId
FROM LoanMast
    INNER JOIN AcMast Sub ON Sub.AcMastId = LoanMast.AcMastId
    INNER JOIN AcMast Hd ON Hd.AcMastId = Sub.AcParentId
    LEFT OUTER JOIN LocSec Loc ON Loc.LocSecId = Sub.LocID
    LEFT OUTER JOIN AllMast Area ON Area.AllMastId = Sub.AreaId
    LEFT OUTER JOIN PartyMast Party ON Party.PartyMastId = Sub.PartyMastId
    LEFT OUTER JOIN AcMast Mem ON Mem.AcMastId = Party.MemId
    LEFT OUTER JOIN AcMast MemHd ON MemHd.AcMastId = Mem.AcParentId
WHERE LoanMast.R = 0 AND Sub.R = 0;

-- GroupSexId and ShgPromoterId are the customer's where it is a self-help group.
CREATE VIEW DepositViewAll AS
SELECT Sub.AcMastId, Sub.AcMastId AS AcSubId, Sub.LocID, Sub.SecID, Sub.R, Sub.T, Sub.Account, Sub.Account AS ShortAc,
    Sub.Name, Sub.sex, Sub.CasteId, Sub.CategoryId, Sub.KindId AS OrgTypeId, Sub.PartyMastId,
    Sub.PartyMastId AS PriPartyMastId, Sub.Pfix, Sub.Vcno, Sub.Sfix, Sub.AcOpenDt, Sub.BirthDt, Sub.PrintOrder,
    ISNULL(Sub.IsClosed, 0) AS IsClosed, Sub.AcParentId, Hd.Account AS AcParentName, Hd.Accountk AS AcParentNameK,
    Hd.Pfix AS AcPfix, Hd.PrintOrder AS AcPrintOrder, Hd.AcSuperId, Hd.AcActId,
    DepoMast.DepoMastId, DepoMast.DpAmt, DepoMast.InstAmt, DepoMast.InstPrd, DepoMast.InstPrdType, DepoMast.NoOfInst,
    DepoMast.IntRate, DepoMast.IntFromDt, DepoMast.MatDt, DepoMast.IntPrd, DepoMast.RenewedFromId,
    DepoMast.LnAcMastId, DepoMast.ReleaseDt, DepoMast.AcFreezeType, Party.GroupSexId, Party.ShgPromoterId
FROM DepoMast
    INNER JOIN AcMast Sub ON Sub.AcMastId = DepoMast.AcMastId
    INNER JOIN AcMast Hd ON Hd.AcMastId = Sub.AcParentId
    LEFT OUTER JOIN PartyMast Party ON Party.PartyMastId = Sub.PartyMastId
WHERE DepoMast.R = 0 AND Sub.R = 0;

-- The member's area (AllMast AreaId) and place (AllMast VillageId) with the taluk, district,
-- state and country the place lies in (each the AllParentId of the one before); OrgSaluteName
-- is the name of the member's kind of organisation (KindId).
CREATE VIEW ShareViewAll AS
SELECT Sub.AcMastId, Sub.AcMastId AS AcSubId, Sub.LocID, Sub.SecID, Sub.R, Sub.T, Sub.Account, Sub.Account AS ShortAc,
    Sub.Accountk, Sub.Name, Sub.Pname, Sub.Prelation, Sub.salute, Sub.DoorNo, Sub.Add1, Sub.Add2, Sub.Add3, Sub.Post,
    Sub.PinCode, Sub.Email, Sub.MobileCode, Sub.MobileNo, Sub.ResPhoneCode, Sub.ResPhoneNo, Sub.OfficePhoneCode,
    Sub.OfficePhoneNo, Sub.sex, Sub.CasteId, Sub.CategoryId, Sub.KindId AS OrgTypeId, Sub.PartyMastId,
    Party.PartyNo, Sub.Pfix, Sub.Vcno, Sub.Sfix, Sub.AcOpenDt, Sub.BirthDt, Sub.PrintOrder,
    ISNULL(Sub.IsClosed, 0) AS IsClosed, Sub.AcParentId, Hd.Account AS AcParentName, Hd.Accountk AS AcParentNameK,
    Hd.Pfix AS AcPfix, Hd.PrintOrder AS AcPrintOrder, Hd.AcSuperId, Hd.AcActId,
    ShareMast.FaceValue, ISNULL(ShareMast.PayInstAmt, 0) AS PayInstAmt,
    Area.Name AS AreaName, Area.NameK AS AreaNameK, Place.Name AS PlaceName, Place.NameK AS PlaceNameK,
    Taluk.Name AS Talukname, Taluk.NameK AS TaluknameK, District.Name AS DistrictName, District.NameK AS DistrictNameK,
    State.Name AS StateName, State.NameK AS StateNameK, Country.Name AS CountryName, Country.NameK AS CountryNameK,
    OrgType.Name AS OrgSaluteName
FROM AcMast Sub
    INNER JOIN AcMast Hd ON Hd.AcMastId = Sub.AcParentId
    LEFT OUTER JOIN ShareMast ON ShareMast.AcMastId = Sub.AcMastId AND ShareMast.R = 0
    LEFT OUTER JOIN PartyMast Party ON Party.PartyMastId = Sub.PartyMastId
    LEFT OUTER JOIN AllMast Area ON Area.AllMastId = Sub.AreaId
    LEFT OUTER JOIN AllMast Place ON Place.AllMastId = Sub.VillageId
    LEFT OUTER JOIN AllMast Taluk ON Taluk.AllMastId = Place.AllParentId
    LEFT OUTER JOIN AllMast District ON District.AllMastId = Taluk.AllParentId
    LEFT OUTER JOIN AllMast State ON State.AllMastId = District.AllParentId
    LEFT OUTER JOIN AllMast Country ON Country.AllMastId = State.AllParentId
    LEFT OUTER JOIN AllMast OrgType ON OrgType.AllMastId = Sub.KindId
WHERE Sub.R = 0 AND Hd.AcSuperId = '#ACMASSHARECAPITAL';

-- The posted loan and deposit lines with their voucher's date (VoDt) and type, the sub-account's
-- number, customer and its head's name; the ...Pr views hold the principal lines alone, and
-- VoLoanDetInt the interest lines.
CREATE VIEW VoLoanDetAll AS
SELECT VoLoanDet.*, BillMast.Dt AS VoDt, VoMast.VoTrTypeId, VoMast.Remark, Sub.Account, Sub.Name, Sub.PartyMastId,
    Hd.Account AS AcParentName, Hd.Accountk AS AcParentNameK, Hd.Pfix AS AcPfix
FROM VoLoanDet
    INNER JOIN BillMast ON BillMast.BillMastId = VoLoanDet.BillMastId
    LEFT OUTER JOIN VoMast ON VoMast.VoMastId = VoLoanDet.VoMastId
    LEFT OUTER JOIN AcMast Sub ON Sub.AcMastId = VoLoanDet.AcSubId
    LEFT OUTER JOIN AcMast Hd ON Hd.AcMastId = VoLoanDet.AcHeadId
WHERE VoLoanDet.R = 0 AND BillMast.R = 0 AND BillMast.T = 0;

CREATE VIEW VoDepoDetAll AS
SELECT VoDepoDet.*, BillMast.Dt AS VoDt, VoMast.VoTrTypeId, VoMast.Remark, Sub.Account, Sub.Name,
    Hd.Account AS AcParentName, Hd.Accountk AS AcParentNameK, Hd.Pfix AS AcPfix
FROM VoDepoDet
    INNER JOIN BillMast ON BillMast.BillMastId = VoDepoDet.BillMastId
    LEFT OUTER JOIN VoMast ON VoMast.VoMastId = VoDepoDet.VoMastId
    LEFT OUTER JOIN AcMast Sub ON Sub.AcMastId = VoDepoDet.AcSubId
    LEFT OUTER JOIN AcMast Hd ON Hd.AcMastId = VoDepoDet.AcHeadId
WHERE VoDepoDet.R = 0 AND BillMast.R = 0 AND BillMast.T = 0;

CREATE VIEW VoLoanDetPr AS SELECT * FROM VoLoanDetAll WHERE ElementId = '#PRINCIPLE';

CREATE VIEW VoDepoDetPr AS SELECT * FROM VoDepoDetAll WHERE ElementId = '#PRINCIPLE';

CREATE VIEW VoLoanDetInt AS SELECT * FROM VoLoanDetAll WHERE ElementId LIKE '#INT-%';

-- The loan's issues (debits of its Voucher lines) as of a date.
-- First issue date, else the sanction date.
CREATE FUNCTION dbo.LnIssueDt(p_acmastid varchar, p_sancdt timestamp, p_statusdt timestamp) RETURNS timestamp
    LANGUAGE sql STABLE AS $$
    SELECT coalesce((SELECT min(Dt) FROM Voucher WHERE AcSubId = p_acmastid AND R = 0 AND T = 0 AND Dr > 0 AND Dt <= p_statusdt), p_sancdt)
$$;

-- Last issue date, else the sanction date.
CREATE FUNCTION dbo.LnLastIssueDt(p_acmastid varchar, p_sancdt timestamp, p_statusdt timestamp) RETURNS timestamp
    LANGUAGE sql STABLE AS $$
    SELECT coalesce((SELECT max(Dt) FROM Voucher WHERE AcSubId = p_acmastid AND R = 0 AND T = 0 AND Dr > 0 AND Dt <= p_statusdt), p_sancdt)
$$;

-- The amount issued on the last issue date.
CREATE FUNCTION dbo.LnLastIssueAmt(p_acparentid varchar, p_acmastid varchar, p_statusdt timestamp) RETURNS decimal(18,2)
    LANGUAGE sql STABLE AS $$
    SELECT coalesce(sum(Dr), 0) FROM Voucher
    WHERE AcHeadId = p_acparentid AND AcSubId = p_acmastid AND R = 0 AND T = 0 AND Dr > 0
      AND Dt = (SELECT max(Dt) FROM Voucher WHERE AcHeadId = p_acparentid AND AcSubId = p_acmastid AND R = 0 AND T = 0 AND Dr > 0 AND Dt <= p_statusdt)
$$;

-- For a cash-credit loan: the date of the oldest issue still in the balance, taking the issues
-- from the latest back until they make up the balance; not before the book begin date.
CREATE FUNCTION dbo.GetIssuedtForBal(p_acmastid varchar, p_statusdt timestamp, p_bal decimal, p_bookbegindt timestamp) RETURNS timestamp
    LANGUAGE sql STABLE AS $$
    SELECT greatest(coalesce(
        (SELECT min(Dt) FROM (SELECT Dt, sum(Dr) OVER (ORDER BY Dt DESC, VoucherId DESC) - Dr AS Before
                              FROM Voucher WHERE AcSubId = p_acmastid AND R = 0 AND T = 0 AND Dr > 0 AND Dt <= p_statusdt) I
         WHERE Before < abs(p_bal)), p_statusdt), p_bookbegindt)
$$;

-- For a cash-credit loan: the part of the balance made up by those issues.
CREATE FUNCTION dbo.GetIssueAmtForBal(p_acmastid varchar, p_statusdt timestamp, p_bal decimal) RETURNS decimal(18,2)
    LANGUAGE sql STABLE AS $$
    SELECT least(abs(p_bal), coalesce((SELECT sum(Dr) FROM Voucher WHERE AcSubId = p_acmastid AND R = 0 AND T = 0 AND Dr > 0 AND Dt <= p_statusdt), 0))
$$;

-- Collections taken by the agent (PmcDet) for a sub-account up to a date: the shadow balance.
CREATE FUNCTION dbo.PmcSubAcBal(p_acsubid varchar, p_acparentid varchar, p_collectorsubid varchar, p_dt timestamp) RETURNS decimal(18,2)
    LANGUAGE sql STABLE AS $$
    SELECT coalesce(sum(coalesce(Cr, 0) - coalesce(Dr, 0)), 0) FROM PmcDet
    WHERE AcSubId = p_acsubid AND AcMastId = p_acparentid AND R = 0
      AND (p_collectorsubid IS NULL OR CollectorSubId = p_collectorsubid) AND Dt <= p_dt
$$;

-- Customers as the TDS documents and other lists read them.
-- The live customers with the number of their member (share) account: MemberNo and MemShortAc
-- the member account, MemNoPfix/MemNoVcno/MemNoSfix its number's parts, MemHdPfix the prefix of
-- its head.
CREATE VIEW PartyList AS
SELECT Party.*, Mem.Account AS MemberNo, Mem.Account AS MemShortAc, Mem.Pfix AS MemNoPfix, Mem.Vcno AS MemNoVcno,
    Mem.Sfix AS MemNoSfix, MemHd.Pfix AS MemHdPfix
FROM PartyMast Party
    LEFT OUTER JOIN AcMast Mem ON Mem.AcMastId = Party.MemId
    LEFT OUTER JOIN AcMast MemHd ON MemHd.AcMastId = Mem.AcParentId
WHERE Party.R = 0;

-- The live customers with their member account and the names of their area, occupation and
-- designation, and of their place (VillageId) with the taluk, district, state and country it
-- lies in (each the AllParentId of the one before).
CREATE VIEW PartyAll AS
SELECT PartyList.*, Area.Name AS AreaName, Area.NameK AS AreaNameK, Occupation.Name AS OccupationName,
    Designation.Name AS DesignationName, Place.Name AS VillageName, Place.NameK AS PlaceNameK,
    Taluk.Name AS Talukname, Taluk.NameK AS TaluknameK, District.Name AS DistrictName, District.NameK AS DistrictNameK,
    State.Name AS StateName, State.NameK AS StateNameK, Country.Name AS CountryName, Country.NameK AS CountryNameK
FROM PartyList
    LEFT OUTER JOIN AllMast Area ON Area.AllMastId = PartyList.AreaId
    LEFT OUTER JOIN AllMast Occupation ON Occupation.AllMastId = PartyList.OccupationId
    LEFT OUTER JOIN AllMast Designation ON Designation.AllMastId = PartyList.DesignationId
    LEFT OUTER JOIN AllMast Place ON Place.AllMastId = PartyList.VillageId
    LEFT OUTER JOIN AllMast Taluk ON Taluk.AllMastId = Place.AllParentId
    LEFT OUTER JOIN AllMast District ON District.AllMastId = Taluk.AllParentId
    LEFT OUTER JOIN AllMast State ON State.AllMastId = District.AllParentId
    LEFT OUTER JOIN AllMast Country ON Country.AllMastId = State.AllParentId;

-- Day operations and data exchange: the working dates of a location,
-- the data received from the head office, counters, remote logins and the PDA (collection
-- device) tables.

-- The working days of a location: the day it last began and ended, the check sum of its last
-- day end; IsOnline 1 where it works online.
ALTER TABLE LocSec ADD COLUMN IF NOT EXISTS DayBeginDt datetime;
ALTER TABLE LocSec ADD COLUMN IF NOT EXISTS DayEndDt datetime;
ALTER TABLE LocSec ADD COLUMN IF NOT EXISTS ChkSumId varchar(50);
ALTER TABLE LocSec ADD COLUMN IF NOT EXISTS IsOnline smallint DEFAULT 0;

-- Data received from the head office (the other way from DataForHO, the changes kept for the
-- head office to take): per kind of data set, the date it was last taken in.
CREATE TABLE DataFromHo (
    DataFromHoId varchar(50) NOT NULL PRIMARY KEY,
    DataSetType varchar(50),
    LastDt datetime
);

-- Counters: the last number given per series (ControlId), as Common.ControlDB gives short ids
-- and an agent's terminal keeps its own numbers.
CREATE TABLE Control (
    ControlId varchar(50) NOT NULL PRIMARY KEY,
    LastNo decimal(18,0) DEFAULT 0
);

-- Remote logins with their one-time password (PassKey), valid until ExpiryDt.
CREATE TABLE RemoteLog (
    RemoteLogId varchar(50) NOT NULL PRIMARY KEY,
    BrPfix varchar(20),
    UserId varchar(50),
    SysName varchar(100),
    AppSysName varchar(100),
    PassKey varchar(100),
    ExpiryDt datetime,
    Remarks varchar(500)
);

-- PDA vendors, the files of each (ToPDA 1 sent to the device, ToPc 1 brought back) with the
-- query (QueryCode) that fills them, and the fields of each file in order (FldOrder).
CREATE TABLE PdaVendor (
    PdaVendorId varchar(50) NOT NULL PRIMARY KEY,
    R smallint NOT NULL DEFAULT 0,
    T smallint NOT NULL DEFAULT 0,
    Name varchar(200),
    EDt datetime
);

CREATE TABLE PdaVendorFile (
    PdaVendorFileId varchar(50) NOT NULL PRIMARY KEY,
    R smallint NOT NULL DEFAULT 0,
    T smallint NOT NULL DEFAULT 0,
    PdaVendorId varchar(50),
    FileName varchar(200),
    DeliChar varchar(10),
    QueryCode varchar(50),
    LineLength int DEFAULT 0,
    ToPDA smallint DEFAULT 0,
    ToPc smallint DEFAULT 0
);

CREATE TABLE PdaVendorDet (
    PdaVendorDetId varchar(50) NOT NULL PRIMARY KEY,
    R smallint NOT NULL DEFAULT 0,
    T smallint NOT NULL DEFAULT 0,
    PdaVendorId varchar(50),
    PdaVendorFileId varchar(50),
    PdaFieldName varchar(100),
    FldTotLength int DEFAULT 0,
    FldDecPlace int DEFAULT 0,
    QueryField varchar(100),
    PaddingLR varchar(1),
    PadChar varchar(1),
    FldFormat varchar(50),
    PdaDefValue varchar(100),
    FldOrder int DEFAULT 0,
    FldType varchar(10),
    FldFrom int DEFAULT 0
);

-- The date a collector's accounts were last exported to the PDA, on the collector's HrAcExtra.
ALTER TABLE HrAcExtra ADD COLUMN IF NOT EXISTS PdaExpDt datetime;
ALTER TABLE HrAcExtra ADD COLUMN IF NOT EXISTS EDt datetime;

-- The collectors (agents): the live accounts that some account names as its collector.
CREATE VIEW AcSubCollector AS
SELECT * FROM AcSub WHERE AcMastId IN (SELECT CollectorSubId FROM AcExtra WHERE R = 0);

CREATE VIEW SubAcCollector AS SELECT * FROM AcSubCollector;

-- The deposit masters under the name the PDA lists read.
CREATE VIEW Deposit AS SELECT * FROM DepoMast;

-- Deposits pledged for a loan (DepoMast.LnAcMastId) and not yet released, with the deposit
-- account's branch, collector and kind and the loan's account, for the PDA lists.
CREATE VIEW PledgeDpAll AS
SELECT Dp.AcMastId AS DpAcSubId, Dp.AcParentId AS DpAcHeadId, Dp.LocID, Dp.CollectorAcId, Dp.CollectorSubId,
    Dp.AcSuperId, Dp.AcActId, Dp.IsClosed, Ln.AcMastId AS LnAcMastId, Ln.AcParentId AS LnAcParentId,
    Ln.ShortAc AS LnShortAc, Ln.IsClosed AS LnIsClosed
FROM DepoMast
    INNER JOIN AcSub Dp ON Dp.AcMastId = DepoMast.AcMastId
    INNER JOIN AcSub Ln ON Ln.AcMastId = DepoMast.LnAcMastId
WHERE DepoMast.R = 0 AND DepoMast.ReleaseDt IS NULL;

-- The balance of a sub-account under its head now (all its posted lines) with the collections
-- the agent has taken and not yet posted.
CREATE FUNCTION dbo.SubCurBalWithShadow(p_parent varchar, p_sub varchar) RETURNS decimal(18,2)
    LANGUAGE sql STABLE AS $$
    SELECT coalesce((SELECT sum(coalesce(Cr, 0) - coalesce(Dr, 0)) FROM Voucher
                     WHERE AcMastId = p_parent AND AcSubId = p_sub AND R = 0 AND T = 0), 0)
        + coalesce((SELECT sum(coalesce(Cr, 0) - coalesce(Dr, 0)) FROM PmcDet
                    WHERE AcMastId = p_parent AND AcSubId = p_sub AND R = 0), 0)
$$;

-- The date of the last credit of a sub-account on or before a date.
CREATE FUNCTION dbo.getLastCrVoucherDt(p_sub varchar, p_date varchar, p_loc varchar, p_sec varchar)
    RETURNS timestamp LANGUAGE sql STABLE AS $$
    SELECT max(Dt) FROM Voucher
    WHERE AcSubId = p_sub AND R = 0 AND T = 0 AND coalesce(Cr, 0) > 0
      AND Dt < CAST(tsql_date(p_date) AS date) + 1
      AND (p_loc = '#ALL' OR LocID = p_loc) AND (p_sec = '#ALL' OR SecID = p_sec)
$$;

-- What must be authenticated (UCID set by a second user) or verified before a day ends: the
-- customers entered on a day (PartyMast.Dt), the photos and signatures of customers and
-- accounts, and the cash entries the cashier verifies.
ALTER TABLE PartyMast ADD COLUMN IF NOT EXISTS UCID varchar(50);
ALTER TABLE PartyMast ADD COLUMN IF NOT EXISTS Dt datetime;

CREATE TABLE PhotoMast (
    PhotoMastId varchar(50) NOT NULL PRIMARY KEY,
    R smallint NOT NULL DEFAULT 0,
    T smallint NOT NULL DEFAULT 0,
    LocID varchar(50),
    EDt datetime,
    PartyMastId varchar(50),
    AcMastId varchar(50),
    UCID varchar(50)
);

CREATE TABLE CashierVerify (
    CashierVerifyId varchar(50) NOT NULL PRIMARY KEY,
    R smallint NOT NULL DEFAULT 0,
    T smallint NOT NULL DEFAULT 0,
    LocID varchar(50),
    EDt datetime,
    Dt datetime,
    BillMastId varchar(50),
    Amount decimal(18,2) DEFAULT 0,
    UCID varchar(50)
);

-- Cash-credit limits (Common.LimitCCLTable): the limit of a loan account and its amount from
-- each effective date, written with the voucher (BillMastId) that sets them.
CREATE TABLE LimitCCLMast (
    LimitCCLMastId varchar(50) NOT NULL PRIMARY KEY,
    R smallint NOT NULL DEFAULT 0,
    T smallint NOT NULL DEFAULT 0,
    SlNo int NOT NULL DEFAULT 0,
    LocID varchar(50),
    EDt datetime,
    PhID varchar(50),
    TNo varchar(30) NOT NULL DEFAULT '',
    MID varchar(50),
    OID varchar(50),
    UCID varchar(50),
    AID varchar(50),
    SecID varchar(50),
    UN varchar(50) NOT NULL DEFAULT '',
    UC varchar(50) NOT NULL DEFAULT '',
    AP varchar(50) NOT NULL DEFAULT '',
    BillMastId varchar(50),
    AcMastId varchar(50),
    Dt datetime,
    Amount decimal(18,2) DEFAULT 0
);

CREATE TABLE LimitCCLDet (
    LimitCCLDetId varchar(50) NOT NULL PRIMARY KEY,
    R smallint NOT NULL DEFAULT 0,
    T smallint NOT NULL DEFAULT 0,
    SlNo int NOT NULL DEFAULT 0,
    LocID varchar(50),
    EDt datetime,
    PhID varchar(50),
    TNo varchar(30) NOT NULL DEFAULT '',
    LimitCCLMastId varchar(50),
    BillMastId varchar(50),
    AcMastId varchar(50),
    EffectDt datetime,
    Amount decimal(18,2) DEFAULT 0
);

-- The users of the application, with the system each last logged in from.
CREATE TABLE AppUser (
    AppUserId varchar(50) NOT NULL PRIMARY KEY,
    R smallint NOT NULL DEFAULT 0,
    AppUserName varchar(100),
    LastLogSystem varchar(100)
);

-- Sub-accounts, standing instructions and reminders.
-- The salary of a customer pledged to an account: the pay demand (PaySalDmdMastId) of the
-- customer's employer that recovers it (SubAccountDS PledgeSalary).
CREATE TABLE PledgeSalary (
    PledgeSalaryId varchar(50) NOT NULL PRIMARY KEY,
    R smallint NOT NULL DEFAULT 0,
    T smallint NOT NULL DEFAULT 0,
    SlNo int NOT NULL DEFAULT 0,
    LocID varchar(50),
    EDt datetime,
    PhID varchar(50),
    TNo varchar(30) NOT NULL DEFAULT '',
    AcMastId varchar(50),
    PaySalDmdMastId varchar(50),
    Remark varchar(500)
);

-- The nominees of an account.
CREATE TABLE Nominee (
    NomineeId varchar(50) NOT NULL PRIMARY KEY,
    R smallint NOT NULL DEFAULT 0,
    T smallint NOT NULL DEFAULT 0,
    SlNo int NOT NULL DEFAULT 0,
    LocID varchar(50),
    EDt datetime,
    AcMastId varchar(50),
    Name varchar(200),
    RelationId varchar(50),
    BirthDt datetime
);

-- Balances taken over from an earlier book, by the account's code there (U_AcmastId, matched to
-- AcExtra.ExtCode) and number (U_Account).
CREATE TABLE Mig_Voucher (
    Mig_VoucherId varchar(50) NOT NULL PRIMARY KEY,
    U_AcmastId varchar(50),
    U_Account varchar(200),
    U_Name varchar(200),
    Dr decimal(18,2) DEFAULT 0,
    Cr decimal(18,2) DEFAULT 0
);

-- An account not taken over from an earlier book has a blank code there, so that the list of
-- balances not taken over (MidSubAc.getAcsubNonImportAmountList: U_AcmastId NOT IN the codes)
-- meets no NULL.
ALTER TABLE AcExtra ALTER COLUMN ExtCode SET DEFAULT '';

-- The staff accounts (#STAFFAC) with their customer.
CREATE VIEW StaffAll AS SELECT * FROM AcSubAll WHERE AcActId = '#STAFFAC';

-- Standing instructions (IsUserLevel 0) with the number, name and state of their debit and
-- credit accounts (the sub-account, else the ledger account) and their branch's prefix.
CREATE VIEW StInstAll AS
SELECT StInstMast.*, Dr.AcPfix AS DrAcPfix, Dr.Account AS DrAccount, Dr.ShortAc AS DrShortAc, Dr.Vcno AS DrVcno,
    Dr.Name AS DrName, Dr.AcParentName AS DrAcParentName, Dr.AcActId AS DrAcActId, coalesce(Dr.IsClosed, 0) AS DrIsClosed,
    Cr.AcPfix AS CrAcPfix, Cr.Account AS CrAccount, Cr.ShortAc AS CrShortAc, Cr.Vcno AS CrVcno,
    Cr.Name AS CrName, Cr.AcParentName AS CrAcParentName, Cr.AcActId AS CrAcActId, coalesce(Cr.IsClosed, 0) AS CrIsClosed,
    Loc.BrPfix
FROM StInstMast
    LEFT OUTER JOIN AcSub Dr ON Dr.AcMastId = coalesce(StInstMast.DrAcSubId, StInstMast.DrAcmastId)
    LEFT OUTER JOIN AcSub Cr ON Cr.AcMastId = coalesce(StInstMast.CrAcSubId, StInstMast.CrAcmastId)
    LEFT OUTER JOIN LocSec Loc ON Loc.LocSecId = StInstMast.LocID
WHERE StInstMast.R = 0 AND StInstMast.IsUserLevel = 0;

-- Reminders: the instructions for users (IsUserLevel 1).
CREATE VIEW RemindMastAll AS SELECT * FROM StInstMast WHERE R = 0 AND IsUserLevel = 1;

-- The reference tracks of the instructions summed per reference, branch, user, due date and
-- date: what came in (StiIn) and went out (StiOut); In - Out is still open.
CREATE VIEW StInstRefSum AS
SELECT StInstMastId, StIRefMastID, LocID, ToUserId, DueDt, Dt, sum(StiIn) AS StiIn, sum(StiOut) AS StiOut
FROM StIRefTrack
WHERE R = 0 AND T = 0
GROUP BY StInstMastId, StIRefMastID, LocID, ToUserId, DueDt, Dt;

-- Tables of other modules that deleting a transaction (GeneralMaintenance.deleteTran) clears
-- by BillMastId, as their DataSets define them (Mid.DS.AssetTranTables, StInstruTranTables,
-- SALTranTables); each is created here only where its module has not created it.
CREATE TABLE IF NOT EXISTS VoAssetExtra (
    VoAssetExtraId varchar(50) NOT NULL PRIMARY KEY,
    R smallint NOT NULL DEFAULT 0,
    T smallint NOT NULL DEFAULT 0,
    SlNo int NOT NULL DEFAULT 0,
    LocID varchar(50),
    EDt datetime,
    PhID varchar(50),
    TNo varchar(30) NOT NULL DEFAULT '',
    VoMastID varchar(50),
    BillMastId varchar(50),
    PartyMastId varchar(50),
    BillNo varchar(50),
    BillDt datetime,
    DeliveryDt datetime,
    ModeOfPay varchar(50),
    InstrumentNo varchar(50),
    PaymentDt datetime,
    AssetTrCode varchar(50),
    qty int,
    Amount decimal(18,2),
    TransferLocID varchar(50),
    TransRefNo varchar(50),
    DCNo varchar(50),
    DCDT datetime,
    DrCrNoteNo varchar(50),
    CarrierId varchar(50),
    TransportCmp varchar(200)
);

CREATE TABLE IF NOT EXISTS StinstTr (
    StinstTrId varchar(50) NOT NULL PRIMARY KEY,
    R smallint NOT NULL DEFAULT 0,
    T smallint NOT NULL DEFAULT 0,
    SlNo int NOT NULL DEFAULT 0,
    LocID varchar(50),
    EDt datetime,
    PhID varchar(50),
    TNo varchar(30) NOT NULL DEFAULT '',
    BillMastId varchar(50),
    Dt datetime,
    StiRemTrMastID varchar(50),
    StinstTrType int NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS VoSalDet (
    VoSalDetID varchar(50) NOT NULL PRIMARY KEY,
    R smallint NOT NULL DEFAULT 0,
    T smallint NOT NULL DEFAULT 0,
    SlNo int NOT NULL DEFAULT 0,
    LocID varchar(50) NOT NULL DEFAULT '',
    EDt datetime,
    PhID varchar(50),
    TNo varchar(30) NOT NULL DEFAULT '',
    VoMastId varchar(50),
    BillMastId varchar(50),
    SalElementId varchar(50),
    SecID varchar(50),
    Amount decimal(18,2) NOT NULL DEFAULT 0,
    Cr decimal(18,2) NOT NULL DEFAULT 0,
    Dr decimal(18,2) NOT NULL DEFAULT 0,
    PT int NOT NULL DEFAULT 0,
    AcMastID varchar(50),
    AcHeadID varchar(50),
    AcSubID varchar(50),
    Remark varchar(500),
    VoucherID varchar(50),
    PartyMastID varchar(50),
    isSalDeduction int
);

-- Vouchers: what entering, posting, listing and deleting a voucher
-- reads besides the voucher tables above; the GST of the charges; the cheque clearing totals
-- of the day end.

-- The GST of a charge on its Voucher line (ServiceTax.setVoucherGSTDataFromDetTable), half
-- state GST and half central GST.
ALTER TABLE Voucher ADD COLUMN SgstAmt decimal(18,2) DEFAULT 0;
ALTER TABLE Voucher ADD COLUMN CgstAmt decimal(18,2) DEFAULT 0;

-- The working dates of a location (BusinessRules.Loc): the day its books began, the day it last
-- began and ended.
ALTER TABLE LocSec ADD COLUMN IF NOT EXISTS BookBeginDT datetime;
ALTER TABLE LocSec ADD COLUMN IF NOT EXISTS DayBeginDt datetime;
ALTER TABLE LocSec ADD COLUMN IF NOT EXISTS DayEndDt datetime;

-- The name and address a voucher is made out to.
CREATE TABLE BillAdd (
    BillAddId varchar(50) NOT NULL PRIMARY KEY,
    R smallint NOT NULL DEFAULT 0,
    T smallint NOT NULL DEFAULT 0,
    LocID varchar(50),
    EDt datetime,
    BillMastId varchar(50),
    Name varchar(200),
    Address varchar(400),
    CarrierId varchar(50)
);

-- The voucher types (Type 1: #1 receipt, #2 payment, #7 adjustment, ...) and their sub-types
-- (Type 2, BillMast.VcTypeSubId, under VoucherBillTypeParentId): AskPayMode 1 where a voucher of
-- the sub-type is paid out at a counter after it is posted (T -1 until then), IsEnbPmode 1 where
-- the mode of payment is asked.
CREATE TABLE VoucherBillType (
    VoucherBillTypeId varchar(50) NOT NULL PRIMARY KEY,
    R smallint NOT NULL DEFAULT 0,
    T smallint NOT NULL DEFAULT 0,
    Type int NOT NULL DEFAULT 2,
    VoucherBillTypeParentId varchar(50),
    Name varchar(200),
    AskPayMode int NOT NULL DEFAULT 0,
    IsEnbPmode int NOT NULL DEFAULT 0
);

CREATE VIEW VoucherBillTypeGrp AS
SELECT * FROM VoucherBillType WHERE Type = 1;

-- An account that a voucher of report #VT24 closes when it has expired (Common.CFMast).
CREATE TABLE CfMast (
    CfMastId varchar(50) NOT NULL PRIMARY KEY,
    R smallint NOT NULL DEFAULT 0,
    T smallint NOT NULL DEFAULT 0,
    LocID varchar(50),
    EDt datetime,
    CfAcmastId varchar(50),
    IsClosed smallint NOT NULL DEFAULT 0
);

-- Tax: the tax group of an account (VoServTaxAc), the classes of the group in force from a date
-- per tax head (ItVatGrpDet: VatClassHeadId '#S' service tax, '#GSTW' GST) and location ('#ALL'
-- for every location), and the classes (VatClass) with their rate, their tax accounts and the
-- state they are for (none: every state). TaxAct: the tax codes of the charged accounts
-- (AcMast.TaxActId) that the GST returns group by.
CREATE TABLE VoServTaxAc (
    VoServTaxAcId varchar(50) NOT NULL PRIMARY KEY,
    R smallint NOT NULL DEFAULT 0,
    AcMastId varchar(50),
    ItVatGrpId varchar(50)
);

CREATE TABLE ItVatGrpDet (
    ItVatGrpDetId varchar(50) NOT NULL PRIMARY KEY,
    R smallint NOT NULL DEFAULT 0,
    T smallint NOT NULL DEFAULT 0,
    ItVatGrpId varchar(50),
    VatClassId varchar(50),
    VatClassHeadId varchar(50),
    WefDt datetime,
    LocId varchar(50)
);

CREATE TABLE VatClass (
    VatClassId varchar(50) NOT NULL PRIMARY KEY,
    R smallint NOT NULL DEFAULT 0,
    T smallint NOT NULL DEFAULT 0,
    Name varchar(200),
    VatParentId varchar(50),
    StateCode varchar(10),
    TaxRate decimal(18,2) DEFAULT 0,
    ETaxRate decimal(18,2) DEFAULT 0,
    HTaxRate decimal(18,2) DEFAULT 0,
    inputTaxAcmastid varchar(50),
    inputTaxAcSubid varchar(50),
    outputTaxAcmastid varchar(50),
    outputTaxAcsubid varchar(50)
);

CREATE TABLE TaxAct (
    TaxActId varchar(50) NOT NULL PRIMARY KEY,
    R smallint NOT NULL DEFAULT 0,
    TaxCode varchar(50),
    Name varchar(200)
);

-- An inventory bill (BillMastId) that refers to a voucher of the books (RefBillMastId).
CREATE TABLE InvAcRef (
    InvAcRefId varchar(50) NOT NULL PRIMARY KEY,
    R smallint NOT NULL DEFAULT 0,
    BillMastId varchar(50),
    RefBillMastId varchar(50),
    AcMastId varchar(50),
    Amount decimal(18,2) DEFAULT 0
);

-- The executions of a standing instruction's reference, by voucher (DS/StInstruTranTables.cs);
-- created here only where the standing instructions have not created it.
CREATE TABLE IF NOT EXISTS StiRefExe (
    StiRefExeId varchar(50) NOT NULL PRIMARY KEY,
    R int NOT NULL DEFAULT 0,
    T int NOT NULL DEFAULT 0,
    SlNo int NOT NULL DEFAULT 0,
    LocID varchar(50),
    EDt datetime,
    PhID varchar(50),
    TNo varchar(30),
    BillMastId varchar(50),
    StinstTrID varchar(50),
    StiReason varchar(400),
    StiSysError varchar(400),
    StiActiontype int,
    ToUserId varchar(50),
    StiRemTrMastID varchar(50),
    Remark varchar(400)
);

-- Cheque clearing (BIllsCollection.CcTrMast, CCClHouseMast): the clearing houses, the banks and
-- their branches (a member bank's OrgBrParentId is the branch it clears through) and the cheques
-- presented: inward (CCIN 1) or outward (CCIN 0), on Dt, realised on RealiseDt, through a house
-- or a member bank (OrgBrMastId), posted to an account.
CREATE TABLE CCClHouseMast (
    CCClHouseMastId varchar(50) NOT NULL PRIMARY KEY,
    R smallint NOT NULL DEFAULT 0,
    Name varchar(200),
    IsActive int NOT NULL DEFAULT 1
);

CREATE TABLE IF NOT EXISTS OrgBrMast (
    OrgBrMastId varchar(50) NOT NULL PRIMARY KEY,
    R smallint NOT NULL DEFAULT 0,
    Name varchar(200),
    OrgBrParentId varchar(50),
    VillageId varchar(50),
    EDt datetime
);

CREATE TABLE CCTrMast (
    CCTrMastId varchar(50) NOT NULL PRIMARY KEY,
    R smallint NOT NULL DEFAULT 0,
    T smallint NOT NULL DEFAULT 0,
    LocID varchar(50),
    EDt datetime,
    CCIN int NOT NULL DEFAULT 1,
    CCClHouseMastId varchar(50),
    OrgBrMastId varchar(50),
    Dt datetime,
    RealiseDt datetime,
    Amount decimal(18,2) DEFAULT 0,
    AcMastId varchar(50),
    AcHeadId varchar(50),
    AcSubId varchar(50)
);

-- Jobs of the loan, deposit and share status: voter lists, notices,
-- P20 returns, pass books and the miscellaneous annexures. Tables of other areas are created here
-- only where their area has not created them.

-- The day a location's books began (the cash-credit issues that make up a balance go back no
-- further).
ALTER TABLE LocSec ADD COLUMN IF NOT EXISTS BookBeginDT datetime;

-- The kind of a general master (#LANDTYPE, ...).
ALTER TABLE AllMast ADD COLUMN IF NOT EXISTS EntityId varchar(50);

-- The customers who hold an account jointly with its own customer.
CREATE TABLE IF NOT EXISTS AcMem (
    AcMemId varchar(50) NOT NULL PRIMARY KEY,
    R smallint NOT NULL DEFAULT 0,
    T smallint NOT NULL DEFAULT 0,
    LocID varchar(50),
    EDt datetime,
    TNo varchar(30) NOT NULL DEFAULT '',
    AcMastId varchar(50),
    PartyMastId varchar(50),
    DesignationId varchar(50)
);

-- The live loan masters.
CREATE VIEW Loan AS SELECT * FROM LoanMast WHERE R = 0;

-- The deposits pledged to a loan (AcMastId): the deposits whose master names the loan that
-- holds a lien on them (DepoMast.LnAcMastId).
CREATE VIEW PledgeDP AS
SELECT DepoMast.DepoMastId AS PledgeDPId, DepoMast.R, DepoMast.T, DepoMast.LnAcMastId AS AcMastId,
    DepoMast.AcParentId AS DpAcHeadId, DepoMast.AcMastId AS DpAcSubId, DepoMast.ReleaseDt
FROM DepoMast
WHERE DepoMast.LnAcMastId IS NOT NULL;

-- Vehicles and land pledged to a loan (AcMastId); the land's type is an AllMast of kind
-- #LANDTYPE.
CREATE TABLE IF NOT EXISTS PledgeVL (
    PledgeVLId varchar(50) NOT NULL PRIMARY KEY,
    R smallint NOT NULL DEFAULT 0,
    T smallint NOT NULL DEFAULT 0,
    LocID varchar(50),
    EDt datetime,
    AcMastId varchar(50),
    VehicleNo varchar(50),
    VehicleName varchar(200)
);

CREATE TABLE IF NOT EXISTS PledgeLand (
    PledgeLandId varchar(50) NOT NULL PRIMARY KEY,
    R smallint NOT NULL DEFAULT 0,
    T smallint NOT NULL DEFAULT 0,
    LocID varchar(50),
    EDt datetime,
    AcMastId varchar(50),
    LandTypeId varchar(50),
    VillageId varchar(50),
    SarveNo varchar(50),
    Theerve varchar(50),
    Extent varchar(50),
    LndOwner varchar(200),
    East varchar(200),
    West varchar(200),
    North varchar(200),
    South varchar(200),
    LandAmount decimal(18,2) DEFAULT 0,
    BldgAmount decimal(18,2) DEFAULT 0,
    Remark varchar(200)
);

-- The sureties of a loan (AcMastId): each stands by an account of theirs (AcSubId, usually
-- their share account); SurityViewAll adds that account's number, name and address.
CREATE TABLE IF NOT EXISTS Surity (
    SurityId varchar(50) NOT NULL PRIMARY KEY,
    R smallint NOT NULL DEFAULT 0,
    T smallint NOT NULL DEFAULT 0,
    LocID varchar(50),
    EDt datetime,
    TNo varchar(30) NOT NULL DEFAULT '',
    AcMastId varchar(50),
    AcSubId varchar(50)
);

CREATE VIEW SurityViewAll AS
SELECT Surity.SurityId, Surity.AcMastId, Surity.AcSubId, Sub.AcParentId AS SurityAcParentId, Hd.Account AS SurityAcParentName,
    Hd.Pfix AS SurityAcPfix, Sub.Account AS SurityAccount, Sub.PartyMastId AS SurityPartyMastId, Sub.salute, Sub.Name,
    Sub.Prelation, Sub.Pname, Sub.DoorNo, Sub.Add1, Sub.Add2, Sub.Add3, Sub.Post, Sub.PinCode, Sub.MobileNo
FROM Surity
    INNER JOIN AcMast Sub ON Sub.AcMastId = Surity.AcSubId
    LEFT OUTER JOIN AcMast Hd ON Hd.AcMastId = Sub.AcParentId
WHERE Surity.R = 0 AND Surity.T = 0;

-- A customer's addresses by category (AddCategoryId: home, office, ...), with the name its
-- letters are made out to; their local-language text by language (PartyAddressK). AddressAll
-- and AddressAllK hold the live ones. PartyAddK is the customer's own name and address in the
-- local language.
CREATE TABLE IF NOT EXISTS PartyAddress (
    AddressId varchar(50) NOT NULL PRIMARY KEY,
    R smallint NOT NULL DEFAULT 0,
    T smallint NOT NULL DEFAULT 0,
    LocID varchar(50),
    EDt datetime,
    PartyMastId varchar(50),
    AddCategoryId varchar(50),
    OrgSaluteId varchar(50),
    salute varchar(20),
    Name varchar(200),
    Prelation varchar(20),
    Pname varchar(200),
    DoorNo varchar(200),
    Add1 varchar(200),
    Add2 varchar(200),
    Add3 varchar(200),
    Post varchar(200),
    PinCode varchar(20),
    MobileNo varchar(50)
);

CREATE TABLE IF NOT EXISTS PartyAddressK (
    PartyAddressKId varchar(50) NOT NULL PRIMARY KEY,
    R smallint NOT NULL DEFAULT 0,
    AddressId varchar(50),
    Lang varchar(20),
    SaluteK varchar(50),
    NameK varchar(200),
    PNameK varchar(200),
    DoorNoK varchar(200),
    Add1K varchar(200),
    Add2K varchar(200),
    Add3K varchar(200),
    PostK varchar(200)
);

CREATE VIEW AddressAll AS
SELECT PartyAddress.*, OrgSalute.Name AS OrgSaluteName, OrgSalute.NameK AS OrgSaluteNameK
FROM PartyAddress
    LEFT OUTER JOIN AllMast OrgSalute ON OrgSalute.AllMastId = PartyAddress.OrgSaluteId
WHERE PartyAddress.R = 0;

CREATE VIEW AddressAllK AS SELECT * FROM PartyAddressK WHERE R = 0;

-- The local-language addresses by language (MidSubAcDB.getCommonddQueryByCondi).
CREATE VIEW AddressK AS SELECT * FROM PartyAddressK;

CREATE TABLE IF NOT EXISTS PartyAddK (
    PartyAddKId varchar(50) NOT NULL PRIMARY KEY,
    R smallint NOT NULL DEFAULT 0,
    PartyMastId varchar(50),
    Lang varchar(20),
    SaluteK varchar(50),
    NameK varchar(200),
    PNameK varchar(200),
    DoorNoK varchar(200),
    Add1K varchar(200),
    Add2K varchar(200),
    Add3K varchar(200),
    PostK varchar(200)
);

-- General body meetings (GBDt) and who attended them (IsPresent 1); GBAtndMastView holds the
-- live ones, a row per customer and meeting.
CREATE TABLE GBAtndMast (
    GBAtndMastId varchar(50) NOT NULL PRIMARY KEY,
    R smallint NOT NULL DEFAULT 0,
    T smallint NOT NULL DEFAULT 0,
    LocID varchar(50),
    EDt datetime,
    GBDt datetime,
    Remark varchar(200)
);

CREATE TABLE GBAtndDet (
    GBAtndDetId varchar(50) NOT NULL PRIMARY KEY,
    R smallint NOT NULL DEFAULT 0,
    GBAtndMastId varchar(50),
    PartyMastId varchar(50),
    IsPresent smallint NOT NULL DEFAULT 0
);

CREATE VIEW GBAtndMastView AS
SELECT GBAtndMast.GBAtndMastId, GBAtndMast.LocID, GBAtndMast.GBDt, GBAtndDet.GBAtndDetId, GBAtndDet.PartyMastId, GBAtndDet.IsPresent
FROM GBAtndMast
    INNER JOIN GBAtndDet ON GBAtndDet.GBAtndMastId = GBAtndMast.GBAtndMastId AND GBAtndDet.R = 0
WHERE GBAtndMast.R = 0 AND GBAtndMast.T = 0;

-- How far a pass book is printed: up to the date (Tdt), the last voucher line printed
-- (EndTranNo) and the page line it ended on (EndPBLine).
CREATE TABLE PBookTran (
    PBookTranId varchar(50) NOT NULL PRIMARY KEY,
    R smallint NOT NULL DEFAULT 0,
    T smallint NOT NULL DEFAULT 0,
    LocID varchar(50),
    EDt datetime,
    PhID varchar(50),
    UN varchar(50),
    TNo varchar(30) NOT NULL DEFAULT '',
    AcMastId varchar(50),
    AcHeadId varchar(50),
    AcSubId varchar(50),
    Tdt datetime,
    EndTranNo int DEFAULT 0,
    EndPBLine int DEFAULT 0
);

-- The posted voucher lines summed per ledger account, branch and day: Bal is Cr - Dr.
CREATE VIEW AcSum AS
SELECT AcMastId, LocID, SecID, Dt, sum(coalesce(Dr, 0)) AS Dr, sum(coalesce(Cr, 0)) AS Cr, sum(coalesce(Cr, 0) - coalesce(Dr, 0)) AS Bal
FROM Voucher
WHERE R = 0 AND T = 0
GROUP BY AcMastId, LocID, SecID, Dt;

-- The limits sanctioned to cash-credit loans (AcMastId), each in force from EffectDt;
-- LimitCCLDetAll holds the live ones.
CREATE TABLE IF NOT EXISTS LimitCCLDet (
    LimitCCLDetId varchar(50) NOT NULL PRIMARY KEY,
    R smallint NOT NULL DEFAULT 0,
    T smallint NOT NULL DEFAULT 0,
    LocID varchar(50),
    EDt datetime,
    TNo varchar(30) NOT NULL DEFAULT '',
    LimitCCLMastId varchar(50),
    AcMastId varchar(50),
    EffectDt datetime,
    Amount decimal(18,2) DEFAULT 0
);

CREATE VIEW LimitCCLDetAll AS SELECT * FROM LimitCCLDet WHERE R = 0 AND T = 0;

-- Trading (inventory): the items bought (VcTypeId #4, Dr) and sold (#3, Cr) per item, branch and
-- day, and the ledger account each item's purchases or sales go to.
CREATE TABLE IF NOT EXISTS Trig_DayItem (
    Trig_DayItemId varchar(50) NOT NULL PRIMARY KEY,
    ItMastId varchar(50),
    LocID varchar(50),
    Dt datetime,
    Dr decimal(18,2) DEFAULT 0,
    Cr decimal(18,2) DEFAULT 0
);

CREATE TABLE IF NOT EXISTS TradeItConfig (
    TradeItConfigId varchar(50) NOT NULL PRIMARY KEY,
    R smallint NOT NULL DEFAULT 0,
    ItMastId varchar(50),
    VcTypeId varchar(20),
    AcMastId varchar(50)
);

-- Automatic transactions: wallet and pigmy collection sets, salary
-- deductions, TDS on deposit interest.

-- Payments made through a digital channel (DS/DigiTranTables.cs): the voucher set posted for
-- one (BillMastId), found again by the channel's reference ExtCode; RevBillMastId the set that
-- reversed it.
CREATE TABLE DigiTran (
    DigiTranID varchar(50) NOT NULL PRIMARY KEY,
    R smallint NOT NULL DEFAULT 0,
    T smallint NOT NULL DEFAULT 0,
    SlNo int NOT NULL DEFAULT 0,
    LocId varchar(50),
    PhID varchar(50),
    PartyMastId varchar(50),
    OSId varchar(50),
    OSAccountNo varchar(50),
    SubscriptionId varchar(50),
    Amount decimal(18,2) DEFAULT 0,
    Dt datetime,
    Status varchar(50),
    ErrorCode varchar(50),
    OpRef varchar(100),
    RechargeTime datetime,
    VTxId varchar(100),
    AcSubId varchar(50),
    BillMastId varchar(50),
    RevBillMastId varchar(50),
    ExtCode varchar(100)
);

-- The counters an agent's terminal keeps (Common.ControlBs), as the day operations have them.
CREATE TABLE IF NOT EXISTS Control (
    ControlId varchar(50) NOT NULL PRIMARY KEY,
    LastNo decimal(18,0) DEFAULT 0
);

-- The data a salary-deduction transaction was built from (PaySalTrDB.post), kept as XML per
-- transaction (FactId its BillMastId).
CREATE TABLE XMLlog (
    XMLlogID varchar(50) NOT NULL PRIMARY KEY,
    R smallint NOT NULL DEFAULT 0,
    T smallint NOT NULL DEFAULT 0,
    LocID varchar(50),
    EDt datetime,
    CDT datetime DEFAULT getdate(),
    PhID varchar(50),
    TNo varchar(30),
    FactId varchar(50),
    FactTblName varchar(50),
    Mid varchar(50),
    UcId varchar(50),
    Aid varchar(50),
    Ap varchar(50),
    UN varchar(50),
    Uc varchar(50),
    Bid varchar(50),
    OID varchar(50),
    XmlDs text
);

-- The pay organisation's departments, sub-departments and designations of its employees; the
-- column (AllMast) a demand element is printed under, and the order of the elements.
CREATE TABLE PayDepartMent (
    PayDepartMentId varchar(50) NOT NULL PRIMARY KEY,
    R smallint NOT NULL DEFAULT 0,
    Name varchar(200),
    PayDeptOrder int DEFAULT 0
);

CREATE TABLE PaySubDepartMent (
    PaySubDepartMentId varchar(50) NOT NULL PRIMARY KEY,
    R smallint NOT NULL DEFAULT 0,
    Name varchar(200),
    PaySubDeptOrder int DEFAULT 0
);

CREATE TABLE Designation (
    DesignationId varchar(50) NOT NULL PRIMARY KEY,
    R smallint NOT NULL DEFAULT 0,
    Name varchar(200)
);

ALTER TABLE PaySalDmdMast ADD COLUMN PMFieldType int DEFAULT 0;
ALTER TABLE PaySalDmdMast ADD COLUMN PMFieldName varchar(50);
ALTER TABLE PaySalDmdDet ADD COLUMN PaySalDmdColId varchar(50);
ALTER TABLE PaySalDmdDet ADD COLUMN PrintOrder int DEFAULT 0;
ALTER TABLE PayOrgEmp ADD COLUMN MetalNo varchar(50);

-- TDS: the rate of a TDS class for a customer without a PAN (VatClass.NPTaxRate); the tax group
-- (ItVatGrpId) of the interest paid on the deposits of a head (VoTDSAC: AcMastId the interest
-- account, AcHeadId the deposit head); the interest and TDS of a deposit brought in when a
-- branch's books began (VoTDSOP).
ALTER TABLE VatClass ADD COLUMN NPTaxRate decimal(18,2) DEFAULT 0;

-- The customer a customer's TDS is counted under (a minor's guardian, a joint holder's first).
ALTER TABLE PartyMast ADD COLUMN IF NOT EXISTS PriPartyMastId varchar(50);

CREATE TABLE VoTDSAC (
    VoTDSACId varchar(50) NOT NULL PRIMARY KEY,
    R smallint NOT NULL DEFAULT 0,
    AcMastId varchar(50),
    AcHeadId varchar(50),
    ItVatGrpId varchar(50),
    EffectDt datetime
);

CREATE TABLE VoTDSOP (
    VoTDSOPId varchar(50) NOT NULL PRIMARY KEY,
    R smallint NOT NULL DEFAULT 0,
    LocId varchar(50),
    PartyMastId varchar(50),
    AcParentId varchar(50),
    AcMastId varchar(50),
    OpTDSInt decimal(18,2) DEFAULT 0,
    OpTDS decimal(18,2) DEFAULT 0
);

-- The posted TDS lines with their voucher (date, number) and the deposit and its customer.
CREATE VIEW VoTDS AS
SELECT VoTDSDet.VoTDSDetId, VoTDSDet.VoMastId, VoTDSDet.BillMastId, VoTDSDet.AcMastId, VoTDSDet.AcHeadId,
    VoTDSDet.AcSubId, VoTDSDet.ItVatGrpId, ISNULL(VoTDSDet.TdsDr, 0) AS TdsDr, ISNULL(VoTDSDet.TdsCr, 0) AS TdsCr,
    VoTDSDet.OpDrCr, VoTDSDet.CurDrCr, VoTDSDet.Rate, VoTDSDet.LocID,
    ISNULL(VoTDSDet.PartyMastId, Sub.PartyMastId) AS PartyMastId, Sub.PartyMastId AS PriPartyMastId,
    Sub.Account, Sub.Name, Sub.Prelation,
    BillMast.Dt, BillMast.Pfix, BillMast.VcNo, BillMast.Sfix, BillMast.BillNo, BillMast.MID, BillMast.VoFormType
FROM VoTDSDet
    INNER JOIN BillMast ON BillMast.BillMastId = VoTDSDet.BillMastId AND BillMast.R = 0 AND BillMast.T = 0
    LEFT OUTER JOIN AcMast Sub ON Sub.AcMastId = VoTDSDet.AcSubId
WHERE VoTDSDet.R = 0;

-- The posted lines of the accounts that TDS is counted on (VoTDSAC): the interest paid to a
-- deposit of a linked head.
CREATE VIEW VoTDSLinked AS
SELECT Voucher.VoucherId, Voucher.BillMastId, Voucher.AcMastId, Voucher.AcHeadId, Voucher.AcSubId,
    ISNULL(Voucher.Dr, 0) AS Dr, ISNULL(Voucher.Cr, 0) AS Cr, BillMast.Dt, Voucher.LocID
FROM Voucher
    INNER JOIN BillMast ON BillMast.BillMastId = Voucher.BillMastId AND BillMast.R = 0 AND BillMast.T = 0
    INNER JOIN VoTDSAC ON VoTDSAC.AcMastId = Voucher.AcMastId AND VoTDSAC.AcHeadId = Voucher.AcHeadId AND VoTDSAC.R = 0
WHERE Voucher.R = 0 AND Voucher.T = 0;

-- The deposit masters, as the TDS statement reads them; the same view as the day operations'
-- (the PDA lists), made here too where theirs is not.
CREATE OR REPLACE VIEW Deposit AS SELECT * FROM DepoMast;

-- Reports: the final accounts, the BDP formats and the RBI returns.

-- Stock valued by hand (Common.Stock, BusinessRules.FinalAc): the value of the stock of an
-- account at a branch and section as counted on a date.
CREATE TABLE ManualStock (
    ManualStockId varchar(50) NOT NULL PRIMARY KEY,
    R smallint NOT NULL DEFAULT 0,
    AcMastId varchar(50),
    LocId varchar(50),
    SecId varchar(50),
    Dt datetime,
    Amount decimal(18,2) NOT NULL DEFAULT 0
);

-- Inventory items and their stock lines (Common.InvStockReport): Dr the value taken into stock,
-- Cr the value issued out of it; AcMastId the stock account of the item.
CREATE TABLE ItMast (
    ItMastId varchar(50) NOT NULL PRIMARY KEY,
    R smallint NOT NULL DEFAULT 0,
    ItName varchar(200),
    ItNameK varchar(200),
    AcMastId varchar(50)
);

CREATE TABLE ItTran (
    ItTranId varchar(50) NOT NULL PRIMARY KEY,
    R smallint NOT NULL DEFAULT 0,
    T smallint NOT NULL DEFAULT 0,
    ItMastId varchar(50),
    BillMastId varchar(50),
    LocID varchar(50),
    SecID varchar(50),
    Dt datetime,
    Qty decimal(18,3) NOT NULL DEFAULT 0,
    Dr decimal(18,2) NOT NULL DEFAULT 0,
    Cr decimal(18,2) NOT NULL DEFAULT 0
);

-- The priority type of a loan (LnDcB); Form IX sums the balances of the loans of type 0.
ALTER TABLE LoanMast ADD COLUMN IF NOT EXISTS LnPriorityType smallint NOT NULL DEFAULT 0;

-- Voucher workflows: bills and cheque collection, bank and branch
-- reconciliation, money transfers, budgets, the core import.

-- A bill or cheque sent for collection (DS/BcTranTables.cs): its closure (BcExtra: the proceeds
-- and the accounts they go to), its track (BcTrack: sent, realised or returned) and the charges
-- taken on it.
CREATE TABLE BcExtra (
    BcExtraId varchar(50) NOT NULL PRIMARY KEY,
    R int NOT NULL DEFAULT 0,
    T int NOT NULL DEFAULT 0,
    SlNo int NOT NULL DEFAULT 0,
    LocID varchar(50),
    EDt datetime,
    PhID varchar(50),
    TNo varchar(30) NOT NULL DEFAULT '',
    BillMastId varchar(50),
    BillDate datetime,
    ProceedsAmount int,
    IsFormReceived int,
    DrawnOn varchar(200),
    AcSubIdCr varchar(50),
    InstrumentTypeCr varchar(50),
    InstrumentNoCr varchar(50),
    InstrumentNoDr varchar(50),
    AcMastIdCr varchar(50),
    AcHeadIdCr varchar(50),
    AcHeadIdDr varchar(50),
    AcSubIdDr varchar(50),
    InstrumentTypeDr varchar(50),
    ClosureType int,
    AcMastIdDr varchar(50),
    BcMastId varchar(50),
    BillTypeID varchar(50),
    TotalUtilisation decimal(18,2),
    TotalProceeds decimal(18,2),
    CrVoMastId varchar(50),
    DrVoMastId varchar(50)
);

CREATE TABLE BcTrack (
    BcTrackId varchar(50) NOT NULL PRIMARY KEY,
    R int NOT NULL DEFAULT 0,
    T int NOT NULL DEFAULT 0,
    SlNo int NOT NULL DEFAULT 0,
    LocID varchar(50),
    EDt datetime,
    PhID varchar(50),
    TNo varchar(30) NOT NULL DEFAULT '',
    BillMastId varchar(50),
    Dt datetime,
    RealisationDT datetime,
    BcMastFactId varchar(50),
    CrAcMastId varchar(50),
    CrAcHeadId varchar(50),
    CrAcSubId varchar(50),
    DrAcMastId varchar(50),
    DrAcHeadId varchar(50),
    DrAcSubId varchar(50),
    VcTypeSubId varchar(50),
    SecId varchar(50),
    ReturnID varchar(50),
    BCBaseId varchar(50),
    VcTypeId varchar(50),
    BcMastId varchar(50),
    BcParentId varchar(50),
    ReturnReason varchar(200),
    ActionType int,
    BCOUT int,
    BCIN int,
    Remark varchar(200)
);

CREATE TABLE BcProcedingCharge (
    BcProcedingChargeId varchar(50) NOT NULL PRIMARY KEY,
    R int NOT NULL DEFAULT 0,
    T int NOT NULL DEFAULT 0,
    SlNo int NOT NULL DEFAULT 0,
    LocID varchar(50),
    EDt datetime,
    PhID varchar(50),
    TNo varchar(30) NOT NULL DEFAULT '',
    BillMastId varchar(50),
    BcChargeMastID varchar(50),
    Amount decimal(18,2)
);

-- The charges of a collected bill or cheque (DS/BcTranTables.cs and DS/CCTranTables.cs alike).
CREATE TABLE BcUtilisationCharge (
    BcUtilisationChargeId varchar(50) NOT NULL PRIMARY KEY,
    R int NOT NULL DEFAULT 0,
    T int NOT NULL DEFAULT 0,
    SlNo int NOT NULL DEFAULT 0,
    LocID varchar(50),
    EDt datetime,
    PhID varchar(50),
    TNo varchar(30) NOT NULL DEFAULT '',
    BillMastId varchar(50),
    BcChargeMastID varchar(50),
    Amount decimal(18,2),
    AcMastID varchar(50),
    AcHeadId varchar(50),
    AcSubId varchar(50),
    BcMastId varchar(50),
    VoMastId varchar(50)
);

-- A cheque collected (DS/CCTranTables.cs): the clearing bill it went in (CCClBillAdd, clTrType
-- not 0), its track (CCTrack: sent, realised or returned; CCBaseId the cheque) and its closure.
CREATE TABLE CCClBillAdd (
    CCClBillAddId varchar(50) NOT NULL PRIMARY KEY,
    R int NOT NULL DEFAULT 0,
    T int NOT NULL DEFAULT 0,
    SlNo int NOT NULL DEFAULT 0,
    LocID varchar(50),
    EDt datetime,
    PhID varchar(50),
    TNo varchar(30) NOT NULL DEFAULT '',
    BillMastId varchar(50),
    BID varchar(50),
    clTrType int,
    Dt datetime,
    Totamt decimal(18,2),
    Remark varchar(200),
    SecID varchar(50)
);

CREATE TABLE CCTrack (
    CcTrackId varchar(50) NOT NULL PRIMARY KEY,
    R int NOT NULL DEFAULT 0,
    T int NOT NULL DEFAULT 0,
    SlNo int NOT NULL DEFAULT 0,
    LOCID varchar(50),
    EDT datetime,
    PHID varchar(50),
    Tno varchar(30) NOT NULL DEFAULT '',
    SEcID varchar(50),
    BillMastID varchar(50),
    ActionType int,
    Amount decimal(18,2),
    BID varchar(50),
    CCBaseId varchar(50),
    CCIN int,
    CCMastFactID varchar(50),
    CCMastId varchar(50),
    ccOut int,
    CcParentId varchar(50),
    CCReturnId varchar(50),
    CCRmpModeId varchar(50),
    CCTrId varchar(50),
    Commission decimal(18,2),
    CrAcHeadId varchar(50),
    CrAcMastID varchar(50),
    CrAcSubId varchar(50),
    Tax decimal(18,2),
    NetAmount decimal(18,2),
    DDPOCQNo varchar(50),
    DrAcHeadID varchar(50),
    DrAcMastId varchar(50),
    DrAcSubId varchar(50),
    DrawnOn varchar(200),
    dt datetime,
    DDPOCQDt datetime,
    Oc decimal(18,2),
    OrgBrMastToId varchar(50),
    Postage decimal(18,2),
    TaxRate decimal(18,2),
    RealisationDt datetime,
    Remark varchar(200),
    ReturnReason varchar(200),
    vctypeId varchar(50),
    VcTypeSubId varchar(50)
);

CREATE TABLE CCBillExtra (
    CCBillExtraId varchar(50) NOT NULL PRIMARY KEY,
    R int NOT NULL DEFAULT 0,
    T int NOT NULL DEFAULT 0,
    SlNo int NOT NULL DEFAULT 0,
    LocID varchar(50),
    EDt datetime,
    PhID varchar(50),
    TNo varchar(30) NOT NULL DEFAULT '',
    BillMastId varchar(50),
    TotalCharges decimal(18,2),
    IncludeRemittance int,
    DrawnOn varchar(200),
    AcSubIdCr varchar(50),
    ModeOfAdjType varchar(50),
    DDPOCqNo varchar(50),
    DDPOCqDt datetime,
    AcMastIdCr varchar(50),
    AcHeadIdCr varchar(50),
    AcHeadIdDr varchar(50),
    AcSubIdDr varchar(50),
    AcMastIdDr varchar(50),
    CcMastId varchar(50),
    CrVoMastId varchar(50),
    DrVoMastId varchar(50),
    Amount decimal(18,2),
    NetAmount decimal(18,2),
    LocIdDR varchar(50),
    LocIdCR varchar(50)
);

-- Bank reconciliation (Mid.BkReconcile): the ledger heads of the voucher lines and the accounts
-- that describe a line, as the lists read them.
CREATE VIEW AcHead AS SELECT * FROM AcMast WHERE Type = 2;
CREATE VIEW DescAcMast AS SELECT * FROM AcMast;

-- The prefix of a voucher type or sub-type, and of a general master, that the lists show.
ALTER TABLE VoucherBillType ADD COLUMN IF NOT EXISTS Pfix varchar(20);
CREATE OR REPLACE VIEW VoucherBillTypeGrp AS SELECT * FROM VoucherBillType WHERE Type = 1;
ALTER TABLE AllMast ADD COLUMN IF NOT EXISTS Pfix varchar(20);

-- Branch reconciliation (Mid.BReconcilTran, VoucherBReconcilMidWF). A voucher line on a branch
-- or head-office account carries a BrVoDet row: posted at TrLocId for ConnectLocId, of a kind
-- (BrVoType, BranchVoType): 0 the origin of a transfer, 1 a pending entry that the connected
-- branch made before it had the origin, 2 the entry that answers an origin. BrVoCon links two
-- such lines (FBrVoDetId, TBrVoDetId) once they are reconciled.
CREATE TABLE BranchVoType (
    IntCode int NOT NULL PRIMARY KEY,
    BrVoTypeName varchar(100)
);
INSERT INTO BranchVoType (IntCode, BrVoTypeName) VALUES (0, 'Origin'), (1, 'Pending'), (2, 'Reconciliation');

-- How the money went between the offices (BrVoDet.TranModeType).
CREATE TABLE HoBranchTranMode (
    IntCode int NOT NULL PRIMARY KEY,
    BrTranModeName varchar(100)
);

CREATE TABLE BrVoCon (
    BrVoConID varchar(50) NOT NULL PRIMARY KEY,
    R int NOT NULL DEFAULT 0,
    T int NOT NULL DEFAULT 0,
    SlNo int NOT NULL DEFAULT 0,
    LocID varchar(50),
    EDt datetime,
    PhID varchar(50),
    TNo varchar(30) NOT NULL DEFAULT '',
    BillMastId varchar(50),
    VoMastId varchar(50),
    FBrVoDetId varchar(50),
    TBrVoDetId varchar(50),
    Dr decimal(18,2),
    Cr decimal(18,2),
    IsClosed int
);

-- The branch lines of posted vouchers that no live BrVoCon has reconciled yet, with their
-- voucher's number: the origins (BrReconsilTrans) and the pending entries (BrPendingTrans).
CREATE VIEW BrOpenLines AS
SELECT D.*, B.Pfix, B.VcNo, B.Sfix, B.BillNo
FROM BrVoDet D
    INNER JOIN BillMast B ON B.BillMastId = D.BillMastId AND B.R = 0 AND B.T = 0
WHERE D.R = 0 AND D.T = 0
    AND NOT EXISTS (SELECT 1 FROM BrVoCon C WHERE C.R = 0 AND (C.FBrVoDetId = D.BrVoDetId OR C.TBrVoDetId = D.BrVoDetId));
CREATE VIEW BrReconsilTrans AS SELECT * FROM BrOpenLines WHERE BrVoType = 0;
CREATE VIEW BrPendingTrans AS SELECT * FROM BrOpenLines WHERE BrVoType = 1;

-- Whether a branch keeps its accounts in a core banking system (CoreImport).
ALTER TABLE LocSec ADD COLUMN IF NOT EXISTS IsCore int DEFAULT 0;

-- Money transfers with the sub-type of their voucher (MTMast.getMTMastAllList).
CREATE VIEW MTMastAll AS
SELECT MTMast.*, BillMast.VcTypeSubId
FROM MTMast
    LEFT OUTER JOIN BillMast ON BillMast.BillMastId = MTMast.BillMastId
WHERE MTMast.R = 0;

-- Budgets with their lines and the report format (RepDet) each budget is for.
CREATE VIEW BudgetViewAll AS
SELECT BudgetMast.BudgetMastID, BudgetMast.LocID, BudgetMast.RepDetId, BudgetMast.TotAmount,
    BudgetMast.YearStartDt, BudgetMast.YearEndDt, BudgetDet.BudgetDetID, BudgetDet.Dt, BudgetDet.Amount,
    RepDet.RepMastID
FROM BudgetMast
    INNER JOIN BudgetDet ON BudgetDet.BudgetMastId = BudgetMast.BudgetMastID AND BudgetDet.R = 0
    LEFT OUTER JOIN RepDet ON RepDet.RepDetID = BudgetMast.RepDetId
WHERE BudgetMast.R = 0;

-- Standing-instruction execution (StInstTran, ReminderTran): the names of what was done with an
-- instruction (StiRefExe.StiActiontype), a coded list of PLCodeMast.
CREATE VIEW StInstStatus AS SELECT IntCode, PlCodeName FROM PLCodeMast WHERE R = 0 AND PLEntityId = '#STINSTSTATUS';

-- The tables whose references to a master entry (caste, designation, area, village, land type,
-- relation, carrier, document, machine, qualification) a reference change
-- (SubAcMaintenance.changeCustomerAllmastReference) or a merge (MIScClass.mergeMastId) rewrites;
-- the members of a group (PartyMem, PDAUpDnDB), the land and crops pledged or owned by survey
-- number (MidSubAcDB).
CREATE TABLE PartyMem (PartyMemId varchar(50) NOT NULL PRIMARY KEY, R smallint NOT NULL DEFAULT 0, EDt datetime,
    Code varchar(50), Name varchar(200), CasteId varchar(50), DesignationId varchar(50));
CREATE TABLE PayOrgMast (PayOrgMastId varchar(50) NOT NULL PRIMARY KEY, R smallint NOT NULL DEFAULT 0, EDt datetime,
    DesignationId varchar(50), AreaId varchar(50), VillageId varchar(50));
CREATE TABLE PartyLand (PartyLandId varchar(50) NOT NULL PRIMARY KEY, R smallint NOT NULL DEFAULT 0, T smallint NOT NULL DEFAULT 0, EDt datetime,
    PartyMastId varchar(50), SarveNo varchar(50), VillageId varchar(50), LandTypeId varchar(50));
CREATE TABLE PledgeCrop (PledgeCropId varchar(50) NOT NULL PRIMARY KEY, R smallint NOT NULL DEFAULT 0, T smallint NOT NULL DEFAULT 0,
    AcMastId varchar(50), SarveNo varchar(50));
CREATE TABLE PartyMastTemple (PartyMastTempleId varchar(50) NOT NULL PRIMARY KEY, R smallint NOT NULL DEFAULT 0, EDt datetime, VillageId varchar(50));
CREATE TABLE AddressTemple (AddressTempleId varchar(50) NOT NULL PRIMARY KEY, R smallint NOT NULL DEFAULT 0, EDt datetime, VillageId varchar(50));
CREATE TABLE PartyMachine (PartyMachineId varchar(50) NOT NULL PRIMARY KEY, R smallint NOT NULL DEFAULT 0, MachItemId varchar(50));
CREATE TABLE PartyExtra (PartyExtraId varchar(50) NOT NULL PRIMARY KEY, R smallint NOT NULL DEFAULT 0, EduId varchar(50));
CREATE TABLE InsuNominee (InsuNomineeId varchar(50) NOT NULL PRIMARY KEY, R smallint NOT NULL DEFAULT 0, RelationId varchar(50));
CREATE TABLE InsuMem (InsuMemId varchar(50) NOT NULL PRIMARY KEY, R smallint NOT NULL DEFAULT 0, RelationId varchar(50));
CREATE TABLE QuotAdd (QuotAddId varchar(50) NOT NULL PRIMARY KEY, R smallint NOT NULL DEFAULT 0, CarrierId varchar(50));
CREATE TABLE MandiAdd (MandiAddId varchar(50) NOT NULL PRIMARY KEY, R smallint NOT NULL DEFAULT 0, CarrierId varchar(50));
CREATE TABLE POAdd (POAddId varchar(50) NOT NULL PRIMARY KEY, R smallint NOT NULL DEFAULT 0, CarrierId varchar(50));
CREATE TABLE GoodsAdd (GoodsAddId varchar(50) NOT NULL PRIMARY KEY, R smallint NOT NULL DEFAULT 0, CarrierId varchar(50));
CREATE TABLE DOAdd (DOAddId varchar(50) NOT NULL PRIMARY KEY, R smallint NOT NULL DEFAULT 0, CarrierId varchar(50));
CREATE TABLE PlaceMast (PlaceMastId varchar(50) NOT NULL PRIMARY KEY, R smallint NOT NULL DEFAULT 0, EDt datetime);
CREATE TABLE DocRefMast (DocRefMastId varchar(50) NOT NULL PRIMARY KEY, R smallint NOT NULL DEFAULT 0, DocMastId varchar(50));
CREATE TABLE DocRefDet (DocRefDetId varchar(50) NOT NULL PRIMARY KEY, R smallint NOT NULL DEFAULT 0, DocMastId varchar(50));
CREATE TABLE DocTr (DocTrId varchar(50) NOT NULL PRIMARY KEY, R smallint NOT NULL DEFAULT 0, DocMastId varchar(50));
CREATE TABLE DocTrDet (DocTrDetId varchar(50) NOT NULL PRIMARY KEY, R smallint NOT NULL DEFAULT 0, DocMastId varchar(50));
CREATE TABLE CqOpMast (CqOpMastId varchar(50) NOT NULL PRIMARY KEY, R smallint NOT NULL DEFAULT 0, DocMastId varchar(50));
CREATE TABLE CQTr (CQTrId varchar(50) NOT NULL PRIMARY KEY, R smallint NOT NULL DEFAULT 0, DocMastId varchar(50));
