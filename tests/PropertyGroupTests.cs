/*
 * Exercises the base-class behaviour through concrete groups: export names under each naming type
 * including on-demand properties, dirty tracking, and registry loading combined with the update
 * cache.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.Win32;
using MixpanelAdvanced.PropertyGroups;
using MixpanelAdvanced.TrackingFramework.PropertyGroups;
using Xunit;

namespace MixpanelAdvanced.Tests
{
    public class PropertyGroupTests
    {
        [Fact]
        public async Task ExportsPropertiesUnderEachNaming()
        {
            var subscription = new SubscriptionProperties { PlanId = 3, PlanType = "pro" };
            // Product ID was never set and is exported as the int default 0.
            Assert.Equal(new Dictionary<string, object> { ["Plan ID"] = 3, ["Plan Type"] = "pro", ["Product ID"] = 0 },
                await subscription.GetPropertyDictionary(PropertyNamingType.Mixpanel));
            Assert.Equal(new Dictionary<string, object> { ["plan_id"] = 3, ["plan_type"] = "pro", ["product_id"] = 0 },
                await subscription.GetPropertyDictionary(PropertyNamingType.TrackingServer));

            var traffic = new TrafficSourceProperties { Campaign = "spring", MediaSource = "mail" };
            Assert.Equal(new Dictionary<string, object> { ["Campaign"] = "spring", ["media_source"] = "mail" },
                await traffic.GetPropertyDictionary(PropertyNamingType.KvStore));
            // Every tracking-server property of the traffic group needs on-demand listing. "Ad"
            // adds no entry, since it either matches no property or its value is null.
            Assert.Empty(await traffic.GetPropertyDictionary(PropertyNamingType.TrackingServer));
            Assert.Equal(new Dictionary<string, object> { ["campaign"] = "spring" },
                await traffic.GetPropertyDictionary(PropertyNamingType.TrackingServer, new[] { "Campaign", "Ad" }));
        }

        [Fact]
        public void TracksDirtyChanges()
        {
            var subscription = new SubscriptionProperties();
            Assert.False(subscription.GetIsDirty());
            subscription.PlanId = 3;
            Assert.True(subscription.GetIsDirty());
            subscription.ResetDirty();
            // Assigning the same value again is expected to leave the group clean, so the setter
            // only notifies on a real change.
            subscription.PlanId = 3;
            Assert.False(subscription.GetIsDirty());

            var traffic = new TrafficSourceProperties { Campaign = "spring" };
            // Setting Campaign is expected not to dirty the group.
            Assert.False(traffic.GetIsDirty());
        }

        [Fact]
        public async Task ReadsUsageRatingFromRegistry()
        {
            const string keyPath = @"Software\ZentaVik\BannerSettings";
            // Passing false makes deletion of an absent key a no-op, so the test starts with no
            // key and RatingStars stays null.
            Registry.CurrentUser.DeleteSubKeyTree(keyPath, false);
            var usage = new UsageProperties();
            Assert.True(await usage.UpdateGroup(false));
            Assert.Null(usage.RatingStars);

            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(keyPath))
            {
                // Stored as an integer but read back as the string "4".
                key.SetValue("Public_userAppRating", 4);
                Assert.True(await usage.UpdateGroup(true));
                Assert.Equal("4", usage.RatingStars);

                key.SetValue("Public_userAppRating", 5);
                // The unforced update hits the cache and keeps 4 although the registry now holds
                // 5.
                await usage.UpdateGroup(false);
                Assert.Equal("4", usage.RatingStars);
                // The first fetch returns the cached 4 and then clears the cache. The second fetch
                // reloads and sees 5.
                Assert.Equal("4", (await usage.GetPropertyDictionary(PropertyNamingType.TrackingServer))["rating_stars"]);
                Assert.Equal("5", (await usage.GetPropertyDictionary(PropertyNamingType.TrackingServer))["rating_stars"]);
            }
            Registry.CurrentUser.DeleteSubKeyTree(keyPath);
        }
    }
}
