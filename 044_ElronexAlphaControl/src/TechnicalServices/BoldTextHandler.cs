using System;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Documents;

namespace Elronex.AlphaControl.TechnicalServices
{
    /// <summary>
    /// Class for bolding text in textblock
    /// </summary>
    public static class BoldTextHandler
    {
        /// <summary>
        /// Handles the bold.
        /// </summary>
        /// <param name="target">The TextBlock object.</param>
        /// <param name="detailsText">The text to be inserted in textblock object, which can contain '[]' for bolding the text.</param>
        public static void HandleBold(TextBlock target, string detailsText)
        {
            // A null target does nothing. A null detailsText with a non-null target throws.
            if (target != null)
            {
                // Splitting on ']' then '[' makes each "plain[bold]" piece into plain text plus
                // one bold run. For "a [b] c" this produces "a ", bold "b", " c".
                var splittedStrings = detailsText.Split(']').ToList();

                // Existing inlines are always replaced, never appended to.
                target.Inlines.Clear();

                splittedStrings.ForEach(p =>
                {
                    if (!String.IsNullOrEmpty(p))
                    {
                        // Text after a second '[' before the next ']' is dropped, and a ']' with
                        // no opening '[' is treated as plain text.
                        var strings = p.Split('[');
                        if (!String.IsNullOrEmpty(strings[0]))
                        {
                            target.Inlines.Add(strings[0]);
                        }

                        if (strings.Length > 1 && !String.IsNullOrEmpty(strings[1]))
                        {
                            target.Inlines.Add(new Bold(new Run(strings[1])));
                        }
                    }
                });
            }
        }
    }
}
