/*
 * An attribute that carries three per-property JSON serialization settings and exposes them
 * read-only.
 */
using System;

namespace C1.Web.iPhone
{
    /// <summary>
    /// Control the serialization of properties.
    /// </summary>
    public class JsonAttribute : System.Attribute
    {
        private bool _isSerializableToJson;
        private bool _isSkipIfEmpty;
        /// <summary>
        /// The value compared against when skipping, e.g. "" for the calendar's ClassName or null
        /// for its Date.
        /// </summary>
        private object _emptyValue;
        public JsonAttribute(bool isSerializableToJson, bool skipIfEmpty, object emptyValue)
        {
            _isSerializableToJson = isSerializableToJson;
            _isSkipIfEmpty = skipIfEmpty;
            _emptyValue = emptyValue;
        }

        /// <summary>
        /// A shorthand that never skips: skipIfEmpty is false and emptyValue is null.
        /// </summary>
        public JsonAttribute(bool isSerializableToJson) : this(isSerializableToJson, false, null) { }

        public bool IsSerializableToJson
        {
            get { return _isSerializableToJson; }
        }

        public bool IsSkipIfEmpty
        {
            get { return _isSkipIfEmpty; }
        }

        public object EmptyValue
        {
            get { return _emptyValue; }
        }
    }
    

}
