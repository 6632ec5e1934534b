namespace ServerZeroCore.Properties
{
    /// <summary>
    /// Cadenas de la biblioteca, leídas de Resources.resx.
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new global::System.Resources.ResourceManager("ServerZeroCore.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static string ConfigurationName => ResourceManager.GetString("ConfigurationName");

        internal static string EventSource => ResourceManager.GetString("EventSource");

        internal static string EventRegisterName => ResourceManager.GetString("EventRegisterName");

        internal static string AssemblyName => ResourceManager.GetString("AssemblyName");

        internal static string AssemblyDescription => ResourceManager.GetString("AssemblyDescription");
    }
}
