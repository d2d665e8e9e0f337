/*
 * Attaches a product code and a GUID string to a class or assembly; both are set once by the
 * constructor and are only readable afterwards.
 */
using System;

namespace C1.Util.Licensing
{
    /// <summary>
    /// AllowMultiple lets one target carry several product entries, and Inherited = false keeps
    /// them from passing to derived classes.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Assembly, AllowMultiple = true, Inherited = false)]
    internal class C1ProductInfoAttribute : Attribute
    {
        private string _productCode;
        private string _productGUID;

        public C1ProductInfoAttribute(string productCode, string productGUID)
        {
            _productCode = productCode;
            _productGUID = productGUID;
        }

        public string ProductCode
        {
            get { return _productCode; }
        }

        public string ProductGUID
        {
            get { return _productGUID; }
        }
    }
}
