// Stands in for Word's object model (Microsoft.Office.Interop.Word) as far as Outlook's mail editor
// (Inspector.WordEditor) is used: a Document over the mail's HTML body whose ranges find, replace and
// select text outside the markup. A range's Start and End are offsets into that HTML.
using System;
using System.Net;
using System.Text.RegularExpressions;
using Microsoft.Office.Interop.Word;

namespace Microsoft.Office.Interop.Word
{
    public interface Document
    {
        Range Content { get; }
    }

    public interface Range
    {
        string Text { get; set; }
        Find Find { get; }
        void Select();
    }

    public interface Find
    {
        bool Found { get; }
        bool Execute(ref object FindText, ref object MatchCase, ref object MatchWholeWord, ref object MatchWildcards,
            ref object MatchSoundsLike, ref object MatchAllWordForms, ref object Forward, ref object Wrap, ref object Format,
            ref object ReplaceWith, ref object Replace, ref object MatchKashida, ref object MatchDiacritics,
            ref object MatchAlefHamza, ref object MatchControl);
    }
}

namespace OfficeStubs
{
    /// <summary>The mail editor of an inspector. Html reads and writes the item's HTML body.</summary>
    public class WordDocument : Document
    {
        private readonly Func<string> getHtml;
        private readonly Action<string> setHtml;
        private int selStart = -1, selEnd = -1;

        public WordDocument(Func<string> getHtml, Action<string> setHtml)
        {
            this.getHtml = getHtml;
            this.setHtml = setHtml;
        }

        internal string Html { get => getHtml() ?? ""; set => setHtml(value); }

        public Range Content => new WordRange(this, 0, Html.Length);

        /// <summary>The cursor: the last selected range, else the end of the body.</summary>
        private WordRange Selection
        {
            get
            {
                string html = Html;
                if (selStart < 0 || selEnd > html.Length)
                {
                    int body = html.LastIndexOf("</body>", StringComparison.OrdinalIgnoreCase);
                    selStart = selEnd = body >= 0 ? body : html.Length;
                }
                return new WordRange(this, selStart, selEnd);
            }
        }

        internal void Select(int start, int end) { selStart = start; selEnd = end; }

        /// <summary>Types text at the cursor as a user would: it replaces the selection, the cursor follows it.</summary>
        public void TypeText(string text)
        {
            var range = Selection;
            range.Text = text;
            Select(range.End, range.End);
        }
    }

    public class WordRange : Range
    {
        private readonly WordDocument document;
        private WordFind find;

        internal WordRange(WordDocument document, int start, int end)
        {
            this.document = document;
            Start = start;
            End = end;
        }

        public int Start { get; internal set; }
        public int End { get; internal set; }
        public Find Find => find ?? (find = new WordFind(this));

        internal WordDocument Document => document;

        public string Text
        {
            get => WebUtility.HtmlDecode(Regex.Replace(document.Html.Substring(Start, End - Start), "<[^>]*>", ""));
            set
            {
                string encoded = WebUtility.HtmlEncode(value ?? "").Replace("\r\n", "\n").Replace("\n", "<br>");
                string html = document.Html;
                document.Html = html.Substring(0, Start) + encoded + html.Substring(End);
                End = Start + encoded.Length;
            }
        }

        public void Select() => document.Select(Start, End);
    }

    public class WordFind : Find
    {
        private readonly WordRange range;

        internal WordFind(WordRange range) { this.range = range; }

        public bool Found { get; private set; }

        /// <summary>Finds FindText in the range's text (not in tags); on a hit the range becomes the hit.</summary>
        public bool Execute(ref object FindText, ref object MatchCase, ref object MatchWholeWord, ref object MatchWildcards,
            ref object MatchSoundsLike, ref object MatchAllWordForms, ref object Forward, ref object Wrap, ref object Format,
            ref object ReplaceWith, ref object Replace, ref object MatchKashida, ref object MatchDiacritics,
            ref object MatchAlefHamza, ref object MatchControl)
        {
            string html = range.Document.Html;
            string wanted = WebUtility.HtmlEncode(Convert.ToString(FindText));
            var comparison = MatchCase is bool matchCase && matchCase ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
            Found = false;
            for (int at = html.IndexOf(wanted, range.Start, comparison);
                 wanted.Length > 0 && at >= 0 && at + wanted.Length <= range.End;
                 at = html.IndexOf(wanted, at + 1, comparison))
            {
                if (html.LastIndexOf('<', at) > html.LastIndexOf('>', at))
                    continue; // inside a tag
                range.Start = at;
                range.End = at + wanted.Length;
                Found = true;
                break;
            }
            return Found;
        }
    }
}
