using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;

namespace GameConfig.UndoSystem
{
    public class ObservableDictionary<TKey, TValue> : IDictionary<TKey, TValue>, INotifyCollectionChanged
    {

        /// <summary>
        /// Removes without raising CollectionChanged, so bound views are not told about the change.
        /// </summary>
        public bool ForceRemove(TKey key)
        {
            return m_internalDictionary.Remove(key);
        }

        public TKey FindKey(TValue value)
        {
            int index = -1;

            // Values are scanned in enumeration order, which matches Keys order for the same
            // Dictionary, so the same position gives the matching key.
            for (int i = 0; i < m_internalDictionary.Values.Count; i++)
            {
                // A null entry in Values throws here, since Equals is called on the stored value.
                if (m_internalDictionary.Values.ElementAt(i).Equals(value))
                {
                    index = i;
                    break;
                }
            }
            // When no value matches, index stays -1 and the default key is returned.
            return index < 0 ? default(TKey) : m_internalDictionary.Keys.ElementAt(index);
        }

        #region IDictionary<TKey,TValue> Members

        /// <summary>
        /// Adds a Key/Value pair to the internal dictionary and notifies of any changes.
        /// </summary>
        public void Add(TKey key, TValue value)
        {
            m_internalDictionary.Add(key, value);
            NotifyCollectionChanged();
        }

        /// <summary>
        /// Checks if this dictionary contains a specific key. It just forwards the request to the internal dictionary.
        /// </summary>
        public bool ContainsKey(TKey key)
        {
            return m_internalDictionary.ContainsKey(key);
        }

        /// <summary>
        /// Retrieves the collection of keys of the item. It just forwards the request to the internal dictionary.
        /// </summary>
        public ICollection<TKey> Keys
        {
            get { return m_internalDictionary.Keys; }
        }

        /// <summary>
        /// Removes an element from the internal dictionary and notifies of any changes.
        /// </summary>
        public bool Remove(TKey key)
        {
            bool result = m_internalDictionary.Remove(key);

            if (result)
            {
                NotifyCollectionChanged();
            }

            return result;

        }

        /// <summary>
        /// Tries to get a value from the dictionary collection. It just forwards the request to the internal dictionary.
        /// </summary>
        public bool TryGetValue(TKey key, out TValue value)
        {
            return m_internalDictionary.TryGetValue(key, out value);
        }

        /// <summary>
        /// Retrieves the collection of values in the dictionary. It instead forwards the request to the internal dictionary.
        /// </summary>
        public ICollection<TValue> Values
        {
            get { return m_internalDictionary.Values; }
        }

        /// <summary>
        /// The gets an value from the dictionary. It instead forwards the request to the internal dictionary.
        /// </summary>
        public TValue this[TKey key]
        {
            get
            {
                return m_internalDictionary[key];
            }
            set
            {
                m_internalDictionary[key] = value;
                NotifyCollectionChanged();
            }
        }

        #endregion

        #region ICollection<KeyValuePair<TKey,TValue>> Members

        /// <summary>
        /// Adds an element in the internal collection and notifies of any changes.
        /// </summary>
        public void Add(KeyValuePair<TKey, TValue> item)
        {
            m_internalDictionary.Add(item.Key, item.Value);
            NotifyCollectionChanged();
        }

        /// <summary>
        /// Clears the internal dictionary and notifies of any changes.
        /// </summary>
        public void Clear()
        {
            m_internalDictionary.Clear();
            NotifyCollectionChanged();
        }

        /// <summary>
        /// Checks if a pair key/value is contained in the dictionary. It just forwards the request to the internal dictionary.
        /// </summary>
        public bool Contains(KeyValuePair<TKey, TValue> item)
        {
            return m_internalDictionary.Contains(item);
        }

        /// <summary>
        /// Copies the dictionary to a target array. It just forwards the request to the internal dictionary.
        /// </summary>
        public void CopyTo(KeyValuePair<TKey, TValue>[] array, int arrayIndex)
        {
            // Fills array[arrayIndex] through array[arrayIndex + Count - 1]; a short array throws
            // partway, leaving earlier slots written.
            for (int i = 0; i < this.m_internalDictionary.Keys.Count; i++)
            {
                array[arrayIndex + i] = new KeyValuePair<TKey,TValue>(this.m_internalDictionary.Keys.ElementAt(i), this.m_internalDictionary.Values.ElementAt(i));
            }
        }

        /// <summary>
        ///  Retrieves the count of the elements in the collection. It 
        /// just forwards the request to the internal dictionary.
        /// </summary>
        public int Count
        {
            get { return m_internalDictionary.Count; }
        }

        /// <summary>
        /// Gets a value indicating if the dictionary is read-only. 
        /// This implementation always returns false.
        /// </summary>
        public bool IsReadOnly
        {
            get { return false; }
        }

        /// <summary>
        ///  Removes an element pair from the dictionary and notifies of any changes.
        /// </summary>
        public bool Remove(KeyValuePair<TKey, TValue> item)
        {
            // Both key and value must match, as for any collection of pairs.
            bool result = ((ICollection<KeyValuePair<TKey, TValue>>)m_internalDictionary).Remove(item);

            if (result)
            {
                NotifyCollectionChanged();
            }

            return result;
        }

        #endregion

        #region IEnumerable<KeyValuePair<TKey,TValue>> Members

        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
        {
            return m_internalDictionary.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator IEnumerable.GetEnumerator()
        {
            return m_internalDictionary.GetEnumerator();
        }

        #endregion


        #region INotifyCollectionChanged Members

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        protected void NotifyCollectionChanged()
        {
            if (CollectionChanged != null)
            {
                // Every change is reported as Reset, so listeners reload the whole collection
                // instead of applying item deltas.
                CollectionChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            }
        }

        #endregion

        #region Local Variables
        private Dictionary<TKey, TValue> m_internalDictionary;
        #endregion

        #region Constructor
        public ObservableDictionary()
        {
            m_internalDictionary = new Dictionary<TKey, TValue>();
        }
        #endregion

    }
}
