// Stand-in for System.Management (WMI, the Windows service that Mono does not implement): the
// members the built code calls. ManagementObjectSearcher answers "SELECT * FROM Win32_PnPEntity"
// (optionally "WHERE <property> = '<value>'", e.g. Service = 'monitor') from the registry's
// HKLM\SYSTEM\CurrentControlSet\Enum tree (Mono's registry, MONO_REGISTRY_PATH): one object per
// device instance (Enum\<enumerator>\<device>\<instance>), its DeviceID the instance's path below
// Enum in upper case (as Windows reports device instance IDs; Mono's registry keeps key names in
// lower case) and its Service the instance's "Service" value. Any other query is left
// unanswered: Get() throws ManagementException, as WMI does for a class it has no provider for.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Microsoft.Win32;

namespace System.Management
{
    public class ManagementException : Exception
    {
        public ManagementException(string message) : base(message) { }
    }

    public class ManagementBaseObject
    {
        readonly Dictionary<string, object> m_Properties;

        internal ManagementBaseObject(Dictionary<string, object> properties)
        {
            m_Properties = properties;
        }

        public object this[string propertyName]
        {
            get
            {
                object value;
                if (!m_Properties.TryGetValue(propertyName, out value))
                    throw new ManagementException("Not found");
                return value;
            }
        }
    }

    public class ManagementObject : ManagementBaseObject
    {
        internal ManagementObject(Dictionary<string, object> properties) : base(properties) { }
    }

    public class ManagementObjectCollection : IEnumerable
    {
        readonly List<ManagementObject> m_Objects;

        internal ManagementObjectCollection(List<ManagementObject> objects)
        {
            m_Objects = objects;
        }

        public IEnumerator GetEnumerator()
        {
            return m_Objects.GetEnumerator();
        }
    }

    public class ManagementObjectSearcher : IDisposable
    {
        const string EnumPath = @"SYSTEM\CurrentControlSet\Enum";
        static readonly Regex Query = new Regex(@"^\s*SELECT\s+\*\s+FROM\s+(\w+)(?:\s+WHERE\s+(\w+)\s*=\s*'([^']*)')?\s*$", RegexOptions.IgnoreCase);
        readonly string m_QueryString;

        public ManagementObjectSearcher(string queryString)
        {
            m_QueryString = queryString;
        }

        public ManagementObjectCollection Get()
        {
            Match m = Query.Match(m_QueryString);
            if (!m.Success || !m.Groups[1].Value.Equals("Win32_PnPEntity", StringComparison.OrdinalIgnoreCase))
                throw new ManagementException(m.Success ? "Invalid class" : "Invalid query");

            List<ManagementObject> objects = new List<ManagementObject>();
            using (RegistryKey enumKey = Registry.LocalMachine.OpenSubKey(EnumPath))
            {
                if (enumKey != null)
                {
                    foreach (string enumerator in enumKey.GetSubKeyNames())
                        using (RegistryKey enumeratorKey = enumKey.OpenSubKey(enumerator))
                            foreach (string device in enumeratorKey.GetSubKeyNames())
                                using (RegistryKey deviceKey = enumeratorKey.OpenSubKey(device))
                                    foreach (string instance in deviceKey.GetSubKeyNames())
                                        using (RegistryKey instanceKey = deviceKey.OpenSubKey(instance))
                                        {
                                            Dictionary<string, object> properties = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                                            properties["DeviceID"] = (enumerator + @"\" + device + @"\" + instance).ToUpperInvariant();
                                            properties["Service"] = instanceKey.GetValue("Service") as string;
                                            objects.Add(new ManagementObject(properties));
                                        }
                }
            }

            // WQL compares strings without regard to case; a property the class lacks is not found.
            if (m.Groups[2].Success)
                objects.RemoveAll(o => !string.Equals(o[m.Groups[2].Value] as string, m.Groups[3].Value, StringComparison.OrdinalIgnoreCase));
            return new ManagementObjectCollection(objects);
        }

        public void Dispose() { }
    }
}
