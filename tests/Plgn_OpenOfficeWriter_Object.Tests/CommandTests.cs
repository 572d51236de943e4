/*
 * Calls each plug-in command by its script name through the Host helpers. Each test checks the
 * string the command returns and, for edits, the XML saved in the document. After a command runs,
 * its test reopens the content part with Part and finds the elements written in the text, style,
 * fo and table namespaces. Results come back as strings, so success reads "true" and counts read
 * as digits. Convert needs LibreOffice installed at /usr/bin/soffice.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Linq;
using Xunit;
using static Plgn_OpenOfficeWriter_Object.Tests.Host;

namespace Plgn_OpenOfficeWriter_Object.Tests
{
    /// <summary>Each job through RunCommand, as a script calls it, on a copy of the sample.</summary>
    public class CommandTests
    {
        [Fact]
        public async Task PluginFace()
        {
            // There is one command for each of the 21 activities. An unknown name gives a text
            // reply, but a null name or a null argument collection throws.
            Assert.Equal(21, Plugin.Commands.Count);
            Assert.Equal("command not found", Run("no_such_command"));
            await Assert.ThrowsAsync<ArgumentNullException>(() => Plugin.RunCommand(null, new NameValueCollection()));
            await Assert.ThrowsAsync<ArgumentNullException>(() => Plugin.RunCommand("get_word_count", null));
        }

        [Fact]
        public void InitTestPutsTheSampleFilesInTheScriptFolder()
        {
            // The image is deleted first, so its presence afterwards proves that InitTest copied
            // it. InitTest replies with an empty string.
            File.Delete(Path.Combine(Folder, "testImage.jpg"));
            Assert.Equal("", Run("InitTest"));
            Assert.True(File.Exists(Path.Combine(Folder, "SampleData.odt")));
            Assert.True(File.Exists(Path.Combine(Folder, "testImage.jpg")));
        }

        [Fact]
        public void GetDocumentText()
        {
            // Paragraphs are joined with "\n", starting with the heading "Sample Document".
            // Nothing follows the last paragraph, which EndsWith checks.
            string text = Run("get_document_text", "path=" + Sample());
            Assert.StartsWith("Sample Document\nThe quick brown fox jumps over the lazy dog.\nThis paragraph", text);
            Assert.EndsWith("The last paragraph ends the sample.", text);
        }

        [Fact]
        public void ReplaceText()
        {
            string doc = Sample();
            // The search text spans two words, so a phrase is replaced, not only a single word.
            Assert.Equal("true", Run("replace_text", "path=" + doc, "find_text=lazy dog", "new_text=sleepy cat"));
            Assert.Contains("jumps over the sleepy cat.", Run("get_document_text", "path=" + doc));
        }

        [Fact]
        public void Counts()
        {
            string doc = Sample();
            // The counts are taken from the unedited sample: 37 words in 5 paragraphs.
            Assert.Equal("37", Run("get_word_count", "path=" + doc));
            Assert.Equal("5", Run("get_paragraph_count", "path=" + doc));
        }

        [Theory]
        [InlineData("header")]
        [InlineData("footer")]
        public void HeaderAndFooter(string part)
        {
            string doc = Sample();
            // The command and argument names are built from part, for example get_footer,
            // add_footer and footer_text. The added text becomes a second line after the sample's
            // "Sample footer".
            Assert.Equal("Sample " + part, Run("get_" + part, "path=" + doc));
            Assert.Equal("true", Run("add_" + part, "path=" + doc, part + "_text=Second line"));
            Assert.Equal("Sample " + part + "\nSecond line", Run("get_" + part, "path=" + doc));
        }

        [Fact]
        public void AddField()
        {
            string doc = Sample();
            Assert.Equal("true", Run("add_field", "path=" + doc, "paragraph_start_with=The last", "field_text=Ann", "field_type=author-name"));
            // Single requires exactly one author-name field, which is the added one. Its parent
            // paragraph shows that it went into the paragraph starting "The last".
            XElement field = Part(doc).Descendants(Text + "author-name").Single();
            Assert.Equal("Ann", field.Value);
            Assert.StartsWith("The last paragraph", field.Parent.Value);
        }

        [Fact]
        public void AddSectionColumn()
        {
            string doc = Sample();
            // The empty items between and after the semicolons are dropped, so only "a" and "b"
            // become paragraphs. Margins keep the units they were given, as "0.5in" shows.
            Assert.Equal("true", Run("add_section_column", "path=" + doc, "columns_count=3", "left_space=1cm", "right_space=0.5in", "list_content=a;;b;"));
            XDocument content = Part(doc);
            XElement section = content.Descendants(Text + "section").Single();
            Assert.Equal(new[] { "a", "b" }, section.Elements(Text + "p").Select(p => p.Value));
            // The section's text:style-name leads to the style:style whose section properties hold
            // the margins and the column count.
            XElement properties = content.Descendants(Style + "style")
                .Single(s => s.Attribute(Style + "name").Value == section.Attribute(Text + "style-name").Value)
                .Element(Style + "section-properties");
            Assert.Equal("1cm", properties.Attribute(Fo + "margin-left").Value);
            Assert.Equal("0.5in", properties.Attribute(Fo + "margin-right").Value);
            Assert.Equal("3", properties.Element(Style + "columns").Attribute(Fo + "column-count").Value);
        }

        [Fact]
        public void AddHyperlink()
        {
            string doc = Sample();
            Assert.Equal("true", Run("add_hyperlink", "path=" + doc, "paragraph_start_with=OpenDocument", "text=the spec", "href=https://example.org/odf"));
            XElement link = Part(doc).Descendants(Text + "a").Single();
            Assert.Equal("https://example.org/odf", link.Attribute(XNamespace.Get("http://www.w3.org/1999/xlink") + "href").Value);
            // The link is appended to the end of the paragraph with no space before it, so the
            // paragraph reads "...in XML.the spec".
            Assert.Equal("OpenDocument text files keep their content in XML.the spec", link.Parent.Value);
        }

        [Theory]
        [InlineData("add_number_list", "number_format=i", "list-level-style-number", "num-format", "i")]
        [InlineData("add_bullet_list", "bullet_character=•", "list-level-style-bullet", "bullet-char", "•")]
        public void AddList(string command, string mark, string levelName, string markAttribute, string markValue)
        {
            string doc = Sample();
            // The suffix ")" is passed to both commands but is not checked below.
            Assert.Equal("true", Run(command, "path=" + doc, "list_content=one;two;three", "suffix_character=)", mark, "start_indent=0.6cm", "minimum_label_width=0.5cm"));
            XDocument content = Part(doc);
            XElement list = content.Descendants(Text + "list").Single();
            Assert.Equal(new[] { "one", "two", "three" }, list.Elements(Text + "list-item").Select(i => i.Value));
            XElement level = content.Descendants(Text + "list-style")
                .Single(s => s.Attribute(Style + "name").Value == list.Attribute(Text + "style-name").Value)
                .Element(Text + levelName);
            // A numbered level stores its format as style:num-format, while a bullet level stores
            // its mark as text:bullet-char, so the namespace depends on the case.
            XNamespace markNamespace = markAttribute == "bullet-char" ? Text : Style;
            Assert.Equal(markValue, level.Attribute(markNamespace + markAttribute).Value);
            XElement properties = level.Element(Style + "list-level-properties");
            // start_indent is written as text:space-before and minimum_label_width as
            // text:min-label-width.
            Assert.Equal("0.6cm", properties.Attribute(Text + "space-before").Value);
            Assert.Equal("0.5cm", properties.Attribute(Text + "min-label-width").Value);
        }

        [Fact]
        public void Bookmarks()
        {
            string doc = Sample();
            // The sample holds SampleBookmark around "the bookmarked words" in the middle of a
            // paragraph. Setting the text replaces only what lies between the marks, as the text
            // around it shows.
            Assert.Equal("the bookmarked words", Run("get_bookmark", "path=" + doc, "bookmark_name=SampleBookmark"));
            Assert.Equal("true", Run("set_bookmark_text", "path=" + doc, "bookmark_name=SampleBookmark", "bookmark_text=new words"));
            Assert.Equal("new words", Run("get_bookmark", "path=" + doc, "bookmark_name=SampleBookmark"));
            Assert.Contains("around new words in its middle.", Run("get_document_text", "path=" + doc));

            // The new bookmark is placed at the end of the "The quick" paragraph, and its leading
            // space is kept both in the bookmark and in the paragraph text.
            Assert.Equal("true", Run("add_bookmark", "path=" + doc, "paragraph_start_with=The quick", "bookmark_name=Added", "bookmark_text= and more"));
            Assert.Equal(" and more", Run("get_bookmark", "path=" + doc, "bookmark_name=Added"));
            Assert.Contains("lazy dog. and more\n", Run("get_document_text", "path=" + doc));
        }

        [Fact]
        public void SetFontParagraph()
        {
            string doc = Sample();
            Assert.Equal("true", Run("set_font_paragraph", "path=" + doc, "paragraph_start_with=The quick", "font_name=Liberation Mono",
                "font_family=Liberation Mono", "font_size=14pt", "font_weight=bold", "font_style=ITALIC"));
            XDocument content = Part(doc);
            XElement style = ParagraphStyle(content, "The quick");
            // That paragraph used the common style Standard, so the new automatic style is based
            // on Standard.
            Assert.Equal("Standard", style.Attribute(Style + "parent-style-name").Value);
            XElement text = style.Element(Style + "text-properties");
            // "bold" and "ITALIC" come back in lower case, so the weight and style are normalised
            // before they are written.
            Assert.Equal("bold", text.Attribute(Fo + "font-weight").Value);
            Assert.Equal("italic", text.Attribute(Fo + "font-style").Value);
            Assert.Equal("14pt", text.Attribute(Fo + "font-size").Value);
            Assert.Equal("Liberation Mono", text.Attribute(Fo + "font-family").Value);
            // The other paragraphs keep the shared common style.
            Assert.Equal("Standard", content.Descendants(Text + "p").Single(p => p.Value.StartsWith("The last")).Attribute(Text + "style-name").Value);
        }

        [Fact]
        public void SetAlignmentParagraph()
        {
            string doc = Sample();
            Assert.Equal("true", Run("set_alignment_paragraph", "path=" + doc, "paragraph_start_with=Sample", "text_alignment=center"));
            XElement style = ParagraphStyle(Part(doc), "Sample");
            Assert.Equal("center", style.Element(Style + "paragraph-properties").Attribute(Fo + "text-align").Value);
            // The heading's common style, Heading_20_1, becomes the parent of the new style.
            Assert.Equal("Heading_20_1", style.Attribute(Style + "parent-style-name").Value);

            // A paragraph that has an automatic style already keeps all of it in the new copy.
            Run("set_font_paragraph", "path=" + doc, "paragraph_start_with=Sample", "font_name=Liberation Mono",
                "font_family=Liberation Mono", "font_size=20pt", "font_weight=normal", "font_style=oblique");
            // The second copy starts from the first automatic style, so it keeps the centring and
            // Heading_20_1 as its parent, not the first copy's own name.
            style = ParagraphStyle(Part(doc), "Sample");
            Assert.Equal("center", style.Element(Style + "paragraph-properties").Attribute(Fo + "text-align").Value);
            Assert.Equal("oblique", style.Element(Style + "text-properties").Attribute(Fo + "font-style").Value);
            Assert.Equal("Heading_20_1", style.Attribute(Style + "parent-style-name").Value);
        }

        [Fact]
        public void InsertTable()
        {
            string doc = Sample();
            Assert.Equal("true", Run("insert_table", "path=" + doc, "row_count=2", "col_count=3", "table_description=Prices"));
            XElement table = Part(doc).Descendants(Table + "table").Single();
            Assert.Equal("Prices", table.Attribute(Table + "name").Value);
            // row_count gives the rows and col_count the cells in each row: 2 rows of 3 cells.
            // table_description becomes table:name.
            Assert.Equal(new[] { 3, 3 }, table.Elements(Table + "table-row").Select(r => r.Elements(Table + "table-cell").Count()));
        }

        [Fact]
        public void InsertImage()
        {
            string doc = Sample();
            // InitTest puts testImage.jpg into Folder, and the relative image_path is looked up
            // there.
            Run("InitTest");
            Assert.Equal("true", Run("insert_image", "path=" + doc, "image_path=testImage.jpg", "image_width=4cm", "image_height=3cm"));
            XNamespace draw = "urn:oasis:names:tc:opendocument:xmlns:drawing:1.0", svg = "urn:oasis:names:tc:opendocument:xmlns:svg-compatible:1.0";
            XElement frame = Part(doc).Descendants(draw + "frame").Single();
            Assert.Equal("4cm", frame.Attribute(svg + "width").Value);
            Assert.Equal("3cm", frame.Attribute(svg + "height").Value);
            string picture = frame.Element(draw + "image").Attribute(XNamespace.Get("http://www.w3.org/1999/xlink") + "href").Value;
            // The picture's path inside the package must be listed in the manifest.
            Assert.Contains(Part(doc, "META-INF/manifest.xml").Descendants().Attributes(), a => a.Value == picture);
            using (ZipArchive zip = ZipFile.OpenRead(Path.Combine(Folder, doc)))
            {
                // ZipArchiveEntry.Length is the uncompressed size, so it must equal the source
                // file's length in bytes.
                Assert.Equal(new FileInfo(Path.Combine(Folder, "testImage.jpg")).Length, zip.GetEntry(picture).Length);
            }
        }

        /// <summary>LibreOffice reads a document that the plug-in edited and saved.</summary>
        [Fact]
        public void Convert()
        {
            string doc = Sample();
            // A replacement, a list and a table are saved before converting, so LibreOffice must
            // read a document that the plug-in has written more than once.
            Run("replace_text", "path=" + doc, "find_text=quick", "new_text=swift");
            Run("add_number_list", "path=" + doc, "list_content=first item;second item", "suffix_character=.", "number_format=1", "start_indent=0cm", "minimum_label_width=0.6cm");
            Run("insert_table", "path=" + doc, "row_count=1", "col_count=1", "table_description=T");
            string output = Path.ChangeExtension(doc, ".txt");
            Assert.Equal("true", Run("convert", "path=" + doc, "output_path=" + output, "swriter_path=/usr/bin/soffice"));
            // The output path is relative, so the file is read from Folder.
            string text = File.ReadAllText(Path.Combine(Folder, output));
            Assert.Contains("The swift brown fox", text);
            Assert.Contains("second item", text);
        }
    }
}
