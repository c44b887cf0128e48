/*
 * Wraps another chain and passes each item added with AddFirst or AddLast through the converter,
 * so the converted value is what gets stored. Reads, removal and enumeration go straight to the
 * wrapped chain, which is a new ListChain when none is given. AddLastDebug skips the converter.
 */
using Ralvorix.Service.Utilities.Converters;
using System.Collections;
using System.Collections.Generic;

namespace Ralvorix.Service.Utilities.Collections.Chains
{
    public class ConverterChain<T> : IChain<T>
    {
        private readonly IChain<T> _Chain;

        private readonly IConverter<T> _Converter;

        public ConverterChain(IConverter<T> converter, IChain<T> chain = null)
        {
            _Chain = chain ?? new ListChain<T>();
            _Converter = converter;
        }

        public T GetFirst()
        {
            return _Chain.GetFirst();
        }

        public void AddFirst(T obj)
        {
            obj = _Converter.Convert(obj);
            _Chain.AddFirst(obj);
        }

        public void AddLast(T obj)
        {
            obj = _Converter.Convert(obj);
            _Chain.AddLast(obj);
        }

        public void Remove(T obj)
        {
            // Remove does not convert its argument, so it only finds an item if the caller passes
            // the already converted value; null is ignored.
            if (obj != null)
            {
                _Chain.Remove(obj);
            }
        }

        public void AddLastDebug(T obj)
        {
            _Chain.AddLastDebug(obj);
        }

        public IEnumerator<T> GetEnumerator()
        {
            return _Chain.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
