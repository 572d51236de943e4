/*
 * Static plugin operations over Writer text documents stored on disk. Every method but convert
 * loads the file into a new TextDocument, reads or changes it, and for changes writes it back over
 * the same path through DocumentSave. When the file is absent, each returns an empty string, zero
 * or false without touching anything. Most editing methods target the first paragraph whose text
 * starts with a caller-given prefix. Formatting methods take the Style that paragraph.CopyStyle
 * returns, change it, add it to AutomaticStyles and point the paragraph at its name. Save failures
 * that carry a message go to the host's debug pane when a connector exists.
 */
using System;
using System.Linq;
using System.Data;
using System.Collections.Generic;
using System.IO;
using Plgn_OpenOfficeCalc_Object.ODF;
using Plgn_OpenOfficeCalc_Object.ODF.Styles;
using Plgn_OpenOfficeCalc_Object.ODF.Text;
using System.Xml.Linq;
using Plgn_OpenOfficeCalc_Object.Work;

namespace Plgn_OpenOfficeWriter_Object.Work
{
    /// <summary>Объект для работы с документом формата Writer</summary>
    [XHEPluginsCommon.Attributes.WorkClass]
    public class Plgn_OpenOfficeWriter
    {
        /// <summary>
        /// Reads ParagraphContent from a freshly loaded document. File.Exists is false for a null
        /// or empty path, so those inputs also give an empty string rather than an exception.
        /// </summary>
        [XHEPluginsCommon.Attributes.CodeGenerationAttribute("Text", "Получить текст документа", "Возвращает строку с полным текстом документа")]
        public static string get_document_text(
            [XHEPluginsCommon.Attributes.FilePathAttribute]string path)
        {
            if (File.Exists(path))
                return (new TextDocument(path)).ParagraphContent;

            return string.Empty;
        }

        /// <summary>
        /// The result comes only from DocumentSave. Whether find_text actually occurred is not
        /// checked here, because the return value of Replace is ignored.
        /// </summary>
        [XHEPluginsCommon.Attributes.CodeGenerationAttribute("Text", "Заменить текст", "Возвращает логическое значение true в случае успешной замены текста")]
        public static bool replace_text(
            [XHEPluginsCommon.Attributes.FilePathAttribute]string path,
            string find_text,
            string new_text)
        {
            if (File.Exists(path))
            {
                TextDocument document = new TextDocument(path);
                document.Replace(find_text, new_text);

                return DocumentSave(document, path);
            }

            return false;
        }

        /// <summary>
        /// Words are the non-empty pieces of each paragraph's Text between single spaces. For
        /// example, "a  b c" splits into "a", "b" and "c", giving 3, because RemoveEmptyEntries
        /// drops the empty piece between the doubled spaces. Tabs and line breaks do not split
        /// words.
        /// </summary>
        [XHEPluginsCommon.Attributes.CodeGenerationAttribute("Text", "Кол-во слов в файле", "Возвращает кол-во слов в файле")]
        public static int get_word_count(
            [XHEPluginsCommon.Attributes.FilePathAttribute]string path)
        {
            if (File.Exists(path))
            {
                TextDocument document = new TextDocument(path);
                return document
                    .Paragraphs.SelectMany(p => p.Text.Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries))
                    .Count();
            }

            return 0;
        }

        /// <summary>
        /// Counts only direct children of CurrentElement whose name is in Paragraph.ElementNames.
        /// Elements() does not descend, so paragraphs nested inside other elements are not counted
        /// here.
        /// </summary>
        [XHEPluginsCommon.Attributes.CodeGenerationAttribute("Text", "Кол-во параграфов в файле", "Возвращает кол-во парагрофов в файле")]
        public static int get_paragraph_count(
            [XHEPluginsCommon.Attributes.FilePathAttribute]string path)
        {
            if (File.Exists(path))
            {
                TextDocument document = new TextDocument(path);
                return document.CurrentElement.Elements().
                                  Where(e => Paragraph.ElementNames.Any(p => p == e.Name)).Count();
            }

            return 0;
        }

