/*
 * Builds an environment, a subscription, a traffic-source and a usage group, forces each to
 * update, then prints its name and dirty flag. It then prints its properties as JSON, under
 * Mixpanel naming and under tracking-server naming. The traffic group is also printed under
 * key-value store naming. The first command-line argument is passed on as the address for the
 * environment group.
 */
using System;
using System.Threading.Tasks;
using MixpanelAdvanced.PropertyGroups;
using MixpanelAdvanced.TrackingFramework.PropertyGroups;
using Newtonsoft.Json;

namespace Example
{
    /// <summary>
    /// Fills the four property groups as a program would and prints what each exports.
    /// The first argument is the API server's address.
    /// </summary>
    internal static class Program
    {
        private static async Task Main(string[] args)
        {
            // With no argument, args[0] throws before anything is printed.
            var environment = new EnvironmentProperties(args[0]);
            var subscription = new SubscriptionProperties { PlanId = 3, PlanType = "pro" };
            var traffic = new TrafficSourceProperties { Campaign = "spring", MediaSource = "mail" };
            var usage = new UsageProperties { TotalApplicationLaunches = 12 };

            foreach (BasePropertyGroup group in new BasePropertyGroup[] { environment, subscription, traffic, usage })
            {
                // Passing true skips any cached update result and reloads the group every time.
                await group.UpdateGroup(true);
                Console.WriteLine($"{group.GetPropertyGroupName()} (dirty: {group.GetIsDirty()})");
                await Print(group, PropertyNamingType.Mixpanel);
                await Print(group, PropertyNamingType.TrackingServer);
                // Only the traffic group is printed under key-value store naming.
                if (group == traffic) await Print(group, PropertyNamingType.KvStore);
            }
        }

        private static async Task Print(BasePropertyGroup group, PropertyNamingType namingType)
        {
            // "Campaign" is matched against C# property names, so it only affects a group that has
            // a property of that name which is not always sent to the tracking server.
            var properties = await group.GetPropertyDictionary(namingType, new[] { "Campaign" });
            Console.WriteLine($"  {namingType}: {JsonConvert.SerializeObject(properties)}");
        }
    }
}
