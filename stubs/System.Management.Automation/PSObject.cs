// Stand-in for System.Management.Automation's PSObject, ErrorRecord and PSCredential (no PowerShell
// engine runs under Mono): a PSObject shows its base object's public properties as its members.
using System.Collections;
using System.Collections.Generic;
using System.Security;

namespace System.Management.Automation
{
    public class PSObject
    {
        public PSObject(object obj)
        {
            BaseObject = obj;
            var properties = new List<PSPropertyInfo>();
            // A null obj gives an object with no properties here, unlike PowerShell, whose
            // constructor throws ArgumentNullException.
            foreach (var property in obj?.GetType().GetProperties() ?? new Reflection.PropertyInfo[0])
            {
                if (property.GetIndexParameters().Length == 0) properties.Add(new PSPropertyInfo(property.Name, () => property.GetValue(obj)));
            }

            Properties = new PSMemberInfoCollection<PSPropertyInfo>(properties);
            // Members holds only the properties here, while PowerShell's Members also lists
            // methods and other members.
            Members = new PSMemberInfoCollection<PSMemberInfo>(properties);
        }

        public object BaseObject { get; }

        public PSMemberInfoCollection<PSPropertyInfo> Properties { get; }

        public PSMemberInfoCollection<PSMemberInfo> Members { get; }

        public override string ToString() => BaseObject?.ToString() ?? string.Empty;
    }

    public abstract class PSMemberInfo
    {
        public abstract string Name { get; }

        public abstract object Value { get; }
    }

    public class PSPropertyInfo : PSMemberInfo
    {
        readonly Func<object> getValue;

        internal PSPropertyInfo(string name, Func<object> getValue)
        {
            Name = name;
            this.getValue = getValue;
        }

        public override string Name { get; }

        public override object Value => getValue();
    }

    public class PSMemberInfoCollection<T> : IEnumerable<T> where T : PSMemberInfo
    {
        readonly IEnumerable<T> members;

        internal PSMemberInfoCollection(IEnumerable<T> members)
        {
            this.members = members;
        }

        /// <summary>The member of that name, ignoring case, or null.</summary>
        public T this[string name] => members.FirstOrDefault(member => string.Equals(member.Name, name, StringComparison.OrdinalIgnoreCase));

        public IEnumerator<T> GetEnumerator() => members.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class ErrorRecord
    {
        public ErrorRecord(Exception exception)
        {
            Exception = exception;
        }

        public Exception Exception { get; }

        public override string ToString() => Exception?.Message ?? string.Empty;
    }

    /// <summary>The stand-in's hosts check no credentials.</summary>
    public sealed class PSCredential
    {
        /// <summary>
        /// Both arguments are dropped here, unlike PowerShell, which keeps them as UserName and
        /// Password.
        /// </summary>
        public PSCredential(string userName, SecureString password)
        {
        }
    }
}
