/*
 * Renders a string with a small tag markup as WPF inlines in a TextBlock through an attached
 * property. Each change replaces the TextBlock's inlines with the tree built by Traverse, which
 * cuts the string into top-level sections and recurses into tag content. Both rely on GetTokenInfo
 * to find the first tag and the end of its matching closer.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace ObreVik.UI_Elements {
    public static class TextBlockHelper {
        /// <summary>
        /// Default is an empty string; every value change rebuilds the target's inlines through
        /// FormattedTextChanged.
        /// </summary>
        public static readonly System.Windows.DependencyProperty FormattedTextProperty =
            DependencyProperty.RegisterAttached(
                "FormattedText",
                typeof(string),
                typeof(TextBlockHelper),
                new UIPropertyMetadata("", new PropertyChangedCallback(FormattedTextChanged))
            );

        public static string GetFormattedText(DependencyObject obj) {
            return (string)obj.GetValue(FormattedTextProperty);
        }

        public static void SetFormattedText(DependencyObject obj, string value) {
            obj.SetValue(FormattedTextProperty, value);
        }

        

        /// <summary>
        /// Several sections are wrapped in one Span and a single section is recursed into; a null
        /// or empty string splits into no sections and yields an empty Span.
        /// </summary>
        private static Inline Traverse(string value) {
            Inline result = null;

            string[] sections = SplitIntoSections(value);
            if (sections.Length.Equals(1)) {

                string currentValue = sections[0];
                string token;
                int startIndex, endIndex;

                if (GetTokenInfo(currentValue, out token, out startIndex, out endIndex)) {
                    int symbols = token.Length;
                    // Strips the opener and its closer, which is one character longer: for
                    // "<b>x</b>" this is Substring(3, 8 - 1 - 6) = "x". A self-closing tag spans
                    // exactly its token, so it has no child text.
                    string childValue = symbols.Equals(endIndex - startIndex) ? null : currentValue.Substring(token.Length, currentValue.Length - 1 - token.Length * 2);

                    switch (token) {
                        case "<b>":
                            result = new Bold(Traverse(childValue));
                            break;

                        case "<i>":
                            result = new Italic(Traverse(childValue));
                            break;

                        case "<u>":
                            result = new Underline(Traverse(childValue));
                            break;

                        case "<br/>":
                            result = new LineBreak();
                            break;
                        case "<hl>":
                            result = new Span(Traverse(childValue)) { Background = new SolidColorBrush(Color.FromRgb(255, 242, 140)) };
                            break;
                        // Unlisted tags, including self-closing ones other than <br/>, stay as
                        // literal text with their markup.
                        default:
                            result = new Run(currentValue);
                            break;
                    }
                }
                else {
                    result = new Run(currentValue);
                }
            }
            else {
                Span span = new Span();
                foreach (string section in sections) {
                    span.Inlines.Add(Traverse(section));
                }
                result = span;
            }

            return result;
        }

        /// <summary>
        /// startIndex is the first '&lt;'; endIndex is just past the matching closer, or past the
        /// tag itself when it ends in "/&gt;". Returns false with no '&lt;', no '&gt;' after it, or
        /// no closer.
        /// </summary>
        private static bool GetTokenInfo(string value, out string token, out int startIndex, out int endIndex) {
            token = null;
            endIndex = -1;
            startIndex = value.IndexOf("<");
            // Max keeps the start non-negative when there is no '<', because IndexOf throws on a
            // negative start.
            int closeTagIndex = value.IndexOf(">", System.Math.Max(startIndex, 0));
            if (startIndex < 0) {
                return false;
            }
            else if (closeTagIndex < 0) {
                return false;
            }

            token = value.Substring(startIndex, closeTagIndex - startIndex + 1);
            if (token.EndsWith("/>")) {
                endIndex = startIndex + token.Length;
                return true;
            }

            string closingToken = token.Insert(1, "/");
            int count = 0;

            int nestedStart;
            int nestedEnd;
            int index = 0;
            // Counts openers and closers of the same tag so nesting pairs up: in
            // "<b>a<b>c</b></b>" count goes 1, 2, 1, 0 and endIndex ends at 16.
            do {
                nestedStart = value.IndexOf(token, index);
                nestedEnd = value.IndexOf(closingToken, index);
                if ((nestedStart >= 0) && (nestedStart < nestedEnd)) {
                    count++;
                    index = nestedStart + token.Length;
                }
                else if ((nestedEnd >= 0) && (count > 0)) {
                    count--;
                    index = nestedEnd + closingToken.Length;
                }
                else {
                    return false;
                }
            } while (count > 0);
            endIndex = index;
            return true;
        }

        /// <summary>
        /// Splits into plain text and whole top-level tag elements in order, e.g.
        /// "x&lt;b&gt;y&lt;/b&gt;z" gives "x", "&lt;b&gt;y&lt;/b&gt;", "z"; once no complete tag is
        /// found the rest stays one section.
        /// </summary>
        private static string[] SplitIntoSections(string value) {
            var result = new System.Collections.Generic.List<string>();

            while (!string.IsNullOrEmpty(value)) {
                string token;
                int startIndex, endIndex;

                if (GetTokenInfo(value, out token, out startIndex, out endIndex)) {
                    if (startIndex > 0)
                        result.Add(value.Substring(0, startIndex));

                    result.Add(value.Substring(startIndex, endIndex - startIndex));
                    value = value.Substring(endIndex);
                }
                else {
                    result.Add(value);
                    value = null;
                }
            }
            return result.ToArray();
        }
        /// <summary>
        /// Only TextBlock targets are rendered; on other elements the value is only stored.
        /// </summary>
        private static void FormattedTextChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e) {
            string value = e.NewValue as string;
            var textBlock = sender as TextBlock;

            if (textBlock != null) {
                textBlock.Inlines.Clear();
                textBlock.Inlines.Add(Traverse(value));
            }
        }


    }
}
