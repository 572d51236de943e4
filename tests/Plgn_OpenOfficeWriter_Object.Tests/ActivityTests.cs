/*
 * Runs the plug-in's activities through the WorkflowInvoker stub on one sample document and checks
 * the typed result of each. Every activity edits the same file in a fixed order, so later checks
 * depend on earlier edits. The counts are read before any step adds paragraphs. The final text and
 * conversion checks pass only because the replace, bookmark, field, hyperlink, section and list
 * steps ran first.
 */
using System.Activities;
using System.Collections.Generic;
using System.IO;
using Xunit;
using XHEActivity.Plgn.OpenOfficeWriterPlugin.BookmarkCategory;
using XHEActivity.Plgn.OpenOfficeWriterPlugin.ExportCategory;
using XHEActivity.Plgn.OpenOfficeWriterPlugin.FormattingCategory;
using XHEActivity.Plgn.OpenOfficeWriterPlugin.ImageCategory;
using XHEActivity.Plgn.OpenOfficeWriterPlugin.LayoutCategory;
using XHEActivity.Plgn.OpenOfficeWriterPlugin.TableCategory;
using XHEActivity.Plgn.OpenOfficeWriterPlugin.TextCategory;
using static Plgn_OpenOfficeWriter_Object.Tests.Host;

namespace Plgn_OpenOfficeWriter_Object.Tests
{
    /// <summary>
    /// Each of the 21 activities through WorkflowInvoker, as the designer runs them. Each passes its
    /// arguments to the Work method by position, so each result is checked.
    /// </summary>
    public class ActivityTests
    {
        /// <summary>
        /// Turns the name/value pairs into the input dictionary and returns the "Result" output. If
        /// a name is repeated, the last value wins. The stub builds each InArgument&lt;T&gt; from
        /// its value through the constructor, so each value must already have the argument's type:
        /// an int for ColumnsCount and a string for the measurements.
        /// </summary>
        static object Invoke(Activity activity, params (string Name, object Value)[] inputs)
        {
            Dictionary<string, object> values = new Dictionary<string, object>();
            foreach ((string name, object value) in inputs)
                values[name] = value;

            return WorkflowInvoker.Invoke(activity, values)["Result"];
        }

        /// <summary>
        /// The order matters: moving a step changes what later assertions see, for example
        /// GetWordCount after ReplaceText or the list text after the lists.
        /// </summary>
        [Fact]
        public void EveryActivityRuns()
        {
            string doc = Path.Combine(Folder, Sample());
            // InitTest copies testImage.jpg into Folder, which InsertImage below reads.
            Run("InitTest");
            (string, object) path = ("Path", doc);

            // Assert.Equal compares boxed objects here, so the result must be an int 37; a long
            // with the same value would not be equal.
            Assert.Equal(37, Invoke(new GetWordCount(), path));
            Assert.Equal(5, Invoke(new GetParagraphCount(), path));
            Assert.Equal(true, Invoke(new ReplaceText(), path, ("FindText", "lazy"), ("NewText", "busy")));
            Assert.Equal(true, Invoke(new AddHeader(), path, ("HeaderText", "Top")));
            // The sample already has a header, and the new text is added after it, so only the end
            // is checked.
            Assert.EndsWith("Top", (string)Invoke(new GetHeader(), path));
            Assert.Equal(true, Invoke(new AddFooter(), path, ("FooterText", "Bottom")));
            Assert.EndsWith("Bottom", (string)Invoke(new GetFooter(), path));
            Assert.Equal(true, Invoke(new AddField(), path, ("ParagraphStartWith", "The last"), ("FieldText", "Title"), ("FieldType", "title")));
            Assert.Equal(true, Invoke(new AddHyperlink(), path, ("ParagraphStartWith", "OpenDocument"), ("Text", "link"), ("Href", "https://example.org")));
            Assert.Equal(true, Invoke(new AddSectionColumn(), path, ("ColumnsCount", 2), ("LeftSpace", "1cm"), ("RightSpace", "1cm"), ("ListContent", "left;right")));
            Assert.Equal(true, Invoke(new AddNumberList(), path, ("ListContent", "n1;n2"), ("SuffixCharacter", "."), ("NumberFormat", "1"),
                ("StartIndent", "0cm"), ("MinimumLabelWidth", "0.6cm")));
            Assert.Equal(true, Invoke(new AddBulletList(), path, ("ListContent", "b1"), ("SuffixCharacter", ""), ("BulletCharacter", "-"),
                ("StartIndent", "0cm"), ("MinimumLabelWidth", "0.6cm")));
            Assert.Equal(true, Invoke(new AddBookmark(), path, ("ParagraphStartWith", "The quick"), ("BookmarkName", "B"), ("BookmarkText", " marked")));
            Assert.Equal(true, Invoke(new SetBookmarkText(), path, ("BookmarkName", "B"), ("BookmarkText", " changed")));
            Assert.Equal(" changed", Invoke(new GetBookmark(), path, ("BookmarkName", "B")));
            Assert.Equal(true, Invoke(new SetFontParagraph(), path, ("ParagraphStartWith", "The quick"), ("FontName", "Liberation Sans"),
                ("FontFamily", "Liberation Sans"), ("FontSize", "14pt"), ("FontWeight", "Bold"), ("FontStyle", "Italic")));
            Assert.Equal(true, Invoke(new SetAlignmentParagraph(), path, ("ParagraphStartWith", "The quick"), ("TextAlignment", "Right")));
            Assert.Equal(true, Invoke(new InsertTable(), path, ("RowCount", 2), ("ColCount", 1), ("TableDescription", "Table1")));
            Assert.Equal(true, Invoke(new InsertImage(), path, ("ImagePath", Path.Combine(Folder, "testImage.jpg")), ("ImageWidth", "2cm"), ("ImageHeight", "1cm")));

            // Each expected fragment comes from an earlier step: "busy" from ReplaceText, "
            // changed" from SetBookmarkText replacing " marked", "Title" from AddField and "link"
            // from AddHyperlink, both appended with no space. The section, number list and bullet
            // list items appear one per line in the order they were added.
            string text = (string)Invoke(new GetDocumentText(), path);
            Assert.Contains("The quick brown fox jumps over the busy dog. changed\n", text);
            Assert.Contains("The last paragraph ends the sample.Title\n", text);
            Assert.Contains("XML.link\n", text);
            Assert.Contains("left\nright\nn1\nn2\nb1", text);

            string output = Path.ChangeExtension(doc, ".txt");
            // This needs LibreOffice at /usr/bin/soffice. The .txt output shows that the edited
            // file can still be read after all the steps above.
            Assert.Equal(true, Invoke(new Convert(), path, ("OutputPath", output), ("SwriterPath", "/usr/bin/soffice")));
            Assert.Contains("busy dog", File.ReadAllText(output));
        }
    }
}
