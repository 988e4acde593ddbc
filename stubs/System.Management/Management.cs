// Stand-in for WMI (System.Management) where there is none, as under Mono: it answers the two
// classes the program queries from this machine. Win32_BaseBoard gives the board serial
// (/sys/class/dmi/id/board_serial, else /etc/machine-id); Win32_NetworkAdapterConfiguration gives
// one object per network interface with its MAC address. Any other class throws. Dispose has
// nothing to release.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;

namespace System.Management
{
    public class ManagementException : Exception
    {
        public ManagementException(string message) : base(message)
        {
        }
    }

    public class ManagementObject : IDisposable
    {
        private readonly Dictionary<string, object> _properties;

        internal ManagementObject(Dictionary<string, object> properties)
        {
            _properties = properties;
        }

        public object this[string propertyName]
        {
            get
            {
                object value;
                if (!_properties.TryGetValue(propertyName, out value))
                {
                    throw new ManagementException("Not found: " + propertyName);
                }
                return value;
            }
        }

        public void Dispose()
        {
        }
    }

    public class ManagementObjectCollection : IEnumerable<ManagementObject>, IDisposable
    {
        private readonly List<ManagementObject> _objects;

        internal ManagementObjectCollection(string className)
        {
            _objects = new List<ManagementObject>();
            if (className.Equals("Win32_BaseBoard", StringComparison.OrdinalIgnoreCase))
            {
                _objects.Add(new ManagementObject(new Dictionary<string, object> { { "SerialNumber", BoardSerial() } }));
            }
            else if (className.Equals("Win32_NetworkAdapterConfiguration", StringComparison.OrdinalIgnoreCase))
            {
                foreach (NetworkInterface adapter in NetworkInterface.GetAllNetworkInterfaces())
                {
                    byte[] address = adapter.GetPhysicalAddress().GetAddressBytes();
                    string mac = address.Length == 0 || address.All(b => b == 0)
                        ? null
                        : string.Join(":", address.Select(b => b.ToString("X2")));
                    _objects.Add(new ManagementObject(new Dictionary<string, object> { { "MacAddress", mac } }));
                }
            }
            else
            {
                throw new ManagementException("Invalid class: " + className);
            }
        }

        private static string BoardSerial()
        {
            try
            {
                return File.ReadAllText("/sys/class/dmi/id/board_serial").Trim();
            }
            catch (Exception)
            {
                return File.ReadAllText("/etc/machine-id").Trim();
            }
        }

        public IEnumerator<ManagementObject> GetEnumerator()
        {
            return _objects.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public void Dispose()
        {
        }
    }

    public class ManagementObjectSearcher : IDisposable
    {
        private readonly string _className;

        /// <summary>
        /// Takes the class named after FROM in a WQL query such as "SELECT * FROM Win32_BaseBoard".
        /// </summary>
        public ManagementObjectSearcher(string scope, string query)
        {
            // The scope argument is never read here, unlike System.Management, which connects to
            // that WMI namespace; only the word after FROM is kept as the class name.
            string[] words = query.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            int from = Array.FindIndex(words, w => w.Equals("FROM", StringComparison.OrdinalIgnoreCase));
            _className = from >= 0 && from + 1 < words.Length ? words[from + 1] : "";
        }

        public ManagementObjectCollection Get()
        {
            return new ManagementObjectCollection(_className);
        }

        public void Dispose()
        {
        }
    }

    public class ManagementClass : IDisposable
    {
        private readonly string _path;

        public ManagementClass(string path)
        {
            // The whole path is used as the class name, so a full WMI path with a namespace and a
            // colon throws here as an invalid class, where System.Management accepts it.
            _path = path;
        }

        public ManagementObjectCollection GetInstances()
        {
            return new ManagementObjectCollection(_path);
        }

        public void Dispose()
        {
        }
    }
}
