/*
 * An EditText that holds a Time, shows it as short time text and raises OnTimeChanged on every
 * assignment. Its saved state parcels the base EditText state followed by the Time bundle. The
 * nested creator rebuilds that state when Android restores the view.
 */
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Java.Interop;

namespace Taltedex.Android.Core.BreakSchedules
{
    public class TimePickerView : EditText
    {
        internal delegate void TimeChanged(Time time);
        internal event TimeChanged OnTimeChanged;

        private Time time;
        internal Time Time
        {
            get
            {
                return time;
            }
            set
            {
                // The text refreshes before OnTimeChanged fires. Restore also assigns through
                // here, so handlers run on restore as well.
                time = value;
                RefreshViews();

                OnTimeChanged?.Invoke(value);
            }
        }

        public TimePickerView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            // Before any Time is assigned, the field shows midnight, which is Time(0, 0) formatted
            // for today.
            RefreshViews();
        }

        private void RefreshViews()
        {
            Text = Time.ToShortTimeString();
        }

        public override void OnRestoreInstanceState(IParcelable state)
        {
            // Expects the InstanceState built in OnSaveInstanceState. The Time is applied before
            // the base restores its part from SuperState.
            var instanceState = (InstanceState)state;

            Time = instanceState.Time;

            base.OnRestoreInstanceState(instanceState.SuperState);
        }

        public override IParcelable OnSaveInstanceState()
        {
            return new InstanceState(base.OnSaveInstanceState())
            {
                Time = Time
            };
        }

        private class InstanceState : BaseSavedState
        {
            internal Time Time { get; set; }

            public InstanceState(IParcelable superState) : base(superState) { }

            public InstanceState(Parcel source) : base(source)
            {
                var bundle = source.ReadBundle();
                Time = Time.FromBundle(bundle);
            }

            public override void WriteToParcel(Parcel dest, [GeneratedEnum] ParcelableWriteFlags flags)
            {
                // The base fields go first and the time bundle after them, which is the order the
                // parcel constructor reads them back.
                base.WriteToParcel(dest, flags);

                var bundle = Time.ToBundle();
                dest.WriteBundle(bundle);
            }

            /// <summary>
            /// Android reads the state back through this CREATOR when it restores a killed process.
            /// </summary>
            [ExportField("CREATOR")]
            public static InstanceStateCreator InitializeCreator()
            {
                return new InstanceStateCreator();
            }
        }

        private class InstanceStateCreator : Java.Lang.Object, IParcelableCreator
        {
            public Java.Lang.Object CreateFromParcel(Parcel source)
            {
                return new InstanceState(source);
            }

            public Java.Lang.Object[] NewArray(int size)
            {
                // Lets Android allocate an array of saved states of the requested size.
                return new InstanceState[size];
            }
        }
    }
}
