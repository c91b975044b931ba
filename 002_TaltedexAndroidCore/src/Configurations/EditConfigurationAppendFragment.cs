/*
 * Lets the user choose, with two checkboxes, whether a sender's name and phone number are
 * appended, and turns that choice into a SenderInfoAppend flag value. The host sets ActionsMode to
 * pick which of three text sets the instruction and checkbox labels show. The mode survives
 * recreation through the saved-state bundle under "ActionsMode". Checkbox changes go out through
 * the two events, and FetchResult and LoadResult move the whole choice in and out as a Result,
 * which converts to and from the storage flags.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using static Taltedex.Android.Core.Storage.Configuration;

namespace Taltedex.Android.Core.Configurations
{
    internal class EditConfigurationAppendFragment : EditConfigurationItemFragment
    {
        /// <summary>
        /// Backing field for ActionsMode; it is written only through the property, so the label
        /// texts stay in step with the mode.
        /// </summary>
        private ConfigurationActionsMode actionsMode;

        private TextView instructionsView;

        private CheckBox nameView;

        private CheckBox phoneView;

        protected override int ViewResourceLayout => Resource.Layout.EditConfigurationAppendFragment;

        protected override int? BackViewResourceId => Resource.Id.EditConfigurationAppendFragmentBack;

        protected override int DoneViewResourceId => Resource.Id.EditConfigurationAppendFragmentNext;

        internal delegate void AppendNameChange(bool newValue);

        internal event AppendNameChange OnAppendNameChange;

        internal delegate void AppendPhoneChange(bool newValue);

        internal event AppendPhoneChange OnAppendPhoneChange;

        /// <summary>
        /// Setting the mode rewrites the labels at once through RefreshState, so it may only be set
        /// after OnCreateView has found the three views.
        /// </summary>
        internal ConfigurationActionsMode ActionsMode
        {
            get { return actionsMode; }
            set
            {
                actionsMode = value;
                RefreshState();
            }
        }

        internal bool IsNameSelected => nameView.Checked;

        internal bool IsPhoneSelected => phoneView.Checked;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Complete from the start: any combination of the two boxes, including neither, is an
            // acceptable answer for this step.
            IsComplete = true;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View result = base.OnCreateView(inflater, container, savedInstanceState);

            instructionsView = result.FindViewById<TextView>(Resource.Id.EditConfigurationAppendFragmentInstructions);
            nameView = result.FindViewById<CheckBox>(Resource.Id.EditConfigurationAppendFragmentName);
            phoneView = result.FindViewById<CheckBox>(Resource.Id.EditConfigurationAppendFragmentPhone);

            return result;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            // A recreated fragment restores the mode saved in OnSaveInstanceState; a fresh one
            // assumes both messages and calls until the host assigns a mode.
            if (savedInstanceState != null)
            {
                ActionsMode = (ConfigurationActionsMode)savedInstanceState.GetInt("ActionsMode");
            }
            else
            {
                ActionsMode = ConfigurationActionsMode.Messages | ConfigurationActionsMode.Calls;
            }

            // Handlers are attached after the mode is applied. They report every checked-state
            // change, including those that LoadResult causes when it flips a box.
            nameView.CheckedChange += NameCheckedChange;
            phoneView.CheckedChange += PhoneCheckedChange;
        }

        public override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);

            outState.PutInt("ActionsMode", (int)ActionsMode);
        }

        private void NameCheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            OnAppendNameChange?.Invoke(nameView.Checked);
        }

        private void PhoneCheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            OnAppendPhoneChange?.Invoke(phoneView.Checked);
        }

        /// <summary>
        /// Chooses one of three text sets from the two flags. Messages alone and Calls alone each
        /// get their own texts; both flags, or neither (a mode of 0), fall through to the combined
        /// messages-and-calls texts.
        /// </summary>
        private void RefreshState()
        {
            ConfigurationActionsMode actionsMode = ActionsMode;

            bool messages = actionsMode.HasFlag(ConfigurationActionsMode.Messages);
            bool calls = actionsMode.HasFlag(ConfigurationActionsMode.Calls);

            if (messages && !calls)
            {
                instructionsView.SetText(Resource.String.ConfigurationAppendInstructionsMessagesOnly);
                nameView.SetText(Resource.String.ConfigurationAppendNameMessagesOnly);
                phoneView.SetText(Resource.String.ConfigurationAppendPhoneMessagesOnly);
            }
            else if (!messages & calls)
            {
                instructionsView.SetText(Resource.String.ConfigurationAppendInstructionsCallsOnly);
                nameView.SetText(Resource.String.ConfigurationAppendNameCallsOnly);
                phoneView.SetText(Resource.String.ConfigurationAppendPhoneCallsOnly);
            }
            else
            {
                instructionsView.SetText(Resource.String.ConfigurationAppendInstructionsMessagesAndCalls);
                nameView.SetText(Resource.String.ConfigurationAppendNameMessagesAndCalls);
                phoneView.SetText(Resource.String.ConfigurationAppendPhoneMessagesAndCalls);
            }
        }

        /// <summary>
        /// Takes a snapshot of the two boxes; the returned Result holds plain booleans and does not
        /// follow later changes.
        /// </summary>
        internal Result FetchResult()
        {
            bool appendName = nameView.Checked;
            bool appendPhone = phoneView.Checked;

            return new Result(appendName, appendPhone);
        }

        internal void LoadResult(Result result)
        {
            nameView.Checked = result.AppendName;
            phoneView.Checked = result.AppendPhone;
        }

        /// <summary>
        /// The step's answer as a pair of booleans. The parameterless constructor leaves both
        /// false, ready for FromStorage to fill in.
        /// </summary>
        internal class Result
        {
            internal bool AppendName
            {
                get;
                private set;
            }

            internal bool AppendPhone
            {
                get;
                private set;
            }

            internal Result()
            {
            }

            internal Result(bool appendName, bool appendPhone)
            {
                AppendName = appendName;
                AppendPhone = appendPhone;
            }

            /// <summary>
            /// Builds the flag value one bit at a time: name and phone both checked gives Name |
            /// Phone, and neither checked gives None.
            /// </summary>
            internal SenderInfoAppend ToStorage()
            {
                SenderInfoAppend result = SenderInfoAppend.None;
                
                if (AppendName)
                {
                    result |= SenderInfoAppend.Name;
                }

                if (AppendPhone)
                {
                    result |= SenderInfoAppend.Phone;
                }

                return result;
            }

            /// <summary>
            /// Inverse of ToStorage: each boolean is true when its flag is present, and any other
            /// bits in the value are ignored.
            /// </summary>
            internal void FromStorage(SenderInfoAppend value)
            {
                AppendName = value.HasFlag(SenderInfoAppend.Name);
                AppendPhone = value.HasFlag(SenderInfoAppend.Phone);
            }
        }
    }
}
