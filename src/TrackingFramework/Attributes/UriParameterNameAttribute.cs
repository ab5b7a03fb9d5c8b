using System;

namespace MixpanelAdvanced.TrackingFramework.Attributes
{
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class UriParameterNameAttribute : Attribute
    {
        public readonly string Name; //name of URI parameter from this variable

        /// <summary>
        /// The name is kept as given; null or empty passes unchecked.
        /// </summary>
        public UriParameterNameAttribute(string name)
        {
            Name = name;
        }
    }
}
