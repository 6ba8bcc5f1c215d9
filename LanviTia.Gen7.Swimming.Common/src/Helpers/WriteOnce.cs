/*
 * Holder that accepts one write, reports whether it holds a value, and throws
 * InvalidOperationException on a second write or on a read before the first. Value's getter and
 * setter share one lock. Reset clears the flag so the next write is accepted again; until then,
 * ValueOrDefault still returns the old value.
 */
using System;

namespace LanviTia.Gen7.Swimming.Common.Helpers
{
    public sealed class WriteOnce<T>
    {

        #region Fields

        private readonly object _syncLock = new object();

        #endregion Fields

        #region Properties

        private bool _hasValue;

        public bool HasValue => _hasValue;

        private T _value;

        public T Value
        {
            get
            {
                lock (_syncLock)
                {
                    if (!_hasValue)
                        throw new InvalidOperationException("Value not set");
                    return _value;
                }
            }

            set
            {
                lock (_syncLock)
                {
                    if (_hasValue)
                        throw new InvalidOperationException("Value already set");
                    _value = value;
                    _hasValue = true;
                }
            }
        }

        /// <summary>
        /// Reads the field directly, without the lock or the set check, so it gives default(T)
        /// before the first write.
        /// </summary>
        public T ValueOrDefault => _value;

        #endregion Properties

        #region Methods

        /// <summary>
        /// Goes through Value, so converting an unset holder throws.
        /// </summary>
        public static implicit operator T(WriteOnce<T> value) => value.Value;

        public void Reset()
        {
            _hasValue = false;
        }

        public override string ToString()
        {
            // Unset gives an empty string, and a stored null also becomes an empty string through
            // Convert.ToString.
            if (!_hasValue)
                return "";

            return Convert.ToString(_value);
        }

        #endregion Methods

    }
}
