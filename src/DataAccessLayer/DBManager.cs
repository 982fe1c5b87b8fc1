/*
 * Wraps one MySQL connection plus a parameter array that every command built afterwards receives.
 * Callers call Open, then CreateParameters, fill each slot with AddParameters, and run
 * ExecuteNonQuery or ExecuteDataSet; CreateCommand attaches the current array to the new command.
 * Dispose drops the connection, and a later Open starts a fresh one.
 */
using System;
using System.Data;
using MySqlConnector;

namespace DataAccessLayer
{
    /// <summary>
    /// One connection and the parameters of the next command. The caller creates the parameters by
    /// position, runs the command, and reads output values back from Parameters afterwards.
    /// </summary>
    public class DBManager : IDisposable
    {
        private readonly string connectionString;
        /// <summary>
        /// Null until the first Open and again after Dispose, so ExecuteNonQuery needs Open first
        /// because a command on a null connection cannot run.
        /// </summary>
        private MySqlConnection connection;

        public MySqlParameter[] Parameters { get; private set; }

        public DBManager(string connectionString)
        {
            this.connectionString = connectionString;
        }

        /// <summary>
        /// Opens the connection. Calling it again while open, or after Dispose, is allowed.
        /// </summary>
        public void Open()
        {
            if (connection == null)
            {
                connection = new MySqlConnection(connectionString);
            }
            if (connection.State != ConnectionState.Open)
            {
                connection.Open();
            }
        }

        public void Dispose()
        {
            if (connection != null)
            {
                connection.Dispose();
                // Clearing the field is what lets Open build a new connection instead of reusing
                // the disposed one.
                connection = null;
            }
        }

        public void CreateParameters(int count)
        {
            // Replaces the previous array, so parameters of an earlier command are not carried
            // into the next; slots not set with AddParameters stay null.
            Parameters = new MySqlParameter[count];
        }

        public void AddParameters(int index, string name, object value, ParameterDirection direction)
        {
            Parameters[index] = new MySqlParameter(name, value) { Direction = direction };
        }

        public void AddParameters(int index, string name, object value, ParameterDirection direction, int size)
        {
            AddParameters(index, name, value, direction);
            Parameters[index].Size = size;
        }

        public int ExecuteNonQuery(CommandType commandType, string commandText)
        {
            using (MySqlCommand command = CreateCommand(commandType, commandText))
            {
                return command.ExecuteNonQuery();
            }
        }

        public DataSet ExecuteDataSet(CommandType commandType, string commandText)
        {
            DataSet ds = new DataSet();
            using (MySqlCommand command = CreateCommand(commandType, commandText))
            using (MySqlDataAdapter adapter = new MySqlDataAdapter(command))
            {
                adapter.Fill(ds);
            }
            return ds;
        }

        private MySqlCommand CreateCommand(CommandType commandType, string commandText)
        {
            MySqlCommand command = new MySqlCommand(commandText, connection) { CommandType = commandType };
            // The same parameter instances are added to each command, so values written back to
            // output parameters can be read from Parameters after the call.
            command.Parameters.AddRange(Parameters);
            return command;
        }
    }
}
