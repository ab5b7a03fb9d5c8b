namespace MixpanelAdvanced.TrackingFramework.PropertyGroups
{
    /// <summary>
    /// Naming type of a property
    /// </summary>
    public enum PropertyNamingType
    {
        /// <summary>
        /// Mixpanel naming style which is used in combination with Google-Analytics events
        /// </summary>
        Mixpanel,
        /// <summary>
        /// Mixpanel "people properties set once" naming style which is used in combination with Google-Analytics events
        /// </summary>
        MixpanelPeopleSetOnce,
        /// <summary>
        /// Mixpanel "people properties set" naming style which is used in combination with Google-Analytics events
        /// </summary>
        MixpanelPeopleSet,
        /// <summary>
        /// TrackingServer naming style used for webservices
        /// </summary>
        TrackingServer,
        /// <summary>
        /// Tracking server naming style which is used as parameter in URI
        /// </summary>
        UriParameter,
        /// <summary>
        /// Key value store
        /// </summary>
        KvStore
    }
}
