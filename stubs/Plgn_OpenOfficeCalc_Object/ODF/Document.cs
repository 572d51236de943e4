// Stand-in replacing the sibling spreadsheet plug-in's ODF library for this project.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;
using Plgn_OpenOfficeCalc_Object.ODF.Styles;
using Plgn_OpenOfficeCalc_Object.ODF.Text;

namespace Plgn_OpenOfficeCalc_Object.ODF
{
    /// <summary>ODF namespaces and the text element classes.</summary>
    public static class Document
    {
        /// <summary>The text namespace.</summary>
        public static readonly XNamespace ns_text = "urn:oasis:names:tc:opendocument:xmlns:text:1.0";
        internal static readonly XNamespace ns_office = "urn:oasis:names:tc:opendocument:xmlns:office:1.0";
        internal static readonly XNamespace ns_style = "urn:oasis:names:tc:opendocument:xmlns:style:1.0";
        internal static readonly XNamespace ns_fo = "urn:oasis:names:tc:opendocument:xmlns:xsl-fo-compatible:1.0";
        internal static readonly XNamespace ns_table = "urn:oasis:names:tc:opendocument:xmlns:table:1.0";
        internal static readonly XNamespace ns_draw = "urn:oasis:names:tc:opendocument:xmlns:drawing:1.0";
        internal static readonly XNamespace ns_svg = "urn:oasis:names:tc:opendocument:xmlns:svg-compatible:1.0";
        internal static readonly XNamespace ns_xlink = "http://www.w3.org/1999/xlink";
        internal static readonly XNamespace ns_manifest = "urn:oasis:names:tc:opendocument:xmlns:manifest:1.0";

        /// <summary>Element name in the text namespace to the class that wraps it.</summary>
        public static readonly Dictionary<XName, Type> TextElementTypes = new Dictionary<XName, Type>
        {
            { ns_text + "span", typeof(TextElementSpan) },
            { ns_text + "a", typeof(TextElementHref) },
            { ns_text + "bookmark-start", typeof(BookmarkStart) },
            { ns_text + "bookmark-end", typeof(BookmarkEnd) },
            { ns_text + "date", typeof(TextElementField) },
            { ns_text + "time", typeof(TextElementField) },
            { ns_text + "page-number", typeof(TextElementField) },
            { ns_text + "page-count", typeof(TextElementField) },
            { ns_text + "author-name", typeof(TextElementField) },
            { ns_text + "title", typeof(TextElementField) },
            { ns_text + "subject", typeof(TextElementField) },
            { ns_text + "file-name", typeof(TextElementField) },
        };

        /// <summary>The prefix followed by the first number from 1 that gives a name not in use.</summary>
        internal static string NewName(IEnumerable<string> used, string prefix)
        {
            HashSet<string> names = new HashSet<string>(used.Where(n => n != null));
            int i = 1;

            while (names.Contains(prefix + i))
                i++;

            return prefix + i;
        }
    }

    /// <summary>A text document (.odt) read whole into memory.</summary>
    public class TextDocument
    {
        readonly List<(string Name, byte[] Data)> parts = new List<(string Name, byte[] Data)>();
        readonly XDocument content;
        readonly XDocument styles;
        readonly XDocument manifest;

        /// <summary>Loads the package at the path.</summary>
        public TextDocument(string path)
        {
            using (ZipArchive zip = ZipFile.OpenRead(path))
            {
                foreach (ZipArchiveEntry entry in zip.Entries)
                {
                    using (Stream stream = entry.Open())
                    using (MemoryStream memory = new MemoryStream())
                    {
                        stream.CopyTo(memory);
                        parts.Add((entry.FullName, memory.ToArray()));
                    }
                }
            }

            content = LoadPart("content.xml");
            styles = LoadPart("styles.xml");
            manifest = LoadPart("META-INF/manifest.xml");
            CurrentElement = content.Root.Element(Document.ns_office + "body").Element(Document.ns_office + "text");
            AutomaticStyles = new AutomaticStyles(content.Root.Element(Document.ns_office + "automatic-styles"), this);
        }

