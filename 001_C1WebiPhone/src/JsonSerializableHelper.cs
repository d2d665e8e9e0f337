using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Web.Script.Serialization;
using System.Web.UI;

namespace C1.Web.iPhone
{
    /// <summary>
    /// Writes the JSON client state of a control into its hidden field and reads the posted field
    /// back. The field's id is the control's ClientID + "_data", its name the UniqueID + "_data".
    /// </summary>
    public class JsonSerializableHelper
    {
        private readonly object _source;
        private readonly Control _owner;

        /// <param name="source">The object whose properties are written.</param>
        /// <param name="owner">The control that owns the field.</param>
        public JsonSerializableHelper(object source, Control owner)
        {
            _source = source;
            _owner = owner;
        }

        public string DataFieldClientId
        {
            get { return _owner.ClientID + "_data"; }
        }

        private string DataFieldName
        {
            get { return _owner.UniqueID + "_data"; }
        }

        public void RenderJsonDataField(HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Type, "hidden");
            writer.AddAttribute(HtmlTextWriterAttribute.Id, DataFieldClientId);
            writer.AddAttribute(HtmlTextWriterAttribute.Name, DataFieldName);
            writer.AddAttribute(HtmlTextWriterAttribute.Value, JsonHelper.ObjectToString(_source, _owner));
            writer.RenderBeginTag(HtmlTextWriterTag.Input);
            writer.RenderEndTag();
        }

        /// <summary>
        /// Returns the posted state as Hashtables and ArrayLists with int, double, bool, string
        /// and DateTime values; an empty table when the field was not posted (a control that was
        /// not rendered), so that the state stays as it is.
        /// </summary>
        public Hashtable GetJsonData(NameValueCollection postCollection)
        {
            string text = postCollection == null ? null : postCollection[DataFieldName];
            if (string.IsNullOrEmpty(text))
                return new Hashtable();
            return JsonHelper.StringToObject(text) as Hashtable;
        }
    }

    /// <summary>
    /// Converts objects to JSON text by their [Json] properties and JSON text to Hashtables.
    /// </summary>
    public static class JsonHelper
    {
        public static string ObjectToString(object value, Control owner)
        {
            JavaScriptSerializer serializer = new JavaScriptSerializer();
            serializer.MaxJsonLength = int.MaxValue;
            return serializer.Serialize(ToJsonValue(value, owner));
        }

        public static object StringToObject(string text)
        {
            JavaScriptSerializer serializer = new JavaScriptSerializer();
            serializer.MaxJsonLength = int.MaxValue;
            return FromJsonValue(serializer.DeserializeObject(text));
        }

        private static object FromJsonValue(object value)
        {
            IDictionary<string, object> dict = value as IDictionary<string, object>;
            if (dict != null)
            {
                Hashtable table = new Hashtable();
                foreach (KeyValuePair<string, object> pair in dict)
                    table[pair.Key] = FromJsonValue(pair.Value);
                return table;
            }
            object[] array = value as object[];
            if (array != null)
            {
                ArrayList list = new ArrayList();
                foreach (object item in array)
                    list.Add(FromJsonValue(item));
                return list;
            }
            if (value is decimal)
                return Convert.ToDouble(value, CultureInfo.InvariantCulture);
            if (value is DateTime)
                return DateTime.SpecifyKind(((DateTime)value).ToUniversalTime(), DateTimeKind.Unspecified);
            return value;
        }

        private static object ToJsonValue(object value, Control owner)
        {
            // a date travels as its own wall-clock value: the serializer would shift a local one to UTC
            if (value is DateTime)
                return DateTime.SpecifyKind((DateTime)value, DateTimeKind.Utc);
            if (value == null || value is string || value is bool || value.GetType().IsPrimitive || value is decimal)
                return value;
            if (value is Enum)
                return Convert.ToInt32(value, CultureInfo.InvariantCulture);
            IDictionary dict = value as IDictionary;
            if (dict != null)
            {
                Dictionary<string, object> result = new Dictionary<string, object>();
                foreach (DictionaryEntry entry in dict)
                    result[Convert.ToString(entry.Key, CultureInfo.InvariantCulture)] = ToJsonValue(entry.Value, owner);
                return result;
            }
            IEnumerable list = value as IEnumerable;
            if (list != null)
            {
                List<object> result = new List<object>();
                foreach (object item in list)
                    result.Add(ToJsonValue(item, owner));
                return result;
            }
            if (HasJsonProperties(value.GetType()))
                return PropertiesToDictionary(value, owner);
            TypeConverter converter = TypeDescriptor.GetConverter(value);
            return converter.ConvertToInvariantString(value);
        }

        private static bool HasJsonProperties(Type type)
        {
            if (IsSerializeAll(type))
                return true;
            foreach (PropertyInfo pi in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (pi.IsDefined(typeof(JsonAttribute), true))
                    return true;
            }
            return false;
        }

        private static bool IsSerializeAll(Type type)
        {
            SerializeAllAttribute all = (SerializeAllAttribute)Attribute.GetCustomAttribute(type, typeof(SerializeAllAttribute), true);
            return all != null && all.Value;
        }

        /// <summary>
        /// Writes the properties marked [Json(true)] (every readable property under
        /// [SerializeAll(true)], less those marked [Json(false)]). A property marked to skip when
        /// empty is left out when it equals its empty value, is an empty string or collection, or
        /// is an IJsonEmptiable that is empty.
        /// </summary>
        private static Dictionary<string, object> PropertiesToDictionary(object value, Control owner)
        {
            bool all = IsSerializeAll(value.GetType());
            Dictionary<string, object> result = new Dictionary<string, object>();
            foreach (PropertyInfo pi in value.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (result.ContainsKey(pi.Name) || !pi.CanRead || pi.GetIndexParameters().Length > 0)
                    continue;
                JsonAttribute json = (JsonAttribute)Attribute.GetCustomAttribute(pi, typeof(JsonAttribute), true);
                if (json == null ? !all : !json.IsSerializableToJson)
                    continue;
                object propertyValue = pi.GetValue(value, null);
                if (json != null && json.IsSkipIfEmpty && IsEmpty(propertyValue, json.EmptyValue))
                    continue;
                result[pi.Name] = ToJsonValue(propertyValue, owner);
            }
            return result;
        }

        private static bool IsEmpty(object value, object emptyValue)
        {
            if (value == null)
                return true;
            if (emptyValue != null && emptyValue.Equals(value))
                return true;
            if (value is string)
                return ((string)value).Length == 0;
            IJsonEmptiable emptiable = value as IJsonEmptiable;
            if (emptiable != null)
                return emptiable.IsEmpty;
            ICollection collection = value as ICollection;
            return collection != null && collection.Count == 0;
        }
    }
}
