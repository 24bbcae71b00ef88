using System;
using DatabaseHandlers;
using SdlUtils;
using StandalonePOS;

// Does the till's part: points the stand-in at the database and fills the cache, then runs every loader.
// Usage: <database file> <active user id> [closed]
DatabaseHandler.ConnectionString = "Data Source=" + args[0];
SdlCache.Load();

foreach (User user in Users.LoadAll())
    Console.WriteLine($"User {user.UserID}: {user.Firstname} {user.Lastname}, super user: {user.IsSuperUser}");

foreach (Table table in Tables.LoadAll(args.Length > 2 && args[2] == "closed", int.Parse(args[1])))
    Console.WriteLine($"Tab {table.PosTabID}: {table.Name}, covers {table.Covers}, total {table.Total}, created {table.DateCreated}, " +
                      $"closed: {table.Closed} {table.ClosedDate} by {table.ClosedUserDisplayName}, user {table.UserDisplayName}");

foreach (RateName rate in Rates.LoadAll())
    Console.WriteLine($"Rate {rate.RateNameID}: {rate.Name}");
