/*
 * Keeps key-value pairs in two parallel ArrayLists, so entries stay in insertion order and a key
 * may occur more than once. A lookup by key uses the index of the first matching key in the value
 * list, and every add or remove changes both lists at the same position. Clone gives the new
 * collection its own lists but shares the stored objects.
 */
using System;
using System.Collections;

namespace ThemeBuilder{
	internal class KeyCollection :ICloneable
	{
		public KeyCollection()
		{
			
		}

		ArrayList _keys = new ArrayList();
		ArrayList _values = new ArrayList();
		public ArrayList Values{
			get{
				return _values;
			}
			set{
				_values = value;
			}
		}
		public ArrayList Keys{
			get{
				return _keys;
			}
			set{
				_keys = value;
			}
		}
	    public virtual object this[object key] {
			get{
				// An absent key gives index -1, which ArrayList rejects with an
				// ArgumentOutOfRangeException, both when reading and when writing.
				return this.Values[this.Keys.IndexOf(key)];
			}
			set{
				this.Values[this.Keys.IndexOf(key)] = value;
			}
		}
		public virtual object this[int index] {
			get{
                return this.Values[index];
			}
			set{
				this.Values[index] = value;
			}
		}

		/// <summary>
		/// Counts the values; this equals the key count as long as both lists change together.
		/// </summary>
		public int Count{
			get{
	            return this.Values.Count;
			}
		}
		/// <summary>
		/// Returns the new entry's position, which is also its key's position.
		/// </summary>
		public virtual int Add(object key, Object value){
			this.Keys.Add(key);
			int result = this.Values.Add(value);
    		return result;
		}

		public virtual int IndexOf(object key)
		{
            return this.Keys.IndexOf(key);
		}

        public virtual int IndexOf(object key, int startIndex)
        {
            return this.Keys.IndexOf(key, startIndex);
        }

		public virtual bool ContainsKey (object key){
            return this.Keys.Contains(key);
		}
		public virtual bool Contains (object key){
            return this.ContainsKey(key);
		}

		/// <summary>
		/// Removes the entry of the first matching key, its key and its value.
		/// </summary>
		public virtual void Remove (object key){
			// An absent key gives -1 here, and RemoveAt then throws.
			int index = this.Keys.IndexOf(key);
			this.Values.RemoveAt(index);
			this.Keys.RemoveAt(index);
		}
		public virtual void RemoveAt (int index){
			this.Values.RemoveAt(index);
			this.Keys.RemoveAt(index);
		}
        /// <summary>
        /// Get the key according the value mapped.
        /// If only a key can't identify a certain value,we suggest you don't use 
        /// this method.
        /// </summary>
		public object GetKeyByValue(object value){
            // Returns the key at the position of the first equal value; an absent value gives -1
            // and throws.
            return this.Keys[this.Values.IndexOf(value)];
		}
				
		internal bool ContainsValue(string value)
		{
            return (this.Values.IndexOf(value) == -1) ? false : true;
		}

		internal virtual void Clear()
		{
            this.Keys.Clear();
            this.Values.Clear();
		}

        internal virtual KeyCollection Clone()
        {
            KeyCollection collection = new KeyCollection();
            // ArrayList.Clone is shallow, so both collections refer to the same key and value
            // objects.
            collection.Keys = this.Keys.Clone() as ArrayList;
            collection.Values = this.Values.Clone() as ArrayList;
            return collection;
        }

        #region ICloneable Members

        object ICloneable.Clone()
        {
            return this.Clone();
        }

        #endregion
    }
}
