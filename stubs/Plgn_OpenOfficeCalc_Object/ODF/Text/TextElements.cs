// Stand-in replacing the sibling spreadsheet plug-in's ODF library for this project.
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Plgn_OpenOfficeCalc_Object.ODF.Styles;

namespace Plgn_OpenOfficeCalc_Object.ODF.Text
{
    /// <summary>Something that wraps an element of the document.</summary>
    public interface IElement
    {
        /// <summary>The wrapped element.</summary>
        XElement CurrentElement { get; }
    }

    /// <summary>An element that holds text.</summary>
    public interface ITextElement : IElement
    {
        /// <summary>Appends the text.</summary>
        void AddText(string text);
    }

    /// <summary>A paragraph (text:p) or heading (text:h).</summary>
    public class Paragraph : IElement
    {
        /// <summary>The element names of paragraphs.</summary>
        public static readonly XName[] ElementNames = { Document.ns_text + "p", Document.ns_text + "h" };

        internal Paragraph(XElement element)
        {
            CurrentElement = element;
        }

        /// <summary>The paragraph element.</summary>
        public XElement CurrentElement { get; }

        /// <summary>text:style-name.</summary>
        public string Style
        {
            get => (string)CurrentElement.Attribute(Document.ns_text + "style-name");
            set => CurrentElement.SetAttributeValue(Document.ns_text + "style-name", value);
        }

        /// <summary>The paragraph's text with spaces, tabs and line breaks written out.</summary>
        public string Text => Render(CurrentElement);

        /// <summary>Appends the element.</summary>
        public void Add(IElement element)
        {
            CurrentElement.Add(element.CurrentElement);
        }

        /// <summary>A new automatic paragraph style, not yet added, copied from this paragraph's style
        /// (or based on it when it is a common style), under a fresh name.</summary>
        public Style CopyStyle(TextDocument document)
        {
            Style source = document.AutomaticStyles[Style];
            XElement element = source != null
                ? new XElement(source.CurrentElement)
                : new XElement(Document.ns_style + "style",
                    new XAttribute(Document.ns_style + "family", "paragraph"),
                    Style == null ? null : new XAttribute(Document.ns_style + "parent-style-name", Style));

            return new Style(element) { Name = document.NewStyleName("P") };
        }

        /// <summary>A new text:p holding the text.</summary>
        internal static XElement Create(string text)
        {
            return new XElement(Document.ns_text + "p", ToNodes(text));
        }

        /// <summary>The text as ODF nodes: repeated spaces as text:s, tabs as text:tab, new lines as text:line-break.</summary>
        internal static List<XNode> ToNodes(string text)
        {
            List<XNode> nodes = new List<XNode>();
            StringBuilder run = new StringBuilder();

            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];

                if (c == ' ' && run.Length > 0 && run[run.Length - 1] != ' ')
                {
                    run.Append(c);
                }
                else if (c == ' ' || c == '\t' || c == '\n')
                {
                    if (run.Length > 0)
                        nodes.Add(new XText(run.ToString()));

                    run.Clear();

                    if (c == ' ')
                    {
                        int count = 1;

                        while (i + 1 < text.Length && text[i + 1] == ' ')
                        {
                            count++;
                            i++;
                        }

                        nodes.Add(new XElement(Document.ns_text + "s",
                            count == 1 ? null : new XAttribute(Document.ns_text + "c", count)));
                    }
                    else
                    {
                        nodes.Add(new XElement(Document.ns_text + (c == '\t' ? "tab" : "line-break")));
                    }
                }
                else if (c != '\r')
                {
                    run.Append(c);
                }
            }

            if (run.Length > 0)
                nodes.Add(new XText(run.ToString()));

