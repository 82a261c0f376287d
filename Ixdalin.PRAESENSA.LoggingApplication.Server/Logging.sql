-- Schema of the logging database (Logging.mdb), read by the logging server at its first start
-- to make the database file. Column types follow the column definitions of the server.
-- The rows below are the ones the server updates but never inserts:
--   Logging Expiration: one row per event group in the order fault, general, call
--     (1 year, overflow file on; the ? is the default overflow folder, given by the server);
--   Security: row 0 the logging server (user admin, password admin, stored as its SHA-1 bytes),
--     row 1 the system controller and logging viewers (user logging, password logging, encoded),
--     the credentials of the Open Interface stand-in controller's data file (stubs/OiController);
--   Database Version: 1.1.

CREATE TABLE [Fault Events] (
    [System Name] NVARCHAR(50) NOT NULL,
    [Status] NVARCHAR(50) NOT NULL,
    [Event Type] NVARCHAR(100) NOT NULL,
    [Event Time] DATETIME NOT NULL,
    [Event Originator] NVARCHAR(50),
    [Acknowledge Time] DATETIME,
    [Acknowledge Originator] NVARCHAR(50),
    [Resolve Time] DATETIME,
    [Resolve Originator] NVARCHAR(50),
    [Reset Time] DATETIME,
    [Reset Originator] NVARCHAR(50),
    [Extra Information] MEMO,
    [ID] INT NOT NULL,
    [Updated] BIT,
    PRIMARY KEY ([System Name], [Event Time], [ID]));

CREATE TABLE [General Events] (
    [System Name] NVARCHAR(50) NOT NULL,
    [Event Type] NVARCHAR(80) NOT NULL,
    [Event Time] DATETIME NOT NULL,
    [Event Originator] NVARCHAR(50),
    [Extra Information] MEMO,
    [ID] INT NOT NULL,
    PRIMARY KEY ([System Name], [Event Time], [ID]));

CREATE TABLE [Call Events] (
    [System Name] NVARCHAR(50) NOT NULL,
    [Event Type] NVARCHAR(80) NOT NULL,
    [CallID] INT,
    [Event Time] DATETIME NOT NULL,
    [Event Originator] NVARCHAR(50),
    [Extra Information] MEMO,
    [ID] INT NOT NULL,
    PRIMARY KEY ([System Name], [Event Time], [ID]));

CREATE TABLE [Logging Expiration] (
    [Event Period] INT NOT NULL,
    [Event Period Unit] INT NOT NULL,
    [Event Overflow File] BIT NOT NULL,
    [Overflow File Folder] NVARCHAR(128) NOT NULL,
    [Overflow File Critical Size] INT NOT NULL,
    [ID] INT NOT NULL PRIMARY KEY);

CREATE TABLE [Security] (
    [User Name] NVARCHAR(32),
    [Password] NVARCHAR(128),
    [ID] INT NOT NULL PRIMARY KEY);

CREATE TABLE [Connections] (
    [Enabled] BIT NOT NULL,
    [System Name] NVARCHAR(50) NOT NULL PRIMARY KEY,
    [Address] NVARCHAR(255) NOT NULL);

CREATE TABLE [Database Version] (
    [Database Version] NVARCHAR(10) NOT NULL);

INSERT INTO [Logging Expiration] VALUES (1, 0, 1, ?, 1000, 0);
INSERT INTO [Logging Expiration] VALUES (1, 0, 1, ?, 1000, 1);
INSERT INTO [Logging Expiration] VALUES (1, 0, 1, ?, 1000, 2);
INSERT INTO [Security] VALUES ('admin', char(208,51,226,42,227,72,174,181,102,15,194,20,10,236,53,133,12,77,169,151), 0);
INSERT INTO [Security] VALUES ('logging', char(216,32,221,32,204,32,203,32,206,32,215,32,200,32), 1);
INSERT INTO [Database Version] VALUES ('1.1');
