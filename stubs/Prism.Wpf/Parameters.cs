// Stand-in for Prism.Common.ParametersBase (Prism.Core/Prism.Wpf, not served): the key/value list behind
// NavigationParameters and DialogParameters, also read from a URI query ("?a=1&b=2").
using System.Collections;

namespace Prism.Common
{
    public abstract class ParametersBase : IEnumerable<KeyValuePair<string, object>>
    {
        private readonly List<KeyValuePair<string, object>> _entries = new();

        protected ParametersBase() { }

        protected ParametersBase(string query)
        {
            if (string.IsNullOrWhiteSpace(query)) return;
            foreach (var pair in query.TrimStart('?').Split('&', StringSplitOptions.RemoveEmptyEntries))
            {
                var at = pair.IndexOf('=');
                var key = Uri.UnescapeDataString(at < 0 ? pair : pair[..at]);
                var value = at < 0 ? string.Empty : Uri.UnescapeDataString(pair[(at + 1)..]);
                _entries.Add(new KeyValuePair<string, object>(key, value));
            }
        }

        /// <summary>The value of the first entry with this key, or null when there is none.</summary>
        public object this[string key]
        {
            get
            {
                foreach (var entry in _entries)
                    if (string.Equals(entry.Key, key, StringComparison.Ordinal)) return entry.Value;
                return null;
            }
        }

        public int Count => _entries.Count;

        public IEnumerable<string> Keys => _entries.Select(e => e.Key);

        public void Add(string key, object value) => _entries.Add(new KeyValuePair<string, object>(key, value));

        public bool ContainsKey(string key) => _entries.Any(e => string.Equals(e.Key, key, StringComparison.Ordinal));

        public T GetValue<T>(string key) => TryGetValue<T>(key, out var value) ? value : default;

        public IEnumerable<T> GetValues<T>(string key) =>
            _entries.Where(e => string.Equals(e.Key, key, StringComparison.Ordinal)).Select(e => Convert<T>(e.Value));

        public bool TryGetValue<T>(string key, out T value)
        {
            foreach (var entry in _entries)
            {
                if (!string.Equals(entry.Key, key, StringComparison.Ordinal)) continue;
                value = Convert<T>(entry.Value);
                return true;
            }
            value = default;
            return false;
        }

        private static T Convert<T>(object value)
        {
            if (value is null) return default;
            if (value is T typed) return typed;
            var target = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            if (target.IsEnum) return (T)Enum.Parse(target, value.ToString());
            return (T)System.Convert.ChangeType(value, target, System.Globalization.CultureInfo.InvariantCulture);
        }

        public IEnumerator<KeyValuePair<string, object>> GetEnumerator() => _entries.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        public override string ToString() =>
            _entries.Count == 0 ? string.Empty
                : "?" + string.Join("&", _entries.Select(e => Uri.EscapeDataString(e.Key) + "=" + Uri.EscapeDataString(e.Value?.ToString() ?? string.Empty)));
    }
}
