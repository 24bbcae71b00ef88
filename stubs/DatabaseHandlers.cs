// Stand-in for the maker's DatabaseHandlers library: the SQL helpers, over one SQLite database.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using Microsoft.Data.Sqlite;

namespace DatabaseHandlers
{
    public static class DatabaseHandler
    {
        /// <summary>
        /// Points the stand-in at the till's database ("Data Source=file"); the caller sets it at start.
        /// </summary>
        public static string ConnectionString { get; set; }

        /// <summary>
        /// Returns a boolean as SQLite stores it.
        /// </summary>
        public static string SQLBoolean(bool pValue)
        {
            return pValue ? "1" : "0";
        }

        /// <summary>
        /// Runs a query with its parameters; each column goes to the property of its name, NULL leaves the default.
        /// </summary>
        internal static List<T> Query<T>(string pSql, params (string Name, object Value)[] pParameters) where T : new()
        {
            List<T> rows = new List<T>();

            using (SqliteConnection connection = new SqliteConnection(ConnectionString))
            {
                connection.Open();
                SqliteCommand command = connection.CreateCommand();
                command.CommandText = pSql;
                foreach ((string name, object value) in pParameters)
                    command.Parameters.AddWithValue(name, value);

                using (SqliteDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        T row = new T();
                        for (int i = 0; i < reader.FieldCount; i++)
                        {
                            PropertyInfo property = typeof(T).GetProperty(reader.GetName(i));
                            Type type = property.PropertyType;
                            if (!reader.IsDBNull(i))
                                property.SetValue(row, type.IsEnum ? Enum.ToObject(type, reader.GetValue(i)) : Convert.ChangeType(reader.GetValue(i), type, CultureInfo.InvariantCulture));
                        }
                        rows.Add(row);
                    }
                }
            }

            return rows;
        }
    }
}
