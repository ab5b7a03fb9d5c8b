/*
 * Holds the subscription's plan ID, plan type and product ID as one change-notifying property
 * group. Each setter skips the write when the new value equals the current one, and only real
 * changes reach OnPropertyChanged.
 */
using System;
using Mixpanel;
using MixpanelAdvanced.TrackingFramework.Attributes;
using MixpanelAdvanced.TrackingFramework.PropertyGroups;

namespace MixpanelAdvanced.PropertyGroups
{
    [RequiresUpdateAfterFetch]
    public class SubscriptionProperties : BasePropertyGroup
    {
        /// <summary>
        /// The int fields start at 0, so setting PlanId or ProductId to 0 on a fresh instance
        /// raises no change.
        /// </summary>
        private int _planId;
        private string _planType;
        private int _productId;

        [MixpanelName("Plan ID")]
        [TrackingServerName("plan_id")]
        public int PlanId
        {
            get { return _planId; }
            set
            {
                if (_planId == value) return;
                _planId = value;
                OnPropertyChanged("PlanId");
            }
        }

        [MixpanelName("Plan Type")]
        [TrackingServerName("plan_type")]
        public string PlanType
        {
            get { return _planType; }
            set
            {
                // The ordinal comparison is case-sensitive, so "Pro" replacing "pro" counts as a
                // change.
                if (string.Equals(_planType, value, StringComparison.Ordinal)) return;
                _planType = value;
                OnPropertyChanged("PlanType");
            }
        }

        [TrackingServerName("product_id")]
        [MixpanelName("Product ID")]
        public int ProductId
        {
            get { return _productId; }
            set
            {
                if (_productId == value) return;
                _productId = value;
                OnPropertyChanged("ProductId");
            }
        }

        public override string GetPropertyGroupName()
        {
            return PropertyGroupName;
        }

        /// <summary>
        /// This name identifies the group, both through GetPropertyGroupName and statically.
        /// </summary>
        public static readonly string PropertyGroupName = "SubscriptionGroup";
    }
}
