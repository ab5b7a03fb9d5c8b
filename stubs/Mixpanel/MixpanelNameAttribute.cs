// Stand-in for MixpanelNameAttribute of the mixpanel-csharp package, which the NuGet registry here
// does not serve: only the member that this library uses.
using System;

namespace Mixpanel
{
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class MixpanelNameAttribute : Attribute
    {
        public readonly string Name; //name of the property as sent to Mixpanel

        public MixpanelNameAttribute(string name)
        {
            Name = name;
        }
    }
}
