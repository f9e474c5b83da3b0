using System;
using System.Collections.Generic;
using System.Collections;

namespace Genea.Tools.Collections
{
    /// <summary>
    /// Encapsulation de IDicitionary(K,T) pour y ajouter des évenements ObjectAdded
    /// et ObjectRemoved.
    /// </summary>
    /// <typeparam name="K">Type de la clé.</typeparam>
    /// <typeparam name="T">Type des objets contenus.</typeparam>
    public class DictionaryWithEvents<K, T> : IDictionary<K, T>
    {
        private readonly IDictionary<K, T> containedDictionary;

        /// <summary>
        /// Construit une nouvelle instance utilisant Dictionary(K,T) pour conteneur interne.
        /// </summary>
        public DictionaryWithEvents()
            : this(new Dictionary<K, T>())
        { }

        /// <summary>
        /// Construit une nouvelle instance utilisant le Dictionary passé comme conteneur.
        /// </summary>
        public DictionaryWithEvents(IDictionary<K, T> Dictionary)
        {
            // The given dictionary is used as is. Changes made to it directly, bypassing this
            // wrapper, raise no events.
            this.containedDictionary = Dictionary;
        }

        #region IDictionary<K,T> Members

        /// <summary>
        /// Goes through Add(KeyValuePair) so both add events are raised for either overload.
        /// </summary>
        public void Add(K key, T value)
        {
            this.Add(new KeyValuePair<K, T>(key, value));
        }

        public bool ContainsKey(K key)
        {
            return this.containedDictionary.ContainsKey(key);
        }

        public ICollection<K> Keys
        {
            get { return this.containedDictionary.Keys; }
        }

        public bool Remove(K key)
        {
            T value;
            // BeforeObjectRemoved is raised only when the key exists, with the value read here.
            if (this.containedDictionary.TryGetValue(key, out value))
            {
                this.fireBeforeObjectRemoved(new KeyValuePair<K, T>(key, value));
            }
            bool retour = this.containedDictionary.Remove(key);
            // ObjectRemoved is raised only when the inner Remove reports success. For a missing
            // key no event is raised and false is returned.
            if (retour)
            {
                this.fireObjectRemoved(new KeyValuePair<K, T>(key, value));
            }
            return retour;
        }

        public bool TryGetValue(K key, out T value)
        {
            return this.containedDictionary.TryGetValue(key, out value);
        }

        public ICollection<T> Values
        {
            get { return this.containedDictionary.Values; }
        }

        public T this[K key]
        {
            get { return this.containedDictionary[key]; }
            // Assigning through the indexer removes an existing value and adds the new one, so
            // both raise their events.
            set { this.Remove(key); this.Add(key, value); }
        }

        #endregion

        #region ICollection<KeyValuePair<K,T>> Members

        public void Add(KeyValuePair<K, T> item)
        {
            // If the inner Add throws, for example on a duplicate key, BeforeObjectAdded has
            // already been raised and ObjectAdded is not.
            this.fireBeforeObjectAdded(item);
            this.containedDictionary.Add(item);
            this.fireObjectAdded(item);
        }

        public void Clear()
        {
            // Entries are copied out first so that each ObjectRemoved handler can still receive
            // its key/value after the inner dictionary has been emptied. All BeforeObjectRemoved
            // events are raised before anything is removed. On an empty dictionary no event is
            // raised.
            KeyValuePair<K, T>[] keys = new KeyValuePair<K, T>[this.containedDictionary.Count];
            this.containedDictionary.CopyTo(keys, 0);
            foreach(KeyValuePair<K, T> aValue in keys)
                this.fireBeforeObjectRemoved(aValue);
            this.containedDictionary.Clear();
            foreach (KeyValuePair<K, T> aValue in keys)
                this.fireObjectRemoved(aValue);
        }

        public bool Contains(KeyValuePair<K, T> item)
        {
            return this.containedDictionary.Contains(item);
        }

        public void CopyTo(KeyValuePair<K, T>[] array, int arrayIndex)
        {
            this.containedDictionary.CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get { return this.containedDictionary.Count; }
        }

        public bool IsReadOnly
        {
            get { return this.containedDictionary.IsReadOnly; }
        }

        public bool Remove(KeyValuePair<K, T> item)
        {
            // Removal goes by key only. The value of item is not compared, so an entry with the
            // same key but a different value is still removed.
            return this.Remove(item.Key);
        }

        #endregion

        #region IEnumerable<KeyValuePair<K,T>> Members

        public IEnumerator<KeyValuePair<K, T>> GetEnumerator()
        {
            return this.containedDictionary.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            IEnumerable en = this.containedDictionary;
            return en.GetEnumerator();
        }

        #endregion

        #region Events management

        /// <summary>
        /// L'événement est soulevé lorsqu'une entrée est ajoutée dans le dictionaire,
        /// le paramètre Obj correspond à la clé/valeur ajoutée.
        /// </summary>
        public event SimpleEventHandler<DictionaryWithEvents<K, T>, ListeEventArgs<KeyValuePair<K, T>>> ObjectAdded;
        private void fireObjectAdded(KeyValuePair<K, T> Obj)
        {
            // The event field is null when no handler is subscribed.
            if (this.ObjectAdded != null)
            {
                this.ObjectAdded(this, new ListeEventArgs<KeyValuePair<K, T>>(Obj));
            }
        }

        /// <summary>
        /// L'événement est soulevé lorsqu'une clé/valeur à été enlevé du dictionnaire,
        /// le paramètre Obj correspond à la clé/valeur enlevée.
        /// </summary>
        public event SimpleEventHandler<DictionaryWithEvents<K, T>, ListeEventArgs<KeyValuePair<K, T>>> ObjectRemoved;
        private void fireObjectRemoved(KeyValuePair<K, T> Obj)
        {
            if (this.ObjectRemoved != null)
            {
                this.ObjectRemoved(this, new ListeEventArgs<KeyValuePair<K, T>>(Obj));
            }
        }

        /// <summary>
        /// L'événement est soulevé avant que la clé/valeur ne soit enlevé du dictionnaire,
        /// le paramètre Obj correspond à la clé/valeur enlevée.
        /// </summary>
        public event SimpleEventHandler<DictionaryWithEvents<K, T>, ListeEventArgs<KeyValuePair<K, T>>> BeforeObjectRemoved;
        private void fireBeforeObjectRemoved(KeyValuePair<K, T> Obj)
        {
            if (this.BeforeObjectRemoved != null)
            {
                this.BeforeObjectRemoved(this, new ListeEventArgs<KeyValuePair<K, T>>(Obj));
            }
        }

        /// <summary>
        /// L'événement est soulevé avant que la clé/valeur ne soit ajoutée dans le dictionnaire,
        /// le paramètre Obj correspond à la clé/valeur ajoutée.
        /// </summary>
        public event SimpleEventHandler<DictionaryWithEvents<K, T>, ListeEventArgs<KeyValuePair<K, T>>> BeforeObjectAdded;
        private void fireBeforeObjectAdded(KeyValuePair<K, T> Obj)
        {
            if (this.BeforeObjectAdded != null)
            {
                this.BeforeObjectAdded(this, new ListeEventArgs<KeyValuePair<K, T>>(Obj));
            }
        }
        #endregion
    }
}
