// Stand-in for the WMI service of a Windows machine: no WMI runs under Mono. The machine WMI
// describes (namespaces, classes, instances and their properties) is given by the try or test:
// an XML file named by the environment variable RALVORIX_WMI_MACHINE, read on first use, and/or
// the calls below. Queries (WQL, Wql.cs) are answered from that description; StdRegProv reads
// Mono's registry (StdRegProv.cs).
//
// The file: <machine><namespace name="root\cimv2"> then one element per instance, named by its
// class, holding one element per property. A property is a string unless its type attribute names
// a CIM type (boolean, uint8, sint8, uint16, sint16, uint32, sint32, uint64, sint64, real32,
// real64; datetime and reference stay strings); a type ending in [] is an array of <v> elements.
// An element with no child declares a class that has no instance. A property left out is null.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml.Linq;

namespace System.Management
{
    public static class StandInMachine
    {
        public const string FileVariable = "RALVORIX_WMI_MACHINE";

        // namespace (lower case) -> class (ignoring case) -> instances
        static readonly Dictionary<string, Dictionary<string, List<Dictionary<string, object>>>> namespaces =
            new Dictionary<string, Dictionary<string, List<Dictionary<string, object>>>>();
        static readonly object sync = new object();
        static bool initialized;

        /// <summary>Forgets the whole description: no namespace answers.</summary>
        public static void Clear()
        {
            lock (sync)
            {
                initialized = true;
                namespaces.Clear();
            }
        }

        /// <summary>Adds the namespaces, classes and instances of a description file.</summary>
        public static void Load(string path)
        {
            lock (sync)
            {
                Initialize();
                foreach (var ns in XDocument.Load(path).Root.Elements("namespace"))
                foreach (var instance in ns.Elements())
                {
                    var properties = instance.Elements().ToDictionary(p => p.Name.LocalName, p => Value(p));
                    AddInstance((string)ns.Attribute("name"), instance.Name.LocalName, instance.HasElements ? properties : null);
                }
            }
        }

        /// <summary>Declares a class (and its namespace) that has no instance yet.</summary>
        public static void AddClass(string wmiNamespace, string className) => AddInstance(wmiNamespace, className, null);

        /// <summary>Adds an instance of className; values are given as WMI types them (uint, string[], …).</summary>
        public static void AddInstance(string wmiNamespace, string className, IDictionary<string, object> properties)
        {
            lock (sync)
            {
                Initialize();
                var key = NamespaceKey(wmiNamespace);
                if (!namespaces.TryGetValue(key, out var classes))
                    namespaces[key] = classes = new Dictionary<string, List<Dictionary<string, object>>>(StringComparer.OrdinalIgnoreCase);
                if (!classes.TryGetValue(className, out var instances))
                    classes[className] = instances = new List<Dictionary<string, object>>();
                if (properties != null)
                    instances.Add(new Dictionary<string, object>(properties, StringComparer.OrdinalIgnoreCase));
            }
        }

        static void Initialize()
        {
            if (initialized) return;
            initialized = true;
            var file = Environment.GetEnvironmentVariable(FileVariable);
            if (!string.IsNullOrEmpty(file)) Load(file);
        }

        static object Value(XElement property)
        {
            var type = (string)property.Attribute("type") ?? "string";
            if (!type.EndsWith("[]")) return Convert(property.Value, type);
            var items = property.Elements("v").Select(v => Convert(v.Value, type.Substring(0, type.Length - 2))).ToArray();
            var array = Array.CreateInstance(ElementType(type.Substring(0, type.Length - 2)), items.Length);
            Array.Copy(items, array, items.Length);
            return array;
        }

        static Type ElementType(string cimType) => Convert("0", cimType)?.GetType() ?? typeof(string);

        static object Convert(string text, string cimType)
        {
            var c = CultureInfo.InvariantCulture;
            switch (cimType)
            {
                case "boolean": return text == "0" ? false : text == "1" || bool.Parse(text);
                case "uint8": return byte.Parse(text, c);
                case "sint8": return sbyte.Parse(text, c);
                case "uint16": return ushort.Parse(text, c);
                case "sint16": return short.Parse(text, c);
                case "uint32": return uint.Parse(text, c);
                case "sint32": return int.Parse(text, c);
                case "uint64": return ulong.Parse(text, c);
                case "sint64": return long.Parse(text, c);
                case "real32": return float.Parse(text, c);
                case "real64": return double.Parse(text, c);
                default: return text;
            }
        }

        static string NamespaceKey(string wmiNamespace) => wmiNamespace.Replace('/', '\\').Trim('\\').ToLowerInvariant();

        /// <summary>
        /// Only this machine answers (., localhost, its name); a namespace is there when it, or
        /// one below it, is described.
        /// </summary>
        internal static string CheckNamespace(ManagementPath path)
        {
            var server = path.Server;
            if (server != "." && !server.Equals("localhost", StringComparison.OrdinalIgnoreCase) && server != "127.0.0.1" &&
                !server.Equals(Environment.MachineName, StringComparison.OrdinalIgnoreCase))
                throw new COMException("The RPC server is unavailable. (Exception from HRESULT: 0x800706BA)", unchecked((int)0x800706BA));
            var key = NamespaceKey(path.NamespacePath == "" ? @"root\cimv2" : path.NamespacePath);
            lock (sync)
            {
                Initialize();
                if (!namespaces.Keys.Any(n => n == key || n.StartsWith(key + "\\")))
                    throw new ManagementException(ManagementStatus.InvalidNamespace);
            }
            return key;
        }

        internal static List<ManagementBaseObject> Query(ManagementPath scope, string queryString)
        {
            var ns = CheckNamespace(scope);
            var query = Wql.Parse(queryString);
            List<Dictionary<string, object>> instances;
            lock (sync)
            {
                if (query.ClassName.Equals("__NAMESPACE", StringComparison.OrdinalIgnoreCase))
                    instances = namespaces.Keys.Where(n => n.StartsWith(ns + "\\"))
                        .Select(n => n.Substring(ns.Length + 1).Split('\\')[0]).Distinct()
                        .Select(n => new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase) { ["Name"] = n }).ToList();
                else if (!namespaces.TryGetValue(ns, out var classes) || !classes.TryGetValue(query.ClassName, out instances))
                    throw new ManagementException(ManagementStatus.InvalidClass);
                instances = instances.ToList();
            }
            // The class's properties: all that its instances name, spelled as described.
            var classProperties = instances.SelectMany(i => i.Keys).Distinct(StringComparer.OrdinalIgnoreCase).ToList();
            var selected = query.Properties?.Select(p => classProperties.FirstOrDefault(c => c.Equals(p, StringComparison.OrdinalIgnoreCase)) ?? p)
                               .Distinct(StringComparer.OrdinalIgnoreCase).ToList() ?? classProperties;
            return instances
                .Where(i => query.Where(name => i.TryGetValue(name, out var value) ? value : null))
                .Select(i => (ManagementBaseObject)new ManagementObject(query.ClassName,
                    selected.Select(p => new KeyValuePair<string, object>(p, i.TryGetValue(p, out var value) ? value : null))))
                .ToList();
        }
    }
}
