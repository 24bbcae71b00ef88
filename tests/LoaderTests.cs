/*
 * Checks the till's user, tab and rate loaders against throwaway SQLite databases built from
 * pos.sql. Each test first calls makeDatabase, which points the shared static connection string at
 * a new file, runs the schema and the test's rows, then fills SdlCache, so cache-reading loaders
 * see the same rows. A test that skips makeDatabase must set the connection string itself.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DatabaseHandlers;
using Microsoft.Data.Sqlite;
using SdlUtils;
using Xunit;

namespace StandalonePOS.Tests
{
    // One class, so the tests run one at a time over the stand-in's static setting.
    public class LoaderTests
    {
        // A fresh database from pos.sql with the given rows; the cache is filled as the till does at start.
        private static void makeDatabase(string pRows)
        {
            // GetTempFileName leaves an empty file, which SQLite opens as an empty database.
            DatabaseHandler.ConnectionString = "Data Source=" + Path.GetTempFileName();
            using (SqliteConnection connection = new SqliteConnection(DatabaseHandler.ConnectionString))
            {
                connection.Open();
                SqliteCommand command = connection.CreateCommand();
                // Schema and rows go as one batch; an empty pRows gives just the schema.
                command.CommandText = File.ReadAllText("pos.sql") + pRows;
                command.ExecuteNonQuery();
            }
            // Runs after the connection is disposed; Load opens its own.
            SdlCache.Load();
        }

        [Fact]
        public void Users_KeepsActivePosUsers()
        {
            makeDatabase("INSERT INTO Users VALUES (1, 'Ann', 'Lee', 'pw', 1, 1, 1), (2, 'Bob', 'Ray', 'pw', 0, 0, 1), " +
                         "(3, 'Cy', 'Old', 'CRS', 0, 1, 1), (4, 'Di', 'Noe', 'crs', 0, 1, 3), (5, 'Ed', 'Back', 'pw', 0, 1, 2);");

            List<User> users = Users.LoadAll();

            // User 2 is inactive, user 5's apps value 2 lacks the POS bit, user 3 is dropped by
            // its password value, and user 4's apps value 3 keeps the POS bit.
            Assert.Equal(new[] { 1, 4 }, users.Select(U => U.UserID));
            Assert.Equal("pw", users[0].Password);
            Assert.True(users[0].IsSuperUser);
        }

        [Fact]
        public void Tables_LoadsTodaysTabsOfTheUser()
        {
            makeDatabase("INSERT INTO Users (UserID, Firstname, Lastname) VALUES (1, 'Ann', 'Lee'), (2, 'Bob', 'Ray');" +
                         "INSERT INTO PosTabs (PosTabID, UserID, DateCreated, Closed, Closed_Date, Closed_UserID) VALUES " +
                         "(1, 1, datetime('now', 'localtime', 'start of day'), 0, NULL, NULL), (2, 1, datetime('now', 'localtime'), 1, '2026-01-02 10:30:00', 2), " +
                         "(3, 1, datetime('now', 'localtime', 'start of day', '-1 second'), 0, NULL, NULL), (4, 2, datetime('now', 'localtime'), 0, NULL, NULL);");

            // Tab 3 falls one second before today's start, tab 2 is closed and tab 4 belongs to
            // user 2.
            Assert.Equal(new[] { 1 }, Tables.LoadAll(false, 1).Select(T => T.PosTabID));
            List<Table> tables = Tables.LoadAll(true, 1);
            Assert.Equal(new[] { 1, 2 }, tables.Select(T => T.PosTabID));
            // The stored text date has to come back as a DateTime.
            Assert.Equal(new DateTime(2026, 1, 2, 10, 30, 0), tables[1].ClosedDate);
            Assert.Equal(2, tables[1].ClosedUserID);
            Assert.Equal("Ann Lee", tables[1].UserDisplayName);
            Assert.Equal("Bob Ray", tables[1].ClosedUserDisplayName);
            // A user with no tabs gets an empty list, not an error.
            Assert.Empty(Tables.LoadAll(true, 3));
        }

        [Fact]
        public void Loaders_WrapTheCause()
        {
            // The file has no schema, so every query fails with SqliteException.
            DatabaseHandler.ConnectionString = "Data Source=" + Path.GetTempFileName();

            // Throws<Exception> matches the exact type, so the loaders must throw plain Exception.
            Exception users = Assert.Throws<Exception>(() => Users.LoadAll());
            Exception tables = Assert.Throws<Exception>(() => Tables.LoadAll(false, 1));

            Assert.Equal("Could not Load User Info", users.Message);
            Assert.IsType<SqliteException>(users.InnerException);
            Assert.Equal("Could not Load Table Info", tables.Message);
            Assert.IsType<SqliteException>(tables.InnerException);
        }

        [Fact]
        public void Rates_LoadsPosRatesWithoutTheNormalRate()
        {
            makeDatabase("INSERT INTO RateNames VALUES (1, 'Normal', 1), (2, 'Happy hour', 1), (3, 'Web', 2), (4, 'Staff', 3);");

            // Rates 1, 2 and 4 carry the POS bit, but 1 is the normal rate and is dropped.
            Assert.Equal(new[] { 2, 4 }, Rates.LoadAll().Select(R => R.RateNameID));
        }

        [Fact]
        public void Rates_EmptyCacheOrNoPosRate()
        {
            makeDatabase("");
            Assert.Empty(Rates.LoadAll());

            // The venue's default rate 3 is returned although it lacks the POS bit.
            makeDatabase("INSERT INTO RateNames VALUES (1, 'Normal', 1), (3, 'Web', 2); INSERT INTO Venues VALUES (1, 3);");
            Assert.Equal("Web", Assert.Single(Rates.LoadAll()).Name);

            // The default rate 5 has no row, so nothing is added.
            makeDatabase("INSERT INTO RateNames VALUES (1, 'Normal', 1); INSERT INTO Venues VALUES (1, 5);");
            Assert.Empty(Rates.LoadAll());
        }
    }
}
