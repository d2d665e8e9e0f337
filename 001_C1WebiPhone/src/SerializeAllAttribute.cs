using System;

namespace C1.Web.iPhone
{
    /// <summary>
    /// Attribute specifies if access for properties of the class 
    /// are marked by Json attribute. 
    /// If <see cref="SerializeAllAttribute.Value"/> is true 
    /// all properties will be serialized to JSON.
    /// If <see cref="SerializeAllAttribute.Value"/> is false then 
    /// only the properties marked with Json attribute 
    /// will be serialized to JSON.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class SerializeAllAttribute : System.Attribute
    {
        /// <summary>
        /// True unless a false value is passed explicitly.
        /// </summary>
        private bool _value = true;

        /// <summary>
        /// Creates an instance of SerializeAllAttribute.
        /// Sets value to true.
        /// </summary>
        internal SerializeAllAttribute() { }

        /// <summary>
        /// Creates an instance of SerializeAllAttribute.
        /// Sets value to value parameter.
        /// </summary>
        /// <param name="value">if value is true 
        /// Json attribute is not able to block serializing the properties</param>
        public SerializeAllAttribute(bool value)
        {
            _value = value;
        }

        public bool Value
        {
            get { return this._value; }
        }

    }
}
