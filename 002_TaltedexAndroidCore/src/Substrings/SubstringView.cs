/*
 * Renders one substring rule as up to three lines of HTML-formatted text: the find or append
 * description, an optional requirement for the RequireExist and RequireAbsent modes, and an
 * optional replacement. OnEntityChanged chooses a localized format string from the rule's find
 * text, regex flag, positions, mode and replace text. It fills the string with HTML-escaped values
 * and parses it with Html.FromHtml. Regex formats also receive the ValidText colour as a hex
 * string. The find line is always set; the other two lines are hidden when they have nothing to
 * show.
 */
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Taltedex.Android.Core.Recycling;
using System;
using Mod = Taltedex.Android.Core.Storage.Substring.Mode;
using Pos = Taltedex.Android.Core.Storage.Substring.Positions;

namespace Taltedex.Android.Core.Substrings
{
    internal class SubstringView : EntityView<Substring>
    {
        private TextView findView;
        private TextView requiredView;
        private TextView replaceView;

        public SubstringView (Context context) : base (context)
        {
            Initialize ();
        }

        /// <summary>
        /// Inflating with this as the root attaches the layout to this view. The three labels found
        /// here are the only state that OnEntityChanged updates.
        /// </summary>
        private void Initialize ()
        {
            View layout = ((LayoutInflater) Context.GetSystemService (Context.LayoutInflaterService)).Inflate (Resource.Layout.SubstringView, this);

            findView = layout.FindViewById<TextView> (Resource.Id.SubstringViewFindLabel);
            requiredView = layout.FindViewById<TextView> (Resource.Id.SubstringViewRequiredLabel);
            replaceView = layout.FindViewById<TextView> (Resource.Id.SubstringViewReplaceLabel);
        }

