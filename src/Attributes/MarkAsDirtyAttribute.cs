using System;

namespace MixpanelAdvanced.Attributes
{
    /// <summary>
    /// With false, a change of the property leaves its group clean.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class MarkAsDirtyAttribute : Attribute
    {
        public readonly bool MarkAsDirty; //whether a change of the property marks its group dirty

        public MarkAsDirtyAttribute(bool markAsDirty)
        {
            MarkAsDirty = markAsDirty;
        }
    }
}