            return nodes;
        }

        /// <summary>The text a single node stands for (text, text:s, text:tab, text:line-break).</summary>
        internal static string NodeText(XNode node)
        {
            if (node is XText text)
                return text.Value;

            XElement element = node as XElement;

            if (element?.Name == Document.ns_text + "s")
                return new string(' ', (int?)element.Attribute(Document.ns_text + "c") ?? 1);

            if (element?.Name == Document.ns_text + "tab")
                return "\t";

            if (element?.Name == Document.ns_text + "line-break")
                return "\n";

            return string.Empty;
        }

        /// <summary>The element's text, going into spans, links and fields but not into frames,
        /// notes or anything else that holds paragraphs of its own.</summary>
        static string Render(XElement element)
        {
            StringBuilder text = new StringBuilder();

            foreach (XNode node in element.Nodes())
            {
                text.Append(NodeText(node));

                if (node is XElement child && child.Name.Namespace == Document.ns_text &&
                    !child.Descendants().Any(e => ElementNames.Contains(e.Name)))
                    text.Append(Render(child));
            }

            return text.ToString();
        }
    }

    /// <summary>An inline element that holds text.</summary>
    public abstract class TextElement : ITextElement
    {
        protected TextElement(XElement element)
        {
            CurrentElement = element;
        }

        /// <summary>The wrapped element.</summary>
        public XElement CurrentElement { get; }

        /// <summary>Appends the text.</summary>
        public void AddText(string text)
        {
            CurrentElement.Add(Paragraph.ToNodes(text));
        }
    }

    /// <summary>A span (text:span).</summary>
    public class TextElementSpan : TextElement
    {
        /// <summary>A new empty span.</summary>
        public TextElementSpan() : this(new XElement(Document.ns_text + "span"))
        {
        }

        /// <summary>Wraps the element.</summary>
        public TextElementSpan(XElement element) : base(element)
        {
        }
    }

    /// <summary>A hyperlink (text:a).</summary>
    public class TextElementHref : TextElement
    {
        /// <summary>text:a.</summary>
        public static readonly XName ElementName = Document.ns_text + "a";

        /// <summary>Wraps the element.</summary>
        public TextElementHref(XElement element) : base(element)
        {
        }

        /// <summary>xlink:href (with xlink:type="simple").</summary>
        public string Href
        {
            set
            {
                CurrentElement.SetAttributeValue(Document.ns_xlink + "type", "simple");
                CurrentElement.SetAttributeValue(Document.ns_xlink + "href", value);
            }
        }
    }

    /// <summary>A field such as text:date, text:page-number or text:author-name.</summary>
    public class TextElementField : TextElement
    {
        /// <summary>Wraps the element.</summary>
        public TextElementField(XElement element) : base(element)
        {
        }
    }

    /// <summary>A bookmark mark; it holds no text.</summary>
    public abstract class BookmarkMark : IElement
    {
        protected BookmarkMark(XElement element)
        {
            CurrentElement = element;
        }

        /// <summary>The wrapped element.</summary>
        public XElement CurrentElement { get; }

        /// <summary>text:name.</summary>
        public string Name
        {
            get => (string)CurrentElement.Attribute(Document.ns_text + "name");
            set => CurrentElement.SetAttributeValue(Document.ns_text + "name", value);
        }
    }

    /// <summary>The start of a bookmark (text:bookmark-start).</summary>
    public class BookmarkStart : BookmarkMark
    {
        /// <summary>A new bookmark start.</summary>
        public BookmarkStart() : this(new XElement(Document.ns_text + "bookmark-start"))
        {
        }

        /// <summary>Wraps the element.</summary>
        public BookmarkStart(XElement element) : base(element)
        {
        }
    }

    /// <summary>The end of a bookmark (text:bookmark-end).</summary>
    public class BookmarkEnd : BookmarkMark
    {
        /// <summary>A new bookmark end.</summary>
        public BookmarkEnd() : this(new XElement(Document.ns_text + "bookmark-end"))
        {
        }

        /// <summary>Wraps the element.</summary>
        public BookmarkEnd(XElement element) : base(element)
        {
        }
    }
}
