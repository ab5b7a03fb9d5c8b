/*
 * Base for property groups: it maps each public property to an export name chosen by the naming
 * type, loads registry-backed properties on update, and keeps a dirty flag. GetPropertyDictionary
 * first calls UpdateGroup(false), which runs UpdateGroupCached only when forced or when no
 * successful update is cached. It then reflects over the public properties and keeps those that
 * carry a name for the requested naming. Groups marked RequiresUpdateAfterFetch clear the cache
 * after each fetch, so the following fetch reloads. Subclass setters call OnPropertyChanged, which
 * raises the event and sets the dirty flag; ResetDirty clears it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Microsoft.Win32;
using Mixpanel;
using MixpanelAdvanced.Attributes;
using MixpanelAdvanced.TrackingFramework.Attributes;

namespace MixpanelAdvanced.TrackingFramework.PropertyGroups
{
    /// <summary>
    /// The base class for all property groups: exports the properties under the names of their
    /// attributes, keeps the dirty flag and caches the group's update.
    /// </summary>
    public abstract class BasePropertyGroup : IPropertyGroup, INotifyPropertyChanged
    {
        /// <summary>
        /// Set by OnPropertyChanged and cleared only by ResetDirty.
        /// </summary>
        private bool _isDirty;
        /// <summary>
        /// Result of the last UpdateGroupCached run; while true, unforced updates do no work.
        /// </summary>
        private bool _isUpdated;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// onDemandProperties holds C# property names, not export names.
        /// </summary>
        public async Task<IDictionary<string, object>> GetPropertyDictionary(PropertyNamingType propertyType, IEnumerable<string> onDemandProperties = null)
        {
            await UpdateGroup(false);

            var properties = new Dictionary<string, object>();
            foreach (PropertyInfo property in GetType().GetProperties())
            {
                object value = property.GetValue(this);
                string name;
                switch (propertyType)
                {
                    case PropertyNamingType.TrackingServer:
                        var serverName = property.GetCustomAttribute<TrackingServerNameAttribute>();
                        // A property whose attribute has AlwaysSend false is kept only when its
                        // value is non-null and its name is listed. With SendNull false, a null
                        // value is dropped. For example, traffic with Campaign "spring" exports
                        // nothing without a list, and exports "campaign" when "Campaign" is
                        // listed.
                        if (serverName == null
                            || !serverName.AlwaysSend && (value == null || onDemandProperties == null || !onDemandProperties.Contains(property.Name))
                            || !serverName.SendNull && value == null) continue;
                        name = serverName.Name;
                        break;
                    case PropertyNamingType.UriParameter:
                        name = property.GetCustomAttribute<UriParameterNameAttribute>()?.Name;
                        break;
                    case PropertyNamingType.KvStore:
                        name = property.GetCustomAttribute<ClientKvStoreAttribute>()?.Name;
                        break;
                    default:
                        name = property.GetCustomAttribute<MixpanelNameAttribute>()?.Name;
                        break;
                }
                // Properties with no attribute for this naming are skipped. If two properties
                // share a name, the one reflected later overwrites the earlier.
                if (name != null) properties[name] = value;
            }

            // Cleared only after the dictionary is built, so this fetch returns the old values and
            // the next fetch reloads.
            if (GetType().IsDefined(typeof(RequiresUpdateAfterFetchAttribute))) _isUpdated = false;
            return properties;
        }

        public async Task<bool> UpdateGroup(bool forceUpdate)
        {
            // A failed update stores false, so the next unforced call tries again.
            if (!forceUpdate && _isUpdated) return true;
            _isUpdated = await UpdateGroupCached();
            return _isUpdated;
        }

        /// <summary>
        /// Reads every property that carries a RegistrySetting from the registry; a missing key or
        /// value leaves the property as it is.
        /// </summary>
        protected virtual Task<bool> UpdateGroupCached()
        {
            foreach (PropertyInfo property in GetType().GetProperties())
            {
                var setting = property.GetCustomAttribute<RegistrySettingAttribute>();
                if (setting == null) continue;
                // OpenSubKey returns null for a missing key, hence key?; a using on a null
                // reference is allowed.
                using (RegistryKey baseKey = RegistryKey.OpenBaseKey(setting.Hive, RegistryView.Default))
                using (RegistryKey key = baseKey.OpenSubKey(setting.KeyPath))
                {
                    // Convert.ChangeType turns the stored value into the property's type, so a
                    // DWORD 4 becomes the string "4" for a string property.
                    object value = key?.GetValue(setting.ValueName);
                    if (value != null)
                        property.SetValue(this, Convert.ChangeType(value, property.PropertyType, CultureInfo.InvariantCulture));
                }
            }
            return Task.FromResult(true);
        }

        public void ResetDirty()
        {
            _isDirty = false;
        }

        public bool GetIsDirty()
        {
            return _isDirty;
        }

        public abstract string GetPropertyGroupName();

        /// <summary>
        /// Raises PropertyChanged and marks the group dirty, unless the property of that name
        /// carries MarkAsDirty(false).
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            // Only an explicit MarkAsDirty(false) keeps the group clean. A property without the
            // attribute, or a name that matches no public property, still sets the flag. Handlers
            // run before the flag changes.
            if (GetType().GetProperty(propertyName)?.GetCustomAttribute<MarkAsDirtyAttribute>()?.MarkAsDirty != false)
                _isDirty = true;
        }
    }
}
