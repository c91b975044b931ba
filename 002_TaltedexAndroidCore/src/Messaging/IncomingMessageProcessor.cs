/*
 * Rewrites message text using a configuration's ordered substring rules.
 * ProcessDynamicStaticContent returns the fixed message when it is set and otherwise runs
 * ModifyContent. Each rule feeds its output into the next. For a rule, the start, middle and end
 * finders are each evaluated against the same input text. They return edits, or null when a
 * RequireExist or RequireAbsent condition fails, and such a failure makes the whole result null.
 * The collected edits are then applied left to right, with a running offset that tracks how
 * earlier replacements changed the length.
 */
using Android.Content;
using Taltedex.Android.Core.Storage;
using Taltedex.Android.Core.Support;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Taltedex.Android.Core.Messaging;

internal abstract class IncomingMessageProcessor : IncomingBroadcastProcessor
{
    protected IncomingMessageProcessor(Context context) : base(context) { }

    protected string? ProcessDynamicStaticContent(Configuration configuration, string body)
    {
        // "Dynamic static" content occurs when a fixed text is set from a substring rule. This functions as statically set text, except it can be dynamically shown/hidden.

        if (!string.IsNullOrWhiteSpace(configuration.FixedMessage))
            return configuration.FixedMessage;

        // A null result means some rule's condition failed, not that the text was emptied.
        return ModifyContent(configuration, body);
    }

    private string? ModifyContent(Configuration configuration, string content)
    {
        // Rules run in ascending OrderIndex, and each one sees the text produced by the rules
        // before it.
        var orderedSubstrings = from s in configuration.Substrings
                                orderby s.OrderIndex
                                select s;

        foreach (var substring in orderedSubstrings)
        {
            var contentModifications = new List<ContentModification>();

            ContentModification? contentModification = null;
            // The three position checks all read the same content string, so all their indexes
            // refer to this rule's input rather than to partly edited text.
            if (substring.FindPositions.HasFlag(Substring.Positions.Start))
                contentModification = ModifyContentStart(substring, content);

            ContentModification[]? contentModificationAppendChunks = null;
            if (substring.FindPositions.HasFlag(Substring.Positions.Middle))
                contentModificationAppendChunks = ModifyContentMiddle(substring, content);

            ContentModification? contentModificationAppend = null;
            if (substring.FindPositions.HasFlag(Substring.Positions.End))
                contentModificationAppend = ModifyContentEnd(substring, content);


            // A position returns null only when a RequireExist or RequireAbsent condition fails.
            // RequireExist fails when every flagged position fails (the text is found at none of
            // them), RequireAbsent when any flagged position fails (the text is found at one of
            // them). With no position flag set, the whole configuration produces no content.
            var isFoundWhereRequiredAbsent = substring.FindMode == Substring.Mode.RequireAbsent
                && ((substring.FindPositions.HasFlag(Substring.Positions.Start) && contentModification == null)
                    || (substring.FindPositions.HasFlag(Substring.Positions.Middle) && contentModificationAppendChunks == null)
                    || (substring.FindPositions.HasFlag(Substring.Positions.End) && contentModificationAppend == null));
            if (isFoundWhereRequiredAbsent || (contentModification == null && contentModificationAppendChunks == null && contentModificationAppend == null))
                return null;  // This "Substring"'s condition failed. Stop processing the rest of the configuration.


            // Edits are added as start, middle, then end, which is ascending index order: 0, then
            // positions from 1 up, then the tail. The apply loop relies on this order.
            if (contentModification != null)
                contentModifications.Add(contentModification);

            if (contentModificationAppendChunks != null)
                contentModifications.AddRange(contentModificationAppendChunks);

            if (contentModificationAppend != null)
            {
                // An end edit at index 0 covers the content from its first character, the span the
                // start edit already handles. For example, with content "ok" and Find "ok", both
                // edits are (0, 2, Replace), and only the start one is kept.
                if (contentModification == null || contentModificationAppend.Index != 0)
                {
                    // This "Substring" has a new value at the start, and existing (identical) value at the end. Ignore the end replacement
                    contentModifications.Add(contentModificationAppend);
                }
            }


            // Relative to the current changes, go through the content, applying the changes along the way

            var sb = new StringBuilder(content);
            // lastEnd marks where the last inserted text ends in the builder, and shiftIndex is
            // the total length change so far. Together they map original indexes onto the edited
            // text.
            var lastEnd = 0;
            var shiftIndex = 0;
            foreach (var cr in contentModifications)
            {
                // Example: content "[hi]", start edit (0,1,"<<") and end edit (3,1,""). The first
                // edit yields "<<hi]" with shift 1 and lastEnd 2. The second edit maps to index 4
                // and removes "]", giving "<<hi".
                var index = shiftIndex + cr.Index;
                var length = cr.Length;

                // An edit that begins inside text already inserted is moved to start at lastEnd
                // and shortened by the overlap, down to zero. As a result, an earlier replacement
                // is never overwritten.
                if (index < lastEnd)
                {
                    length -= lastEnd - index;

                    if (length < 0)
                        length = 0;

                    index = lastEnd;
                }

                var replacement = cr.Text;
                var replacementLength = replacement.Length;

                sb.Remove(index, length);
                sb.Insert(index, replacement);

                shiftIndex += replacementLength - length;
                lastEnd = index + replacementLength;
            }

            // The rewritten text becomes the input for the next rule.
            content = sb.ToString();
        }

        return content;
    }

