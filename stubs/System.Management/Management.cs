// Stand-in for WMI (System.Management), which Mono does not implement: a small working replacement written from its callers.
// Only the Win32_UserAccount class is answered: this machine's accounts from /etc/passwd, Domain = the machine name.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace System.Management
{
    public class ObjectQuery
    {
    }

    public class SelectQuery : ObjectQuery
    {
        public SelectQuery(string className)
        {
            ClassName = className;
        }

        public string ClassName { get; }
    }

    /// <summary>One instance: its properties by name.</summary>
    public class ManagementObject
    {
        private readonly Dictionary<string, object> m_Properties;

        internal ManagementObject(Dictionary<string, object> properties)
        {
            m_Properties = properties;
        }

        public object this[string propertyName] => m_Properties[propertyName];
    }

    public class ManagementObjectSearcher
    {
        private readonly ObjectQuery m_Query;

        public ManagementObjectSearcher(ObjectQuery query)
        {
            m_Query = query;
        }

        /// <summary>Returns the instances of the queried class.</summary>
        public List<ManagementObject> Get()
        {
            if (!(m_Query is SelectQuery select) || !string.Equals(select.ClassName, "Win32_UserAccount", StringComparison.OrdinalIgnoreCase))
            {
                throw new NotSupportedException("Only Win32_UserAccount is available.");
            }
            return File.ReadAllLines("/etc/passwd")
                .Where(l => l.Contains(':'))
                .Select(l => new ManagementObject(new Dictionary<string, object> { { "Domain", Environment.MachineName }, { "Name", l.Substring(0, l.IndexOf(':')) } }))
                .ToList();
        }
    }
}
