-- settings.dat, the program's settings file: table SETTINGS, one row per block of settings (Name, and Content,
-- the block's bytes). The build makes it with sqlite3, in the form the OleDb stand-in (stubs/OleDb) opens.
CREATE TABLE SETTINGS (Name TEXT, Content BLOB);