        /// <summary>
        /// Adds the header text through AddHeader, then saves over the source file. The result is
        /// the save's result.
        /// </summary>
        [XHEPluginsCommon.Attributes.CodeGenerationAttribute("Layout", "Добавить верхний колонтитул", "Возвращает логическое значение true в случае успешного добавления заголовка")]
        public static bool add_header(
             [XHEPluginsCommon.Attributes.FilePathAttribute]string path,
            string header_text)
        {
            if (File.Exists(path))
            {
                TextDocument document = new TextDocument(path);
                document.AddHeader(header_text);

                return DocumentSave(document, path);
            }

            return false;
        }

        /// <summary>
        /// Returns the loaded document's Header, or an empty string when the file is missing.
        /// </summary>
        [XHEPluginsCommon.Attributes.CodeGenerationAttribute("Layout", "Получить заголовок", "Возвращает текст заголовка, если он найден в документе")]
        public static string get_header(
            [XHEPluginsCommon.Attributes.FilePathAttribute]string path)
        {
            if (File.Exists(path))
                return (new TextDocument(path)).Header;

            return string.Empty;
        }

        /// <summary>
        /// Same flow as add_header, but for the footer: AddFooter and then save.
        /// </summary>
        [XHEPluginsCommon.Attributes.CodeGenerationAttribute("Layout", "Добавить футер", "Возвращает логическое значение true в случае успешного добавления футера")]
        public static bool add_footer(
             [XHEPluginsCommon.Attributes.FilePathAttribute]string path,
            string footer_text)
        {
            if (File.Exists(path))
            {
                TextDocument document = new TextDocument(path);
                document.AddFooter(footer_text);

                return DocumentSave(document, path);
            }

            return false;
        }

        /// <summary>
        /// Returns the document's Footer, or an empty string when the file is missing.
        /// </summary>
        [XHEPluginsCommon.Attributes.CodeGenerationAttribute("Layout", "Получить футер", "Возвращает текст футера в документе, если он найден")]
        public static string get_footer(
            [XHEPluginsCommon.Attributes.FilePathAttribute]string path)
        {
            if (File.Exists(path))
            {
                return (new TextDocument(path)).Footer;
            }

            return string.Empty;
        }

        /// <summary>
        /// Inserts a field element of a caller-chosen kind, containing field_text, into the first
        /// paragraph matching the prefix. The file is saved only if both the paragraph and the
        /// element type are found.
        /// </summary>
        [XHEPluginsCommon.Attributes.CodeGenerationAttribute("Layout", "Добавить поле в параграф", "Возвращает логическое значение true в случае успешного добавления параграфа")]
        public static bool add_field(
             [XHEPluginsCommon.Attributes.FilePathAttribute]string path,
             string paragraph_start_with,
             string field_text,
             string field_type)
        {
            if (File.Exists(path))
            {
                TextDocument document = new TextDocument(path);
                // field_type is used as a local name in the text namespace. It is accepted only if
                // Document.TextElementTypes has an entry for the resulting XName.
                XName element = Document.ns_text + field_type;
                // String.StartsWith without a comparison argument is culture-sensitive. An empty
                // prefix matches every paragraph, so the first paragraph is chosen.
                Paragraph paragraph = document.Paragraphs.
                    FirstOrDefault(p => p.Text.StartsWith(paragraph_start_with));

                if (paragraph != null && Document.TextElementTypes.TryGetValue(element, out Type type))
                {
                    XElement e = new XElement(element);
                    // The type is constructed with the new XElement as its single constructor
                    // argument. If the created object is not an ITextElement, the as-cast yields
                    // null and the method returns false.
                    ITextElement textElement = Activator.CreateInstance(type, new object[] { e }) as ITextElement;

                    if (textElement != null)
                    {
                        // The text goes into the field before the field is added to the paragraph.
                        textElement.AddText(field_text);
                        paragraph.Add(textElement);

                        return DocumentSave(document, path);
                    }
                }

                // Reached when no paragraph matched, the type was unknown or the cast failed. In
                // all three cases nothing is written.
                return false;
            }

            return false;
        }

