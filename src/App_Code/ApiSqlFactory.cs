/*
 * Wraps SQL Server and Oracle access: ApiConnections turns a connection-name enum into a
 * connection built from the web.config connection string of the same name, and ApiSqlFactory uses
 * it to run one query per call. Each execute method creates a fresh connection, opens it, runs the
 * command, then closes the connection and disposes the command in finally, so no connection stays
 * open between calls. The fields on ApiSqlFactory hold only the latest call's connection, command
 * and query text. executeOracle and executeSql swallow exceptions and return null, while
 * GetDataTableOracle rethrows them.
 */
using Oracle.ManagedDataAccess.Client;
using System;
using System.Data;
using System.Data.SqlClient;

namespace IxriDor.App_Code
{
    public class ApiConnections
    {
        private ApiConnectionName.Get connectionName;
        private ApiConnectionDataBase.Get dbName;

        private SqlConnection sqlConnection = null;
        private OracleConnection oracleConnection = null;

        /// <summary>
        /// Picks the provider by the enum's name: exactly "Sql" gives a SqlConnection and any other
        /// value gives an OracleConnection. Any failure, such as a missing connection string, is
        /// swallowed and leaves both connections null.
        /// </summary>
        public ApiConnections(ApiConnectionName.Get connectionName, ApiConnectionDataBase.Get dbName)
        {
            try
            {
                this.connectionName = connectionName;
                if (dbName.ToString() == "Sql")
                {
                    sqlConnection = new SqlConnection(System.Web.Configuration.WebConfigurationManager.ConnectionStrings[connectionName.ToString()].ToString());
                }
                else
                {
                    oracleConnection = new OracleConnection(System.Web.Configuration.WebConfigurationManager.ConnectionStrings[connectionName.ToString()].ToString());
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Always builds a SqlConnection; unlike the two-argument constructor, a missing connection
        /// string throws out of this constructor.
        /// </summary>
        public ApiConnections(ApiConnectionName.Get connectionName)
        {
            this.connectionName = connectionName;
            sqlConnection = new SqlConnection(System.Web.Configuration.WebConfigurationManager.ConnectionStrings[connectionName.ToString()].ToString());
        }

        public SqlConnection getSqlConnection()
        {
            return sqlConnection;
        }

        /// <summary>
        /// Opens only from Closed, so calling it on an already open connection does nothing instead
        /// of throwing.
        /// </summary>
        public void Open()
        {
            if (sqlConnection.State == ConnectionState.Closed)
            {
                sqlConnection.Open();
            }
        }

        /// <summary>
        /// Closes only from Open; connections in any other state are left alone.
        /// </summary>
        public void Close()
        {
            if (sqlConnection.State == ConnectionState.Open)
            {
                sqlConnection.Close();
            }
        }

        public OracleConnection getOracaleConnection()
        {
            return oracleConnection;
        }

        /// <summary>
        /// Uses the same state guard as Open, on the Oracle connection, which is null when the SQL
        /// branch was taken or construction failed.
        /// </summary>
        public void OrcaleOpen()
        {
            if (oracleConnection.State == ConnectionState.Closed)
            {
                oracleConnection.Open();
            }
        }

        public void OrcaleClose()
        {
            if (oracleConnection.State == ConnectionState.Open)
            {
                oracleConnection.Close();
            }
        }
    }

    public static class ConnectionCommandType
    {
        public static CommandType Text = CommandType.Text;
    }

    public class ApiSqlFactory
    {
        private SqlConnection sqlCon;
        private OracleConnection oraclecon;
        private ApiConnectionName.Get connectionName;
        private ApiConnectionDataBase.Get dbName;

        private SqlCommand sqlCommand = new SqlCommand();
        private OracleCommand oraclecommand = new OracleCommand();

        private string sqlQryText = string.Empty;
        private string oraclQryText = string.Empty;

        public ApiSqlFactory(ApiConnectionName.Get connectionName)
        {
            this.connectionName = connectionName;
        }

        public string executeOracle(string oracleQuery)
        {
            string Retval = null;
            try
            {
                // A null connection here, left by a swallowed constructor failure, makes Open
                // throw into the catch, so the method returns null.
                oraclecon = new ApiConnections(connectionName, dbName).getOracaleConnection();
                oraclQryText = oracleQuery;

                oraclecon.Open();
                oraclecommand = new OracleCommand(oracleQuery, oraclecon);

                OracleDataAdapter da = new OracleDataAdapter(oraclecommand);
                DataTable dt = new DataTable();
                da.Fill(dt);

                // Returns the first cell as a string; an empty result returns null.
                Retval = dt.Rows.Count > 0 ? dt.Rows[0][0].ToString() : null;
            }
            catch (Exception ex)
            {
            }
            finally
            {
                // The connection is closed only if it was created.
                if (oraclecon != null)
                {
                    oraclecon.Close();
                }
                oraclecommand.Dispose();
            }

            return Retval;
        }

        /// <summary>
        /// Follows the same steps as executeOracle but returns the whole table, and errors
        /// propagate to the caller instead of becoming null.
        /// </summary>
        public DataTable GetDataTableOracle(string oracleQuery)
        {
            DataTable outputqry = new DataTable();
            try
            {
                oraclecon = new ApiConnections(connectionName, dbName).getOracaleConnection();
                oraclQryText = oracleQuery;

                oraclecon.Open();
                oraclecommand = new OracleCommand(oracleQuery, oraclecon);

                OracleDataAdapter da = new OracleDataAdapter(oraclecommand);
                DataTable dt = new DataTable();
                da.Fill(dt);
                outputqry = dt;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (oraclecon != null)
                {
                    oraclecon.Close();
                }
                oraclecommand.Dispose();
            }
            return outputqry;
        }

        /// <summary>
        /// Runs the query without parameters by passing an empty array to the full overload.
        /// </summary>
        public object executeSql(string sqlQuery, CommandType commandType, ConnectionCommandExecutionType.Get commandExecutionType)
        {
            return executeSql(sqlQuery, commandType, commandExecutionType, new SqlParameter[0]);
        }

        /// <summary>
        /// Returns the boxed result chosen by commandExecutionType, or null on any error, because
        /// the catch discards exceptions; callers cannot tell a failure from a query that produced
        /// no value.
        /// </summary>
        public object executeSql(string sqlQuery, CommandType commandType, ConnectionCommandExecutionType.Get commandExecutionType, params SqlParameter[] parameters)
        {
            Object obj = null;

            try
            {
                sqlCon = new ApiConnections(connectionName).getSqlConnection();
                sqlQryText = sqlQuery;

                sqlCon.Open();
                sqlCommand = new SqlCommand(sqlQryText, sqlCon);
                sqlCommand.CommandType = commandType;
                // 18000 seconds is five hours, far above SqlCommand's 30-second default.
                sqlCommand.CommandTimeout = 18000;
                // An explicit null passed for the params array is allowed and adds no parameters.
                if (parameters != null)
                {
                    sqlCommand.Parameters.AddRange(parameters);
                }

                // Any enum value not matched below leaves obj null.
                switch (commandExecutionType)
                {
                    case ConnectionCommandExecutionType.Get.Scalar:
                        // ExecuteScalar yields the first column of the first row, or null when no
                        // rows come back.
                        obj = sqlCommand.ExecuteScalar();
                        break;

                    case ConnectionCommandExecutionType.Get.NonQuery:
                        // Yields the number of affected rows as a boxed int.
                        obj = sqlCommand.ExecuteNonQuery();
                        break;

                    case ConnectionCommandExecutionType.Get.DataTable:
                        SqlDataAdapter adapter = new SqlDataAdapter(sqlCommand);
                        DataTable datatable = new DataTable();
                        adapter.Fill(datatable);
                        obj = datatable;
                        break;
                }
            }
            catch (Exception ex)
            {
            }
            finally
            {
                // Closing in finally hands the connection back to the pool even after an error.
                if (sqlCon != null)
                {
                    sqlCon.Close();
                }
                sqlCommand.Dispose();
            }
            return obj;
        }
    }
}
