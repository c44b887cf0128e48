// Stand-in for WMI (System.Management): scopes, searchers and objects as the parts call them.
// Queries are answered from the described machine (StandInMachine.cs), StdRegProv from Mono's
// registry (StdRegProv.cs).
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace System.Management
{
    public class ManagementScope
    {
        public ManagementScope()
            : this(@"\\.\root\cimv2")
        {
        }

        public ManagementScope(string path)
            : this(path, null)
        {
        }

        public ManagementScope(string path, ConnectionOptions options)
        {
            Path = new ManagementPath(path);
            Options = options ?? new ConnectionOptions();
        }

        public ManagementPath Path { get; set; }

        public ConnectionOptions Options { get; set; }

        public bool IsConnected { get; private set; }

        /// <summary>
        /// Only this machine answers; a namespace the description lacks is an invalid namespace.
        /// </summary>
        public void Connect()
        {
            StandInMachine.CheckNamespace(Path);
            IsConnected = true;
        }

        public ManagementScope Clone() => new ManagementScope(Path.Path, Options) { IsConnected = IsConnected };
    }

    public class ManagementObjectSearcher : IDisposable
    {
        public ManagementObjectSearcher()
            : this((ManagementScope)null, new ObjectQuery())
        {
        }

        public ManagementObjectSearcher(string queryString)
            : this((ManagementScope)null, new ObjectQuery(queryString))
        {
        }

        public ManagementObjectSearcher(ObjectQuery query)
            : this((ManagementScope)null, query)
        {
        }

        public ManagementObjectSearcher(string scope, string queryString)
            : this(new ManagementScope(scope), new ObjectQuery(queryString))
        {
        }

        public ManagementObjectSearcher(ManagementScope scope, ObjectQuery query)
            : this(scope, query, null)
        {
        }

        public ManagementObjectSearcher(ManagementScope scope, ObjectQuery query, EnumerationOptions options)
        {
            Scope = scope ?? new ManagementScope();
            Query = query ?? new ObjectQuery();
            Options = options ?? new EnumerationOptions();
        }

        public ManagementScope Scope { get; set; }

        public ObjectQuery Query { get; set; }

        public EnumerationOptions Options { get; set; }

        /// <summary>
        /// Runs the query at once: a bad query, class or namespace throws here.
        /// </summary>
        public ManagementObjectCollection Get()
        {
            if (!Scope.IsConnected) Scope.Connect();
            // Only Scope.Path and the query text are passed on, so the EnumerationOptions in
            // Options have no effect. The collection is a list filled before Get returns.
            // System.Management, with ReturnImmediately set, reports such errors only while the
            // results are enumerated.
            return new ManagementObjectCollection(StandInMachine.Query(Scope.Path, Query.QueryString));
        }

        public void Dispose()
        {
        }
    }

    public class ManagementObjectCollection : ICollection, IDisposable
    {
        readonly List<ManagementBaseObject> items;

        internal ManagementObjectCollection(List<ManagementBaseObject> items)
        {
            this.items = items;
        }

        public int Count => items.Count;

        public bool IsSynchronized => false;

        public object SyncRoot => this;

        public void CopyTo(Array array, int index) => ((ICollection)items).CopyTo(array, index);

        public ManagementObjectEnumerator GetEnumerator() => new ManagementObjectEnumerator(items);

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        /// <summary>
        /// This body is empty. In System.Management, disposing the collection also releases the COM
        /// objects behind it.
        /// </summary>
        public void Dispose()
        {
        }

        public class ManagementObjectEnumerator : IEnumerator, IDisposable
        {
            readonly List<ManagementBaseObject> items;
            int index = -1;

            internal ManagementObjectEnumerator(List<ManagementBaseObject> items)
            {
                this.items = items;
            }

            public ManagementBaseObject Current => items[index];

            object IEnumerator.Current => Current;

            public bool MoveNext() => ++index < items.Count;

            public void Reset() => index = -1;

            public void Dispose()
            {
            }
        }
    }

    public class PropertyData
    {
        internal PropertyData(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; }

        public object Value { get; set; }

        /// <summary>
        /// The value is tested here, so a null array property reports false. System.Management
        /// reads IsArray from the property's CIM type instead.
        /// </summary>
        public bool IsArray => Value is Array;
    }

    public class PropertyDataCollection : ICollection
    {
        readonly List<PropertyData> properties = new List<PropertyData>();

        /// <summary>
        /// Names are matched ignoring case, as WMI does; a name the object lacks is not found.
        /// </summary>
        public PropertyData this[string propertyName] =>
            Find(propertyName) ?? throw new ManagementException(ManagementStatus.NotFound);

        internal PropertyData Find(string name) =>
            properties.FirstOrDefault(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase));

        internal void Add(string name, object value) => properties.Add(new PropertyData(name, value));

        public int Count => properties.Count;

        public bool IsSynchronized => false;

        public object SyncRoot => this;

        public void CopyTo(Array array, int index) => ((ICollection)properties).CopyTo(array, index);

        public IEnumerator<PropertyData> GetEnumerator() => properties.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class ManagementBaseObject : IDisposable
    {
        internal ManagementBaseObject(string className, IEnumerable<KeyValuePair<string, object>> properties)
        {
            ClassName = className;
            foreach (var property in properties) Properties.Add(property.Key, property.Value);
        }

        internal string ClassName { get; }

        public PropertyDataCollection Properties { get; } = new PropertyDataCollection();

        public object this[string propertyName]
        {
            get => Properties[propertyName].Value;
            set => Properties[propertyName].Value = value;
        }

        public object GetPropertyValue(string propertyName) => this[propertyName];

        public void Dispose()
        {
        }
    }

    public class ManagementObject : ManagementBaseObject
    {
        internal ManagementObject(string className, IEnumerable<KeyValuePair<string, object>> properties)
            : base(className, properties)
        {
        }

        internal ManagementScope Scope { get; set; }

        /// <summary>
        /// Only StdRegProv has methods here (StdRegProv.cs); any other method is not supported.
        /// </summary>
        public ManagementBaseObject InvokeMethod(string methodName, ManagementBaseObject inParameters, InvokeMethodOptions options)
        {
            if (!string.Equals(ClassName, StdRegProv.ClassName, StringComparison.OrdinalIgnoreCase))
                throw new ManagementException(ManagementStatus.NotSupported);
            if (Scope != null && !Scope.IsConnected) Scope.Connect();
            return StdRegProv.Invoke(methodName, inParameters);
        }

        public ManagementBaseObject GetMethodParameters(string methodName)
        {
            if (!string.Equals(ClassName, StdRegProv.ClassName, StringComparison.OrdinalIgnoreCase))
                throw new ManagementException(ManagementStatus.NotSupported);
            return StdRegProv.InParameters(methodName);
        }
    }

    public class ManagementClass : ManagementObject
    {
        public ManagementClass(ManagementScope scope, ManagementPath path, ObjectGetOptions options)
            : base(path.ClassName, Enumerable.Empty<KeyValuePair<string, object>>())
        {
            Scope = scope ?? new ManagementScope();
        }
    }
}
