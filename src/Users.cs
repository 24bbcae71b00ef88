/*
 * Produces the users allowed on the POS as plain User objects. LoadAll fetches active users
 * through SdlUsers with a WHERE clause, then filters again in memory and copies each remaining
 * user through mapToClass, which carries the login password into Password. A null or empty query
 * result yields an empty list. Any exception is rethrown wrapped, with the original kept as its
 * inner exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SdlUtils;
using DatabaseHandlers;


namespace StandalonePOS
{
    public class User
    {
        public int UserID { get; set; }
        public string Firstname { get; set; }
        public string Lastname { get; set; }
        public string Password { get; set; }
        public bool IsSuperUser { get; set; }
    }

    public class Users : ISync
    {
        public static List<User> LoadAll()
        {
            List<User> users = new List<User>();
                
            try
            {
                string whereStatement = "" +
                                        "WHERE IsActive=" + DatabaseHandler.SQLBoolean(true);

                List<SdlUser> sdlUsers = SdlUsers.LoadAll(whereStatement);

                if ((sdlUsers == null) || (sdlUsers.Count <= 0))
                    return users;

                // A user is kept only when active, when the POS bit is set in the AuthApps flags,
                // and when the login password is not CRS. Passing ignoreCase false makes that
                // password match case-sensitive.
                sdlUsers = sdlUsers.Where(U => U.IsActive == true && string.Compare(U.LoginPassword, "CRS", false) != 0 && (U.AuthApps & SdlUtils.Enums.ShAppTypes.SA_POS) != 0).ToList();

                users = sdlUsers.Select(U => mapToClass(U)).ToList();
            }
            catch (Exception ex)
            {
                throw new Exception("Could not Load User Info", ex);
            }

            return users;
        }

        public bool Sync()
        {
            return false;
        }

        private static User mapToClass(SdlUser pUser)
        {
            User user = new User();
            user.UserID = pUser.UserID;
            user.Firstname = pUser.Firstname;
            user.Lastname = pUser.Lastname;
            user.Password = pUser.LoginPassword;
            user.IsSuperUser = pUser.IsSuperUser;

            return user;
        }
    }
}
