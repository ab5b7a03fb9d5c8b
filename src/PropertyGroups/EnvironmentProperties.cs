/*
 * Collects facts about the running app, the OS and the client's location into one property group.
 * UpdateGroupCached first lets the base class run, then fills the app, OS and architecture values
 * from local APIs. Last, it asks the status endpoint under the static ApiServer for the API
 * version and location. Each property setter raises OnPropertyChanged only when the stored string
 * really changes. Every property carries a Mixpanel key and a tracking-server key, which often
 * differ, such as "$os_version" and "os_version".
 */
using System;
using System.Globalization;
using System.Net;
using System.Reflection;
using System.Threading.Tasks;
using Mixpanel;
using MixpanelAdvanced.TrackingFramework.Attributes;
using MixpanelAdvanced.TrackingFramework.PropertyGroups;
using Newtonsoft.Json.Linq;

namespace MixpanelAdvanced.PropertyGroups
{
    [RequiresUpdateAfterFetch]
    public class EnvironmentProperties : BasePropertyGroup
    {
        private string _apiVersion;
        private string _appName;
        private string _appVersion;
        private string _architecture;
        private string _clientVersion;
        private string _buildNumber;
        private string _clientLanguage;
        private string _countryCode;
        private string _city;
        private string _region;
        private string _os;
        private string _osCountry;
        private string _osVersion;
        private string _ui;
        /// <summary>
        /// The field is static, so each constructor call replaces it for all instances.
        /// GetStatusCallObject reads it when the request runs, so the most recently constructed
        /// instance decides the server for every group.
        /// </summary>
        public static Uri ApiServer;

        public EnvironmentProperties(string apiServer = "https://api.example/")
        {
            // The Uri is built before the assignment. A relative or malformed string throws
            // UriFormatException and leaves the previous ApiServer in place.
            ApiServer = new Uri(apiServer);
        }

        /// <summary>
        /// Local values are set outside the try, so a failure there leaves the method. Network and
        /// parsing failures are swallowed, so a finished call always returns true, even when
        /// nothing came back from the server.
        /// </summary>
        protected override async Task<bool> UpdateGroupCached()
        {
            await base.UpdateGroupCached();

            AppVersion = Assembly.GetEntryAssembly().GetName().Version.ToString();
            ClientVersion = AppVersion;
            BuildNumber = Assembly.GetEntryAssembly().GetName().Version.Revision.ToString();
            Os = "Windows";
            OsVersion = Environment.OSVersion.Version.ToString();
            // The region comes from the culture the OS was installed with, not the current user's
            // culture: en-US gives "us". A neutral culture such as plain "en" has no region, and
            // the constructor then throws.
            OsCountry =
                new RegionInfo(CultureInfo.InstalledUICulture.LCID).TwoLetterISORegionName.ToLower();
            // This checks the OS, not the process, so a 32-bit process on 64-bit Windows still
            // reports "x64".
            Architecture = Environment.Is64BitOperatingSystem ? "x64" : "x86";
            try
            {
                // On any download or parse failure the result is null rather than an exception, so
                // every read below goes through ?. to cope with it.
                var statusObject = await GetStatusCallObject();

                var phpVersion = statusObject?["phpapi"]?.ToString();
                // An empty or missing "phpapi" keeps the ApiVersion from an earlier refresh
                // instead of clearing it.
                if (!string.IsNullOrEmpty(phpVersion))
                {
                    ApiVersion = phpVersion;
                }

                JToken location = statusObject?["location"];

                // If the response has no "location" object, CountryCode, City and Region stay
                // exactly as they were, which can be null.
                if (location != null)
                {
                    string countryCode = location["countrycode"]?.ToString();
                    // Each location value is written only while it is still empty, so the first
                    // refresh that gets a location decides it for good. If "countrycode" is
                    // missing on that first response, "XX" is stored. Because "XX" is not empty, a
                    // later response that does carry a code cannot replace it.
                    if (string.IsNullOrEmpty(CountryCode))
                    {
                        CountryCode = string.IsNullOrEmpty(countryCode) ? "XX" : countryCode;
                    }

                    string city = location["city"]?.ToString();
                    if (string.IsNullOrEmpty(City))
                    {
                        // "UNKNOWN" behaves like "XX" above: once stored, it blocks any later real
                        // city.
                        City = string.IsNullOrEmpty(city) ? "UNKNOWN" : city;
                    }

                    string region = location["region"]?.ToString();
                    if (string.IsNullOrEmpty(Region))
                    {
                        Region = string.IsNullOrEmpty(region) ? "UNKNOWN" : region;
                    }
                }
            }
            catch (Exception)
            {
                //Ignored 
            }

            // Reached both on success and after a swallowed exception.
            return true;
        }

        private Task<JObject> GetStatusCallObject()
        {
            return Task.Run(() =>
            {
                try
                {
                    using (WebClient webClient = new WebClient())
                    {
                        return JObject
                            .Parse(webClient
                                .DownloadString(new Uri(ApiServer, "/cg/status")));
                    }
                }
                catch (Exception)
                {
                    return null;
                }
            });
        }

