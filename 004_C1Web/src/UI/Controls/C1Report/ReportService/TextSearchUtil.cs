/*
 * Finds occurrences of one string inside another using ordinal comparison, optionally ignoring
 * case and optionally keeping whole words only. It scans forward or backward within a window, and
 * IsWholeWord supplies the word test.
 */
using System;
using System.Collections.Generic;

namespace C1.Web.UI.Controls.C1Report.ReportService
{
    class TextSearchUtil
    {
        /// <summary>
        /// Returns start indices of non-overlapping matches, ascending when forward and descending
        /// when backward. maxCount bounds the matches examined, not the ones kept, so whole-word
        /// filtering can return fewer.
        /// </summary>
        public static List<int> FindTextInstances(
            string what,
            string where,
            int fromIdx,
            int length,
            int maxCount,
            bool forward,
            bool matchCase,
            bool word)
        {
            List<int> result = new List<int>();
            StringComparison comp = matchCase ?
                StringComparison.Ordinal :
                StringComparison.OrdinalIgnoreCase;

            // Int32.MaxValue means the whole string; replacing it also keeps fromIdx + length from
            // overflowing below.
            if (length == System.Int32.MaxValue)
                length = where.Length;

            if (forward)
            {
                int stop = Math.Min(where.Length, fromIdx + length);
                int start = fromIdx;
                for (int i = 0; i < maxCount; i++)
                {
                    int idx = where.IndexOf(what, start, stop - start, comp);
                    if (idx < 0)
                        break;
                    if (!word || IsWholeWord(what, where, idx))
                        result.Add(idx);
                    // Resuming after the match keeps results disjoint: "aa" in "aaaa" yields 0 and
                    // 2, not 1.
                    start = idx + what.Length;
                }
            }
            else
            {
                // The backward window runs from fromIdx down to stop + 1, and a match must lie
                // inside it: fromIdx 10 with length 4 gives stop 6 and covers positions 10 to 7.
                int stop = Math.Max(-1, fromIdx - length);
                for (int i = fromIdx, count = 0; count < maxCount && i >= 0; count++)
                {
                    int idx = where.LastIndexOf(what, i, i - stop, comp);
                    if (idx < 0)
                        break;
                    if (!word || IsWholeWord(what, where, idx))
                        result.Add(idx);
                    // The next search ends before this match starts, so backward matches never
                    // overlap either.
                    i = idx - 1;
                }
            }
            return result;
        }

        /// <summary>
        /// A match is a whole word when neither neighbour is a letter or digit, and string edges
        /// count as boundaries. For "cat" in "concat" at 3, the preceding 'n' makes it false.
        /// </summary>
        public static bool IsWholeWord(string word, string text, int idx)
        {
            if (idx > 0 && char.IsLetterOrDigit(text, idx - 1))
                return false;
            if (idx + word.Length < text.Length && char.IsLetterOrDigit(text, idx + word.Length))
                return false;

            return true;
        }
    }
}
