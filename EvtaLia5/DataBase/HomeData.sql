-- Home database (OledbHelper.DbHomeDataConnString): only DeviceList.Extends is written there.
CREATE TABLE DeviceList ([Index] INTEGER PRIMARY KEY AUTOINCREMENT, Address TEXT, DeviceType INTEGER, Remark TEXT, Model TEXT, RequestAddress TEXT, ResponseAddress TEXT, PersonIndex TEXT, [Mode] INTEGER, Extends TEXT, DeviceRemark TEXT, GroupRemark TEXT);
