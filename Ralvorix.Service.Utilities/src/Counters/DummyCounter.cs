namespace Ralvorix.Service.Utilities.Counters
{
    using System.Data;

    /// <summary>
    /// Empty counter.
    /// Anti-Boilerplate!
    /// Returns the familiar result regardless of input.
    /// </summary>
    public class DummyCounter : ICounter
    {
        #region Fields

        /// <summary>
        /// The int result to return regardless of input
        /// </summary>
        private readonly int result;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DummyCounter"/> class.
        /// </summary>
        /// <param name="result">
        /// The result to return
        /// </param>
        public DummyCounter(int result)
        {
            this.result = result;
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Gets the counter result regardless of input
        /// </summary>
        /// <param name="connection">
        /// An input param
        /// </param>
        /// <returns>
        /// The count from the constructor
        /// </returns>
        public int Count(IDbConnection connection)
        {
            // The connection is never used, so it may be null.
            return this.result;
        }

        #endregion
    }
}
