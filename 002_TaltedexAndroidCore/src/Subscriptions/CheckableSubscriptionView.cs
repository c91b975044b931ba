/*
 * Combines a CheckBox and a SubscriptionView, inflated from a layout into this FrameLayout, so
 * that a subscription can be ticked. The text properties pass straight through to the inner
 * SubscriptionView, and IsChecked passes through to the CheckBox. Tapping the subscription area
 * flips IsChecked. The CheckBox then calls OnCheckedChanged, which raises OnCheckedChange. The
 * event therefore fires for taps on either part and for changes made through IsChecked, whenever
 * the state actually changes.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using System;

namespace Taltedex.Android.Core.Subscriptions
{
    internal class CheckableSubscriptionView : FrameLayout, CompoundButton.IOnCheckedChangeListener
    {
        internal delegate void CheckedChange (CheckableSubscriptionView sender, bool isChecked);

        private CheckBox checkedView;
        private SubscriptionView subscriptionView;

        internal event CheckedChange? OnCheckedChange;

        /// <summary>
        /// Set once by the constructor; this class never changes it afterwards.
        /// </summary>
        internal int SubscriptionId
        {
            get;
            private set;
        }

        internal string? DisplayName
        {
            get
            {
                return subscriptionView.DisplayName;
            }
            set
            {
                subscriptionView.DisplayName = value;
            }
        }

        internal string? PhoneNumber
        {
            get
            {
                return subscriptionView.PhoneNumber;
            }
            set
            {
                subscriptionView.PhoneNumber = value;
            }
        }

        internal string? Carrier
        {
            get
            {
                return subscriptionView.Carrier;
            }
            set
            {
                subscriptionView.Carrier = value;
            }
        }

        internal string? Icc
        {
            get
            {
                return subscriptionView.Icc;
            }
            set
            {
                subscriptionView.Icc = value;
            }
        }

        internal bool IsChecked
        {
            get
            {
                return checkedView.Checked;
            }
            set
            {
                checkedView.Checked = value;
            }
        }

        /// <summary>
        /// Initialize has to run first, because every forwarding property reads the fields it
        /// assigns.
        /// </summary>
        internal CheckableSubscriptionView (Context context, int subscriptionId) : base (context)
        {
            Initialize ();

            SubscriptionId = subscriptionId;
        }

        private void Initialize ()
        {
            View layout = ((LayoutInflater) Context.GetSystemService (Context.LayoutInflaterService)).Inflate (Resource.Layout.CheckableSubscriptionView, this);

            checkedView = layout.FindViewById<CheckBox> (Resource.Id.CheckableSubscriptionViewChecked);
            subscriptionView = layout.FindViewById<SubscriptionView> (Resource.Id.ChecklableSubscriptionViewSubscription);

            // This object is the CheckBox's listener, through the
            // CompoundButton.IOnCheckedChangeListener interface it implements.
            checkedView.SetOnCheckedChangeListener (this);
            subscriptionView.Click += OnSubscriptionViewClick;
        }

        /// <summary>
        /// The CheckBox calls this after its state changes. With no subscribers, nothing further
        /// happens.
        /// </summary>
        public void OnCheckedChanged (CompoundButton? buttonView, bool isChecked)
        {
            if (OnCheckedChange != null)
            {
                OnCheckedChange (this, isChecked);
            }
        }

        /// <summary>
        /// The toggle goes through IsChecked rather than raising the event directly. The CheckBox
        /// state and the event stay in step, because the event comes only from the CheckBox
        /// listener.
        /// </summary>
        private void OnSubscriptionViewClick (object? sender, EventArgs e)
        {
            IsChecked = !IsChecked;
        }
    }
}
