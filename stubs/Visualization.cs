// Stand-in for the host program's property-grid attributes. The Localizable* attributes show the
// string that the named resource in the named assembly holds under the key.
using System;
using System.ComponentModel;
using System.Reflection;
using System.Resources;

namespace torneTec.Visualization
{
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class HelpIDAttribute : Attribute
    {
        public HelpIDAttribute(int helpID)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public sealed class DependencyInvokeBindingAttribute : Attribute
    {
        public DependencyInvokeBindingAttribute(string propertyName, object value)
        {
            PropertyName = propertyName;
            Value = value;
        }

        public string PropertyName { get; private set; }

        public object Value { get; private set; }
    }
}

namespace torneTec.Visualization.PropertyGrid
{
    public sealed class LocalizableCategoryAttribute : CategoryAttribute
    {
        public LocalizableCategoryAttribute(string key, string resourceBaseName, string assemblyName, int sortOrder)
            : base(GetString(key, resourceBaseName, assemblyName))
        {
        }

        internal static string GetString(string key, string resourceBaseName, string assemblyName)
        {
            return new ResourceManager(resourceBaseName, Assembly.Load(assemblyName)).GetString(key);
        }
    }

    public sealed class LocalizableDisplayNameAttribute : DisplayNameAttribute
    {
        public LocalizableDisplayNameAttribute(string key, string resourceBaseName, string assemblyName)
            : base(LocalizableCategoryAttribute.GetString(key, resourceBaseName, assemblyName))
        {
        }
    }

    public sealed class LocalizableDescriptionAttribute : DescriptionAttribute
    {
        public LocalizableDescriptionAttribute(string key, string resourceBaseName, string assemblyName)
            : base(LocalizableCategoryAttribute.GetString(key, resourceBaseName, assemblyName))
        {
        }
    }
}
