using System;
using System.Linq;
using System.Reflection;
using Ralvorix.Service.Utilities.Wmi;

namespace Ralvorix.Service.Domain.Extensions
{
    public static class WmiResultDictionaryExtensions
    {
        /// <summary>
        /// Builds a T whose writable properties take the values of the same-named WMI properties,
        /// ignoring case. A property holding another class of T's namespace (such as a driver's
        /// Uni record) is filled the same way from the same row. Values that do not convert are
        /// left at their defaults.
        /// </summary>
        public static T ToObject<T>(this WmiResultDictionary wmiResult) where T : new()
        {
            return (T)Fill(typeof(T), wmiResult);
        }

        private static object Fill(Type type, WmiResultDictionary wmiResult)
        {
            var target = Activator.CreateInstance(type);
            foreach (var property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.CanWrite))
            {
                var propertyType = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                if (propertyType.IsClass && propertyType != typeof(string) && propertyType.Namespace == type.Namespace
                    && propertyType.GetConstructor(Type.EmptyTypes) != null)
                {
                    property.SetValue(target, Fill(propertyType, wmiResult));
                    continue;
                }

                var key = wmiResult.Keys.FirstOrDefault(k => string.Equals(k, property.Name, StringComparison.OrdinalIgnoreCase));
                var value = key == null ? null : wmiResult[key];
                if (value == null)
                {
                    continue;
                }

                try
                {
                    property.SetValue(target, propertyType.IsInstanceOfType(value) ? value : Convert.ChangeType(value, propertyType));
                }
                catch (Exception e) when (e is InvalidCastException || e is FormatException || e is OverflowException)
                {
                }
            }

            return target;
        }
    }
}
