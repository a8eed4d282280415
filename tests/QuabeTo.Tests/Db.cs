/*
 * Opens a new Npgsql connection for every call, so no connection state is shared between calls.
 * Values are bound by position to the $1, $2 placeholders. Tests use Execute for inserts and
 * Scalar to read back keys, counts and concatenated columns.
 */
using System;
using Npgsql;

namespace QuabeTo.Tests
{
    // Seeds and reads the database behind the site.
    public static class Db
    {
        /// <summary>
        /// QUABETO_DB overrides the local default connection string.
        /// </summary>
        static readonly string ConnectionString = Environment.GetEnvironmentVariable("QUABETO_DB")
            ?? "Host=127.0.0.1;Database=quabeto;Username=quabeto;Password=quabeto";

        public static int Execute(string sql, params object[] values)
        {
            using var connection = new NpgsqlConnection(ConnectionString);
            connection.Open();
            using var command = new NpgsqlCommand(sql, connection);
            // Unnamed parameters bind by position, so values must follow $1, $2 order. Null is
            // mapped to DBNull.Value, which is sent as SQL NULL.
            foreach (var value in values) command.Parameters.Add(new NpgsqlParameter { Value = value ?? DBNull.Value });
            return command.ExecuteNonQuery();
        }

        /// <summary>
        /// Returns the first column of the first row, for example a key from "returning" or a
        /// count. PostgreSQL count is bigint, so callers compare counts with long literals like 2L.
        /// </summary>
        public static object Scalar(string sql, params object[] values)
        {
            using var connection = new NpgsqlConnection(ConnectionString);
            connection.Open();
            using var command = new NpgsqlCommand(sql, connection);
            foreach (var value in values) command.Parameters.Add(new NpgsqlParameter { Value = value ?? DBNull.Value });
            return command.ExecuteScalar();
        }

        // A new user of that login type and entity; returns its (unique) user name. The password is "pw".
        public static string User(string loginType, string entity = "")
        {
            // Ten hex characters of a new GUID keep user names apart across tests and runs.
            string name = "u" + Guid.NewGuid().ToString("N").Substring(0, 10);
            Execute("insert into m_user (UserName, Password, LoginType, Entity) values ($1, 'pw', $2, $3)", name, loginType, entity);
            return name;
        }

        public static string Unique(string prefix)
        {
            // The prefix is followed by eight hex characters, so a "P" prefix yields a
            // nine-character plate.
            return prefix + Guid.NewGuid().ToString("N").Substring(0, 8);
        }
    }
}
