using System;

namespace MixpanelAdvanced.TrackingFramework.Attributes
{
    /// <summary>
    /// A group carrying this updates itself again after each fetch of its properties.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class RequiresUpdateAfterFetchAttribute : Attribute
    {
    }
}
