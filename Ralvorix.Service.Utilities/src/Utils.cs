/*
 * Converts loosely typed database values such as DataRow cells, DBNull and strings into typed
 * values, maps between DataTable rows and objects by reflection, and adds small helpers for
 * regexes, timeouts, shell escaping, version strings and conditional actions. The table and row
 * mappers share one static property cache. The table methods look up a type's properties once,
 * keep those whose names match a column, and pass that array to the row method for every row. Most
 * converters catch their own exceptions and return a default, null or an empty list; the mapping
 * methods also log what they caught.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Ralvorix.Service.Logging;
using Ralvorix.Service.Utilities.BaseClasses;
using Ralvorix.Service.Utilities.Exceptions;
using Ralvorix.Service.Utilities.Strings;

namespace Ralvorix.Service.Utilities;

public static class Utils
{
    /// <summary>
    /// Caches the public properties of each mapped type, keyed by the type's hash code, so
    /// reflection runs once per type; the concurrent dictionary lets several threads map at once.
    /// </summary>
    private static readonly ConcurrentDictionary<int, PropertyInfo[]> PropertyInfoCache = new();

    /// <summary>
    /// Column type used for enum properties, so ListToDataTable stores enum values in int columns.
    /// </summary>
    private static readonly Type intType = typeof(int);

    public static bool Locked(object obj)
    {
        // Returns true only when IsDBNull reports false and Convert.ToBoolean gives true.
        return MyStrings.IsDBNull(obj) == false && Convert.ToBoolean(obj);
    }

    /// <summary>
    ///     Tries to get the value at the specified column name
    /// </summary>
    public static object TryGetValue(this DataRow dataRow, string columnName)
    {
        if (dataRow == null)
        {
            throw new ArgumentNullException(nameof(dataRow));
        }

        // A missing column returns null, which differs from the DBNull.Value returned for a column
        // that exists but holds no value.
        if (dataRow.Table.Columns.Contains(columnName) == false)
        {
            return null;
        }

        return dataRow[columnName];
    }

    public static T FixDbNull<T>(object o)
    {
        if (o == null || o is DBNull)
        {
            return default(T);
        }

        try
        {
            // This is an unboxing cast, so the boxed type must match T exactly:
            // FixDbNull<long>((object)5) fails here and returns 0.
            return (T)o;
        }
        catch (Exception)
        {
            return default(T);
        }
    }

    public static int FixDbNullInt(object o)
    {
        return FixDbNullInt(o, 0);
    }

    public static int FixDbNullInt(object o, int defaultValue)
    {
        try
        {
            if (o == null || o is DBNull)
            {
                return defaultValue;
            }

            if (o is int intValue)
            {
                return intValue;
            }

            if (o is string strValue)
            {
                // A blank string gives 0 rather than defaultValue.
                return string.IsNullOrWhiteSpace(strValue) ? 0 : int.Parse(strValue);
            }

            return defaultValue;
        }
        catch (Exception)
        {
            return 0;
        }
    }

    public static long FixDbNullLong(object o)
    {
        try
        {
            if (o == null || o is DBNull)
            {
                return 0;
            }

            if (o is int intValue)
            {
                // A boxed int is widened here because the unboxing cast below accepts only a boxed
                // long.
                return intValue;
            }

            if (o is string strValue)
            {
                // Strings are parsed as long, so a numeric string outside the long range falls into
                // the catch and yields 0.
                return string.IsNullOrWhiteSpace(strValue) ? 0 : long.Parse(strValue);
            }

            // Any other boxed type, for example a short or a decimal, cannot be unboxed to long,
            // throws, and gives 0.
            return (long)o;
        }
        catch (Exception)
        {
            return 0;
        }
    }

    public static int? FixDbNullNullableInt(object o)
    {
        try
        {
            if (o == null || o is DBNull)
            {
                return null;
            }

            if (o is int intValue)
            {
                return intValue;
            }

            if (o is string strValue)
            {
                return string.IsNullOrWhiteSpace(strValue) ? (int?)null : int.Parse(strValue);
            }

            // A boxed long or other non-int type fails this cast and returns null through the
            // catch.
            return (int?)o;
        }
        catch (Exception)
        {
            return null;
        }
    }

    public static long? FixDbNullNullableLong(object o)
    {
        try
        {
            if (o == null || o is DBNull)
            {
                return null;
            }

            if (o is long longValue)
            {
                return longValue;
            }

            if (o is string strValue)
            {
                // TryParse is used, so an unparsable or out-of-range string gives null without
                // reaching the catch.
                return string.IsNullOrWhiteSpace(strValue) == false && long.TryParse(strValue, out long longResult)
                    ? longResult
                    : (long?)null;
            }

            // An int is widened first; a boxed long was handled above, so another type fails the
            // cast and returns null.
            return o is int intValue ? intValue : (long?)o;
        }
        catch (Exception)
        {
            return null;
        }
    }

    public static DateTime FixDbNullDateTime(object o)
    {
        try
        {
            if (o == null || o is DBNull)
            {
                return default;
            }

            if (o is DateTime dateTime)
            {
                return dateTime;
            }

            if (o is string strValue)
            {
                if (string.IsNullOrWhiteSpace(strValue))
                {
                    return default(DateTime);
                }

                // A 'T' selects the ISO-style format; both formats are exact, so fractional
                // seconds or a time zone suffix make ParseExact throw and the method returns
                // default(DateTime).
                if (strValue.Contains('T'))
                {
                    return DateTime.ParseExact(strValue, "yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture);
                }

                return DateTime.ParseExact(strValue, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            }

            return (DateTime)o;
        }
        catch (Exception)
        {
            return default(DateTime);
        }
    }

    public static DateTime? FixDbNullNullableDateTime(object o)
    {
        try
        {
            if (o == null || o is DBNull)
            {
                return null;
            }

            if (o is DateTime dateTime)
            {
                return dateTime;
            }

            if (o is string strValue)
            {
                if (string.IsNullOrWhiteSpace(strValue))
                {
                    return null;
                }

                // Same format rules as FixDbNullDateTime, but every failure here yields null
                // instead of default(DateTime).
                if (strValue.Contains('T'))
                {
                    return DateTime.ParseExact(strValue, "yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture);
                }

                return DateTime.ParseExact(strValue, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            }

            return (DateTime?)o;
        }
        catch (Exception)
        {
            return null;
        }
    }

    public static bool IsRegexPatternValid(
        string pattern)
    {
        var validPattern = true;

        if (pattern != null && pattern.Trim().Length > 0)
        {
            try
            {
                // Matching against an empty string is enough to compile the pattern; an invalid
                // pattern throws ArgumentException and is reported as false.
                Regex.Match(string.Empty, pattern, RegexOptions.None, TimeSpan.FromMilliseconds(200));
            }
            catch (ArgumentException)
            {
                validPattern = false;
            }
        }
        else
        {
            // A null, empty or whitespace-only pattern counts as invalid.
            validPattern = false;
        }

        return validPattern;
    }

    public static T DoWithTimeout<T>(Func<T> work, int timeoutMs)
    {
        var result = default(T);
        // The lambda writes to the captured result, so the caller sees it only if the task
        // finishes within timeoutMs; otherwise result keeps default(T).
        var task = Task.Run(() => { result = work.Invoke(); });

        if (task.Status == TaskStatus.Created)
        {
            task.Start();
        }

        if (!task.Wait(timeoutMs))
        {
            try
            {
                // Disposing a task that has not completed throws, so a timeout normally ends in
                // the TimeoutException thrown from the catch below.
                task.Dispose();
            }
            catch
            {
                throw new TimeoutException();
            }
        }

        return result;
    }

    public static string EscapeBashString(string s)
    {
        // s must not be null, or the foreach throws.
        var sb = new StringBuilder();

        // Each backslash, dollar sign, backtick or double quote gets a preceding backslash, e.g. a"$b
        // becomes a\"\$b.
        foreach (var c in s)
        {
            switch (c)
            {
                case '\\':
                case '$':
                case '`':
                case '\"':
                    sb.Append('\\');
                    break;
            }

            sb.Append(c);
        }

        return sb.ToString();
    }

    public static string AssemblyDirectory
    {
        get
        {
            // UriBuilder escapes characters such as spaces as %20, so the path is unescaped before
            // its directory is taken.
            var uriBuilder = new UriBuilder(Assembly.GetExecutingAssembly().Location);
            return System.IO.Path.GetDirectoryName(Uri.UnescapeDataString(uriBuilder.Path));
        }
    }

    /// <summary>
    ///     Returns the value to assign depending on the parameter provided
    /// </summary>
    /// <param name="oldValue">The current value</param>
    /// <param name="newValue">The new value</param>
    /// <param name="lockFieldValue">Whether the field is locked</param>
    /// <typeparam name="T">The type of the variables</typeparam>
    /// <returns>The newValue if the lockFieldValue is false; otherwise, oldValue</returns>
    public static T GetValueToAssign<T>(T oldValue, T newValue, bool? lockFieldValue = false,
        bool onlyOverwriteEmptyValues = false,
        bool keepOldWhenNewIsDefaultOrEmpty = false)
    {
        // Strings count as empty when null or whitespace; other values count as empty when equal
        // to default(T), so 0 or false counts as empty.
        static bool IsNullOrEmpty(T value)
        {
            if (value is string stringValue)
            {
                return string.IsNullOrWhiteSpace(stringValue);
            }

            return EqualityComparer<T>.Default.Equals(value, default(T));
        }

        // The checks run in order: a lock wins, then keeping old over an empty new value, then
        // keeping a non-empty old value. Example: oldValue "a", newValue "", lockFieldValue false,
        // keepOldWhenNewIsDefaultOrEmpty true returns "a".
        if (lockFieldValue == true)
        {
            return oldValue;
        }

        if (keepOldWhenNewIsDefaultOrEmpty && IsNullOrEmpty(newValue))
        {
            return oldValue;
        }

        // With onlyOverwriteEmptyValues, oldValue 0 and newValue 5 give 5, while oldValue 3 and
        // newValue 5 keep 3.
        if (onlyOverwriteEmptyValues && IsNullOrEmpty(oldValue) == false)
        {
            return oldValue;
        }

        return newValue;
    }

    private static PropertyInfo[] GetAndCachePropertyInfo(Type type)
    {
        // The key is the type's hash code and the property array for it is computed only once.
        return PropertyInfoCache.GetOrAdd(type.GetHashCode(), _ => type.GetProperties());
    }

    public static List<T> DataTableToList<T>(this DataTable table) where T : class, new()
    {
        if (table == null)
        {
            return [];
        }

        try
        {
            var myList = new List<T>();

            // Filtering to properties that have a matching column lets each row skip columns it
            // cannot fill.
            var instancePropertyInfo = GetAndCachePropertyInfo(typeof(T)).Where(property =>
                table.Columns.Contains(property.Name)).ToArray();

            foreach (DataRow dataRow in table.Rows)
            {
                myList.Add(dataRow.DataRowToObject<T>(instancePropertyInfo));
            }

            return myList;
        }
        catch (Exception ex)
        {
            // A failure over the whole table logs and returns an empty list, not a partial one.
            Logger.Info(ex, "DataTableToList problem");
            return [];
        }
    }

    public static T DataRowToObject<T>(this DataRow row, PropertyInfo[] properties = null)
        where T : class, new()
    {
        try
        {
            var myObject = new T();

            // When no array is given, every property of the type is tried, and a property with no
            // column makes the row indexer throw, which the inner catch skips.
            var instancePropertyInfo = properties ?? GetAndCachePropertyInfo(myObject.GetType());

            foreach (var objProperty in instancePropertyInfo)
            {
                if (objProperty.CanWrite == false)
                {
                    continue;
                }

                try
                {
                    object newValue = null;

                    if (objProperty.PropertyType.IsEnum)
                    {
                        // A DBNull cell turns into an empty string, so Enum.Parse throws and the
                        // enum property keeps its constructor value.
                        newValue = Enum.Parse(objProperty.PropertyType, row[objProperty.Name]?.ToString() ?? string.Empty, true);
                    }
                    else
                    {
                        // Nullable properties convert to their underlying type, so an int?
                        // property gets an int from Convert.ChangeType.
                        newValue = row[objProperty.Name] == DBNull.Value
                            ? null
                            : Convert.ChangeType(row[objProperty.Name],
                                Nullable.GetUnderlyingType(objProperty.PropertyType) ?? objProperty.PropertyType);
                    }

                    // A failed conversion or assignment affects only this property; the loop goes
                    // on with the next one.
                    objProperty.SetValue(myObject, newValue, null);
                }
                catch
                {
                    // Exception is handled on purpose.
                }
            }

            return myObject;
        }
        catch (Exception ex)
        {
            Logger.Info(ex, "DataRowToObject problem");
            // Null is returned only if creating the object or reading its properties fails.
            return null;
        }
    }

    public static List<T> DataTableToListAndKeepNullValue<T>(this DataTable table) where T : class, new()
    {
        if (table == null)
        {
            return [];
        }

        try
        {
            var instancePropertyInfo = GetAndCachePropertyInfo(typeof(T)).Where(property =>
                table.Columns.Contains(property.Name)).ToArray();

            var myList = new List<T>();

            foreach (DataRow dataRow in table.Rows)
            {
                myList.Add(dataRow.DataRowToObjectAndKeepNullValue<T>(instancePropertyInfo));
            }

            return myList;
        }
        catch (Exception ex)
        {
            Logger.Info(ex, "DataTableToList problem");
            return [];
        }
    }

    public static T DataRowToObjectAndKeepNullValue<T>(this DataRow row, PropertyInfo[] properties = null)
        where T : class, new()
    {
        try
        {
            var myObject = new T();

            var instancePropertyInfo = properties ?? GetAndCachePropertyInfo(myObject.GetType());

            foreach (var objProperty in instancePropertyInfo)
            {
                if (objProperty.CanWrite == false)
                {
                    continue;
                }

                try
                {
                    // Unlike DataRowToObject, a DBNull or null cell is checked before the enum
                    // branch, so enum properties also get null assigned.
                    if (row[objProperty.Name] == DBNull.Value || row[objProperty.Name] == null)
                    {
                        objProperty.SetValue(myObject, null);
                    }
                    else
                    {
                        objProperty.SetValue(myObject,
                            objProperty.PropertyType.IsEnum
                                ? Enum.Parse(objProperty.PropertyType, row[objProperty.Name].ToString(), true)
                                : Convert.ChangeType(row[objProperty.Name],
                                    Nullable.GetUnderlyingType(objProperty.PropertyType) ?? objProperty.PropertyType),
                            null);
                    }
                }
                catch
                {
                    // Exception is handled on purpose.
                }
            }

            return myObject;
        }
        catch (Exception ex)
        {
            Logger.Info(ex, "DataRowToObject problem");
            return null;
        }
    }

    /// <summary>
    ///     This function can create a DataTable from a list containg objects of a specific type
    /// </summary>
    /// <typeparam name="T">The type of the objects in the list</typeparam>
    /// <param name="list">The list with the objects</param>
    /// <returns>Returns a datatable</returns>
    public static DataTable ListToDataTable<T>(this IEnumerable<T> list,
        Dictionary<string, string> renamedProperties = null)
        where T : class, new()
    {
        if (list == null)
        {
            return null;
        }

        try
        {
            // Properties are taken from T, not from each element's runtime type.
            var instancePropertyInfo = GetAndCachePropertyInfo(typeof(T));
            var columnPropMap = new List<PropertyInfo>();

            var dataTable = new DataTable();

            // Create the columns in the DataTable based on the objects in the list
            FillPropertyInfoAndColumns(renamedProperties, instancePropertyInfo, dataTable, columnPropMap);

            // Populate the rows in the DataTable with the data of the objects in the list
            FillRows(list, dataTable, columnPropMap);

            return dataTable;
        }
        catch (Exception ex)
        {
            // Write the inner most exception message to the log file
            Logger.Info(ex.GetInnermostException(), "List to datatable convert failed!");
            return null;
        }
    }

    private static void FillRows<T>(IEnumerable<T> list, DataTable dataTable,
        List<PropertyInfo> columnPropMap) where T : class, new()
    {
        // Populate the DataRow for each object in the list
        foreach (var obj in list)
        {
            var dataRow = dataTable.NewRow();
            var index = 0;

            // Fill the columns in the DataRow with the values of the properties
            foreach (var prop in columnPropMap)
            {
                // Column index and property stay in step because both follow the order of
                // columnPropMap; a null property value is stored as DBNull.Value.
                dataRow[index] = prop.GetValue(obj) ?? DBNull.Value;
                index++;
            }

            dataTable.Rows.Add(dataRow);
        }
    }

    private static void FillPropertyInfoAndColumns(Dictionary<string, string> renamedProperties,
        PropertyInfo[] instancePropertyInfo, DataTable dataTable,
        List<PropertyInfo> columnPropMap)
    {
        foreach (var prop in instancePropertyInfo)
        {
            var paramType = Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType;

            // Check if the parameter type is basic, meaning that it is not an object
            if (paramType.IsValueType == false && paramType.IsEnum == false &&
                paramType.Name != "String")
            {
                continue;
            }

            // Check if the column name needs to be renamed
            if (renamedProperties != null &&
                renamedProperties.TryGetValue(prop.Name, out var columnValue))
            {
                // Change the column name to the renamed value
                dataTable.Columns.Add(columnValue,
                    paramType.IsEnum ? intType : paramType);
            }
            else
            {
                // Create the DataTable column with the same name and type as the property
                dataTable.Columns.Add(prop.Name,
                    paramType.IsEnum ? intType : paramType);
            }

            columnPropMap.Add(prop);
        }
    }

    public static bool IsValidEmailAddress(string emailAddress)
    {
        if (string.IsNullOrWhiteSpace(emailAddress))
        {
            return false;
        }

        return Regex.IsMatch(emailAddress, @"^[-0-9a-z!#$%'*+/=?^_`.{|}~]+@[a-z0-9.-]+\.[a-z]{2,6}$",
            RegexOptions.IgnoreCase, TimeSpan.FromMilliseconds(200));
    }

    public static WindowsVersion GetWindowsVersion(string versionString)
    {
        var i = WindowsVersion.Unknown;

        try
        {
            if (string.IsNullOrWhiteSpace(versionString) || versionString.Length < 3)
            {
                return WindowsVersion.Unknown;
            }

            // Only the value of Left(3) is compared with three-character prefixes such as "6.1",
            // so "10." matches any version string starting with "10."; an unmatched prefix keeps
            // Unknown.
            var osVersionFirstPart = versionString.Left(3);

            switch (osVersionFirstPart)
            {
                case "5.0":
                    i = WindowsVersion.Win2000;
                    break;
                case "5.1":
                    i = WindowsVersion.WinXp;
                    break;
                case "5.2":
                    i = WindowsVersion.Win2003;
                    break;
                case "6.0":
                    i = WindowsVersion.Win2008;
                    break;
                case "6.1":
                    i = WindowsVersion.Win2008R2;
                    break;
                case "6.2":
                    i = WindowsVersion.Win2012;
                    break;
                case "6.3":
                    i = WindowsVersion.Win2012R2;
                    break;
                case "10.":
                    i = WindowsVersion.Win2016AndUp;
                    break;
            }
        }
        catch (Exception ex)
        {
            Logger.DBG(ex, "GetWindowsVersion");
            return WindowsVersion.Unknown;
        }

        return i;
    }

    public static IEnumerable<T> ObjectToEnumerable<T>(object o)
    {
        if (o == null)
        {
            yield break;
        }

        // Every array element is cast to T, so an element of another type throws when the sequence
        // reaches it; nothing runs until the result is enumerated.
        if (o.GetType().IsArray)
        {
            var array = (Array)o;

            for (var index = 0; index < array.Length; index++)
            {
                yield return (T)array.GetValue(index);
            }
        }
        else
        {
            // A non-array value that is not a T yields an empty sequence.
            if (o is T t)
            {
                yield return t;
            }
        }
    }

    /// <summary>
    ///     TryCast extension
    /// </summary>
    /// <typeparam name="T">Type to cast to</typeparam>
    /// <param name="input">Object to cast</param>
    /// <param name="result">Resulting cast</param>
    /// <returns>Returns true if successfully cast, else false</returns>
    public static bool TryCast<T>(object input, out T result)
        where T : class
    {
        result = input as T;
        return result != null;
    }

    public static DateTime? DateTimeFromMillisecondsTimestamp(long millisecondsTimestamp)
    {
        // The timestamp counts milliseconds since the Unix epoch in UTC, so 1000 gives one second
        // past it; 0 or a negative value gives null.
        return millisecondsTimestamp > 0 ? _unixEpoch.AddMilliseconds(millisecondsTimestamp) : null;
    }

    /// <summary>
    /// Reference point for DateTimeFromMillisecondsTimestamp, in UTC.
    /// </summary>
    private static readonly DateTime _unixEpoch = new(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

    /// <summary>
    ///     Splits the source into batches of the given size; the last batch may be smaller
    /// </summary>
    private static IEnumerable<IEnumerable<T>> BatchWithLimit<T>(this IEnumerable<T> source, int chunksize)
    {
        // Each chunk is a lazy query over the source, so 5 items with chunksize 2 give chunks of
        // 2, 2 and 1, and every Any, Take and Skip runs the source again.
        while (source.Any())
        {
            var chunk = source.Take(chunksize);

            yield return chunk;

            source = source.Skip(chunksize);
        }
    }

    public static string CleanBuildNumber(string buildNumber)
    {
        if (buildNumber == null || !buildNumber.Contains('.'))
        {
            return buildNumber;
        }

        // Keeps the text after the last dot: "1.2.345" gives "345", and "1.2." gives an empty
        // string.
        return buildNumber.Substring(buildNumber.LastIndexOf('.') + 1);
    }

    /// <summary>
    ///     Invokes the supplied action if the provided value is <c>null</c> or <c>false</c>.
    /// </summary>
    /// <param name="lockObject">The value to be checked.</param>
    /// <param name="action">The action to be executed if the value is <c>null</c> or <c>false</c>.</param>
    public static void DoIfNoValueOrFalse(bool? lockObject, Action action)
    {
        // The action runs when the value is null or false and is skipped only for true.
        if (lockObject is null or false)
        {
            action();
        }
    }

    /// <summary>
    ///     Evaluates multiple options and executes the action of the first option whose condition evaluates to true.
    /// </summary>
    /// <param name="options">A collection of options, each containing a condition and an action to execute if the condition is true.</param>
    /// <returns><c>true</c> if an option's action was executed; otherwise, <c>false</c>.</returns>
    public static bool FallThrough(params (Func<bool> Evaluate, Action Action)[] options)
    {
        // Conditions run in order and stop at the first true one; a later condition is never
        // evaluated.
        var firstMatch = options.FirstOrDefault(o => o.Evaluate());
        // With no match FirstOrDefault returns a default tuple with both members null, which is
        // told apart from a real option here.
        if (firstMatch.Evaluate == null && firstMatch.Action == null)
        {
            return false;
        }

        firstMatch.Action();

        return true;
    }

    /// <summary>
    /// Joins the elements' text with the separator; a null element adds empty text.
    /// </summary>
    public static string ConvertArray(this Array array, string separator)
    {
        // The array must not be null; Cast<object> lets a non-generic Array of any element type be
        // joined.
        return string.Join(separator, array.Cast<object>().Select(value => value?.ToString()));
    }
}
