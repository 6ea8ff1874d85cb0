-- Product catalogue (OledbHelper.DbConnString). Created as DataBase/Catalogue.mdb on first use.
-- The real model names are not in the code: each type id 0-21 gets a plain name of the editor
-- FrmMain opens for it and the id. StartAddress (hex) is not shown by the code: "0".
CREATE TABLE DeviceType (ID INTEGER PRIMARY KEY, [Name] TEXT, StartAddress TEXT);
INSERT INTO DeviceType VALUES
(0,'DLP Panel 00','0'),
(1,'IR Learner 01','0'),
(2,'DALI Gateway 02','0'),
(3,'DLP Panel 03','0'),
(4,'IR Learner 04','0'),
(5,'DLP Panel 05','0'),
(6,'MPTLC 06','0'),
(7,'DLP Panel 07','0'),
(8,'DLP Panel 08','0'),
(9,'DALI Gateway 09','0'),
(10,'DLP Panel 10','0'),
(11,'DLP Panel 11','0'),
(12,'DLP Panel 12','0'),
(13,'DALI Gateway 13','0'),
(14,'MPTLC 14','0'),
(15,'MPTLC 15','0'),
(16,'DLP Panel 16','0'),
(17,'IR Learner 17','0'),
(18,'DLP Panel 18','0'),
(19,'DALI Gateway 19','0'),
(20,'IR Learner 20','0'),
(21,'DALI Gateway 21','0');
CREATE TABLE DeviceType2 (ID INTEGER PRIMARY KEY, [Name] TEXT);
INSERT INTO DeviceType2 SELECT ID, [Name] FROM DeviceType;
CREATE TABLE DeviceType3 (ID INTEGER PRIMARY KEY, [Name] TEXT);
INSERT INTO DeviceType3 SELECT ID, [Name] FROM DeviceType;
CREATE TABLE DeviceType4 (ID INTEGER PRIMARY KEY, [Name] TEXT);
INSERT INTO DeviceType4 SELECT ID, [Name] FROM DeviceType;
CREATE TABLE DeviceTypeHW (ID INTEGER PRIMARY KEY, [Name] TEXT);
INSERT INTO DeviceTypeHW SELECT ID, [Name] FROM DeviceType;
CREATE TABLE DeviceTypeD (ID INTEGER PRIMARY KEY, [Name] TEXT);
INSERT INTO DeviceTypeD SELECT ID, [Name] FROM DeviceType;
CREATE TABLE DeviceTypeBL (ID INTEGER PRIMARY KEY, [Name] TEXT);
INSERT INTO DeviceTypeBL SELECT ID, [Name] FROM DeviceType;
CREATE TABLE DeviceTypeBraroren (ID INTEGER PRIMARY KEY, [Name] TEXT);
INSERT INTO DeviceTypeBraroren SELECT ID, [Name] FROM DeviceType;
CREATE TABLE ImageShowMode (ID INTEGER PRIMARY KEY, [Name] TEXT);
CREATE TABLE WorkMode (ID INTEGER PRIMARY KEY, [Name] TEXT);
CREATE TABLE ButtonList (ID INTEGER PRIMARY KEY, [Name] TEXT);
CREATE TABLE ImagePosition ([Index] INTEGER, ShowMode INTEGER, WorkMode INTEGER, ImageName TEXT, Width INTEGER, Height INTEGER, ImageIndex INTEGER, ImagePic TEXT);
CREATE TABLE ImagePositionForMPT ([Index] INTEGER, ShowMode INTEGER, WorkMode INTEGER, ImageName TEXT, Width INTEGER, Height INTEGER, ImageIndex INTEGER, ImagePic TEXT, ImagePic2 TEXT, ImagePic3 TEXT, Width2 INTEGER, Height2 INTEGER);
CREATE TABLE ImageForMPTLC (ID INTEGER PRIMARY KEY, Type INTEGER, WorkMode INTEGER, ImageName TEXT, Width INTEGER, Height INTEGER, ImagePic BLOB, ImageIndex INTEGER, ImagePosition INTEGER, Version INTEGER);
CREATE TABLE IRCodeType (ID INTEGER PRIMARY KEY, IRName TEXT, Remark TEXT);
-- Rows for the picture and IR editors; plain names, the real ones are not in the code.
INSERT INTO ImageShowMode VALUES (0,'Show mode 0'),(1,'Show mode 1'),(26,'Show mode 26');
INSERT INTO WorkMode VALUES (1,'Work mode 1'),(2,'Work mode 2');
INSERT INTO ButtonList VALUES (0,'Button 0'),(1,'Button 1');
INSERT INTO ImagePosition VALUES (1,0,1,'On',16,16,1,''),(2,0,1,'Off',16,16,2,''),(3,1,1,'On',16,16,1,'');
INSERT INTO ImagePositionForMPT VALUES (1,26,1,'On',16,16,1,'','','',16,16);
INSERT INTO ImageForMPTLC VALUES (1,0,1,'Button 1',16,16,NULL,0,1,1),(2,6,1,'Icon',16,16,X'89504e470d0a1a0a0000000d49484452000000100000001008060000001ff3ff610000001249444154789c63601805a360148c020800000410000155375ad00000000049454e44ae426082',1,1,1),(3,14,1,'Icon',16,16,X'89504e470d0a1a0a0000000d49484452000000100000001008060000001ff3ff610000001249444154789c63601805a360148c020800000410000155375ad00000000049454e44ae426082',1,1,1),(4,15,1,'Icon',16,16,X'89504e470d0a1a0a0000000d49484452000000100000001008060000001ff3ff610000001249444154789c63601805a360148c020800000410000155375ad00000000049454e44ae426082',1,1,1);
INSERT INTO IRCodeType VALUES (0,'Learned','Learned codes'),(1,'Stored','Stored codes');
