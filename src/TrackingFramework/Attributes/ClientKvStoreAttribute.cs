using System;

namespace MixpanelAdvanced.TrackingFramework.Attributes
{
    /// <summary>
    /// Only properties can carry this, and at most one per property.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class ClientKvStoreAttribute : Attribute
    {
        public readonly string Name;//this is the name of the KV store the variable will be saved to

        public ClientKvStoreAttribute(string name)
        {
            Name = name;
        }
    }
}