        /// <summary>The office:text element of the body.</summary>
        public XElement CurrentElement { get; }

        /// <summary>The automatic styles of content.xml.</summary>
        public AutomaticStyles AutomaticStyles { get; }

        /// <summary>Every text:p and text:h of the body, nested ones included, in document order.</summary>
        public List<Paragraph> Paragraphs => ParagraphsIn(CurrentElement).ToList();

        /// <summary>The text of the paragraphs, one per line.</summary>
        public string ParagraphContent => TextOf(CurrentElement);

        /// <summary>The text of the first master page's header, empty when there is none.</summary>
        public string Header => PageRegionText("header");

        /// <summary>The text of the first master page's footer, empty when there is none.</summary>
        public string Footer => PageRegionText("footer");


        XElement MasterPage => styles.Root.Element(Document.ns_office + "master-styles").Element(Document.ns_style + "master-page");

        /// <summary>Replaces every occurrence of the text in the body's paragraphs.</summary>
        public void Replace(string find, string value)
        {
            if (string.IsNullOrEmpty(find))
                return;

            value = value ?? string.Empty;

            foreach (XElement paragraph in ParagraphsIn(CurrentElement).Select(p => p.CurrentElement).ToList())
            {
                // The paragraph's own text nodes, so a match may run across spans.
                List<XText> nodes = paragraph.DescendantNodes().OfType<XText>()
                    .Where(t => t.Ancestors().First(a => Paragraph.ElementNames.Contains(a.Name)) == paragraph).ToList();
                int index = string.Concat(nodes.Select(t => t.Value)).IndexOf(find, StringComparison.Ordinal);

                while (index >= 0)
                {
                    int offset = 0;
                    bool placed = false;

                    foreach (XText node in nodes)
                    {
                        int start = offset;
                        int end = offset + node.Value.Length;
                        offset = end;

                        if (end <= index || start >= index + find.Length)
                            continue;

                        int from = Math.Max(index, start) - start;
                        int to = Math.Min(index + find.Length, end) - start;
                        node.Value = node.Value.Substring(0, from) + (placed ? "" : value) + node.Value.Substring(to);
                        placed = true;
                    }

                    index = string.Concat(nodes.Select(t => t.Value)).IndexOf(find, index + value.Length, StringComparison.Ordinal);
                }
            }
        }

        /// <summary>Adds a paragraph with the text to the header, creating the header when there is none.</summary>
        public void AddHeader(string text)
        {
            PageRegion("header").Add(Paragraph.Create(text));
        }

        /// <summary>Adds a paragraph with the text to the footer, creating the footer when there is none.</summary>
        public void AddFooter(string text)
        {
            PageRegion("footer").Add(Paragraph.Create(text));
        }

        /// <summary>The text between the named bookmark's start and end, empty when there is no such bookmark.</summary>
        public string GetBookmark(string name)
        {
            XElement start = BookmarkMark("bookmark-start", name);
            XElement end = BookmarkMark("bookmark-end", name);

            if (start == null || end == null)
                return string.Empty;

            StringBuilder text = new StringBuilder();

            foreach (XNode node in NodesBetween(start, end))
            {
                if (node is XElement e && Paragraph.ElementNames.Contains(e.Name))
                    text.Append('\n');
                else
                    text.Append(Paragraph.NodeText(node));
            }

            return text.ToString();
        }

        /// <summary>Puts the text between the named bookmark's start and end; false when there is no such bookmark.</summary>
        public bool ChangeBookmarkContent(string name, string text)
        {
            XElement start = BookmarkMark("bookmark-start", name);
            XElement end = BookmarkMark("bookmark-end", name);

            if (start == null || end == null)
                return false;

            // The paragraphs holding the end stay; everything else in between goes.
            List<XElement> keep = end.Ancestors().ToList();

            foreach (XNode node in NodesBetween(start, end).Where(n => !keep.Contains(n)))
                node.Remove();

            start.AddAfterSelf(Paragraph.ToNodes(text));

            return true;
        }

