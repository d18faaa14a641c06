/*
 * Holds a key-value map behind methods that report each change through OnMapChanged when
 * NotifyEnabled is set, and otherwise write without reporting. SetValue, Remove and Assign read
 * the old value or contents before writing, so the notification can carry both old and new.
 * Equality compares contents rather than identity. The hash sums over pairs, so it does not depend
 * on enumeration order.
 */
using System.Collections.Generic;
using VALRELIO.Runtime.Metadata.Listener;

namespace VALRELIO.Runtime.Metadata.Model
{
    public abstract class DictionaryWrapper<TKey, TValue> : ValueChangeNotifier, System.ICloneable
    {
        /// <summary>
        /// Subclasses decide how to copy; the ICloneable implementation at the end only forwards
        /// here.
        /// </summary>
        protected abstract object Clone();
        
        private IDictionary<TKey, TValue> values = new Dictionary<TKey, TValue>();
         
        /// <summary>
        /// Returns the live dictionary, so edits made through it bypass SetValue and Remove and
        /// raise no OnMapChanged.
        /// </summary>
        public IDictionary<TKey, TValue> Values
        {
            get { return values; }
        } 

        /// <summary>
        /// A missing key yields default(TValue) rather than throwing, so a stored default cannot be
        /// told apart from absence here.
        /// </summary>
        public virtual TValue GetValue(TKey key)
        {
            TValue value;

            values.TryGetValue(key, out value);

            return value;
        }

        public virtual void SetValue(TKey key , TValue value )
        {
            if (NotifyEnabled)
            {
                TValue oldValue;
                // Read before the write so the old value is still available. For a new key it is
                // default(TValue) and the action becomes Add.
                bool hasKeyExists = values.TryGetValue(key, out oldValue);

                ActionType actionType = ActionType.Replace;
                if (!hasKeyExists)
                    actionType = ActionType.Add;

                values[key] = value;

                OnMapChanged(actionType, key, oldValue, value);
            }
            else
                values[key] = value;
        }

        public virtual void Remove( TKey key )
        {
            // Removing an absent key does nothing and raises no notification.
            if (values.ContainsKey(key))
            {
                if (NotifyEnabled)
                {
                    var oldValue = values[key];
                    
                    values.Remove(key);

                    OnMapChanged(ActionType.Remove, key, oldValue, null);
                }
                else
                    values.Remove(key);
            }
        }

        protected void Assign(DictionaryWrapper<TKey , TValue> src )
        {
            if( NotifyEnabled )
            {
                // Both dictionaries are copies: the snapshot keeps the prior contents after the
                // field is replaced, and later changes to src do not reach this instance.
                IDictionary<TKey, TValue> oldValues = new Dictionary<TKey , TValue>(this.values);
                this.values = new Dictionary<TKey, TValue>(src.values);

                OnMapChanged(ActionType.Replace, null, oldValues, this.values );
            }
            else
                this.values = new Dictionary<TKey, TValue>(src.values);
        }

        public TKey[] Keys
        {
            get
            {
                // A fresh array on each call, so callers can change it without touching the map.
                TKey[] keys = new TKey[values.Count];
                values.Keys.CopyTo(keys, 0);

                return keys;
            }
        }

        public bool IsEmpty
        {
            get
            {
                return values.Count == 0;
            }
        }

        public override bool Equals(object obj)
        {
            if( object.ReferenceEquals(obj , null ) )
            {
                return false;
            }

            var other = obj as DictionaryWrapper<TKey, TValue>;
            // Equal counts plus every key of this found in other with an equal value means both
            // hold exactly the same pairs.
            if (object.ReferenceEquals(other, null) || other.values.Count != this.values.Count)
            {
                return false;
            }

            var comparer = EqualityComparer<TValue>.Default;
            foreach (var pair in this.values)
            {
                TValue otherValue;
                if (!other.values.TryGetValue(pair.Key, out otherValue) || !comparer.Equals(pair.Value, otherValue))
                {
                    return false;
                }
            }

            return true;
        }

        public static bool operator ==(DictionaryWrapper<TKey, TValue> dict1, DictionaryWrapper<TKey, TValue> dict2)
        {
            // Also covers both operands being null.
            if (object.ReferenceEquals(dict1, dict2))
            {
                return true;
            }

            if (object.ReferenceEquals(dict1, null) || object.ReferenceEquals(dict2, null))
            {
                return false;
            }

            return dict1.Equals(dict2);
        }

        public static bool operator !=(DictionaryWrapper<TKey , TValue> dict1, DictionaryWrapper<TKey , TValue> dict2)
        {
            return !(dict1 == dict2);
        }  

        public override int GetHashCode()
        {
            int hashCode = 0;
 
            // Addition is order-independent, so {a:1,b:2} gives hash(a)+hash(1)+hash(b)+hash(2)
            // whichever pair comes first.
            foreach (var pair in this.values)
            {
                hashCode += pair.Key.GetHashCode() + EqualityComparer<TValue>.Default.GetHashCode(pair.Value);
            }

            return hashCode;
        }

        #region ICloneable Members

        object System.ICloneable.Clone()
        {
            return this.Clone();
        }

        #endregion
     }
}
