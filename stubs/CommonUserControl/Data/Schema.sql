-- Schema of the catalogue / IR-library database of the CommonUserControl stand-in (SQLite).
-- Tables and columns are those the DeviceCommon loaders query and map by name.
CREATE TABLE IF NOT EXISTS defKeyFunType (KeyFunType INTEGER PRIMARY KEY, NoteInChn TEXT, NoteInEng TEXT);
CREATE TABLE IF NOT EXISTS dbNewIBrand (ID INTEGER PRIMARY KEY, DIndex INTEGER, Remark TEXT, ModelName TEXT, RemarkEng TEXT);
CREATE TABLE IF NOT EXISTS dbNewICode (ID INTEGER PRIMARY KEY, DIndex INTEGER, Codes TEXT);
CREATE TABLE IF NOT EXISTS dbNewIRKeyDefine ("Index" INTEGER PRIMARY KEY, DeviceID INTEGER, Remark TEXT, KeyID INTEGER, Chinese TEXT, English TEXT);
CREATE TABLE IF NOT EXISTS delAudioEIBObj (ID INTEGER PRIMARY KEY, NoteInEng TEXT, NoteInChn TEXT, Length TEXT);
CREATE TABLE IF NOT EXISTS DryMode (ID INTEGER PRIMARY KEY, NoteInChn TEXT, NoteInEng TEXT);
CREATE TABLE IF NOT EXISTS OFFLineDeviceTypeList (DeviceType INTEGER PRIMARY KEY, Model TEXT, ModelEng TEXT, DescribeInChn TEXT, DescribeInEng TEXT,
  strDeviceType TEXT, strDeviceTypeEng TEXT, FunctionDescri TEXT, FunctionDescriEng TEXT, FunctionType INTEGER, OrderIndex INTEGER,
  FunctionExtend INTEGER, HardwareVersion TEXT);
CREATE TABLE IF NOT EXISTS tmpAirControlTypeForPanelControl (ID INTEGER PRIMARY KEY, NoteInChn TEXT, NoteInEng TEXT, IndexValue INTEGER);
