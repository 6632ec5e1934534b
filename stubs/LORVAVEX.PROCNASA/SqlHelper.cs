// Stand-in for the maker's shared library class SqlHelper: a small working replacement written from its callers.
using System.Data;
using System.Data.SqlClient;

namespace LORVAVEX.PROCNASA.DataAccess
{
    /// <summary>SQL Server connection strings and queries.</summary>
    public static class SqlHelper
    {
        public static string BuildSQLConnectionString(string server, string user, string password, string database)
        {
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder();
            builder.DataSource = server;
            builder.InitialCatalog = database;
            builder.UserID = user;
            builder.Password = password;
            return builder.ConnectionString;
        }

        /// <summary>Runs a query and returns all its rows.</summary>
        public static DataTable ExecuteDatatable(string sql, string connectionString)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            using (SqlDataAdapter adapter = new SqlDataAdapter(sql, connection))
            {
                DataTable table = new DataTable();
                adapter.Fill(table);
                return table;
            }
        }
    }
}
