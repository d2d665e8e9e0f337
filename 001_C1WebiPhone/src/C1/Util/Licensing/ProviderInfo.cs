using System;
using System.ComponentModel;

namespace C1.Util.Licensing
{
    /// <summary>
    /// The controls' licence provider. No licence key is issued for this build, so validation
    /// always refuses: GetLicense gives no licence, and the controls take their unlicensed path.
    /// The other provider names the controls use derive from this one.
    /// </summary>
    internal class ProviderInfo : LicenseProvider
    {
        public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
        {
            if (allowExceptions)
                throw new LicenseException(type, instance, "No valid licence was found for " + type.Name + ".");
            return null;
        }
    }

    /// <summary>
    /// Tells which scripting environment the assembly's client scripts target.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    internal class JSInfoAttribute : Attribute
    {
        private readonly string _name;
        private readonly string _value;

        public JSInfoAttribute(string name, string value)
        {
            _name = name;
            _value = value;
        }

        public string Name
        {
            get { return _name; }
        }

        public string Value
        {
            get { return _value; }
        }
    }
}

namespace C1.Web.iPhone
{
    internal class C1LicenseProvider : C1.Util.Licensing.ProviderInfo { }
    internal class ProductLicenseProvider : C1.Util.Licensing.ProviderInfo { }
    internal class ControlLicenseProvider : C1.Util.Licensing.ProviderInfo { }
    internal class GeneratedLicenceProvider : C1.Util.Licensing.ProviderInfo { }
    internal partial class LicResolver : C1.Util.Licensing.ProviderInfo { }
}

namespace C1.Web.iPhone.Licensing
{
}

namespace C1.Web.UI
{
    internal class C1ControlLicenseProvider : C1.Util.Licensing.ProviderInfo { }
}

namespace C1.Web.UI.Controls
{
}
