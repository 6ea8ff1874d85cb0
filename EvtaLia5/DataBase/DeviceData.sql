-- User device database (OledbHelper.DbDataConnString). Created as DataBase/DeviceData.mdb on first use.
-- DeviceList is read by position: RequestAddress is column 5, ResponseAddress 6, PersonIndex 7.
CREATE TABLE DeviceList ([Index] INTEGER PRIMARY KEY AUTOINCREMENT, Address TEXT, DeviceType INTEGER, Remark TEXT, Model TEXT, RequestAddress TEXT, ResponseAddress TEXT, PersonIndex TEXT, [Mode] INTEGER, Extends TEXT, DeviceRemark TEXT, GroupRemark TEXT);
CREATE TABLE BagLink (ID INTEGER PRIMARY KEY AUTOINCREMENT, Address TEXT, BagType INTEGER, FileDate TEXT);
CREATE TABLE BagFileList (ID INTEGER PRIMARY KEY AUTOINCREMENT, [Index] INTEGER, [Mode] INTEGER, ButtonMode INTEGER, ButtonID INTEGER, ImageIndex INTEGER, ImagePic TEXT, Remark TEXT, Width INTEGER, Height INTEGER, ButtonModeStr TEXT, ButtonIDStr TEXT);
CREATE TABLE IrCodeList (DeviceIndex INTEGER, IrType INTEGER, IrID INTEGER, IrRemark TEXT, IrCode TEXT);
CREATE TABLE ImageListForMPTLC (DeviceIndex INTEGER, DIndex INTEGER, Type INTEGER, ShowMode INTEGER, ButtonID INTEGER, ImageName TEXT, Width INTEGER, Height INTEGER, ImagePic BLOB, WorkMode INTEGER, ImageIndex INTEGER, ImagePosition INTEGER);
CREATE TABLE DALIAddressInfo ([Index] INTEGER);
CREATE TABLE MACList (MAC TEXT, [Hex] TEXT, Address TEXT, [Time] TEXT, Remark TEXT, Model TEXT);
