namespace Ralvorix.Service.Utilities.Converters
{
    using System;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Dummy converter.
    /// Anti-Boilerplate!
    /// Returns the familiar result regardless of input.
    /// </summary>
    /// <typeparam name="T"> a type param </typeparam>
    [SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance", Justification = "Dummy implementation")]
    public class DummyConverter<T> : IConverter<T>
    {
        #region Fields

        /// <summary>
        /// <see cref="result"/>
        /// </summary>
        private readonly T result;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DummyConverter{T}"/> class.
        /// </summary>
        /// <param name="result">
        /// Fixed result
        /// </param>
        public DummyConverter(T result)
        {
            // The input is ignored by Convert, so this value is returned for every call.
            this.result = result;
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Returns whatever result was set in the constructor
        /// </summary>
        /// <param name="obj">
        /// Input
        /// </param>
        /// <returns>
        /// Return <see cref="result"/> regardless of input
        /// </returns>
        public T Convert(T obj)
        {
            // The argument is never read, so null input is fine.
            return this.result;
        }

        #endregion
    }

    /// <summary>
    /// Fixed result converter
    /// </summary>
    /// <typeparam name="Tin"> Input Type </typeparam>
    /// <typeparam name="Tout"> Output Type </typeparam>
    public class DummyConverter<Tin, Tout> : IConverter<Tin, Tout>
    {
        #region Fields

        /// <summary>
        /// Fixed result
        /// </summary>
        private readonly Tout result;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DummyConverter{Tin,Tout}"/> class.
        /// </summary>
        /// <param name="result">Fixed result of convert</param>
        public DummyConverter(Tout result)
        {
            // Returned for every input whatever its type or value.
            this.result = result;
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Returns the fixed result
        /// </summary>
        /// <param name="obj">input instance</param>
        /// <returns>Instance set in the constructor</returns>
        public Tout Convert(Tin obj)
        {
            return this.result;
        }

        #endregion
    }
}