        /// <summary>
        /// columns_count must be positive; otherwise the method returns false before the file is
        /// opened.
        /// </summary>
        [XHEPluginsCommon.Attributes.CodeGenerationAttribute("Layout", "Добавить в компоновку страницы столбец", "Возвращает логическое значение true в случае успешного добавления столбцов")]
        public static bool add_section_column(
            [XHEPluginsCommon.Attributes.FilePathAttribute]string path,
            int columns_count,
            string left_space,
            string right_space,
            string list_content)
        {
            if (File.Exists(path) && columns_count > 0)
            {
                TextDocument document = new TextDocument(path);
                // Items are separated by semicolons, and empty items are dropped. For example,
                // "a;;b;" becomes ["a", "b"].
                List<string> list = list_content.Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries).
                  ToList();
                // The margins are parsed by the Size constructor from strings. The document itself
                // is passed in, and this method does not add textSection anywhere. It only
                // requires a non-null result before saving.
                TextSection textSection = TextSection.CreateColumnSection(
                              document,
                              list,
                              columns_count,
                              new Size(left_space),
                              new Size(right_space));

                if (textSection != null)
                {
                    return DocumentSave(document, path);
                }
            }

            return false;
        }

        /// <summary>
        /// Builds a hyperlink element around a new XElement named TextElementHref.ElementName and
        /// sets its Href before adding the visible text. It then adds the link to the first
        /// paragraph matching the prefix.
        /// </summary>
        [XHEPluginsCommon.Attributes.CodeGenerationAttribute("Layout", "Добавить гиперссылку", "Возвращает логическое значение true в случае успешного добавления ссылки")]
        public static bool add_hyperlink(
             [XHEPluginsCommon.Attributes.FilePathAttribute]string path,
             string paragraph_start_with,
             string text,
             string href)
        {
            if (File.Exists(path))
            {
                TextDocument document = new TextDocument(path);
                Paragraph paragraph = document.Paragraphs.
                    FirstOrDefault(p => p.Text.StartsWith(paragraph_start_with));

                if (paragraph != null)
                {
                    TextElementHref hrefElement = new TextElementHref(new XElement(TextElementHref.ElementName))
                    {
                        Href = href
                    };

                    hrefElement.AddText(text);
                    paragraph.Add(hrefElement);

                    return DocumentSave(document, path);
                }
            }

            return false;
        }

        /// <summary>
        /// list_content uses the same semicolon splitting as add_section_column. The false first
        /// argument, together with number_format and an empty bullet string, selects a numbered
        /// list. Compare add_bullet_list, which passes true and swaps which of the two strings is
        /// empty.
        /// </summary>
        [XHEPluginsCommon.Attributes.CodeGenerationAttribute("Layout", "Добавить нумерованный список", "Возвращает логическое значение true в случае успешного добавления списка")]
        public static bool add_number_list(
             [XHEPluginsCommon.Attributes.FilePathAttribute]string path,
             string list_content,
             string suffix_character,
             string number_format,
             string start_indent,
             string minimum_label_width)
        {
            if (File.Exists(path))
            {
                TextDocument document = new TextDocument(path);
                List<string> list = list_content.Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries).
                    ToList();
                // The indent and minimum label width strings are parsed by Size. The list is
                // created against the document, and saving happens only when Create returns
                // non-null.
                TextList textList = TextList.Create(
                    false,
                    new Size(start_indent),
                    new Size(minimum_label_width),
                    suffix_character,
                    list, document, number_format, "");

                if (textList != null)
                {
                    return DocumentSave(document, path);
                }
            }

            return false;
        }

        /// <summary>
        /// Mirror of add_number_list. The true first argument, an empty number format and
        /// bullet_character select a bulleted list.
        /// </summary>
        [XHEPluginsCommon.Attributes.CodeGenerationAttribute("Layout", "Добавить маркированный список", "Возвращает логическое значение true в случае успешного добавления списка")]
        public static bool add_bullet_list(
             [XHEPluginsCommon.Attributes.FilePathAttribute]string path,
             string list_content,
             string suffix_character,
             string bullet_character,
             string start_indent,
             string minimum_label_width)
        {
            if (File.Exists(path))
            {
                TextDocument document = new TextDocument(path);
                List<string> list = list_content.Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries).
                    ToList();
                TextList textList = TextList.Create(
                    true,
                    new Size(start_indent),
                    new Size(minimum_label_width),
                    suffix_character,
                    list, document, "", bullet_character);

                if (textList != null)
                {
                    return DocumentSave(document, path);
                }
            }

            return false;
        }

        /// <summary>
        /// Adds a named bookmark whose text sits between a start and an end marker. Both markers
        /// carry the same name. Whether a bookmark with that name already exists is not checked
        /// here.
        /// </summary>
        [XHEPluginsCommon.Attributes.CodeGenerationAttribute("Bookmark", "Добавление закладки", "Возвращает логическое значение true в случае успешного добавления закладки")]
        public static bool add_bookmark(
             [XHEPluginsCommon.Attributes.FilePathAttribute]string path,
             string paragraph_start_with,
             string bookmark_name,
             string bookmark_text)
        {
            if (File.Exists(path))
            {
                TextDocument document = new TextDocument(path);
                Paragraph paragraph = document.Paragraphs.
                    FirstOrDefault(p => p.Text.StartsWith(paragraph_start_with));

                if (paragraph != null)
                {
                    BookmarkStart start = new BookmarkStart() {Name = bookmark_name};
                    TextElementSpan span = new TextElementSpan();
                    span.AddText(bookmark_text);
                    BookmarkEnd end = new BookmarkEnd() { Name = bookmark_name };

                    // The order start, span, end places the span's text between the two markers.
                    // Reordering these calls would leave the text outside the bookmark.
                    paragraph.Add(start);
                    paragraph.Add(span);
                    paragraph.Add(end);

                    return DocumentSave(document, path);
                }
            }

            return false;
        }

        /// <summary>
        /// Looks up the bookmark's text through GetBookmark. A missing file gives an empty string.
        /// </summary>
        [XHEPluginsCommon.Attributes.CodeGenerationAttribute("Bookmark", "Получить значение закладки", "Возвращает текстовое значение закладки")]
        public static string get_bookmark(
             [XHEPluginsCommon.Attributes.FilePathAttribute]string path,
        string bookmark_name)
        {
            if (File.Exists(path))
            {
                TextDocument document = new TextDocument(path);
                return document.GetBookmark(bookmark_name);
            }

            return string.Empty;
        }

        [XHEPluginsCommon.Attributes.CodeGenerationAttribute("Bookmark", "Установить текст закладки", "Возвращает логическое значение true в случае успешной замены текста закладки")]
        public static bool set_bookmark_text(
             [XHEPluginsCommon.Attributes.FilePathAttribute]string path,
        string bookmark_name,
        string bookmark_text)
        {
            if (File.Exists(path))
            {
                TextDocument document = new TextDocument(path);
                // The file is written only when ChangeBookmarkContent reports success. If it
                // returns false, the method returns false and leaves the file unchanged.
                if (document.ChangeBookmarkContent(bookmark_name, bookmark_text))
                {
                    return DocumentSave(document, path);
                }
            }

            return false;
        }

        /// <summary>
        /// Applies the font to the paragraph's own style and to every automatic character style
        /// used inside it. It does this through copies, so other elements sharing the original
        /// styles keep them.
        /// </summary>
        [XHEPluginsCommon.Attributes.CodeGenerationAttribute("Formatting", "Установить шрифт абзаца", "Возвращает логическое значение true в случае успешного изменения шрифта")]
        public static bool set_font_paragraph(
             [XHEPluginsCommon.Attributes.FilePathAttribute]string path,
             string paragraph_start_with,
             string font_name,
             string font_family,
             string font_size,
             string font_weight,
             string font_style)
        {
            // Both enum names are parsed case-insensitively before the file is opened. A name that
            // is not a member gives false. Enum.TryParse also accepts numeric strings.
            if (File.Exists(path) && Enum.TryParse(font_weight, true, out FontWeight weight) &&
                Enum.TryParse(font_style, true, out FontStyleType style))
            {
                TextDocument document = new TextDocument(path);
                Paragraph paragraph = document.Paragraphs.
                    FirstOrDefault(p => p.Text.StartsWith(paragraph_start_with));

                if (paragraph != null)
                {
                    Style newStyle = paragraph.CopyStyle(document);

                    // A style that has no text properties gets a new, empty set, so the font
                    // fields below have somewhere to go.
                    if (newStyle.StyleText == null)
                        newStyle.StyleText = new StyleTextProperties();

                    newStyle.StyleText.FontStyle = style;
                    newStyle.StyleText.FontWeight = weight;
                    // The pitch is always forced to Variable, whatever the font.
                    newStyle.StyleText.FontPitch = FontPitch.Variable;
                    newStyle.StyleText.FontFamily = font_family;
                    newStyle.StyleText.FontName = font_name;
                    newStyle.StyleText.FontSize = new Size(font_size);

                    // The style is registered first and then assigned to the paragraph by name.
                    // The paragraph's Style attribute must match a registered automatic style
                    // name.
                    document.AutomaticStyles.AddStyle(newStyle);
                    paragraph.Style = newStyle.Name;

                    // Collects the distinct, non-empty text:style-name values on all descendants
                    // of the paragraph. This way runs that carry their own style get the new font
                    // as well.
                    var childNames = paragraph.CurrentElement.Descendants().Select(e =>
                        e.Attribute(Document.ns_text + "style-name")?.Value ?? "")
                        .Where(s => !string.IsNullOrEmpty(s)).Distinct();

                    foreach (string childName in childNames)
                    {
                        // Names not found in AutomaticStyles, and styles without text properties,
                        // are skipped by the null-conditional check.
                        Style styleText = document.AutomaticStyles[childName];

                        if (styleText?.StyleText != null)
                        {
                            // Makes a copy of the character style by name and gives it the same
                            // six font settings as the paragraph style.
                            Style newTextStyle = document.AutomaticStyles.CopyStyle(styleText.Name);

                            newTextStyle.StyleText.FontStyle = style;
                            newTextStyle.StyleText.FontWeight = weight;
                            newTextStyle.StyleText.FontPitch = FontPitch.Variable;
                            newTextStyle.StyleText.FontFamily = font_family;
                            newTextStyle.StyleText.FontName = font_name;
                            newTextStyle.StyleText.FontSize = new Size(font_size);

                            // The new character style name is "ch_" plus a random number from 0 to
                            // 99999, drawn again while a style of that name is already in the
                            // automatic styles.
                            Random rnd = new Random();
                            string newName;
                            do
                                newName = $"ch_{rnd.Next(0, 100000)}";
                            while (document.AutomaticStyles[newName] != null);
                            newTextStyle.Name = newName;

                            // Repoints every descendant that still uses the old name to the
                            // renamed copy. The old style itself is left in AutomaticStyles,
                            // unchanged.
                            var children = paragraph.CurrentElement.Descendants().
                                Where(e => (e.Attribute(Document.ns_text + "style-name")?.Value ?? "") == styleText.Name);

                            foreach (var child in children)
                            {
                                // The attribute is non-null here, because the filter above matched
                                // its value against a non-empty style name.
                                child.Attribute(Document.ns_text + "style-name").SetValue(newTextStyle.Name);
                            }
                        }
                    }

                    return DocumentSave(document, path);
                }
            }

            return false;
        }

        /// <summary>
        /// Same copy-and-reassign pattern as set_font_paragraph, but on paragraph properties. The
        /// alignment name is parsed case-insensitively. Character styles inside the paragraph are
        /// not touched.
        /// </summary>
        [XHEPluginsCommon.Attributes.CodeGenerationAttribute("Formatting", "Установить выравнивание абзаца", "Возвращает логическое значение true в случае успешного выравнивания абзаца")]
        public static bool set_alignment_paragraph(
             [XHEPluginsCommon.Attributes.FilePathAttribute]string path,
             string paragraph_start_with,
             string text_alignment)
        {
            if (File.Exists(path) && Enum.TryParse(text_alignment, true, out TextAlignment alignment))
            {
                TextDocument document = new TextDocument(path);
                Paragraph paragraph = document.Paragraphs.
                    FirstOrDefault(p => p.Text.StartsWith(paragraph_start_with));

                if (paragraph != null)
                {
                    Style newStyle = paragraph.CopyStyle(document);

                    // Creates the paragraph properties when the copied style has none, before the
                    // alignment is set.
                    if (newStyle.StyleParagraph == null)
                        newStyle.StyleParagraph = new StyleParagraphProperties();

                    newStyle.StyleParagraph.TextAlignment = alignment;

                    document.AutomaticStyles.AddStyle(newStyle);
                    paragraph.Style = newStyle.Name;

                    return DocumentSave(document, path);
                }
            }

            return false;
        }

        /// <summary>
        /// row_count and col_count are passed straight to CreateTextTable without range checks
        /// here. The table is then added to the document through document.Add.
        /// </summary>
        [XHEPluginsCommon.Attributes.CodeGenerationAttribute("Table", "Добавить таблицу", "Возвращает логическое значение true в случае успешного добавления таблицы")]
        public static bool insert_table(
             [XHEPluginsCommon.Attributes.FilePathAttribute]string path,
             int row_count,
             int col_count,
             string table_description)
        {
            if (File.Exists(path))
            {
                TextDocument document = new TextDocument(path);
                Table table = Table.CreateTextTable(row_count, col_count, table_description, document);

                document.Add(table);

                return DocumentSave(document, path);
            }

            return false;
        }

        [XHEPluginsCommon.Attributes.CodeGenerationAttribute("Image", "Добавить картинку", "Возвращает логическое значение true в случае успешного добавления картинки")]
        public static bool insert_image(
             [XHEPluginsCommon.Attributes.FilePathAttribute]string path,
             [XHEPluginsCommon.Attributes.FilePathAttribute]string image_path,
             string image_width,
             string image_height)
        {
            // The extension check ignores case. Only .jpg, .jpeg and .png files are accepted, and
            // the image file must already exist.
            if (File.Exists(path) && File.Exists(image_path) &&
                new string[] {".jpg",".jpeg",".png"}.Any(s => s == Path.GetExtension(image_path).ToLowerInvariant()))
            {
                // Width and height strings are parsed by Size. The image is added through
                // AddImage, and then the document is saved over the source file.
                TextDocument document = new TextDocument(path);
                document.AddImage(image_path, new Size(image_width), new Size(image_height));
                return DocumentSave(document, path);
            }

            return false;
        }

        /// <summary>
        /// Delegates everything, including any existence checks, to the Calc plugin's convert with
        /// the same three arguments.
        /// </summary>
        [XHEPluginsCommon.Attributes.CodeGenerationAttribute("Export", "Конвертировать в другой формат", "Возвращает логическое значение true в случае успешной конвертации")]
        public static bool convert(
             [XHEPluginsCommon.Attributes.FilePathAttribute]string path,
             [XHEPluginsCommon.Attributes.FilePathAttribute]string output_path,
             string swriter_path)
        {
            return Plgn_OpenOfficeCalc.convert(path, output_path, swriter_path);
        }

        /// <summary>
        /// Saves to path and returns Save's result unchanged. A failure with a non-empty error
        /// message is sent to the host debug pane. A failure without a message, or with no
        /// connector available, returns false silently.
        /// </summary>
        static bool DocumentSave(TextDocument document, string path)
        {
            bool state = document.Save(path, out string error);

            if (!state && !string.IsNullOrEmpty(error))
            {
                XHE.Plugin.IPluginConnector c = XHE.Plugin.PluginBase._Connector;
                if (c == null) return state;

                c.AddErrorToDebugPane(error);
            }

            return state;
        }
    }
}
