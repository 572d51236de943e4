// Stand-in replacing the sibling spreadsheet plug-in's ODF library for this project.
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Plgn_OpenOfficeCalc_Object.ODF.Text
{
    /// <summary>A list (text:list).</summary>
    public class TextList
    {
        TextList(XElement element)
        {
            CurrentElement = element;
        }

        internal XElement CurrentElement { get; }

        /// <summary>Adds an automatic list style and, at the end of the body, a list using it with one
        /// item per entry; null when there are no items.</summary>
        public static TextList Create(bool isBullet, Size startIndent, Size minLabelWidth, string suffix,
            List<string> items, TextDocument document, string numberFormat, string bulletChar)
        {
            if (items.Count == 0)
                return null;

            XNamespace text = Document.ns_text;
            XNamespace style = Document.ns_style;
            string styleName = document.NewStyleName("L");

            document.AutomaticStyles.CurrentElement.Add(new XElement(text + "list-style",
                new XAttribute(style + "name", styleName),
                new XElement(text + (isBullet ? "list-level-style-bullet" : "list-level-style-number"),
                    new XAttribute(text + "level", 1),
                    new XAttribute(style + "num-suffix", suffix),
                    isBullet
                        ? new XAttribute(text + "bullet-char", bulletChar)
                        : new XAttribute(style + "num-format", numberFormat),
                    new XElement(style + "list-level-properties",
                        new XAttribute(text + "space-before", startIndent.ToString()),
                        new XAttribute(text + "min-label-width", minLabelWidth.ToString())))));

            XElement list = new XElement(text + "list",
                new XAttribute(text + "style-name", styleName),
                items.Select(i => new XElement(text + "list-item", Paragraph.Create(i))));

            document.CurrentElement.Add(list);

            return new TextList(list);
        }
    }

    /// <summary>A section (text:section).</summary>
    public class TextSection
    {
        TextSection(XElement element)
        {
            CurrentElement = element;
        }

        internal XElement CurrentElement { get; }

        /// <summary>Adds a section style with the columns and margins and, at the end of the body, a
        /// section holding a paragraph per item; null when there are no items.</summary>
        public static TextSection CreateColumnSection(TextDocument document, List<string> items, int columns, Size left, Size right)
        {
            if (items.Count == 0)
                return null;

            XNamespace text = Document.ns_text;
            XNamespace style = Document.ns_style;
            XNamespace fo = Document.ns_fo;
            string styleName = document.NewStyleName("Sect");

            document.AutomaticStyles.CurrentElement.Add(new XElement(style + "style",
                new XAttribute(style + "name", styleName),
                new XAttribute(style + "family", "section"),
                new XElement(style + "section-properties",
                    new XAttribute(fo + "margin-left", left.ToString()),
                    new XAttribute(fo + "margin-right", right.ToString()),
                    new XElement(style + "columns",
                        new XAttribute(fo + "column-count", columns),
                        new XAttribute(fo + "column-gap", "0.5cm")))));

            string sectionName = Document.NewName(document.CurrentElement.Descendants(text + "section")
                .Select(e => (string)e.Attribute(text + "name")), "Section");

            XElement section = new XElement(text + "section",
                new XAttribute(text + "style-name", styleName),
                new XAttribute(text + "name", sectionName),
                items.Select(Paragraph.Create));

            document.CurrentElement.Add(section);

            return new TextSection(section);
        }
    }
}
