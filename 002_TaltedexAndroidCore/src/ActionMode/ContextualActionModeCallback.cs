/*
 * Bridges the AppCompat action mode callback to C# events. It inflates the subclass's menu when
 * the mode is created, sends a click on the delete item to OnDeleteClick and any other item's ID
 * to OnActionModeItemClick, and reports destruction through OnActionModeDestroy.
 */
using System;
using Android.Views;
using AndroidX.AppCompat.View;

namespace Taltedex.Android.Core.ActionMode
{
    using ActionMode = AndroidX.AppCompat.View.ActionMode;

    abstract class ContextualActionModeCallback : Java.Lang.Object, ActionMode.ICallback
    {
        protected abstract int MenuResourceId { get; }
        protected abstract int DeleteActionItemId { get; }

        internal delegate void DeleteClick(ActionMode mode);
        internal event DeleteClick? OnDeleteClick;

        internal delegate void ActionModeItemClick(ActionMode mode, int itemId);
        internal event ActionModeItemClick? OnActionModeItemClick;

        internal delegate void ActionModeDestroy(ActionMode mode);
        internal event ActionModeDestroy? OnActionModeDestroy;

        public bool OnCreateActionMode(ActionMode? mode, IMenu? menu)
        {
            mode!.MenuInflater!.Inflate(MenuResourceId, menu!);
            // Returning true lets the action mode be created.
            return true;
        }

        /// <summary>
        /// False tells the framework the menu was not changed on prepare.
        /// </summary>
        public bool OnPrepareActionMode(ActionMode? mode, IMenu? menu) => false;

        public bool OnActionItemClicked(ActionMode? mode, IMenuItem? item)
        {
            ProcessActionItem(mode!, item!);

            // Every click is reported as handled, including items no listener acts on.
            return true;
        }

        private void ProcessActionItem(ActionMode mode, IMenuItem item)
        {
            var itemId = item.ItemId;

            if (itemId == DeleteActionItemId)
            {
                OnDeleteClick?.Invoke(mode);
                return;
            }

            OnActionModeItemClick?.Invoke(mode, itemId);
        }

        public void OnDestroyActionMode(ActionMode? mode) => OnActionModeDestroy?.Invoke(mode!);
    }
}
