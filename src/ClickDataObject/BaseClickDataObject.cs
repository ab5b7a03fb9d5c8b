using MixpanelAdvanced.TrackingFramework.Mixpanel;
using Newtonsoft.Json; 
using System.Collections.Generic;


namespace MixpanelAdvanced.ClickDataObject
{
    /// <summary>
    /// The base class for all click data objects
    /// </summary>
    public class BaseClickDataObject : BaseMixpanelObject
    {
        /// <summary>
        /// Returns Null because Click-Data-Objects only use Mixpanel-Properties and not MixpanelGroup-Properties/TrackingServer-Properties...
        /// </summary>
        /// <returns></returns>
        public override IEnumerable<string> GetEventPropertyGroupNames()
        {
            // Callers must accept null here, not an empty sequence, as meaning this object names
            // no property groups.
            return null;
        }
    }
}
