using System;

namespace MixpanelAdvanced.TrackingFramework.Attributes
{
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class TrackingServerNameAttribute : Attribute
    {
        public readonly string Name; //name of the property on the tracking server
        public readonly bool AlwaysSend; //false: sent only when asked for on demand and not null
        public readonly bool SendNull; //false: left out while null

        /// <summary>
        /// Both flags default to true, so by default the property is exported on every
        /// tracking-server fetch, null or not.
        /// </summary>
        public TrackingServerNameAttribute(string name, bool alwaysSend = true, bool sendNull = true)
        {
            Name = name;
            AlwaysSend = alwaysSend;
            SendNull = sendNull;
        }
    }
}
