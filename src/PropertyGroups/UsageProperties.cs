using System.Runtime.CompilerServices;
using Microsoft.Win32;
using Mixpanel;
using MixpanelAdvanced.Attributes;
using MixpanelAdvanced.TrackingFramework.Attributes;
using MixpanelAdvanced.TrackingFramework.PropertyGroups;

namespace MixpanelAdvanced.PropertyGroups
{
    /// <summary>
    /// A logger-part (Mixpanel) that contains detailed information about all the usage properties (mixpanel naming convention properties)
    /// </summary>
    [RequiresUpdateAfterFetchAttribute]
    public class UsageProperties : BasePropertyGroup 
    {
        /// <summary>
        /// The name of this class (UsageGroup)
        /// </summary>
        public static readonly string PropertyGroupName = "UsageGroup";

        /// <summary>
        /// The property-group name
        /// </summary>
        /// <returns></returns>
        public override string GetPropertyGroupName()
        {
            // Returns the static PropertyGroupName, so every instance reports the same group name
            // "UsageGroup".
            return PropertyGroupName;
        }

        private int _totalApplicationLaunches;
        /// <summary>
        /// How many times the software was started
        /// </summary>
        [MarkAsDirty(false)]
        [MixpanelName("Application launches")]
        public int TotalApplicationLaunches
        {
            get { return _totalApplicationLaunches; }
            set
            {
                // Equal values return early, so OnPropertyChanged fires only on a real change and
                // rewriting the same launch count raises nothing.
                if (_totalApplicationLaunches == value) return;
                _totalApplicationLaunches = value;

                OnPropertyChanged("TotalApplicationLaunches");
            }
        }

        private string _browserProtectionStatus;
        /// <summary>
        /// Is the browser protection activated
        /// </summary>
        [MixpanelName("Browser Protection Status")]
        [MarkAsDirty(false)]
        public string BrowserProtectionStatus
        {
            get { return _browserProtectionStatus; }
            set
            {
                // String == compares by value, so assigning an equal text raises no change
                // notification; null to null is also treated as unchanged.
                if (_browserProtectionStatus == value) return;
                _browserProtectionStatus = value;

                OnPropertyChanged("BrowserProtectionStatus");
            }
        }

        private string _lastUsedProfile;
        /// <summary>
        /// Last used profile-type
        /// </summary>
        [MixpanelName("Last used profile")]
        [MarkAsDirty(false)]
        public string LastUsedProfile
        {
            get { return _lastUsedProfile; }
            set
            {
                // A change from null to a value, or back to null, still counts as a change and
                // notifies.
                if (_lastUsedProfile == value) return;
                _lastUsedProfile = value;

                OnPropertyChanged("LastUsedProfile");
            }
        }

        private string _ratingStars;
        /// <summary>
        /// Rating Stars from App
        /// </summary>
        [RegistrySettingAttribute(RegistryHive.CurrentUser, @"Software\ZentaVik\BannerSettings", "Public_userAppRating")]
        [MixpanelName("Rating Stars")]
        [TrackingServerNameAttribute("rating_stars", true, true)]
        public string RatingStars
        {
            get { return _ratingStars; }
            set
            {
                // The value is stored as a string exactly as given, with no parsing into a number;
                // the early return keeps a repeated read of the same rating from raising a
                // notification.
                if (_ratingStars == value) return;
                _ratingStars = value;

                // The property name passed here must match the property's own name, since the
                // string is not checked against it.
                OnPropertyChanged("RatingStars");
            }
        }       
    }
}
