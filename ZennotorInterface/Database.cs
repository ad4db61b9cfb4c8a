/*
 * Wraps a MySQL database in helpers that each open their own connection for one call. Query reads
 * rows into a DataTable, and Query<T> copies those rows onto objects by column name. Execute runs
 * statements in one transaction and hands the first inserted id to the later statements. Both
 * build their commands through Command, which binds the arguments by position. Set the static
 * connection settings before creating an instance.
 */
using System;
using System.Collections.Generic;
using System.Data;
using MySqlConnector;

namespace ZennotorInterface
{
    public class Database
    {
        public static string Server { get; set; }
        public static string DatabaseName { get; set; }
        public static string UserId { get; set; }
        public static string Password { get; set; }

        /// <summary>
        /// Read from the static settings once, when the instance is built, so later changes to them
        /// do not reach existing instances.
        /// </summary>
        private readonly string connectionString = new MySqlConnectionStringBuilder
        {
            Server = Server,
            Database = DatabaseName,
            UserID = UserId,
            Password = Password
        }.ConnectionString;

        /// <summary>Runs a query; @p0, @p1 … stand for the arguments.</summary>
        internal DataTable Query(string sql, params object[] args)
        {
            using (var connection = new MySqlConnection(connectionString))
            using (var command = Command(connection, sql, args))
            {
                var table = new DataTable();
                connection.Open();
                using (var reader = command.ExecuteReader())
                {
                    table.Load(reader);
                }
                return table;
            }
        }

        /// <summary>Runs a query and fills a T from each row, column by column into the property of that name.</summary>
        internal List<T> Query<T>(string sql, params object[] args) where T : new()
        {
            var list = new List<T>();
            foreach (DataRow row in Query(sql, args).Rows)
            {
                var item = new T();
                foreach (DataColumn column in row.Table.Columns)
                {
                    // Matched by exact property name; a column with no such property is skipped,
                    // and a NULL leaves the property at its default.
                    var property = typeof(T).GetProperty(column.ColumnName);
                    if (property != null && row[column] != DBNull.Value)
                    {
                        // Converts between database and property types, e.g. a COUNT(*) returned
                        // as long 3 becomes int 3, and a comparison result of 1 becomes bool true.
                        property.SetValue(item, Convert.ChangeType(row[column], property.PropertyType));
                    }
                }
                list.Add(item);
            }
            return list;
        }

        /// <summary>Runs the statements in one transaction and gives the id that the first inserted; later ones read it as @id.</summary>
        internal long Execute(params Tuple<string, object[]>[] statements)
        {
            using (var connection = new MySqlConnection(connectionString))
            {
                connection.Open();
                using (var transaction = connection.BeginTransaction())
                {
                    long id = 0;
                    foreach (var statement in statements)
                    {
                        var command = Command(connection, statement.Item1, statement.Item2);
                        // Every statement gets @id: 0 for the first, then the id the first one
                        // inserted, e.g. 42 for all later ones.
                        command.Parameters.AddWithValue("@id", id);
                        command.Transaction = transaction;
                        command.ExecuteNonQuery();
                        id = id == 0 ? command.LastInsertedId : id;
                    }
                    // Reached only if every statement ran; an exception leaves the transaction
                    // disposed uncommitted.
                    transaction.Commit();
                    return id;
                }
            }
        }

        internal long Execute(string sql, params object[] args)
        {
            return Execute(Tuple.Create(sql, args));
        }

        private static MySqlCommand Command(MySqlConnection connection, string sql, object[] args)
        {
            // Argument i becomes @p{i}; no arguments adds no parameters.
            var command = new MySqlCommand(sql, connection);
            for (int i = 0; i < args.Length; i++)
            {
                command.Parameters.AddWithValue("@p" + i, args[i]);
            }
            return command;
        }
    }
}
