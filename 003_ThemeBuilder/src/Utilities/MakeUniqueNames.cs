/*
 * Groups recorded names by their text before trailing digits and proposes names of the form prefix
 * plus number that are not yet recorded. Add and Remove change the record, while MakeUniqueName
 * only proposes, so a caller must Add the result for later calls to see it.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace ThemeBuilder.Utilities
{
    class MakeUniqueNames
    {
        Hashtable _existingNames = new Hashtable();


        public MakeUniqueNames()
        {
        }

        /// <summary>
        /// Strips trailing digits: "Button12" gives "Button", and an all-digit name gives an empty
        /// prefix.
        /// </summary>
        private string GetNamePrefix(string name)
        {
            string s = name;
            int i = s.Length - 1;
            for (; i >= 0; i--)
                if (!Char.IsNumber(s[i]))
                    break;
            string prefix = name.Substring(0, i + 1);
            return prefix;
        }

        internal string MakeUniqueName(string namePrefix)
        {
            string newName = string.Empty;
            ArrayList existingValues = new ArrayList();

            if (_existingNames.Contains(namePrefix))
                existingValues = (ArrayList)_existingNames[namePrefix];

            // Returns the first gap: with "Button1" and "Button3" stored, "Button1" is taken, so
            // "Button2" is returned. With no gap the result is prefix plus count plus one.
            for (int i = 0; i < existingValues.Count; i++)
            {
                newName = namePrefix + (i + 1);
                if (!existingValues.Contains(newName))
                    return newName;
            }


            newName = string.Format ( "{0}{1}", namePrefix, (existingValues.Count + 1));

            return newName;
            
        }

        internal void Add(string name)
        {
            string namePrefix = GetNamePrefix(name);
            Add(namePrefix, name);
        }


        internal void Add(string namePrefix, string name)
        {
            if (_existingNames.Contains(namePrefix))
            {
                (_existingNames[namePrefix] as ArrayList).Add(name);
            }
            else
            {
                _existingNames.Add(namePrefix, new ArrayList(new string[] { name }));
            }
        }

        internal void Remove(string namePrefix, string name)
        {
            if (!_existingNames.Contains(namePrefix))
                return;

            (_existingNames[namePrefix] as ArrayList).Remove(name);
        }

        internal void Remove(string name)
        {
            string namePrefix = GetNamePrefix(name);
            Remove(namePrefix, name);
        }
    }
}