        internal override void OnEntityChanged (Substring entity)
        {
            // Find and Replace are HTML-escaped before they go into the format strings, so
            // characters such as < or & in the rule show literally instead of being read as markup
            // by FromHtml. A null value stays null.
            string find = (entity.Find != null ? global::Android.Text.Html.EscapeHtml (entity.Find) : null);
            bool isRegex = entity.IsRegex;
            // GetColor returns an ARGB int. Formatted with X, it gives eight hex digits whose
            // first two are alpha, and dropping those and adding # leaves #RRGGBB. For example,
            // 0xFF4CAF50 prints as FF4CAF50 and becomes #4CAF50. The cut depends on having eight
            // digits, which any alpha of 0x10 or more provides.
            int cloudColor = Context.GetColor (Resource.Color.ValidText);
            string cloudHex = cloudColor.ToString ("X");
            cloudHex = cloudHex.Substring (2);
            cloudHex = "#" + cloudHex;
            Pos positions = entity.Positions;
            string replace = (entity.Replace != null ? global::Android.Text.Html.EscapeHtml (entity.Replace) : null);
            string cloudFind;

            // With no find text, only Start, End or Start | End are accepted, and those formats
            // take the escaped replace text. Any other positions value throws
            // InvalidOperationException.
            if (String.IsNullOrEmpty (find))
            {
                // Append
                if (positions == (Pos.Start | Pos.End))
                {
                    cloudFind = Context.GetString (Resource.String.SubstringFindLabelAppendStartEndFormatHtml, replace);
                }
                else if (positions == Pos.Start)
                {
                    cloudFind = Context.GetString (Resource.String.SubstringFindLabelAppendStartFormatHtml, replace);
                }
                else if (positions == Pos.End)
                {
                    cloudFind = Context.GetString (Resource.String.SubstringFindLabelAppendEndFormatHtml, replace);
                }
                else
                {
                    throw new InvalidOperationException ("Invalid substring position state.");
                }
            }
            else if (isRegex)
            {
                // The regex and literal branches accept the same seven position values. They
                // differ only in their format strings and in regex also passing cloudHex, and any
                // value not listed throws.
                if (positions == Pos.Start)
                {
                    cloudFind = Context.GetString (Resource.String.SubstringFindLabelRegexStartFormatHtml, find, cloudHex);
                }
                else if (positions == (Pos.Start | Pos.Middle))
                {
                    cloudFind = Context.GetString (Resource.String.SubstringFindLabelRegexStartMiddleFormatHtml, find, cloudHex);
                }
                else if (positions == Pos.Everywhere)
                {
                    cloudFind = Context.GetString (Resource.String.SubstringFindLabelRegexAnywhereFormatHtml, find, cloudHex);
                }
                else if (positions == (Pos.Middle | Pos.End))
                {
                    cloudFind = Context.GetString (Resource.String.SubstringFindLabelRegexMiddleEndFormatHtml, find, cloudHex);
                }
                else if (positions == Pos.End)
                {
                    cloudFind = Context.GetString (Resource.String.SubstringFindLabelRegexEndFormatHtml, find, cloudHex);
                }
                else if (positions == Pos.Middle)
                {
                    cloudFind = Context.GetString (Resource.String.SubstringFindLabelRegexMiddleFormatHtml, find, cloudHex);
                }
                else if (positions == (Pos.Start | Pos.End))
                {
                    cloudFind = Context.GetString (Resource.String.SubstringFindLabelRegexStartEndFormatHtml, find, cloudHex);
                }
                else
                {
                    throw new InvalidOperationException ("Invalid substring position state.");
                }
            }
            else
            {
                if (positions == Pos.Start)
                {
                    cloudFind = Context.GetString (Resource.String.SubstringFindLabelLiteralStartFormatHtml, find);
                }
                else if (positions == (Pos.Start | Pos.Middle))
                {
                    cloudFind = Context.GetString (Resource.String.SubstringFindLabelLiteralStartMiddleFormatHtml, find);
                }
                else if (positions == Pos.Everywhere)
                {
                    cloudFind = Context.GetString (Resource.String.SubstringFindLabelLiteralAnywhereFormatHtml, find);
                }
                else if (positions == (Pos.Middle | Pos.End))
                {
                    cloudFind = Context.GetString (Resource.String.SubstringFindLabelLiteralMiddleEndFormatHtml, find);
                }
                else if (positions == Pos.End)
                {
                    cloudFind = Context.GetString (Resource.String.SubstringFindLabelLiteralEndFormatHtml, find);
                }
                else if (positions == Pos.Middle)
                {
                    cloudFind = Context.GetString (Resource.String.SubstringFindLabelLiteralMiddleFormatHtml, find);
                }
                else if (positions == (Pos.Start | Pos.End))
                {
                    cloudFind = Context.GetString (Resource.String.SubstringFindLabelLiteralStartEndFormatHtml, find);
                }
                else
                {
                    throw new InvalidOperationException ("Invalid substring position state.");
                }
            }

            string cloudRequired;
            // Mode matters only when there is find text. Modes other than RequireExist and
            // RequireAbsent leave cloudRequired null, which hides the requirement line below.
            Mod mode = entity.Mode;

            if (String.IsNullOrEmpty (find))
            {
                // Append
                cloudRequired = null;
            }
            else if (isRegex)
            {
                if (mode == Mod.RequireExist)
                {
                    cloudRequired = Context.GetString (Resource.String.SubstringRequireExistRegexLabelFormatHtml, find, cloudHex);
                }
                else if (mode == Mod.RequireAbsent)
                {
                    cloudRequired = Context.GetString (Resource.String.SubstringRequireAbsentRegexLabelFormatHtml, find, cloudHex);
                }
                else
                {
                    cloudRequired = null;
                }
            }
            else
            {
                if (mode == Mod.RequireExist)
                {
                    cloudRequired = Context.GetString (Resource.String.SubstringRequireExistLiteralLabelFormatHtml, find);
                }
                else if (mode == Mod.RequireAbsent)
                {
                    cloudRequired = Context.GetString (Resource.String.SubstringRequireAbsentLiteralLabelFormatHtml, find);
                }
                else
                {
                    cloudRequired = null;
                }
            }

            string cloudReplace;

            if (String.IsNullOrEmpty (find))
            {
                // Append
                cloudReplace = null;
            }
            else if (isRegex)
            {
                // These checks use the raw entity.Replace, not the escaped copy. Null gives no
                // replacement line. An empty string picks the empty format, which takes only find.
                // Any other value also passes the escaped replace text.
                if (entity.Replace == null)
                {
                    cloudReplace = null;
                }
                else if (entity.Replace == String.Empty)
                {
                    cloudReplace = Context.GetString (Resource.String.SubstringReplaceEmptyRegexLabelFormatHtml, find, cloudHex);
                }
                else
                {
                    cloudReplace = Context.GetString (Resource.String.SubstringReplacePopulatedRegexLabelFormatHtml, find, replace, cloudHex);
                }
            }
            else
            {
                if (entity.Replace == null)
                {
                    cloudReplace = null;
                }
                else if (entity.Replace == String.Empty)
                {
                    cloudReplace = Context.GetString (Resource.String.SubstringReplaceEmptyLiteralLabelFormatHtml, find);
                }
                else
                {
                    cloudReplace = Context.GetString (Resource.String.SubstringReplacePopulatedLiteralLabelFormatHtml, find, replace);
                }
            }
            // ModeCompact separates block-level elements with single line breaks.
            global::Android.Text.ISpanned findsubstring = global::Android.Text.Html.FromHtml (cloudFind, global::Android.Text.FromHtmlOptions.ModeCompact);
            findView.TextFormatted = findsubstring;

            // Each branch sets Visibility, so a view shown for another entity never keeps a line
            // from the previous one. A hidden label keeps its old text but is not displayed.
            if (cloudRequired != null)
            {
                // Requires
                global::Android.Text.ISpanned cloudsubstring = global::Android.Text.Html.FromHtml (cloudRequired, global::Android.Text.FromHtmlOptions.ModeCompact);
                requiredView.TextFormatted = cloudsubstring;
                requiredView.Visibility = ViewStates.Visible;
            }
            else
            {
                requiredView.Visibility = ViewStates.Gone;
            }

            if (cloudReplace != null)
            {
                // Replaces
                global::Android.Text.ISpanned replacesubstring = global::Android.Text.Html.FromHtml (cloudReplace, global::Android.Text.FromHtmlOptions.ModeCompact);
                replaceView.TextFormatted = replacesubstring;
                replaceView.Visibility = ViewStates.Visible;
            }
            else
            {
                replaceView.Visibility = ViewStates.Gone;
            }
        }
    }
}
