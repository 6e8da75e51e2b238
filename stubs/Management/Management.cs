// Stand-in for WMI (System.Management), which Mono lacks (ManagementObjectSearcher.Get() throws
// NotImplementedException). It declares the System.Management types this project's code uses and answers the
// queries it makes from a list of attached devices: the file wmi-devices.txt in the working folder (or the file
// the WMI_DEVICES variable names), one device a line, "<PNP device id> <caption>", e.g.
//   USB\VID_24EA&PID_0300\0001 USB Serial Device (COM3)
// The terminal stand-in's start writes it (README, "Stand-ins"). Compiled as source into the assembly that uses it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace System.Management
{
    public class ManagementBaseObject
    {
        internal readonly Dictionary<string, object> properties = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        public object this[string propertyName]
        {
            get { return GetPropertyValue(propertyName); }
        }

        public object GetPropertyValue(string propertyName)
        {
            object value;
            if (!properties.TryGetValue(propertyName, out value))
                throw new ManagementException("Not found");
            return value;
        }
    }

    public class ManagementObject : ManagementBaseObject
    {
    }

    public class ManagementException : SystemException
    {
        public ManagementException(string message) : base(message) { }
    }

    public class SelectQuery
    {
        public string QueryString;

        public SelectQuery(string queryOrClassName)
        {
            QueryString = queryOrClassName.TrimStart().StartsWith("select", StringComparison.OrdinalIgnoreCase)
                ? queryOrClassName : "SELECT * FROM " + queryOrClassName;
        }
    }

    public class ManagementObjectCollection : IEnumerable, IDisposable
    {
        private readonly List<ManagementObject> objects;

        internal ManagementObjectCollection(List<ManagementObject> objects)
        {
            this.objects = objects;
        }

        public int Count
        {
            get { return objects.Count; }
        }

        public IEnumerator GetEnumerator()
        {
            return objects.GetEnumerator();
        }

        public void Dispose()
        {
        }
    }

    public class ManagementObjectSearcher : IDisposable
    {
        private readonly string query;

        public ManagementObjectSearcher(string queryString)
        {
            query = queryString;
        }

        public ManagementObjectSearcher(SelectQuery query) : this(query.QueryString)
        {
        }

        // SELECT * FROM <class> [WHERE <property> = '<literal>'], the literal with WQL's doubled backslashes.
        public ManagementObjectCollection Get()
        {
            // Only one equality condition is understood here. Any other WQL, such as AND, LIKE or
            // a list of properties, throws ManagementException, whereas real WMI runs such
            // queries.
            Match m = Regex.Match(query, @"^\s*select\s+\*\s+from\s+(\w+)(?:\s+where\s+(\w+)\s*=\s*'(.*)')?\s*$", RegexOptions.IgnoreCase);
            if (!m.Success)
                throw new ManagementException("Invalid query");
            string className = m.Groups[1].Value;
            List<ManagementObject> found = new List<ManagementObject>();
            string list = Environment.GetEnvironmentVariable("WMI_DEVICES") ?? "wmi-devices.txt";
            if (!File.Exists(list))
                return new ManagementObjectCollection(found);
            foreach (string line in File.ReadAllLines(list))
            {
                int space = line.Trim().IndexOf(' ');
                if (space <= 0)
                    continue;
                string id = line.Trim().Substring(0, space);
                string caption = line.Trim().Substring(space + 1).Trim();
                Match port = Regex.Match(caption, @"\((COM\d+)\)");
                ManagementObject o = new ManagementObject();
                if (className.Equals("Win32_USBControllerDevice", StringComparison.OrdinalIgnoreCase) && id.StartsWith(@"USB\", StringComparison.OrdinalIgnoreCase))
                {
                    o.properties["Dependent"] = "\\\\" + Environment.MachineName + "\\root\\cimv2:Win32_PnPEntity.DeviceID=\"" + id.Replace(@"\", @"\\") + "\"";
                }
                else if (className.Equals("Win32_PnPEntity", StringComparison.OrdinalIgnoreCase))
                {
                    o.properties["DeviceID"] = id;
                    o.properties["Caption"] = caption;
                    o.properties["Name"] = caption;
                }
                else if (className.Equals("Win32_SerialPort", StringComparison.OrdinalIgnoreCase) && port.Success)
                {
                    // A serial port has only these three properties here. Asking for any other
                    // Win32_SerialPort property, such as MaxBaudRate, throws ManagementException,
                    // whereas real WMI returns it.
                    o.properties["DeviceID"] = port.Groups[1].Value;
                    o.properties["PNPDeviceID"] = id;
                    o.properties["Caption"] = caption;
                }
                else
                {
                    // Any class other than these three gives an empty collection, whereas real WMI
                    // returns that class's instances.
                    continue;
                }
                object value;
                if (m.Groups[2].Success && !(o.properties.TryGetValue(m.Groups[2].Value, out value)
                    && string.Equals(value.ToString(), m.Groups[3].Value.Replace(@"\\", @"\"), StringComparison.OrdinalIgnoreCase)))
                    continue;
                found.Add(o);
            }
            return new ManagementObjectCollection(found);
        }

        public void Dispose()
        {
        }
    }
}
