using System.Collections.Generic;

namespace MixpanelAdvanced.TrackingFramework.Mixpanel
{
    /// <summary>
    /// The base class for objects that are tracked with Mixpanel
    /// </summary>
    public abstract class BaseMixpanelObject
    {
        /// <summary>
        /// The names of the property groups whose properties are sent with this object's event
        /// </summary>
        public abstract IEnumerable<string> GetEventPropertyGroupNames();
    }
}
