/*
 * Serialized to JSON in the TEMP\APPEXEC queue files. TimeOut counts minutes.
 */
namespace ServerZeroCore.EntityObjects
{
    public class CLS_ExcuteApp_Info
    {
        public string ApplicationPath { get; set; }
        public string Params { get; set; }
        public int TimeOut { get; set; }
    }
}
