// Stand-in for the maker's SdlUtils library: the users, tabs, rate names and till cache that the
// loaders read, from the database that DatabaseHandler.ConnectionString names (schema: pos.sql).
using System;
using System.Collections.Generic;
using System.Linq;
using DatabaseHandlers;
using SdlUtils.Enums;

namespace SdlUtils.Enums
{
    /// <summary>
    /// Rate name ids with a fixed meaning.
    /// </summary>
    public enum RateConsts
    {
        RC_NORMAL = 1
    }

    /// <summary>
    /// The apps that a user or a rate is authorised for, as bit flags.
    /// </summary>
    [Flags]
    public enum ShAppTypes
    {
        SA_POS = 1
    }
}

namespace SdlUtils
{
    public class SdlUser
    {
        public int UserID { get; set; }
        public string Firstname { get; set; }
        public string Lastname { get; set; }
        public string LoginPassword { get; set; }
        public bool IsSuperUser { get; set; }
        public bool IsActive { get; set; }
        public ShAppTypes AuthApps { get; set; }
    }

    public static class SdlUsers
    {
        /// <summary>
        /// Loads the users that the where statement selects; it is appended to the query as it is.
        /// </summary>
        public static List<SdlUser> LoadAll(string pWhereStatement)
        {
            return DatabaseHandler.Query<SdlUser>("SELECT * FROM Users " + pWhereStatement);
        }
    }

    public class SdhPosTab
    {
        public int PosTabID { get; set; }
        public bool Closed { get; set; }
        public int Covers { get; set; }
        public string Name { get; set; }
        public int UserID { get; set; }
        public int TableTypeID { get; set; }
        public decimal Total { get; set; }
        public DateTime DateCreated { get; set; }
        public DateTime Closed_Date { get; set; }
        public int Closed_UserID { get; set; }
        public string UserDisplayName { get; set; }
        public string ClosedUserDisplayName { get; set; }

        /// <summary>
        /// Loads the user's tabs created from pFrom up to, not including, pTo; closed ones too when
        /// pShowClosed. The second flag's meaning is not shown by its caller: it is taken and not used.
        /// </summary>
        public static List<SdhPosTab> LoadPosTabs(bool pShowClosed, bool pUnused, DateTime pFrom, DateTime pTo, int pUserID)
        {
            return DatabaseHandler.Query<SdhPosTab>("SELECT T.*, U.Firstname || ' ' || U.Lastname AS UserDisplayName, C.Firstname || ' ' || C.Lastname AS ClosedUserDisplayName " +
                "FROM PosTabs T LEFT JOIN Users U ON U.UserID = T.UserID LEFT JOIN Users C ON C.UserID = T.Closed_UserID " +
                "WHERE T.UserID = @UserID AND T.DateCreated >= @From AND T.DateCreated < @To AND (@ShowClosed OR T.Closed = 0)",
                ("@UserID", pUserID), ("@From", pFrom), ("@To", pTo), ("@ShowClosed", pShowClosed));
        }
    }

    public class SdhRateName
    {
        public int RateNameID { get; set; }
        public string Name { get; set; }
    }

    public static class SdhRateNames
    {
        /// <summary>
        /// Returns the ids of the rate names offered to the app type; the other parameters' meaning is
        /// not shown by their caller: they are taken and not used.
        /// </summary>
        public static List<int> GetRateNameIDs(int pUnused1, int pUnused2, RateConsts pUnused3, bool pUnused4, bool pUnused5, ShAppTypes pAppType)
        {
            return DatabaseHandler.Query<SdhRateName>("SELECT RateNameID FROM RateNames WHERE (AppTypes & @AppType) != 0", ("@AppType", (int)pAppType)).Select(R => R.RateNameID).ToList();
        }
    }

    public class SdhVenue
    {
        public int DefaultRateNameID { get; set; }
    }

    /// <summary>
    /// The till's in-memory cache; the till fills it by calling Load at start.
    /// </summary>
    public static class SdlCache
    {
        public static List<SdhRateName> RateNames { get; set; } = new List<SdhRateName>();
        public static SdhVenue ActiveVenue { get; set; }

        /// <summary>
        /// Fills the rate names and the till's one venue from the database.
        /// </summary>
        public static void Load()
        {
            RateNames = DatabaseHandler.Query<SdhRateName>("SELECT RateNameID, Name FROM RateNames");
            ActiveVenue = DatabaseHandler.Query<SdhVenue>("SELECT DefaultRateNameID FROM Venues").FirstOrDefault();
        }
    }
}
