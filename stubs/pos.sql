-- Schema of the SdlUtils stand-in: the tables and columns that its members read.
-- Booleans are 0 or 1, dates are local 'YYYY-MM-DD HH:MM:SS' text and app types are bit flags (1 = POS).
CREATE TABLE Users (UserID INTEGER PRIMARY KEY, Firstname TEXT, Lastname TEXT, LoginPassword TEXT,
    IsSuperUser INTEGER NOT NULL DEFAULT 0, IsActive INTEGER NOT NULL DEFAULT 1, AuthApps INTEGER NOT NULL DEFAULT 0);
CREATE TABLE PosTabs (PosTabID INTEGER PRIMARY KEY, Closed INTEGER NOT NULL DEFAULT 0, Covers INTEGER NOT NULL DEFAULT 0,
    Name TEXT, UserID INTEGER NOT NULL, TableTypeID INTEGER NOT NULL DEFAULT 0, Total NUMERIC NOT NULL DEFAULT 0,
    DateCreated TEXT NOT NULL, Closed_Date TEXT, Closed_UserID INTEGER);
-- Rate name 1 is the normal rate; AppTypes holds the apps that a rate is offered to.
CREATE TABLE RateNames (RateNameID INTEGER PRIMARY KEY, Name TEXT, AppTypes INTEGER NOT NULL DEFAULT 0);
-- The till's one venue.
CREATE TABLE Venues (VenueID INTEGER PRIMARY KEY, DefaultRateNameID INTEGER NOT NULL);
