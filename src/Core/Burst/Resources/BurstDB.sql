-- The burst database's tables that Burst.Resources.Resources reads by name (MissSpell, Noise, TLD,
-- Domain, Hazard). Rows are read with "select * from <table>" and mapped by position: column 0 is
-- the ID, column 1 the key the entry is found under. Hazard's third column is the status the
-- exceptions dictionary filters on ('hazards_exceptions').
CREATE TABLE IF NOT EXISTS MissSpell (ID INTEGER PRIMARY KEY, Word TEXT, Correction TEXT);
CREATE TABLE IF NOT EXISTS Noise (ID INTEGER PRIMARY KEY, Word TEXT, Type TEXT);
CREATE TABLE IF NOT EXISTS TLD (ID INTEGER PRIMARY KEY, TLD TEXT, Description TEXT, Type TEXT);
CREATE TABLE IF NOT EXISTS Domain (ID INTEGER PRIMARY KEY, Domain TEXT, Description TEXT);
CREATE TABLE IF NOT EXISTS Hazard (ID INTEGER PRIMARY KEY, Word TEXT, striceptions TEXT);

INSERT OR REPLACE INTO TLD VALUES (1, '.com', 'Commercial', 'generic');
INSERT OR REPLACE INTO TLD VALUES (2, '.uk', 'United Kingdom', 'country-code');
INSERT OR REPLACE INTO TLD VALUES (3, '.org', 'Organisation', 'generic');
