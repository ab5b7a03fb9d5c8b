/*
 * Holds sixteen string properties that describe where a user came from: ad and campaign fields,
 * referral data, landing page and first referrer. Values arrive only through the setters, because
 * the class adds no update logic of its own. Unlike the other two groups here, it has no
 * RequiresUpdateAfterFetch. Every property has MarkAsDirty(false) and passes false as the second
 * argument to TrackingServerName.
 */
using System;
using Mixpanel;
using MixpanelAdvanced.Attributes;
using MixpanelAdvanced.TrackingFramework.Attributes;
using MixpanelAdvanced.TrackingFramework.PropertyGroups;

namespace MixpanelAdvanced.PropertyGroups
{
    public class TrafficSourceProperties : BasePropertyGroup
    {
        /// <summary>
        /// Each field starts as null and changes only through its property setter below.
        /// </summary>
        private string _ad;
        private string _adGroup;
        private string _affiliateId;
        private string _campaign;
        private string _mediaSource;
        private string _landingPage;
        private string _referralCampaign;
        private string _referralChannel;
        private string _referralConversionPoint;
        private string _personalizationsWebsite;
        private string _experimentsWebsite;
        private string _keyword;
        private string _matchType;
        private string _extension;
        private string _initialReferrer;
        private string _initialReferringDomain;

        /// <summary>
        /// Setters compare ordinally, so "Google" and "google" are different values and raise
        /// OnPropertyChanged. Setting the same string twice notifies only once. Going from null to
        /// "" also counts as a change.
        /// </summary>
        [MixpanelName("Ad")]
        [TrackingServerName("ad", false)]
        [MarkAsDirty(false)]
        public string Ad
        {
            get { return _ad; }
            set
            {
                if (string.Equals(_ad, value, StringComparison.Ordinal)) return;
                _ad = value;
                OnPropertyChanged("Ad");
            }
        }

        [MixpanelName("Ad Group")]
        [TrackingServerName("adgroup", false)]
        [MarkAsDirty(false)]
        public string AdGroup
        {
            get { return _adGroup; }
            set
            {
                if (string.Equals(_adGroup, value, StringComparison.Ordinal)) return;
                _adGroup = value;
                OnPropertyChanged("AdGroup");
            }
        }

        [MixpanelName("Affiliate ID")]
        [TrackingServerName("affiliate", false)]
        [MarkAsDirty(false)]
        public string AffiliateId
        {
            get { return _affiliateId; }
            set
            {
                if (string.Equals(_affiliateId, value, StringComparison.Ordinal)) return;
                _affiliateId = value;
                OnPropertyChanged("AffiliateId");
            }
        }

        /// <summary>
        /// Campaign and MediaSource are the only two properties with a ClientKvStore key. Here that
        /// key matches their Mixpanel name.
        /// </summary>
        [MixpanelName("Campaign")]
        [ClientKvStore("Campaign")]
        [TrackingServerName("campaign", false)]
        [MarkAsDirty(false)]
        public string Campaign
        {
            get { return _campaign; }
            set
            {
                if (string.Equals(_campaign, value, StringComparison.Ordinal)) return;
                _campaign = value;
                OnPropertyChanged("Campaign");
            }
        }

        /// <summary>
        /// Here the Mixpanel key, store key and tracking-server key are all "media_source". For
        /// most other properties the Mixpanel label is a readable phrase and the tracking-server
        /// key a short code.
        /// </summary>
        [MixpanelName("media_source")]
        [ClientKvStore("media_source")]
        [TrackingServerName("media_source", false)]
        [MarkAsDirty(false)]
        public string MediaSource
        {
            get { return _mediaSource; }
            set
            {
                if (string.Equals(_mediaSource, value, StringComparison.Ordinal)) return;
                _mediaSource = value;
                OnPropertyChanged("MediaSource");
            }
        }

        /// <summary>
        /// The keys differ widely here: Mixpanel gets "Landing Page" and the tracking server gets
        /// "lp".
        /// </summary>
        [MixpanelName("Landing Page")]
        [TrackingServerName("lp", false)]
        [MarkAsDirty(false)]
        public string LandingPage
        {
            get { return _landingPage; }
            set
            {
                if (string.Equals(_landingPage, value, StringComparison.Ordinal)) return;
                _landingPage = value;
                OnPropertyChanged("LandingPage");
            }
        }

        /// <summary>
        /// The three referral properties form a set: campaign, channel and conversion point each go
        /// under their own "referral_" key.
        /// </summary>
        [MixpanelName("Referral campaign")]
        [TrackingServerName("referral_campaign", false)]
        [MarkAsDirty(false)]
        public string ReferralCampaign
        {
            get { return _referralCampaign; }
            set
            {
                if (string.Equals(_referralCampaign, value, StringComparison.Ordinal)) return;
                _referralCampaign = value;
                OnPropertyChanged("ReferralCampaign");
            }
        }

