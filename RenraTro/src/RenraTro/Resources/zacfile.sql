-- The application template: a blank application, table ZAC(Name, Content), one row per block that
-- ZAC.SaveZAC_ToFile updates and ZAC.LoadZAC_ToZAC reads (ZAC.SaveZAC.cs, ZAC.LoadZAC.cs), each Content zero-filled
-- to the length of its block. The build makes zacfile.ZAC (SQLite) from this file.
CREATE TABLE ZAC (Name TEXT NOT NULL, Content BLOB NOT NULL);
INSERT INTO ZAC (Name, Content) VALUES ('StartUp', zeroblob(5));
INSERT INTO ZAC (Name, Content) VALUES ('Prompt', zeroblob(3690));
INSERT INTO ZAC (Name, Content) VALUES ('Initial', zeroblob(53));
INSERT INTO ZAC (Name, Content) VALUES ('Function_Key', zeroblob(8));
INSERT INTO ZAC (Name, Content) VALUES ('Security', zeroblob(32));
INSERT INTO ZAC (Name, Content) VALUES ('DataFile', zeroblob(171));
INSERT INTO ZAC (Name, Content) VALUES ('Symbology', zeroblob(122));
INSERT INTO ZAC (Name, Content) VALUES ('CCD/Laser', zeroblob(250));
INSERT INTO ZAC (Name, Content) VALUES ('Menu01', zeroblob(247));
INSERT INTO ZAC (Name, Content) VALUES ('Menu02', zeroblob(247));
INSERT INTO ZAC (Name, Content) VALUES ('Menu03', zeroblob(247));
INSERT INTO ZAC (Name, Content) VALUES ('Menu04', zeroblob(247));
INSERT INTO ZAC (Name, Content) VALUES ('Menu05', zeroblob(247));
INSERT INTO ZAC (Name, Content) VALUES ('Menu06', zeroblob(247));
INSERT INTO ZAC (Name, Content) VALUES ('Menu07', zeroblob(247));
INSERT INTO ZAC (Name, Content) VALUES ('Menu08', zeroblob(247));
INSERT INTO ZAC (Name, Content) VALUES ('Menu09', zeroblob(247));
INSERT INTO ZAC (Name, Content) VALUES ('Menu10', zeroblob(247));
INSERT INTO ZAC (Name, Content) VALUES ('LookUp01', zeroblob(34));
INSERT INTO ZAC (Name, Content) VALUES ('LookUp02', zeroblob(34));
INSERT INTO ZAC (Name, Content) VALUES ('LookUp03', zeroblob(34));
INSERT INTO ZAC (Name, Content) VALUES ('Form01', zeroblob(760));
INSERT INTO ZAC (Name, Content) VALUES ('Form02', zeroblob(760));
INSERT INTO ZAC (Name, Content) VALUES ('Form03', zeroblob(760));
INSERT INTO ZAC (Name, Content) VALUES ('Form04', zeroblob(760));
INSERT INTO ZAC (Name, Content) VALUES ('Form05', zeroblob(760));
INSERT INTO ZAC (Name, Content) VALUES ('Form06', zeroblob(760));
INSERT INTO ZAC (Name, Content) VALUES ('Form07', zeroblob(760));
INSERT INTO ZAC (Name, Content) VALUES ('Form08', zeroblob(760));
INSERT INTO ZAC (Name, Content) VALUES ('Form09', zeroblob(760));
INSERT INTO ZAC (Name, Content) VALUES ('Form10', zeroblob(760));
INSERT INTO ZAC (Name, Content) VALUES ('Lang', zeroblob(0));
INSERT INTO ZAC (Name, Content) VALUES ('2D', zeroblob(555));
