namespace Ralvorix.Service.Utilities.Converters
{
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Uses a Dictionary mapping to convert one instance to another.
    /// </summary>
    /// <typeparam name="T">
    /// Generic Typename
    /// </typeparam>
    [SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance", Justification = "Dictionary converter is well known")]
    public class DictionaryConverter<T> : IConverter<T>
    {
        #region Fields

        /// <summary>
        /// Lookup dictionary
        /// </summary>
        private readonly Dictionary<T, T> dictionary;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DictionaryConverter{T}"/> class.
        /// </summary>
        /// <param name="dict">
        /// Lookup Dictionary 
        /// </param>
        public DictionaryConverter(Dictionary<T, T> dict)
        {
            // The dictionary is stored by reference, so later changes by the caller change the
            // mapping.
            this.dictionary = dict;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DictionaryConverter{T}"/> class.
        /// </summary>
        /// <param name="from">
        /// FROM Type for the dictionary (key)
        /// </param>
        /// <param name="to">
        /// TO Type for the dictionary (value)
        /// </param>
        public DictionaryConverter(T from, T to)
            : this(new Dictionary<T, T> { { from, to } })
        {
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Converts the input instance from a lookup dictionary
        /// </summary>
        /// <param name="obj">
        /// Instance to convert
        /// </param>
        /// <returns>
        /// The value from the dictionary or the initial instance in the absence of a value in the dictionary
        /// </returns>
        public T Convert(T obj)
        {
            T result;
            // Values not in the map pass through unchanged; a null key for a reference T makes
            // TryGetValue throw.
            return this.dictionary.TryGetValue(obj, out result) ? result : obj;
        }

        #endregion
    }
}
