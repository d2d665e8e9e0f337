using System;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Xml;

namespace C1.Web.iPhone.Serialization
{
}

namespace C1.Web.iPhone
{
    /// <summary>
    /// Saves a control's layout, the properties marked [Layout], as XML and loads it back. A
    /// collection property is written as its items, each with its type and its own [Layout]
    /// properties; on load the collection is cleared and the items are created and added through
    /// OnClearItems and OnAddItem. LoadLayout only sets the properties whose LayoutType shares a
    /// flag with the types asked for.
    /// </summary>
    public class C1BaseSerializer<TControl, TItem, TOwner>
    {
        private const string ItemElement = "Item";
        private const string TypeAttribute = "type";
        private readonly object _obj;
        private readonly TOwner _owner;

        public C1BaseSerializer(object obj)
        {
            _obj = obj;
        }

        public C1BaseSerializer(object obj, TOwner owner)
            : this(obj)
        {
            _owner = owner;
        }

        protected TOwner Owner
        {
            get { return _owner; }
        }

        #region ** save

        public void SaveLayout(string filename)
        {
            using (FileStream stream = new FileStream(filename, FileMode.Create, FileAccess.Write))
                SaveLayout(stream);
        }

        public void SaveLayout(Stream stream)
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            using (XmlWriter writer = XmlWriter.Create(stream, settings))
            {
                writer.WriteStartElement(_obj.GetType().Name);
                WriteProperties(writer, _obj);
                writer.WriteEndElement();
            }
        }

        private void WriteProperties(XmlWriter writer, object obj)
        {
            foreach (PropertyInfo pi in LayoutProperties(obj.GetType(), LayoutType.All))
            {
                object value = pi.GetValue(obj, null);
                if (value == null)
                    continue;
                IList list = value as IList;
                if (list != null)
                {
                    writer.WriteStartElement(pi.Name);
                    foreach (object item in list)
                    {
                        writer.WriteStartElement(ItemElement);
                        writer.WriteAttributeString(TypeAttribute, item.GetType().FullName);
                        WriteProperties(writer, item);
                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();
                    continue;
                }
                TypeConverter converter = TypeDescriptor.GetConverter(pi.PropertyType);
                if (converter.CanConvertTo(typeof(string)) && converter.CanConvertFrom(typeof(string)))
                    writer.WriteElementString(pi.Name, converter.ConvertToInvariantString(value));
            }
        }

        #endregion

        #region ** load

        public void LoadLayout(string filename, LayoutType layoutTypes)
        {
            using (FileStream stream = new FileStream(filename, FileMode.Open, FileAccess.Read))
                LoadLayout(stream, layoutTypes);
        }

        public void LoadLayout(Stream stream, LayoutType layoutTypes)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(stream);
            ReadProperties(doc.DocumentElement, _obj, layoutTypes);
        }

        private void ReadProperties(XmlElement element, object obj, LayoutType layoutTypes)
        {
            foreach (PropertyInfo pi in LayoutProperties(obj.GetType(), layoutTypes))
            {
                XmlElement child = element[pi.Name];
                if (child == null)
                    continue;
                if (typeof(IList).IsAssignableFrom(pi.PropertyType))
                {
                    object collection = pi.GetValue(obj, null);
                    if (collection == null)
                        continue;
                    if (!OnClearItems(collection))
                        ((IList)collection).Clear();
                    foreach (XmlNode node in child.ChildNodes)
                    {
                        XmlElement itemElement = node as XmlElement;
                        if (itemElement == null || itemElement.Name != ItemElement)
                            continue;
                        object item = Activator.CreateInstance(ResolveType(itemElement.GetAttribute(TypeAttribute)));
                        ReadProperties(itemElement, item, layoutTypes);
                        if (!OnAddItem(collection, item))
                            ((IList)collection).Add(item);
                    }
                }
                else if (pi.CanWrite)
                {
                    TypeConverter converter = TypeDescriptor.GetConverter(pi.PropertyType);
                    pi.SetValue(obj, converter.ConvertFromInvariantString(child.InnerText), null);
                }
            }
        }

        private static Type ResolveType(string name)
        {
            Type type = typeof(TControl).Assembly.GetType(name);
            if (type == null)
                type = Type.GetType(name, true);
            return type;
        }

        #endregion

        /// <summary>
        /// The public properties of a type marked [Layout] with a LayoutType that shares a flag
        /// with the types asked for; the most derived one where a property is redeclared.
        /// </summary>
        private static System.Collections.Generic.List<PropertyInfo> LayoutProperties(Type type, LayoutType layoutTypes)
        {
            System.Collections.Generic.List<PropertyInfo> result = new System.Collections.Generic.List<PropertyInfo>();
            System.Collections.Generic.List<string> names = new System.Collections.Generic.List<string>();
            for (Type t = type; t != null; t = t.BaseType)
            {
                foreach (PropertyInfo pi in t.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                {
                    if (names.Contains(pi.Name) || pi.GetIndexParameters().Length > 0)
                        continue;
                    names.Add(pi.Name);
                    LayoutAttribute layout = (LayoutAttribute)Attribute.GetCustomAttribute(pi, typeof(LayoutAttribute), true);
                    if (layout != null && (layout.LayoutType & layoutTypes) != 0)
                        result.Add(pi);
                }
            }
            return result;
        }

        /// <summary>
        /// Adds an item to a collection of a type the base does not know; returns true when added.
        /// </summary>
        protected virtual bool OnAddItem(object collection, object item)
        {
            return false;
        }

        /// <summary>
        /// Clears a collection of a type the base does not know; returns true when cleared.
        /// </summary>
        protected virtual bool OnClearItems(object collection)
        {
            return false;
        }
    }
}
