/*
 * Two SQL Server helpers: one lists a server's databases, the other tests whether a connection
 * string can open a connection.
 */
using System;
using System.Data;
using LORVAVEX.PROCNASA.DataAccess;
using System.Data.SqlClient;

namespace ServerZeroCore.DataLayer
{
    public class CLS_SqlConnection_DAL
    {
        /// <summary>
        ///  Consulta las bases de datos
        /// </summary>
        /// <returns></returns>
        public static DataTable GetDataBases(string Server, string User, string Password)
        {
            try
            {
                // CREAR CONEXION //
                string ConexionString = SqlHelper.BuildSQLConnectionString(Server, User, Password, "master");

                // CONSULTAR DATOS //
                DataTable Data = SqlHelper.ExecuteDatatable(string.Format("SELECT NAME FROM SYS.DATABASES ORDER BY DATABASE_ID"), ConexionString);
                return Data;
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("GetDataBases: {0}", ex.Message));
            }
        }

        /// <summary>
        /// Never throws. A blank connection string or any failure gives false, with the exception's
        /// message in ErrorMessage; success gives true and an empty message.
        /// </summary>
        public static bool IsDataBaseAvailable(string ConnectionString, out string ErrorMessage)
        {
            try
            {
                ErrorMessage = string.Empty;

                if (string.IsNullOrWhiteSpace(ConnectionString))
                {
                    throw new Exception("No se recibió la cadena conexión.");
                }

                // Opening and closing is the whole test; the using block disposes the connection
                // even when Open throws.
                using (SqlConnection Conn = new SqlConnection(ConnectionString))
                {
                    Conn.Open();
                    Conn.Close();
                }

                return true;
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
                return false;
            }
        }

    }
}
