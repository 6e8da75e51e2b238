-- settings.dat, the program's settings file: table SETTINGS, one row per block of settings (Name, and Content,
-- the block's bytes). The build makes it with sqlite3, in the form the OleDb stand-in (stubs/OleDb) opens.
CREATE TABLE SETTINGS (Name TEXT, Content BLOB);
-- The rows RenraTro's four transfer forms read when they open (each form's ReadComSetting and the shared BT lists):
-- port, baud rate, interface and the rest as each form writes them, fields separated by 0x03; the Bluetooth
-- lists hold the forms' own defaults.
INSERT INTO SETTINGS VALUES ('Send Application', CAST(replace('AUTO|115200|0|0|0|AUTO', '|', char(3)) AS BLOB));
INSERT INTO SETTINGS VALUES ('Send Lookup', CAST(replace('AUTO|115200|0||0|1|20|0|0|AUTO', '|', char(3)) AS BLOB));
INSERT INTO SETTINGS VALUES ('Upload ZAC', CAST(replace('AUTO|115200|0||UploadZAC|0|0|AUTO', '|', char(3)) AS BLOB));
INSERT INTO SETTINGS VALUES ('Data Trandfer', CAST(replace('AUTO|115200|0||0|1|1|1|0|0|0|AUTO', '|', char(3)) AS BLOB));
INSERT INTO SETTINGS VALUES ('BT MAC', CAST(replace('A1 : B1 : C1 : D1 : E1 : F1|A2 : B2 : C2 : D2 : E2 : F2|A3 : B3 : C3 : D3 : E3 : F3|A4 : B4 : C4 : D4 : E4 : F4|A5 : B5 : C5 : D5 : E5 : F5', '|', char(3)) AS BLOB));
INSERT INTO SETTINGS VALUES ('BT PIN', CAST(replace('12345678|23456789|34567900|45679011|56790122|12345678', '|', char(3)) AS BLOB));
INSERT INTO SETTINGS VALUES ('BT COM', CAST(replace('COM|COM|COM|COM|COM', '|', char(3)) AS BLOB));
