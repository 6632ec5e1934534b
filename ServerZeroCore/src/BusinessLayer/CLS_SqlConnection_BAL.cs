using ServerZeroCore.DataLayer;
using System.Data;

namespace ServerZeroCore.BusinessLayer
{
    /// <summary>
    /// Every method forwards to CLS_SqlConnection_DAL without adding logic.
    /// </summary>
    public class CLS_SqlConnection_BAL
    {

        /// <summary>
        /// Obtener el listado de bases de datos disponibles
        /// en el servidor indicado usando las credenciales
        /// de acceso indicadas.
        /// </summary>
        /// <param name="Server"></param>
        /// <param name="User"></param>
        /// <param name="Password"></param>
        /// <returns></returns>
        public static DataTable GetDataBases(string Server, string User, string Password)
        {
            // No validation happens here; empty or null server and credentials reach the data
            // layer unchanged.
            return CLS_SqlConnection_DAL.GetDataBases(Server, User, Password);
        }

        /// <summary>
        /// Verificar si es posible conectarse a la base de datos
        /// usando la cadena de conexión proporcionada.
        /// </summary>
        /// <param name="ConnectionString"></param>
        /// <param name="ErrorMessage"></param>
        /// <returns></returns>
        public static bool IsDataBaseAvailable(string ConnectionString, out string ErrorMessage)
        {
            // The out parameter is filled only by the data layer call, so the text callers read in
            // ErrorMessage is whatever that layer assigns.
            return CLS_SqlConnection_DAL.IsDataBaseAvailable(ConnectionString, out ErrorMessage);
        }
    
    }
}