        /// <summary>Appends the table to the body.</summary>
        public void Add(Table table)
        {
            CurrentElement.Add(table.CurrentElement);
        }

        /// <summary>Copies the picture into the package and appends a paragraph showing it.</summary>
        public void AddImage(string imagePath, Size width, Size height)
        {
            string extension = Path.GetExtension(imagePath).ToLowerInvariant();
            string partName = "Pictures/" + Guid.NewGuid().ToString("N").ToUpperInvariant() + extension;

            parts.Add((partName, File.ReadAllBytes(imagePath)));
            manifest.Root.Add(new XElement(Document.ns_manifest + "file-entry",
                new XAttribute(Document.ns_manifest + "full-path", partName),
                new XAttribute(Document.ns_manifest + "media-type", extension == ".png" ? "image/png" : "image/jpeg")));

            string frameName = Document.NewName(
                CurrentElement.Descendants(Document.ns_draw + "frame").Select(e => (string)e.Attribute(Document.ns_draw + "name")), "Image");

            CurrentElement.Add(new XElement(Document.ns_text + "p",
                new XElement(Document.ns_draw + "frame",
                    new XAttribute(Document.ns_draw + "name", frameName),
                    new XAttribute(Document.ns_text + "anchor-type", "as-char"),
                    new XAttribute(Document.ns_svg + "width", width.ToString()),
                    new XAttribute(Document.ns_svg + "height", height.ToString()),
                    new XElement(Document.ns_draw + "image",
                        new XAttribute(Document.ns_xlink + "href", partName),
                        new XAttribute(Document.ns_xlink + "type", "simple"),
                        new XAttribute(Document.ns_xlink + "show", "embed"),
                        new XAttribute(Document.ns_xlink + "actuate", "onLoad")))));
        }

        /// <summary>Writes the package to the path; false with the error message when that fails.</summary>
        public bool Save(string path, out string error)
        {
            try
            {
                using (MemoryStream memory = new MemoryStream())
                {
                    using (ZipArchive zip = new ZipArchive(memory, ZipArchiveMode.Create, true))
                    {
                        // The mimetype goes first and stored, as ODF requires.
                        foreach (var part in parts.OrderBy(p => p.Name == "mimetype" ? 0 : 1))
                        {
                            ZipArchiveEntry entry = zip.CreateEntry(part.Name,
                                part.Name == "mimetype" ? CompressionLevel.NoCompression : CompressionLevel.Optimal);

                            using (Stream stream = entry.Open())
                            {
                                byte[] data = PartData(part.Name, part.Data);
                                stream.Write(data, 0, data.Length);
                            }
                        }
                    }

                    File.WriteAllBytes(path, memory.ToArray());
                }

                error = string.Empty;
                return true;
            }
            catch (Exception ex)
            {
                error = ex.Message;
                return false;
            }
        }

        /// <summary>A style name with the prefix not used in content.xml or styles.xml.</summary>
        internal string NewStyleName(string prefix)
        {
            return Document.NewName(content.Descendants().Concat(styles.Descendants())
                .Select(e => (string)e.Attribute(Document.ns_style + "name")), prefix);
        }

        XDocument LoadPart(string name)
        {
            using (MemoryStream stream = new MemoryStream(parts.First(p => p.Name == name).Data))
                return XDocument.Load(stream, LoadOptions.PreserveWhitespace);
        }

        byte[] PartData(string name, byte[] data)
        {
            XDocument document = name == "content.xml" ? content
                : name == "styles.xml" ? styles
                : name == "META-INF/manifest.xml" ? manifest
                : null;

            if (document == null)
                return data;

            using (MemoryStream stream = new MemoryStream())
            {
                using (XmlWriter writer = XmlWriter.Create(stream, new XmlWriterSettings { Encoding = new UTF8Encoding(false) }))
                    document.Save(writer);

                return stream.ToArray();
            }
        }

