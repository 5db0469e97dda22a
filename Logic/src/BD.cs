/*
 * Opens MySQL connections from the configured connection string and runs three stored procedures,
 * each keyed by a password-reset guid; the last one also takes a password. Each procedure method
 * gets its own connection through GetConnection and runs one non-query command with a 120-second
 * timeout. Its finally block disposes the command and closes the connection, so no connection
 * outlives a call.
 */
using System;
using MySqlConnector;
using System.Data;
using Logic;


namespace Logic
{
    public class BD
    {
        #region Const
        public static string GetConnectionString()
        {
            return AppSettings.ConnectionString;
        }
        #endregion
        #region Method
        /// <summary>
        /// Builds and opens a new MySqlConnection on each call. A new connection starts Closed, so
        /// the Open always runs. The caller owns the open connection and must close it, as the
        /// methods below do in their finally blocks.
        /// </summary>
        public MySqlConnection GetConnection()
        {
            MySqlConnection cn = null;
            try
            {
                cn = new MySqlConnection(GetConnectionString());
                if (cn.State == ConnectionState.Closed)
                {
                    cn.Open();
                }

                return cn;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void Close(MySqlConnection cn)
        {
            cn.Close();
        }
        public void RequestForReset(string guid_password)
        {
            // GetConnection runs before the try, so a failure to open propagates straight to the
            // caller and the finally block is never entered.
            MySqlConnection cn = GetConnection();
            MySqlCommand cmd = null;
            try
            {
                cmd = new MySqlCommand("SP_RequestForReset", cn);
                cmd.CommandTimeout = 120;
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add(new MySqlParameter("@guid_password", Convert.ToString(guid_password)));
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw (ex);
            }
            finally
            {
                if (cmd != null)
                    cmd.Dispose();
                if (cn != null)
                    cn.Close();
            }
        }

        public void RequestFromThisUser(string guid_password)
        {
            MySqlConnection cn = GetConnection();
            MySqlCommand cmd = null;
            try
            {
                cmd = new MySqlCommand("SP_RequestFromThisUser", cn);
                cmd.CommandTimeout = 120;
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add(new MySqlParameter("@guid_password", Convert.ToString(guid_password)));
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw (ex);
            }
            finally
            {
                if (cmd != null)
                    cmd.Dispose();
                if (cn != null)
                    cn.Close();
            }
        }
        /// <summary>
        /// Sends the guid and the password as two string parameters. The password is passed on as
        /// given, so any encryption must happen before this call.
        /// </summary>
        public void UpdatePassword(string guid_password, string passwordEncrypted)
        {
            MySqlConnection cn = GetConnection();
            MySqlCommand cmd = null;
            try
            {
                cmd = new MySqlCommand("SP_UpdatePassword", cn);
                cmd.CommandTimeout = 120;
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add(new MySqlParameter("@guid_password", Convert.ToString(guid_password)));
                cmd.Parameters.Add(new MySqlParameter("@password", Convert.ToString(passwordEncrypted)));

                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw (ex);
            }
            finally
            {
                if (cmd != null)
                    cmd.Dispose();

                if (cn != null)
                    cn.Close();
            }
        }
        #endregion
    }
}
