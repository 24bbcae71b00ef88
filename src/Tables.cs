/*
 * Loads the current day's POS tabs and exposes them as flat Table objects. LoadAll calls
 * SdhPosTab.LoadPosTabs with the show-closed flag, a date window and the active user ID. It then
 * maps each tab through mapToClass, which copies the fields across. Any exception raised while
 * loading or mapping is rethrown as one exception with the original kept as its inner exception.
 * Sync does nothing and returns false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SdlUtils;

namespace StandalonePOS
{
    public class Table
    {
        public int PosTabID { get; set; }
        public bool Closed { get; set; }
        public int Covers { get; set; }
        public string Name { get; set; }
        public int UserID { get; set; }
        public int TableTypeID { get; set; }
        public decimal Total { get; set; }
        public DateTime DateCreated { get; set; }
        public DateTime ClosedDate { get; set; }
        public int ClosedUserID { get; set; }

        public string UserDisplayName { get; set; }
        public string ClosedUserDisplayName { get; set; }
    }


    public class Tables : ISync
    {
        public static List<Table> LoadAll(bool pShowClosed, int pActiveUserID)
        {
            List<Table> tables = new List<Table>();

            try
            {
                // The window runs from local midnight today to midnight tomorrow. For example, a
                // call at 15:40 covers 00:00 that day up to 00:00 the next day, because both
                // bounds come from DateTime.Now.Date.
                List<SdlUtils.SdhPosTab> posTabs = SdhPosTab.LoadPosTabs(pShowClosed, false, DateTime.Now.Date, DateTime.Now.Date.AddDays(1), pActiveUserID);

                // A null or empty result returns the new empty list rather than null, so callers
                // can iterate without a null check.
                if ((posTabs == null) || (posTabs.Count <= 0))
                    return tables;

                tables = posTabs.Select(T => mapToClass(T)).ToList();
            }
            catch (Exception ex)
            {
                throw new Exception("Could not Load Table Info", ex);
            }

            return tables;
        }

        public bool Sync()
        {
            return false;
        }

        private static Table mapToClass(SdhPosTab pTable)
        {
            // Closed_Date and Closed_UserID land in ClosedDate and ClosedUserID. The display names
            // are copied as given, so a null name stays null.
            Table table = new Table() { PosTabID = pTable.PosTabID, 
                                        Closed = pTable.Closed, 
                                        Covers = pTable.Covers, 
                                        Name= pTable.Name, 
                                        UserID = pTable.UserID, 
                                        TableTypeID = pTable.TableTypeID, 
                                        Total = pTable.Total,
                                        DateCreated = pTable.DateCreated,
                                        ClosedDate = pTable.Closed_Date,
                                        ClosedUserID = pTable.Closed_UserID,
                                        UserDisplayName = pTable.UserDisplayName,
                                        ClosedUserDisplayName = pTable.ClosedUserDisplayName
                                      };
            return table;
        }
    }
}
