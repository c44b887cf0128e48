namespace Ralvorix.Service.Utilities.Converters
{
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Use the converters in a pipeline (order)
    /// </summary>
    /// <typeparam name="T">
    /// convert an input
    /// </typeparam>
    [SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance", Justification = "Piped implementation")]
    public class PipedConverter<T> : IConverter<T>
    {
        #region Fields

        /// <summary>
        /// list of <see cref="IConverter{T}"/>
        /// </summary>
        private readonly List<IConverter<T>> converters;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="PipedConverter{T}"/> class.
        /// </summary>
        /// <param name="converters">
        /// List of converters to use
        /// </param>
        public PipedConverter(params IConverter<T>[] converters)
        {
            // Copies the array, so later changes to the caller's array do not alter the pipeline;
            // no converters means Convert returns its input.
            this.converters = new List<IConverter<T>>(converters);
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Run the convert using all of the internal converters
        /// </summary>
        /// <param name="obj">
        /// Instance of T
        /// </param>
        /// <returns>
        /// Converted instance of T
        /// </returns>
        /// <remarks>
        /// The converters are run in the supplied order, the output of #1 is the input of #2.
        /// </remarks>
        public T Convert(T obj)
        {
            foreach (var converter in this.converters)
            {
                // Order matters: each converter sees the previous one's output.
                obj = converter.Convert(obj);
            }

            return obj;
        }

        #endregion
    }
}
