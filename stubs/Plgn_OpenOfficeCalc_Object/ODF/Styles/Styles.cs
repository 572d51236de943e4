// Stand-in replacing the sibling spreadsheet plug-in's ODF library for this project.
using System;
using System.Linq;
using System.Xml.Linq;

namespace Plgn_OpenOfficeCalc_Object.ODF.Styles
{
    /// <summary>fo:font-weight values.</summary>
    public enum FontWeight
    {
        Normal,
        Bold
    }

    /// <summary>fo:font-style values.</summary>
    public enum FontStyleType
    {
        Normal,
        Italic,
        Oblique
    }

    /// <summary>style:font-pitch values.</summary>
    public enum FontPitch
    {
        Fixed,
        Variable
    }

    /// <summary>fo:text-align values.</summary>
    public enum TextAlignment
    {
        Start,
        End,
        Left,
        Right,
        Center,
        Justify
    }

    /// <summary>The automatic styles of content.xml (office:automatic-styles).</summary>
    public class AutomaticStyles
    {
        readonly TextDocument document;

        internal AutomaticStyles(XElement element, TextDocument document)
        {
            CurrentElement = element;
            this.document = document;
        }

        internal XElement CurrentElement { get; }

        /// <summary>The style:style with the name, null when there is none.</summary>
        public Style this[string name]
        {
            get
            {
                XElement element = CurrentElement.Elements(Document.ns_style + "style")
                    .FirstOrDefault(e => (string)e.Attribute(Document.ns_style + "name") == name);

                return element == null ? null : new Style(element);
            }
        }

        /// <summary>Adds the style.</summary>
        public void AddStyle(Style style)
        {
            CurrentElement.Add(style.CurrentElement);
        }

        /// <summary>Adds a copy of the named style under a fresh name and returns it.</summary>
        public Style CopyStyle(string name)
        {
            Style copy = new Style(new XElement(this[name].CurrentElement));
            copy.Name = document.NewStyleName(copy.Family == "text" ? "T" : "P");
            AddStyle(copy);

            return copy;
        }
    }

    /// <summary>A style (style:style).</summary>
    public class Style
    {
        internal Style(XElement element)
        {
            CurrentElement = element;
        }

        internal XElement CurrentElement { get; }

        internal string Family => (string)CurrentElement.Attribute(Document.ns_style + "family");

        /// <summary>style:name.</summary>
        public string Name
        {
            get => (string)CurrentElement.Attribute(Document.ns_style + "name");
            set => CurrentElement.SetAttributeValue(Document.ns_style + "name", value);
        }

        /// <summary>The style:text-properties, null when absent.</summary>
        public StyleTextProperties StyleText
        {
            get
            {
                XElement element = CurrentElement.Element(Document.ns_style + "text-properties");
                return element == null ? null : new StyleTextProperties(element);
            }
            set => SetProperties(Document.ns_style + "text-properties", value?.CurrentElement);
        }

        /// <summary>The style:paragraph-properties, null when absent.</summary>
        public StyleParagraphProperties StyleParagraph
        {
            get
            {
                XElement element = CurrentElement.Element(Document.ns_style + "paragraph-properties");
                return element == null ? null : new StyleParagraphProperties(element);
            }
            set => SetProperties(Document.ns_style + "paragraph-properties", value?.CurrentElement);
        }

        /// <summary>Puts the properties element where ODF wants it: text properties after the other
        /// properties, paragraph properties before the text properties.</summary>
        void SetProperties(XName name, XElement element)
        {
            CurrentElement.Element(name)?.Remove();

            if (element == null)
                return;

            XElement textProperties = CurrentElement.Element(Document.ns_style + "text-properties");
            XElement lastProperties = CurrentElement.Elements().LastOrDefault(e => e.Name.LocalName.EndsWith("-properties"));

            if (textProperties != null)
                textProperties.AddBeforeSelf(element);
            else if (lastProperties != null)
                lastProperties.AddAfterSelf(element);
            else
                CurrentElement.AddFirst(element);
        }
    }

    /// <summary>Text properties of a style (style:text-properties).</summary>
    public class StyleTextProperties
    {
        /// <summary>An empty, detached set of text properties.</summary>
        public StyleTextProperties() : this(new XElement(Document.ns_style + "text-properties"))
        {
        }

        internal StyleTextProperties(XElement element)
        {
            CurrentElement = element;
        }

        internal XElement CurrentElement { get; }

        /// <summary>fo:font-style.</summary>
        public FontStyleType FontStyle
        {
            set => Set(Document.ns_fo + "font-style", value);
        }

        /// <summary>fo:font-weight.</summary>
        public FontWeight FontWeight
        {
            set => Set(Document.ns_fo + "font-weight", value);
        }

        /// <summary>style:font-pitch.</summary>
        public FontPitch FontPitch
        {
            set => Set(Document.ns_style + "font-pitch", value);
        }

        /// <summary>fo:font-family.</summary>
        public string FontFamily
        {
            set => CurrentElement.SetAttributeValue(Document.ns_fo + "font-family", value);
        }

        /// <summary>style:font-name.</summary>
        public string FontName
        {
            set => CurrentElement.SetAttributeValue(Document.ns_style + "font-name", value);
        }

        /// <summary>fo:font-size.</summary>
        public Size FontSize
        {
            set => CurrentElement.SetAttributeValue(Document.ns_fo + "font-size", value?.ToString());
        }

        void Set(XName name, Enum value)
        {
            CurrentElement.SetAttributeValue(name, value.ToString().ToLowerInvariant());
        }
    }

    /// <summary>Paragraph properties of a style (style:paragraph-properties).</summary>
    public class StyleParagraphProperties
    {
        /// <summary>An empty, detached set of paragraph properties.</summary>
        public StyleParagraphProperties() : this(new XElement(Document.ns_style + "paragraph-properties"))
        {
        }

        internal StyleParagraphProperties(XElement element)
        {
            CurrentElement = element;
        }

        internal XElement CurrentElement { get; }

        /// <summary>fo:text-align.</summary>
        public TextAlignment TextAlignment
        {
            set => CurrentElement.SetAttributeValue(Document.ns_fo + "text-align", value.ToString().ToLowerInvariant());
        }
    }
}
