/*
 * Extends the library's client record with a single EndPoint string.
 */
namespace ServerZeroCore.EntityObjects
{
    public class CLS_Client_Info : LORVAVEX.PROCNASA.BusinessLayer.CLS_ServerZeroClient.Client_Info
    {
        public string EndPoint { get; set; }
       
    }
}