        [MixpanelName("Referral channel")]
        [TrackingServerName("referral_channel", false)]
        [MarkAsDirty(false)]
        public string ReferralChannel
        {
            get { return _referralChannel; }
            set
            {
                if (string.Equals(_referralChannel, value, StringComparison.Ordinal)) return;
                _referralChannel = value;
                OnPropertyChanged("ReferralChannel");
            }
        }

        /// <summary>
        /// The tracking-server key drops the underscore inside "conversionpoint", so it does not
        /// simply mirror the Mixpanel label.
        /// </summary>
        [MixpanelName("Referral conversion point")]
        [TrackingServerName("referral_conversionpoint", false)]
        [MarkAsDirty(false)]
        public string ReferralConversionPoint
        {
            get { return _referralConversionPoint; }
            set
            {
                if (string.Equals(_referralConversionPoint, value, StringComparison.Ordinal)) return;
                _referralConversionPoint = value;
                OnPropertyChanged("ReferralConversionPoint");
            }
        }

        /// <summary>
        /// The Mixpanel label says "Website", but the tracking-server key is just
        /// "personalizations".
        /// </summary>
        [MixpanelName("Personalizations Website")]
        [TrackingServerName("personalizations", false)]
        [MarkAsDirty(false)]
        public string PersonalizationsWebsite
        {
            get { return _personalizationsWebsite; }
            set
            {
                if (string.Equals(_personalizationsWebsite, value, StringComparison.Ordinal)) return;
                _personalizationsWebsite = value;
                OnPropertyChanged("PersonalizationsWebsite");
            }
        }

        /// <summary>
        /// Like PersonalizationsWebsite, the tracking-server key omits the "Website" part.
        /// </summary>
        [MixpanelName("Experiments Website")]
        [TrackingServerName("experiments", false)]
        [MarkAsDirty(false)]
        public string ExperimentsWebsite
        {
            get { return _experimentsWebsite; }
            set
            {
                if (string.Equals(_experimentsWebsite, value, StringComparison.Ordinal)) return;
                _experimentsWebsite = value;
                OnPropertyChanged("ExperimentsWebsite");
            }
        }

        /// <summary>
        /// Keyword and MatchType describe the search term behind an ad click. They are stored and
        /// compared like any other string.
        /// </summary>
        [MixpanelName("Keyword")]
        [TrackingServerName("keyword", false)]
        [MarkAsDirty(false)]
        public string Keyword
        {
            get { return _keyword; }
            set
            {
                if (string.Equals(_keyword, value, StringComparison.Ordinal)) return;
                _keyword = value;
                OnPropertyChanged("Keyword");
            }
        }

        /// <summary>
        /// The tracking-server key "matchtype" has no separator, unlike "Match Type" on the
        /// Mixpanel side.
        /// </summary>
        [MixpanelName("Match Type")]
        [TrackingServerName("matchtype", false)]
        [MarkAsDirty(false)]
        public string MatchType
        {
            get { return _matchType; }
            set
            {
                if (string.Equals(_matchType, value, StringComparison.Ordinal)) return;
                _matchType = value;
                OnPropertyChanged("MatchType");
            }
        }

        [MixpanelName("Extension")]
        [TrackingServerName("extension", false)]
        [MarkAsDirty(false)]
        public string Extension
        {
            get { return _extension; }
            set
            {
                if (string.Equals(_extension, value, StringComparison.Ordinal)) return;
                _extension = value;
                OnPropertyChanged("Extension");
            }
        }

        /// <summary>
        /// The two initial-referrer properties use "$"-prefixed Mixpanel keys, while the tracking
        /// server gets plain snake_case.
        /// </summary>
        [MixpanelName("$initial_referrer")]
        [TrackingServerName("initial_referrer", false)]
        [MarkAsDirty(false)]
        public string InitialReferrer
        {
            get { return _initialReferrer; }
            set
            {
                if (string.Equals(_initialReferrer, value, StringComparison.Ordinal)) return;
                _initialReferrer = value;
                OnPropertyChanged("InitialReferrer");
            }
        }

        /// <summary>
        /// The domain is a separate property from InitialReferrer. Nothing here derives one from
        /// the other, so callers must set both.
        /// </summary>
        [MixpanelName("$initial_referring_domain")]
        [TrackingServerName("initial_referring_domain", false)]
        [MarkAsDirty(false)]
        public string InitialReferringDomain
        {
            get { return _initialReferringDomain; }
            set
            {
                if (string.Equals(_initialReferringDomain, value, StringComparison.Ordinal)) return;
                _initialReferringDomain = value;
                OnPropertyChanged("InitialReferringDomain");
            }
        }

        /// <summary>
        /// This returns the static PropertyGroupName, so every instance reports
        /// "TrafficSourceGroup".
        /// </summary>
        public override string GetPropertyGroupName()
        {
            return PropertyGroupName;
        }

        public static readonly string PropertyGroupName = "TrafficSourceGroup";

    }
}