    /// <summary>
    /// An empty Find always succeeds and inserts Replace at index 0 as a prefix.
    /// </summary>
    private ContentModification? ModifyContentStart(Substring substring, string content)
    {
        if (string.IsNullOrEmpty(substring.Find))
            return new ContentModification(0, 0, substring.Replace);



        // Determine if event triggers replacement/hide

        int? findLength = null;

        if (substring.IsRegex)
        {
            var findMatch = Regex.Match(content, substring.Find!, RegexOptions.CultureInvariant);

            // Only a match beginning at index 0 counts as found at the start.
            if (findMatch.Success && findMatch.Index == 0)
                findLength = findMatch.Length;
        }
        else
        {
            if (content.StartsWith(substring.Find!, false, CultureInfo.InvariantCulture))
                findLength = substring.Find!.Length;
        }

        if (findLength == null && substring.FindMode == Substring.Mode.RequireExist)
            return null;

        if (findLength != null && substring.FindMode == Substring.Mode.RequireAbsent)
            return null;

        if (findLength != null && substring.Replace != null)
            return new ContentModification(0, findLength.Value, substring.Replace);  // Replaces found text

        // A zero-length edit with empty text changes nothing, but it is non-null, so the rule
        // counts as satisfied at this position.
        return new ContentModification(0, 0, string.Empty);
    }

