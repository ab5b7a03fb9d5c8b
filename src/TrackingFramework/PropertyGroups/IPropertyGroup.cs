using System.Collections.Generic;
using System.Threading.Tasks;


namespace MixpanelAdvanced.TrackingFramework.PropertyGroups
{
    /// <summary>
    /// Handles all kind of properties that can be send via google-analytics to the server
    /// </summary>
    public interface IPropertyGroup
    {
        /// <summary>
        /// Returns a dictionary of key-value-pairs from all properties and it's custom-attributes, like "@google" with the value "google-analytics-id" etc.
        /// 
        /// Only found if the attribute is data-annotant
        /// </summary>
        /// <param name="propertyType">The type of Property (e.g. Google, Mixpanel, TrackingServer, ...)</param>
        /// <param name="onDemandProperties">Returns all on-demand data-properties that are specified and not null</param>
        /// <returns></returns>
        Task<IDictionary<string, object>> GetPropertyDictionary(PropertyNamingType propertyType, IEnumerable<string> onDemandProperties = null);

        /// <summary>
        /// Updates the group if dirty
        /// </summary>
        /// <param name="forceUpdate">Override dirty-tags and fetch every single property</param>
        /// <returns></returns>
        Task<bool> UpdateGroup(bool forceUpdate);

        /// <summary>
        /// Resets the group to "not dirty"
        /// </summary>
        void ResetDirty();

        /// <summary>
        /// Returns if the property-group is dirty or not
        /// </summary>
        bool GetIsDirty();

        /// <summary>
        /// The name that will be exported to the mixpanel-servers
        /// </summary>
        /// <returns></returns>
        string GetPropertyGroupName();
    }

    
}
