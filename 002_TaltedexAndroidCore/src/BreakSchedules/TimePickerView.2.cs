/*
 * Text field that holds a Time, shows it as short time text and raises OnTimeChanged whenever the
 * Time property is set, even to the same value. Its state is kept by wrapping the base view state
 * in InstanceState. InstanceState writes the base state first and then the time as a bundle, and
 * reads them back in that order.
 */
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Taltedex.Android.Core.BreakSchedules
{
    public class TimePickerView : EditText
    {
        internal delegate void TimeChanged(Time time);

        private Time time;

        internal Time Time
        {
            get => time;
            set
            {
                time = value;
                RefreshViews();
                OnTimeChanged?.Invoke(value);
            }
        }

        internal event TimeChanged OnTimeChanged;

        public TimePickerView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            RefreshViews();
        }

        private void RefreshViews()
        {
            Text = time.ToShortTimeString();
        }

        public override void OnRestoreInstanceState(IParcelable state)
        {
            // Sets the field directly instead of through the property, so OnTimeChanged is not
            // raised during restore.
            var ourState = (InstanceState)state;
            time = ourState.Time;
            base.OnRestoreInstanceState(ourState.SuperState);
        }

        public override IParcelable OnSaveInstanceState()
        {
            return new InstanceState(base.OnSaveInstanceState()) { Time = time };
        }

        private class InstanceState : BaseSavedState
        {
            internal Time Time { get; set; }

            public InstanceState(IParcelable superState)
                : base(superState)
            {

            }

            /// <summary>
            /// Must read in the same order WriteToParcel writes: base state first, then the time
            /// bundle.
            /// </summary>
            public InstanceState(Parcel source)
                : base(source)
            {
                var timeBundle = source.ReadBundle();
                Time = Time.FromBundle(timeBundle);
            }

            public override void WriteToParcel(Parcel dest, [GeneratedEnum] ParcelableWriteFlags flags)
            {
                base.WriteToParcel(dest, flags);

                var timeBundle = Time.ToBundle();
                dest.WriteBundle(timeBundle);
            }
        }
    }
}
