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
