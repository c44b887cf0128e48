/*
 * Maps the rows of a DataTable onto new instances of a class by matching column names to property
 * names. DataTableToList filters the type's properties once to those that have a matching column,
 * then passes that array to DataRowToObject for each row. When DataRowToObject is called on its
 * own, it uses every property of the type. Property arrays are cached in a static concurrent
 * dictionary shared by all calls and threads.
 */
using Ralvorix.Service.Logging;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;

namespace Ralvorix.Echo.Client.BL
{
    public static class DataTableExtensions
    {
        /// <summary>
        /// Keyed by the type's hash code; GetOrAdd fills the entry the first time a type is used.
        /// </summary>
        private static readonly ConcurrentDictionary<int, PropertyInfo[]> PropertyDictionary =
            new ConcurrentDictionary<int, PropertyInfo[]>();

        private static PropertyInfo[] GetPropertiesForType(Type type)
        {
            return PropertyDictionary.GetOrAdd(type.GetHashCode(), x => type.GetProperties());
        }

        /// <summary>
        /// Convert datatable object to a list of objects of a certain type
        /// </summary>
        /// <typeparam name="T">Type of objects to contain in list</typeparam>
        /// <param name="table">The datatable object that contain the data.</param>
        /// <returns>List of objects with info from the object</returns>
        public static List<T> DataTableToList<T>(this DataTable table) where T : class, new()
        {
            // A null table gives an empty list instead of an exception.
            if (table == null)
            {
                return new List<T>();
            }

            try
            {
                var list = new List<T>();
                // Filtering up front means that, on this path, rows are never indexed by a column
                // the table lacks.
                var propertiesOfElements = GetPropertiesForType(typeof(T))
                        .Where(x => table.Columns.Contains(x.Name))
                        .ToArray();
                foreach (var row in table.Rows.Cast<DataRow>())
                {
                    list.Add(row.DataRowToObject<T>(propertiesOfElements));
                }

                return list;
            }
            catch (Exception ex)
            {
                // Any failure discards the rows converted so far and returns an empty list.
                Logger.Info(ex, "Error during datatable to list conversion");
                return new List<T>();
            }
        }

        /// <summary>
        /// Convert datarow to object.
        /// </summary>
        /// <typeparam name="T">Type of contained object</typeparam>
        /// <param name="row">The datarow to convert.</param>
        /// <returns>The converted object</returns>
        public static T DataRowToObject<T>(this DataRow row, PropertyInfo[] properties = null) where T : class, new()
        {
            try
            {
                T o = new T();
                // When no array is passed, a property without a matching column makes row[name]
                // throw, and the inner catch absorbs that, leaving the property at its default.
                foreach (PropertyInfo property in properties ?? GetPropertiesForType(o.GetType()))
                {
                    // Read-only properties are skipped because SetValue would fail on them.
                    if (!property.CanWrite)
                    {
                        continue;
                    }

                    try
                    {
                        object DBoject = null;
                        // Enums are parsed from a name or numeric text, ignoring case. DBNull
                        // turns into an empty string, which Enum.Parse rejects, so the property
                        // keeps its default.
                        if (property.PropertyType.IsEnum)
                            DBoject = Enum.Parse(property.PropertyType, row[property.Name]?.ToString() ?? string.Empty, true);
                        else
                            DBoject = row[property.Name] == DBNull.Value ? null : Convert.ChangeType(
                                                                          row[property.Name],
                                                                          Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType);

                        // Nullable properties were converted to their underlying type, so for
                        // example a long 5 going into an int? property arrives here as int 5,
                        // while DBNull arrives as null.
                        property.SetValue(o, DBoject, null);
                    }
                    catch
                    {
                    }
                }

                return o;
            }
            catch (Exception ex)
            {
                Logger.Info(ex, "Error during datarow to list object");
                // T is constrained to a class, so this returns null, and DataTableToList would add
                // that null to its list.
                return default(T);
            }
        }
    }
}
