/*
 * Shows four facts about a subscription in text views inflated from a layout into this
 * FrameLayout: display name, phone number, carrier and ICC. Each setter replaces a null, empty or
 * whitespace-only value with a localized placeholder in italics, so no field is ever shown blank.
 * Getters read back the text view, so after setting null a getter returns the placeholder text,
 * not null. All three constructors run the same initialization, which inflates the layout and then
 * sets every field to its placeholder.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;
using Taltedex.Android.Core.Recycling;
using System;

namespace Taltedex.Android.Core.Subscriptions
{
    public class SubscriptionView : FrameLayout
    {
        private TextView displayNameView;
        private TextView phoneNumberView;
        private TextView carrierView;
        private TextView iccView;

        /// <summary>
        /// A real name is shown in bold, while the other fields use the default face. A value such
        /// as "  " counts as missing and shows the unknown-name string in italics instead.
        /// </summary>
        internal string? DisplayName
        {
            get
            {
                return displayNameView.Text;
            }
            set
            {
                if (String.IsNullOrWhiteSpace (value))
                {
                    displayNameView.Text = Context.GetString (Resource.String.SubscriptionUnknownDisplayName);
                    displayNameView.Typeface = Typeface.DefaultFromStyle (TypefaceStyle.Italic);
                }
                else
                {
                    displayNameView.Text = value;
                    displayNameView.Typeface = Typeface.DefaultBold;
                }
            }
        }

        /// <summary>
        /// A real number is shown in the default face, and a missing one shows the unknown-number
        /// placeholder in italics. The carrier and ICC setters below follow the same pattern with
        /// their own strings.
        /// </summary>
        internal string? PhoneNumber
        {
            get
            {
                return phoneNumberView.Text;
            }
            set
            {
                if (String.IsNullOrWhiteSpace (value))
                {
                    phoneNumberView.Text = Context.GetString (Resource.String.SubscriptionUnknownPhoneNumber);
                    phoneNumberView.Typeface = Typeface.DefaultFromStyle (TypefaceStyle.Italic);
                }
                else
                {
                    phoneNumberView.Text = value;
                    phoneNumberView.Typeface = Typeface.Default;
                }
            }
        }

        internal string? Carrier
        {
            get
            {
                return carrierView.Text;
            }
            set
            {
                if (String.IsNullOrWhiteSpace (value))
                {
                    carrierView.Text = Context.GetString (Resource.String.SubscriptionUnknownCarrier);
                    carrierView.Typeface = Typeface.DefaultFromStyle (TypefaceStyle.Italic);
                }
                else
                {
                    carrierView.Text = value;
                    carrierView.Typeface = Typeface.Default;
                }
            }
        }

        internal string? Icc
        {
            get
            {
                return iccView.Text;
            }
            set
            {
                if (String.IsNullOrWhiteSpace (value))
                {
                    iccView.Text = Context.GetString (Resource.String.SubscriptionUnknownIcc);
                    iccView.Typeface = Typeface.DefaultFromStyle (TypefaceStyle.Italic);
                }
                else
                {
                    iccView.Text = value;
                    iccView.Typeface = Typeface.Default;
                }
            }
        }

        /// <summary>
        /// Code uses the context-only constructor. The constructors taking attributes serve
        /// inflation from XML, which is how CheckableSubscriptionView's layout supplies the
        /// SubscriptionView it looks up.
        /// </summary>
        public SubscriptionView (Context context) : base (context)
        {
            Initialize ();
        }

        public SubscriptionView (Context context, IAttributeSet? attrs) : base (context, attrs)
        {
            Initialize ();
        }

        public SubscriptionView (Context context, IAttributeSet? attrs, int defStyle) : base (context, attrs, defStyle)
        {
            Initialize ();
        }

        private void Initialize ()
        {
            // Inflating with this as the root attaches the layout's children to this view and
            // returns it. The FindViewById calls that follow therefore search inside this view.
            View layout = ((LayoutInflater) Context.GetSystemService (Context.LayoutInflaterService)).Inflate (Resource.Layout.SubscriptionView, this);

            displayNameView = layout.FindViewById<TextView> (Resource.Id.SubscriptionViewDisplayName);
            phoneNumberView = layout.FindViewById<TextView> (Resource.Id.SubscriptionViewPhoneNumber);
            carrierView = layout.FindViewById<TextView> (Resource.Id.SubscriptionViewCarrier);
            iccView = layout.FindViewById<TextView> (Resource.Id.SubscriptionViewIcc);

            // Running each setter with null puts the placeholder text and italic style in place
            // before any real value is assigned.
            DisplayName = null;
            PhoneNumber = null;
            Carrier = null;
            Icc = null;
        }
    }
}
