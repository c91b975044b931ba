/*
 * This step of editing a configuration lets the user pick which of SMS, MMS and calls to forward.
 * The step is complete only while at least one box is checked. Each checkbox change recomputes
 * IsComplete, which shows or hides the error text through OnIsCompleteChange, and then raises the
 * matching per-kind event. Result carries the three flags between this fragment and storage and
 * converts them to and from the Target flag set.
 */
using Android.OS;
using Android.Views;
using Android.Widget;

namespace Taltedex.Android.Core.Configurations {
    class EditConfigurationActionsFragment : EditConfigurationItemFragment {

        internal delegate void IsSmsSelectedChange(bool newValue);
        internal event IsSmsSelectedChange OnIsSmsSelectedChange;

        internal delegate void IsMmsSelectedChange(bool newValue);
        internal event IsMmsSelectedChange OnIsMmsSelectedChange;

        internal delegate void IsCallsSelectedChange(bool newValue);
        internal event IsCallsSelectedChange OnIsCallsSelectedChange;

        TextView errorView;
        CheckBox smsCheckbox;
        CheckBox mmsCheckbox;
        CheckBox callsCheckbox;

        protected override int ViewResourceLayout => Resource.Layout.EditConfigurationActionsFragment;
        protected override int? BackViewResourceId => Resource.Id.EditConfigurationActionsFragmentBack;
        protected override int DoneViewResourceId => Resource.Id.EditConfigurationActionsFragmentNext;

        internal bool IsSmsSelected => smsCheckbox.Checked;
        internal bool IsMmsSelected => mmsCheckbox.Checked;
        internal bool IsCallsSelected => callsCheckbox.Checked;

        public override void OnCreate(Bundle savedInstanceState) {
            base.OnCreate(savedInstanceState);

            // The step starts complete, and RefreshErrorView in OnViewCreated applies this state
            // once errorView exists.
            IsComplete = true;
            OnIsCompleteChange += OnActionsIsCompleteChange;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) {
            var view = base.OnCreateView(inflater, container, savedInstanceState);

            errorView = view.FindViewById<TextView>(Resource.Id.EditConfigurationActionsFragmentError);
            smsCheckbox = view.FindViewById<CheckBox>(Resource.Id.EditConfigurationActionsFragmentSms);
            mmsCheckbox = view.FindViewById<CheckBox>(Resource.Id.EditConfigurationActionsFragmentMms);
            callsCheckbox = view.FindViewById<CheckBox>(Resource.Id.EditConfigurationActionsFragmentCalls);

            return view;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState) {
            base.OnViewCreated(view, savedInstanceState);

            smsCheckbox.CheckedChange += OnSmsCheckedChange;
            mmsCheckbox.CheckedChange += OnMmsCheckedChange;
            callsCheckbox.CheckedChange += OnCallsCheckedChange;

            // Applies the current IsComplete once here, since otherwise errorView's visibility is
            // only updated when IsComplete changes.
            RefreshErrorView();
        }

        /// <summary>
        /// IsComplete is recomputed before the event fires, so listeners see up-to-date
        /// completeness.
        /// </summary>
        void OnSmsCheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e) {
            RefreshIsComplete();
            OnIsSmsSelectedChange?.Invoke(IsSmsSelected);
        }

        void OnMmsCheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e) {
            RefreshIsComplete();
            OnIsMmsSelectedChange?.Invoke(IsMmsSelected);
        }

        void OnCallsCheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e) {
            RefreshIsComplete();
            OnIsCallsSelectedChange?.Invoke(IsCallsSelected);
        }

        void OnActionsIsCompleteChange(bool oldValue, bool newValue) {
            RefreshErrorView();
        }

        void RefreshErrorView() {
            bool visible = !IsComplete;
            errorView.Visibility = visible ? ViewStates.Visible : ViewStates.Gone;
        }

        void RefreshIsComplete() {
            // For example, SMS off, MMS off and calls on gives true. All three off gives false and
            // shows the error.
            IsComplete = IsSmsSelected || IsMmsSelected || IsCallsSelected;
        }

        internal Result FetchResult() {
            return new Result(IsSmsSelected, IsMmsSelected, IsCallsSelected);
        }

        /// <summary>
        /// Setting Checked raises CheckedChange only when the state actually changes, so the
        /// explicit RefreshIsComplete covers loads that leave every box unchanged.
        /// </summary>
        internal void LoadResult(Result result) {
            smsCheckbox.Checked = result.ForwardSms;
            mmsCheckbox.Checked = result.ForwardMms;
            callsCheckbox.Checked = result.ForwardCalls;

            RefreshIsComplete();
        }

        /// <summary>
        /// Holds the three forwarding choices. The parameterless constructor leaves all of them
        /// false until FromStorage fills them.
        /// </summary>
        internal class Result {

            internal bool ForwardSms { get; private set; }
            internal bool ForwardMms { get; private set; }
            internal bool ForwardCalls { get; private set; }

            internal Result() { }

            internal Result(bool forwardSms, bool forwardMms, bool forwardCalls) {
                ForwardSms = forwardSms;
                ForwardMms = forwardMms;
                ForwardCalls = forwardCalls;
            }

            /// <summary>
            /// Starts from the empty flag set and ORs in one Target flag for each selected kind, so
            /// SMS and calls selected yield Sms | Calls.
            /// </summary>
            internal Storage.Configuration.Target ToStorage() {
                Storage.Configuration.Target value = 0;
                if (ForwardSms) {
                    value |= Storage.Configuration.Target.Sms;
                }
                if (ForwardMms) {
                    value |= Storage.Configuration.Target.Mms;
                }
                if (ForwardCalls) {
                    value |= Storage.Configuration.Target.Calls;
                }
                return value;
            }

            /// <summary>
            /// Does the reverse of ToStorage: each property is true when its flag is present in
            /// value.
            /// </summary>
            internal void FromStorage(Storage.Configuration.Target value) {
                ForwardSms = value.HasFlag(Storage.Configuration.Target.Sms);
                ForwardMms = value.HasFlag(Storage.Configuration.Target.Mms);
                ForwardCalls = value.HasFlag(Storage.Configuration.Target.Calls);
            }

        }

    }
}
