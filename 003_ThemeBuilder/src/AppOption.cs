/*
 * Holds one named setting with a default, a current value and an optional section, and moves it to
 * and from the Windows registry. Load reads the value from the section subkey, or from the given
 * key when there is no section, and uses the default when a key or value is missing. Save writes
 * ValueResolved back. ValueResolved treats a null or empty-text value as unset, and the GetValueAs
 * methods convert values to bool or enum, with the default as the fallback.
 */
using System;
using System.ComponentModel;
using Microsoft.Win32;


namespace ThemeBuilder
{
    /// <summary>
    /// Purpose: Mean to hold the AppOptions available for the user
    /// </summary>
    public class AppOption
    {
        #region private fields
        private object _defaultValue;
        private string _key;
        private object _value;
        private string _section;
        #endregion


        #region public properties
        public object DefaultValue
        {
            get { return _defaultValue; }
            set { _defaultValue = value; }
        }

        public bool HasSection
        {
            get
            {
                return (_section != null && _section.Length > 0);
            }
        }

        public string Key
        {
            get { return _key; }
        }

        public string Section
        {
            get { return _section; }
        }

        /// <summary>
        /// Joins section and key with a backslash, the registry path separator: section "View" and
        /// key "Width" give "View\Width".
        /// </summary>
        public string SectionAndKey
        {
            get
            {
                if (HasSection)
                    return _section + @"\" + _key;

                return _key;
            }
        }

        public object Value
        {
            get { return _value; }
            set { _value = value; }
        }

        /// <summary>
        /// Any value whose ToString is empty counts as unset, so an empty string read from the
        /// registry resolves to DefaultValue.
        /// </summary>
        public object ValueResolved
        {
            get
            {
                if (Value != null && Value.ToString().Length > 0)
                    return Value;

                return DefaultValue;
            }
        }
        #endregion

        #region ctors
        public AppOption(string section, string key, object defaultValue)
        {
            _key = key;
            _section = section;
            _defaultValue = defaultValue;
        }
        #endregion

        #region public methods
        /// <summary>
        /// Checks for a bool first, then parses a string with Boolean.Parse, then tries
        /// Convert.ToBoolean. Only a failed Convert falls back to the default, cast to bool.
        /// Exceptions from the string parse are not caught here.
        /// </summary>
        public bool GetValueAsBool()
        {
            object valueResolved = ValueResolved;

            if (valueResolved is bool)
                return (bool)valueResolved;

            if (valueResolved is string)
            {
                string str = (string)valueResolved;
                return Boolean.Parse(str);
            }

            try
            {
                return Convert.ToBoolean(valueResolved);
            }
            catch
            {
            }

            return (bool)_defaultValue;
        }

        /// <summary>
        /// Takes the enum type from the default's runtime type, so an option whose default is not
        /// an enum must call the overload that takes a type.
        /// </summary>
        public Enum GetValueAsEnum()
        {
            if (!_defaultValue.GetType().IsEnum)
            {
                throw new InvalidOperationException("The Default Value of this AppOption is not an enum, so you must pass in an enum type to GetValueAsEnum");
            }
            else 
            {
                Type enumType = _defaultValue.GetType();
                return (GetValueAsEnum(enumType));
            }
        }

        /// <summary>
        /// Reads Value rather than ValueResolved. An enum is returned as is, a string is parsed by
        /// name ignoring case, and an Int32 is first mapped to its member name. A number with no
        /// member gives a null name, and like any failed parse it returns the default.
        /// </summary>
        public Enum GetValueAsEnum(Type enumType)
        {
            string valueStr = string.Empty;

            if (Value.GetType().IsEnum)
                return (Enum)Value;

            if (Value is string)
                valueStr = (string)Value;
            else if (Value is Int32)
                valueStr = Enum.GetName( enumType, Value);

            try
            {
                return (Enum)Enum.Parse(enumType, valueStr, true);
            }
            catch
            {
                return (Enum)_defaultValue;
            }
        }


        /// <summary>
        /// A null key or a missing section subkey sets the default. Otherwise GetValue returns the
        /// stored value, or the default when the name is absent. Any exception is swallowed and the
        /// earlier value stays.
        /// </summary>
        public void Load(RegistryKey regKey)
        {
            try
            {
                if (regKey == null)
                {
                    _value = _defaultValue;
                    return;
                }

                if (HasSection)
                    regKey = regKey.OpenSubKey(_section);

                if (regKey == null)
                {
                    _value = _defaultValue;
                    return;
                }

                _value = regKey.GetValue(_key, _defaultValue);
            }
            catch (Exception)
            {
            }
        }

        public void Reset()
        {
            Value = DefaultValue;
        }

        /// <summary>
        /// Stores ValueResolved, so an unset option writes its default. CreateSubKey opens the
        /// section or creates it first. Exceptions are swallowed.
        /// </summary>
        public void Save(RegistryKey regKey)
        {
            try
            {
                if (HasSection)
                    regKey = regKey.CreateSubKey(_section);
                regKey.SetValue(_key, this.ValueResolved);
            }
            catch (Exception)
            {
            }

        }
        #endregion
    }
}
