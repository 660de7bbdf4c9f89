using System.Collections.Generic;
using System.Collections.Specialized;

namespace Melsatra.Data {
    /// <summary>
    /// A dictionary that raises CollectionChanged when an entry is added, replaced or removed, or
    /// when it is cleared. Changes made through the Dictionary base type raise nothing.
    /// </summary>
    public class ObservableDictionary<TKey, TValue> : Dictionary<TKey, TValue>, INotifyCollectionChanged {
        public event NotifyCollectionChangedEventHandler CollectionChanged;

        public new TValue this[TKey key] {
            get { return base[key]; }
            set {
                TValue oldValue;
                if (TryGetValue(key, out oldValue)) {
                    base[key] = value;
                    OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace, new KeyValuePair<TKey, TValue>(key, value), new KeyValuePair<TKey, TValue>(key, oldValue)));
                } else {
                    Add(key, value);
                }
            }
        }

        public new void Add(TKey key, TValue value) {
            base.Add(key, value);
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, new KeyValuePair<TKey, TValue>(key, value)));
        }

        public new bool Remove(TKey key) {
            TValue value;
            if (!TryGetValue(key, out value)) {
                return false;
            }
            base.Remove(key);
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, new KeyValuePair<TKey, TValue>(key, value)));
            return true;
        }

        public new void Clear() {
            base.Clear();
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        private void OnCollectionChanged(NotifyCollectionChangedEventArgs e) {
            CollectionChanged?.Invoke(this, e);
        }
    }
}