    /// <summary>
    /// The middle excludes the first and last character. For content of two characters or fewer
    /// there is no middle: RequireExist fails, and any other mode gets an empty array, meaning
    /// satisfied with no edits.
    /// </summary>
    private ContentModification[]? ModifyContentMiddle(Substring substring, string content)
    {
        var fullLength = content.Length;
        var isLongerThanTwo = fullLength > 2;

        if (!isLongerThanTwo && substring.FindMode == Substring.Mode.RequireExist)
            return null;

        if (!isLongerThanTwo)
            return [];



        // Determine if event triggers replacement/hide

        var innerIndex = 1;
        var innerLength = fullLength - 2;
        // Matches are searched in innerContent, which starts at content index 1, so each edit
        // index below adds 1. For example, in "abXcd" the match "X" sits at inner index 1 and
        // becomes edit index 2.
        var innerContent = content.Substring(innerIndex, innerLength);


        if (substring.IsRegex)
        {
            var findMatch = Regex.Match(innerContent, substring.Find!, RegexOptions.CultureInvariant);

            if (!findMatch.Success && substring.FindMode == Substring.Mode.RequireExist)
                return null;

            if (findMatch.Success && substring.FindMode == Substring.Mode.RequireAbsent)
                return null;

            if (findMatch.Success && substring.Replace != null)
            {
                // Replaces _all_ found text

                var results = new List<ContentModification>();

                // Every regex match in the middle gets its own edit, so all occurrences are
                // replaced, not just the first.
                while (findMatch.Success)
                {
                    var contentModification = new ContentModification(findMatch.Index + 1, findMatch.Length, substring.Replace);
                    results.Add(contentModification);
                    findMatch = findMatch.NextMatch();
                }

                return results.ToArray();
            }

            // An empty array means the condition passed without any replacement.
            return [];
        }

        var innerFindIndex = innerContent.IndexOf(substring.Find!, StringComparison.InvariantCulture);
        var isFound = innerFindIndex != -1;

        if (!isFound && substring.FindMode == Substring.Mode.RequireExist)
            return null;

        if (isFound && substring.FindMode == Substring.Mode.RequireAbsent)
            return null;

        if (isFound && substring.Replace != null)
        {
            // Replaces _all_ found text

            var findLength = substring.Find!.Length;

            var results = new List<ContentModification>();
            do
            {
                var contentModification = new ContentModification(innerFindIndex + 1, findLength, substring.Replace);
                results.Add(contentModification);

                // Searching resumes after the end of each match, so matches never overlap: in
                // "xaaax" the middle "aaa" yields one "aa" edit.
                innerFindIndex += findLength;
                innerFindIndex = innerContent.IndexOf(substring.Find!, innerFindIndex, StringComparison.InvariantCulture);
            } while (findLength > 0 && innerFindIndex != -1);

            return results.ToArray();
        }

        return [];
    }

    private ContentModification? ModifyContentEnd(Substring substring, string content)
    {
        var fullLength = content.Length;

        // An empty Find always succeeds and appends Replace at the end as a suffix.
        if (string.IsNullOrEmpty(substring.Find))
            return new ContentModification(fullLength, 0, substring.Replace);



        // Determine if event triggers replacement/hide

        int? findIndex = null;
        int? findLength = null;

        if (substring.IsRegex)
        {
            var findMatch = Regex.Match(content, substring.Find!, RegexOptions.CultureInvariant);

            // All matches are scanned, and the one whose end equals the content length is kept;
            // any other match is ignored.
            while (findMatch.Success)
            {
                if (findMatch.Index + findMatch.Length == fullLength)
                {
                    findIndex = findMatch.Index;
                    findLength = findMatch.Length;
                }

                findMatch = findMatch.NextMatch();
            }
        }
        else
        {
            // For a plain-text find, the match start is the content length minus the Find length;
            // for example, "hello" ending in "lo" gives index 3, length 2.
            if (content.EndsWith(substring.Find!, false, CultureInfo.InvariantCulture))
            {
                findIndex = fullLength - substring.Find!.Length;
                findLength = substring.Find.Length;
            }
        }

        var relevantFind = findIndex != null && findLength != null;

        if (!relevantFind && substring.FindMode == Substring.Mode.RequireExist)
            return null;

        if (relevantFind && substring.FindMode == Substring.Mode.RequireAbsent)
            return null;

        if (relevantFind && substring.Replace != null)
            return new ContentModification(findIndex!.Value, findLength!.Value, substring.Replace);  // Replaces found text

        // A zero-length edit at the end changes nothing but marks the end position as satisfied.
        return new ContentModification(fullLength, 0, string.Empty);
    }


    /// <summary>
    /// One replacement: remove Length characters at Index of the rule's input text and insert Text
    /// there.
    /// </summary>
    private class ContentModification
    {
        internal int Index { get; private set; }
        internal int Length { get; private set; }
        internal string Text { get; private set; }

        internal ContentModification(int index, int length, string text)
        {
            Index = index;
            Length = length;
            Text = text;
        }
    }
}
