-- Database of the award register (SQLite, standing in for SQL Server): the tables that the
-- program reads and writes, and the reference rows that no screen of the program can add.
CREATE TABLE M_TerVid (M_TerVidID int PRIMARY KEY, Name nvarchar(100));
CREATE TABLE M_Territory (M_TerritoryID uniqueidentifier PRIMARY KEY, ParentID uniqueidentifier, IsMainTer bit NOT NULL DEFAULT 0,
  Name_Ip nvarchar(250), Name_Dp nvarchar(250), OKATO nvarchar(20), [Order] int, M_TerVidID int NOT NULL);
CREATE TABLE M_SferaDeyat (M_SferaDeyatID int PRIMARY KEY, Name nvarchar(250));
CREATE TABLE O_Factory (O_FactoryID uniqueidentifier PRIMARY KEY, Name nvarchar(500), M_TerritoryID uniqueidentifier NOT NULL,
  M_SferaDeyatID int NOT NULL);
CREATE TABLE M_NagrVid (M_NagrVidID int PRIMARY KEY, Name nvarchar(250));
CREATE TABLE M_NagrKat (M_NagrKatID int PRIMARY KEY, Name nvarchar(250));
CREATE TABLE M_NagrVidRealiz (M_NagrVidRealizID int PRIMARY KEY, Name nvarchar(250));
CREATE TABLE M_NagrUch (M_NagrUchID int PRIMARY KEY, M_NagrVidID int NOT NULL, IsUch bit NOT NULL DEFAULT 0, Name nvarchar(250));
CREATE TABLE M_Nagr (M_NagrID int PRIMARY KEY, Name nvarchar(500), Cod nvarchar(50), M_NagrUchID int NOT NULL, M_NagrKatID int NOT NULL,
  M_NagrVidID int NOT NULL, M_NagrVidRealizID int NOT NULL);
CREATE TABLE M_PointMarshrut (M_PointMarshrutID integer PRIMARY KEY AUTOINCREMENT, M_NagrVidID int NOT NULL,
  PointGroupNumber int NOT NULL, Name nvarchar(250));
CREATE TABLE M_OrgPower (M_OrgPowerID int PRIMARY KEY, Name nvarchar(250));
CREATE TABLE M_MunObr (M_MunObrID uniqueidentifier PRIMARY KEY, IDParent uniqueidentifier, Name nvarchar(250), CountPeople int, [Order] int);
CREATE TABLE O_Client (Client_RID uniqueidentifier PRIMARY KEY, FstName nvarchar(100), Name nvarchar(100), SecName nvarchar(100),
  Birthday datetime, M_TerritoryID uniqueidentifier);
CREATE TABLE O_Uchkarta (O_UchKartaID uniqueidentifier PRIMARY KEY, Client_Rid uniqueidentifier NOT NULL, M_NagrID int NOT NULL,
  DateUkaz datetime, NumUkaz nvarchar(50), O_FactoryID uniqueidentifier, M_OrgPowerID int, IsRuk bit NOT NULL DEFAULT 0,
  Otkaz bit NOT NULL DEFAULT 0);
CREATE TABLE O_Representation (O_RepresentationID uniqueidentifier PRIMARY KEY, Client_Rid uniqueidentifier NOT NULL,
  O_FactoryID uniqueidentifier);
CREATE TABLE O_RepresentationPoint (O_RepresentationPointID uniqueidentifier PRIMARY KEY, O_RepresentationID uniqueidentifier NOT NULL);

INSERT INTO M_TerVid VALUES (1, 'Субъект'), (2, 'Район');
INSERT INTO M_Territory (M_TerritoryID, ParentID, IsMainTer, Name_Ip, Name_Dp, [Order], M_TerVidID)
  VALUES ('5e0b8a1c-3f6d-4b4a-9c2e-7d1f00000001', NULL, 1, 'Область', 'Области', 0, 1);
INSERT INTO M_SferaDeyat VALUES (1, 'Другие');
INSERT INTO M_NagrVid VALUES (1, 'Государственные награды'), (2, 'Ведомственные награды'), (3, 'Региональные награды');
INSERT INTO M_NagrUch VALUES (1, 1, 1, 'Президент Российской Федерации'), (2, 2, 1, 'Министерства и ведомства'), (3, 3, 1, 'Губернатор');
INSERT INTO M_NagrKat VALUES (1, 'Ордена'), (2, 'Медали'), (3, 'Почетные звания'), (4, 'Грамоты');
INSERT INTO M_NagrVidRealiz VALUES (1, 'Вручение');
INSERT INTO M_OrgPower VALUES (1, 'Министерство образования'), (2, 'Министерство здравоохранения');
