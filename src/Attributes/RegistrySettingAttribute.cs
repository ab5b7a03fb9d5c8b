using System;
using Microsoft.Win32;

namespace MixpanelAdvanced.Attributes
{
    /// <summary>
    /// The registry value that the property is read from when its group updates.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class RegistrySettingAttribute : Attribute
    {
        public readonly RegistryHive Hive;
        public readonly string KeyPath; //sub key below the hive
        public readonly string ValueName;

        public RegistrySettingAttribute(RegistryHive hive, string keyPath, string valueName)
        {
            Hive = hive;
            KeyPath = keyPath;
            ValueName = valueName;
        }
    }
}
