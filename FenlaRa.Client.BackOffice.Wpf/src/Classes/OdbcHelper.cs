/*
 * Runs SQL text against an ODBC data source named by DSN, and lists the data source names the ODBC
 * driver manager reports. The DSN constructor builds the connection and sets the flag that every
 * non-empty command checks first. The default constructor leaves that flag unset, so every execute
 * call throws. Each execute method opens the connection if it is closed or broken, builds a
 * command with converted parameters, and closes the connection afterwards. Passing
 * persistConnection skips the close, so several calls can share one open connection until a later
 * call without the flag closes it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.Runtime.InteropServices;
using System.Text;

namespace FenlaRa.Client.BackOffice.Wpf.Classes
{
    public class OdbcHelper
    {
        #region PInvoke declarations

        /// <summary>
        /// Native ODBC driver manager entry points, used only by GetOdbcDataSources.
        /// </summary>
        [DllImport("odbc32.dll")]
        private static extern int SQLAllocEnv(ref IntPtr EnvHandle);

        [DllImport("odbc32.dll")]
        private static extern int SQLDataSources(IntPtr EnvHandle, int Direction, StringBuilder ServerName, int ServerNameBufferLenIn,
            ref int ServerNameBufferLenOut, StringBuilder Driver, int DriverBufferLenIn, ref int DriverBufferLenOut);

        #endregion

        /// <summary>
        /// Created from the DSN by CreateConnection; it stays null after the default constructor.
        /// </summary>
        public OdbcConnection Connection;
        /// <summary>
        /// Set only when CreateConnection receives a non-empty DSN. CheckConnection throws while it
        /// is false, so assigning Connection directly is not enough to run commands.
        /// </summary>
        bool _connectionEstablished;

        public OdbcHelper() { }

        /// <summary>
        /// A null or empty name leaves the helper without a connection; the failure surfaces on the
        /// first non-empty command, not here.
        /// </summary>
        public OdbcHelper(string odbcDataSourceName)
        {
            CreateConnection(odbcDataSourceName);
        }

        #region Public Members

        /// <summary>
        /// Returns DSN names only; descriptions are written into a buffer that is not returned. The
        /// list is empty when the environment cannot be allocated or no source is reported.
        /// </summary>
        public static List<string> GetOdbcDataSources()
        {
            List<string> dataSources = new List<string>();
            IntPtr env = IntPtr.Zero;
            // SQLAllocEnv signals failure with -1; any other code is taken as a usable environment
            // handle.
            if (SQLAllocEnv(ref env) != -1)
            {
                int ret;
                // Both buffers hold 1024 characters, and their capacity is passed as the buffer
                // length on every call.
                StringBuilder dsn = new StringBuilder(1024);
                StringBuilder description = new StringBuilder(1024);
                int dsnLength = 0;
                int descriptionLength = 0;

                // The first call passes direction 32 and each later call passes 1 to continue from
                // the previous entry. The loop stops at the first nonzero return code.
                ret = SQLDataSources(env, 32, dsn, dsn.Capacity, ref dsnLength, description, description.Capacity, ref descriptionLength);
                while (ret == 0)
                {
                    dataSources.Add(dsn.ToString());
                    ret = SQLDataSources(env, 1, dsn, dsn.Capacity, ref dsnLength, description, description.Capacity, ref descriptionLength);
                }
            }

            return dataSources;
        }

        public int ExcecuteNonQuery(string command, bool persistConnection = false)
        {
            return ExcecuteNonQuery(command, new List<OdbcCustomParameter>(), persistConnection);
        }

        /// <summary>
        /// Returns the driver's affected-row count, or 0 for a null or empty command without
        /// checking the connection. Execution errors propagate after the finally block has run.
        /// </summary>
        public int ExcecuteNonQuery(string command, List<OdbcCustomParameter> parameters, bool persistConnection = false)
        {
            if (!string.IsNullOrEmpty(command))
            {
                // Throws before the try block when no DSN was given, so the finally block does not
                // run in that case.
                CheckConnection();
                int count;
                try
                {                   
                    Open();
                    OdbcCommand procCommand = new OdbcCommand(command, Connection);
                    procCommand.Parameters.AddRange(GetParameters(parameters));
                    count = procCommand.ExecuteNonQuery();
                }
                finally
                {
                    // Skipped when persistConnection is true, which leaves the connection open for
                    // the next call.
                    if (!persistConnection)
                        Close();
                }

                return count;
            }
            else
                return 0;
        }

        /// <summary>
        /// Fills a new DataTable through an adapter and returns it; returns null for a null or
        /// empty command.
        /// </summary>
        public DataTable ExcecuteQuery(string command, List<OdbcCustomParameter> parameters, bool persistConnection = false)
        {
            if (!string.IsNullOrEmpty(command))
            {
                CheckConnection();
                try
                {                    
                    Open();

                    DataTable table = new DataTable();
                    OdbcCommand procCommand = new OdbcCommand(command, Connection);
                    procCommand.Parameters.AddRange(GetParameters(parameters));
                    // The adapter finds the connection already open and leaves it open, so closing
                    // remains the job of the finally block.
                    using (OdbcDataAdapter adapter = new OdbcDataAdapter(procCommand))
                    {
                        adapter.Fill(table);
                    }

                    // The finally block still runs after this return and closes the connection
                    // unless persistConnection was set.
                    return table;
                }
                finally
                {
                    if (!persistConnection)
                        Close();
                }
            }
            else
                return null;
        }

        public DataTable ExcecuteQuery(string command, bool persistConnection = false)
        {
            return ExcecuteQuery(command, new List<OdbcCustomParameter>(), persistConnection);
        }

        public object ExcecuteScalar(string command, bool persistConnection = false)
        {
            return ExcecuteScalar(command, new List<OdbcCustomParameter>(), persistConnection);
        }

        /// <summary>
        /// Returns the first column of the first row, or null for an empty command; ExecuteScalar
        /// also yields null when there are no rows.
        /// </summary>
        public object ExcecuteScalar(string command, List<OdbcCustomParameter> parameters, bool persistConnection = false)
        {
            if (!string.IsNullOrEmpty(command))
            {
                CheckConnection();
                object scalar;
                try
                {
                    Open();
                    OdbcCommand procCommand = new OdbcCommand(command, Connection);
                    procCommand.Parameters.AddRange(GetParameters(parameters));
                    scalar = procCommand.ExecuteScalar();
                }
                finally
                {
                    if (!persistConnection)
                        Close();
                }

                return scalar;
            }
            else
                return null;
        }

        #endregion

        #region Private Members

        /// <summary>
        /// Converts the list in order. The ODBC provider binds parameters by position, so the list
        /// order must match the placeholders in the command text. Each parameter gets Name, Value
        /// and a fixed Scale of 2. A null list throws at Count.
        /// </summary>
        private static OdbcParameter[] GetParameters(List<OdbcCustomParameter> parameters)
        {
            OdbcParameter[] commandParameters = new OdbcParameter[parameters.Count];

            int i = 0;
            foreach (OdbcCustomParameter item in parameters)
            {
                commandParameters[i] = new OdbcParameter
                {
                    ParameterName = item.Name,
                    Value = item.Value,
                    Scale = 2
                };

                i++;
            }

            return commandParameters;
        }

        private void CheckConnection()
        {
            if (!_connectionEstablished)
                throw new Exception("Connection has not been established with the datasource.");
        }

        /// <summary>
        /// Closes only an open connection, so calling it on a closed or null connection does
        /// nothing.
        /// </summary>
        private void Close()
        {
            if (Connection != null && Connection.State == ConnectionState.Open)
                Connection.Close();
        }

        private void CreateConnection(string odbcDataSourceName)
        {
            if (!string.IsNullOrEmpty(odbcDataSourceName))
            {
                // The connection string holds only the DSN keyword.
                Connection = new OdbcConnection(string.Format("DSN={0}", odbcDataSourceName));
                _connectionEstablished = true;
            }
        }

        /// <summary>
        /// Opens only from Closed or Broken, so an already open connection, such as one left by a
        /// persisted call, is reused.
        /// </summary>
        private void Open()
        {
            if (Connection != null && (Connection.State == ConnectionState.Closed || Connection.State == ConnectionState.Broken))
                Connection.Open();
        }

        #endregion
    }
}