        string PageRegionText(string name)
        {
            XElement region = MasterPage?.Element(Document.ns_style + name);

            return region == null ? string.Empty : TextOf(region);
        }

        /// <summary>Every text:p and text:h in the element, nested ones included, in document order.</summary>
        static IEnumerable<Paragraph> ParagraphsIn(XElement root)
        {
            return root.Descendants().Where(e => Paragraph.ElementNames.Contains(e.Name)).Select(e => new Paragraph(e));
        }

        /// <summary>The text of the element's paragraphs, one per line.</summary>
        static string TextOf(XElement root)
        {
            return string.Join("\n", ParagraphsIn(root).Select(p => p.Text));
        }

        /// <summary>The master page's style:header or style:footer, added in ODF order when missing.</summary>
        XElement PageRegion(string name)
        {
            XElement region = MasterPage.Element(Document.ns_style + name);

            if (region == null)
            {
                region = new XElement(Document.ns_style + name);
                XElement header = name == "footer"
                    ? MasterPage.Elements().LastOrDefault(e => e.Name.Namespace == Document.ns_style && e.Name.LocalName.StartsWith("header"))
                    : null;

                if (header != null)
                    header.AddAfterSelf(region);
                else
                    MasterPage.AddFirst(region);
            }

            return region;
        }

        XElement BookmarkMark(string kind, string name)
        {
            return CurrentElement.Descendants(Document.ns_text + kind)
                .FirstOrDefault(e => (string)e.Attribute(Document.ns_text + "name") == name);
        }

        List<XNode> NodesBetween(XElement start, XElement end)
        {
            return CurrentElement.DescendantNodes().SkipWhile(n => n != start).Skip(1).TakeWhile(n => n != end).ToList();
        }
    }

    /// <summary>An ODF length such as 2cm, 12pt or 0.5in.</summary>
    public class Size
    {
        static readonly Regex Length = new Regex(@"^-?([0-9]+(\.[0-9]*)?|\.[0-9]+)(cm|mm|in|pt|pc|px)$");
        readonly string value;

        /// <summary>Takes the length as written; anything else is a FormatException.</summary>
        public Size(string value)
        {
            if (value == null || !Length.IsMatch(value))
                throw new FormatException($"'{value}' is not an ODF length (a number with cm, mm, in, pt, pc or px).");

            this.value = value;
        }

        /// <summary>The length as given.</summary>
        public override string ToString()
        {
            return value;
        }
    }

    /// <summary>A text table (table:table).</summary>
    public class Table
    {
        Table(XElement element)
        {
            CurrentElement = element;
        }

        internal XElement CurrentElement { get; }

        /// <summary>A table named by the description with rows x cols empty string cells, each with the
        /// thin border Writer gives a new table.</summary>
        public static Table CreateTextTable(int rows, int cols, string description, TextDocument document)
        {
            XNamespace table = Document.ns_table;
            string cellStyle = document.NewStyleName("Cell");

            document.AutomaticStyles.CurrentElement.Add(new XElement(Document.ns_style + "style",
                new XAttribute(Document.ns_style + "name", cellStyle),
                new XAttribute(Document.ns_style + "family", "table-cell"),
                new XElement(Document.ns_style + "table-cell-properties",
                    new XAttribute(Document.ns_fo + "padding", "0.097cm"),
                    new XAttribute(Document.ns_fo + "border", "0.5pt solid #000000"))));

            return new Table(new XElement(table + "table",
                new XAttribute(table + "name", description),
                Enumerable.Range(0, cols).Select(c => new XElement(table + "table-column")),
                Enumerable.Range(0, rows).Select(r => new XElement(table + "table-row",
                    Enumerable.Range(0, cols).Select(c => new XElement(table + "table-cell",
                        new XAttribute(table + "style-name", cellStyle),
                        new XAttribute(Document.ns_office + "value-type", "string"),
                        new XElement(Document.ns_text + "p")))))));
        }
    }
}
