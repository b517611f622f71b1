// Stand-in for the Windows WMI assembly System.Management (WMI is a Windows host service).
// Only what UsbJalbeTix calls: a Win32_PNPEntity query answered from the serial devices present,
// i.e. every COM<n> entry in the current folder, each reported as an FTDI USB serial port.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace System.Management
{
    /// <summary>
    /// Unlike the real searcher, which hands the WQL to the WMI service, this Get lists the
    /// COM&lt;n&gt; entries of the current folder: a query not naming Win32_PNPEntity gives an
    /// empty collection, and a WHERE clause counts only as a Manufacturer equality.
    /// </summary>
    public class ObjectQuery
    {
        public ObjectQuery(string queryString)
        {
            QueryString = queryString;
        }

        public string QueryString { get; set; }
    }

    public class ManagementObjectSearcher
    {
        public ObjectQuery Query { get; set; }

        public ManagementObjectCollection Get()
        {
            List<ManagementObject> found = new List<ManagementObject>();
            string text = Query == null ? "" : Query.QueryString;
            if (!Regex.IsMatch(text, @"\bFROM\s+Win32_PNPEntity\b", RegexOptions.IgnoreCase))
                return new ManagementObjectCollection(found);
            Match where = Regex.Match(text, @"\bWHERE\s+Manufacturer\s*=\s*'([^']*)'", RegexOptions.IgnoreCase);
            foreach (string path in Directory.GetFileSystemEntries(Directory.GetCurrentDirectory(), "COM*"))
            {
                Match com = Regex.Match(Path.GetFileName(path), @"^COM(\d+)$");
                if (!com.Success)
                    continue;
                ManagementObject obj = new ManagementObject();
                obj.Add("Manufacturer", "FTDI");
                obj.Add("DeviceID", @"FTDIBUS\VID_0403+PID_6001+" + com.Groups[1].Value + @"\0000");
                obj.Add("Name", "USB Serial Port (COM" + com.Groups[1].Value + ")");
                if (!where.Success || string.Equals((string)obj["Manufacturer"], where.Groups[1].Value, StringComparison.OrdinalIgnoreCase))
                    found.Add(obj);
            }
            return new ManagementObjectCollection(found);
        }
    }

    public class ManagementObjectCollection : IEnumerable
    {
        private readonly List<ManagementObject> items;

        internal ManagementObjectCollection(List<ManagementObject> items)
        {
            this.items = items;
        }

        public int Count
        {
            get { return items.Count; }
        }

        public IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }
    }

    public class ManagementObject
    {
        private readonly List<PropertyData> properties = new List<PropertyData>();

        internal void Add(string name, object value)
        {
            properties.Add(new PropertyData(name, value));
        }

        public object this[string propertyName]
        {
            get
            {
                // A name that is not among the properties gives null in this stub, whereas the
                // real indexer throws a ManagementException.
                PropertyData p = properties.Find(d => d.Name == propertyName);
                return p == null ? null : p.Value;
            }
        }

        public IEnumerable<PropertyData> Properties
        {
            get { return properties; }
        }
    }

    public class PropertyData
    {
        internal PropertyData(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; private set; }

        public object Value { get; private set; }
    }
}
