/*
 * Wraps another string chain and forwards every call to it, filtering what gets in. The three add
 * methods drop null and empty strings. Remove drops only null, so an empty string still reaches
 * the inner chain's Remove. GetFirst and both enumerators return the inner chain's results
 * unchanged, so the collection keeps no state of its own besides the wrapped chain.
 */
using System.Collections;
using System.Collections.Generic;
using Ralvorix.Service.Utilities.Collections.Chains;

namespace Ralvorix.Service.Utilities.MacAddresses
{
    // Represents a copy of MacAddresses and filters empty values
    public class MacAddressCollection : IChain<string>, IMacAddressCollection
    {

        #region Private Properties

        /// <summary>
        /// Set once in the constructor; every member reads and writes through it.
        /// </summary>
        private readonly IChain<string> _chain;

        #endregion

        #region Constructors

        public MacAddressCollection(IChain<string> chain)
        {
            _chain = chain;
        }

        #endregion

        #region Public Methods

        public string GetFirst()
        {
            return _chain.GetFirst();
        }

        public void AddFirst(string obj)
        {
            if (!string.IsNullOrEmpty(obj))
            {
                _chain.AddFirst(obj);
            }
        }
        public void AddLast(string obj)
        {
            if (!string.IsNullOrEmpty(obj))
            {
                _chain.AddLast(obj);
            }
        }
        public void AddLastDebug(string obj)
        {
            if (!string.IsNullOrEmpty(obj))
            {
                _chain.AddLastDebug(obj);
            }
        }
        public void Remove(string obj)
        {
            if (obj != null)
            {
                _chain.Remove(obj);
            }
        }

        #endregion

        #region IEnumerable<T> interfaces

        public IEnumerator<string> GetEnumerator()
        {
            return _chain.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _chain.GetEnumerator();
        }

        #endregion
    }
}
