// Stand-in for the maker's shared library class CLS_Json: a small working replacement written from its callers.
using System;
using Newtonsoft.Json;

namespace LORVAVEX.PROCNASA.BusinessLayer
{
    /// <summary>JSON text to and from objects.</summary>
    public static class CLS_Json
    {
        public static string SerializeObject(object value)
        {
            return JsonConvert.SerializeObject(value);
        }

        public static object DeserializeObject(string json, Type type)
        {
            return JsonConvert.DeserializeObject(json, type);
        }
    }
}
