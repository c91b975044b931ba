/*
 * An EditText that holds a Date, shows it as short date text and raises OnDateChanged on every
 * assignment. Its saved state wraps the base EditText state together with the Date bundle. The
 * nested creator rebuilds that state from a parcel when Android restores the view.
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
    public class DatePickerView : EditText
    {
        internal delegate void DateChanged(Date date);
        internal event DateChanged OnDateChanged;

        private Date date;
        internal Date Date
        {
            get
            {
                return date;
            }
            set
            {
                // The text refreshes before subscribers are told, so OnDateChanged handlers
                // already see the new text. Restoring state also assigns Date here, so it raises
                // the event too.
                date = value;
                RefreshViews();

                OnDateChanged?.Invoke(value);
            }
        }

        public DatePickerView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            // The default all-zero date starts the field empty.
            RefreshViews();
        }

        private void RefreshViews()
        {
            Text = Date.ToShortDateString();
        }

        public override void OnRestoreInstanceState(IParcelable state)
        {
            // The cast expects the InstanceState made by OnSaveInstanceState. Date is applied
            // before the base restores its own part from SuperState.
            var instanceState = (InstanceState)state;

            Date = instanceState.Date;

            base.OnRestoreInstanceState(instanceState.SuperState);
        }

        public override IParcelable OnSaveInstanceState()
        {
            return new InstanceState(base.OnSaveInstanceState())
            {
                Date = Date
            };
        }

        private class InstanceState : BaseSavedState
        {
            internal Date Date { get; set; }

            public InstanceState(IParcelable superState) : base(superState) { }

            public InstanceState(Parcel source) : base(source)
            {
                // Reads back in the same order WriteToParcel writes: the base fields first, then
                // the date bundle.
                var bundle = source.ReadBundle();
                Date = Date.FromBundle(bundle);
            }

            public override void WriteToParcel(Parcel dest, [GeneratedEnum] ParcelableWriteFlags flags)
            {
                base.WriteToParcel(dest, flags);

                var bundle = Date.ToBundle();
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
                return new InstanceState[size];
            }
        }
    }
}