        /// <summary>
        /// The setter pattern repeated below compares ordinally, so "x64" and "X64" differ.
        /// Changing null to "" also counts as a change and raises OnPropertyChanged.
        /// </summary>
        [MixpanelName("API Version")]
        [TrackingServerName("api_version")]
        public string ApiVersion
        {
            get { return _apiVersion; }
            set
            {
                if (string.Equals(_apiVersion, value, StringComparison.Ordinal)) return;
                _apiVersion = value;
                OnPropertyChanged("ApiVersion");
            }
        }

        /// <summary>
        /// This class never assigns AppName, ClientLanguage or Ui. They hold whatever callers set
        /// on them.
        /// </summary>
        [TrackingServerName("app_name")]
        [MixpanelName("App Name")]
        public string AppName
        {
            get { return _appName; }
            set
            {
                if (string.Equals(_appName, value, StringComparison.Ordinal)) return;
                _appName = value;
                OnPropertyChanged("AppName");
            }
        }

        [MixpanelName("$app_version")]
        [TrackingServerName("app_version")]
        public string AppVersion
        {
            get { return _appVersion; }
            set
            {
                if (string.Equals(_appVersion, value, StringComparison.Ordinal)) return;
                _appVersion = value;
                OnPropertyChanged("AppVersion");
            }
        }
        [MixpanelName("Architecture")]
        [TrackingServerName("architecture")]
        public string Architecture
        {
            get { return _architecture; }
            set
            {
                if (string.Equals(_architecture, value, StringComparison.Ordinal)) return;
                _architecture = value;
                OnPropertyChanged("Architecture");
            }
        }
        [MixpanelName("Client Version")]
        [TrackingServerName("client_version")]
        public string ClientVersion
        {
            get { return _clientVersion; }
            set
            {
                if (string.Equals(_clientVersion, value, StringComparison.Ordinal)) return;
                _clientVersion = value;
                OnPropertyChanged("ClientVersion");
            }
        }

        [MixpanelName("$app_build_number")]
        [TrackingServerName("build_number")]
        public string BuildNumber
        {
            get { return _buildNumber; }
            set
            {
                if (string.Equals(_buildNumber, value, StringComparison.Ordinal)) return;
                _buildNumber = value;
                OnPropertyChanged("BuildNumber");
            }
        }

        [MixpanelName("Client Language")]
        [TrackingServerName("client_language")]
        public string ClientLanguage
        {
            get { return _clientLanguage; }
            set
            {
                if (string.Equals(_clientLanguage, value, StringComparison.Ordinal)) return;
                _clientLanguage = value;
                OnPropertyChanged("ClientLanguage");
            }
        }

        /// <summary>
        /// The three location properties pass two extra arguments to TrackingServerName that the
        /// other properties here do not.
        /// </summary>
        [MixpanelName("mp_country_code")]
        [TrackingServerName("country", true, false)]
        
        public string CountryCode
        {
            get { return _countryCode; }
            set
            {
                if (string.Equals(_countryCode, value, StringComparison.Ordinal)) return;
                _countryCode = value;
                OnPropertyChanged("CountryCode");
            }
        }

        [MixpanelName("$city")]
        [TrackingServerName("city", true, false)]
        public string City
        {
            get { return _city; }
            set
            {
                if (string.Equals(_city, value, StringComparison.Ordinal)) return;
                _city = value;
                OnPropertyChanged("City");
            }
        }

        [MixpanelName("$region")]
        [TrackingServerName("region", true, false)]
        public string Region
        {
            get { return _region; }
            set
            {
                if (string.Equals(_region, value, StringComparison.Ordinal)) return;
                _region = value;
                OnPropertyChanged("Region");
            }
        }

        [MixpanelName("$os")]
        [TrackingServerName("os")]
        public string Os
        {
            get { return _os; }
            set
            {
                if (string.Equals(_os, value, StringComparison.Ordinal)) return;
                _os = value;
                OnPropertyChanged("Os");
            }
        }

        [MixpanelName("OS Country")]
        [TrackingServerName("os_country")]
        public string OsCountry
        {
            get { return _osCountry; }
            set
            {
                if (string.Equals(_osCountry, value, StringComparison.Ordinal)) return;
                _osCountry = value;
                OnPropertyChanged("OsCountry");
            }
        }

        [MixpanelName("$os_version")]
        [TrackingServerName("os_version")]
        public string OsVersion
        {
            get { return _osVersion; }
            set
            {
                if (string.Equals(_osVersion, value, StringComparison.Ordinal)) return;
                _osVersion = value;
                OnPropertyChanged("OsVersion");
            }
        }

        [TrackingServerName("ui")]
        [MixpanelName("UI")]
        public string Ui
        {
            get { return _ui; }
            set
            {
                if (string.Equals(_ui, value, StringComparison.Ordinal)) return;
                _ui = value;
                OnPropertyChanged("Ui");
            }
        }

        /// <summary>
        /// The group name is also a public static field, so code can match a group by name without
        /// an instance.
        /// </summary>
        public override string GetPropertyGroupName()
        {
            return PropertyGroupName;
        }

        public static readonly string PropertyGroupName = "EnvironmentGroup";
    }
}
