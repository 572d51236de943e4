/*
 * Checks the plug-in's refusal paths through the shared Host: each test runs commands against a
 * missing file or its own fresh sample copy and compares the returned strings. Refused calls are
 * expected to return "false", an empty string or "0", depending on the command, rather than throw.
 * Invalid numbers and lengths are the exception, where a FormatException must reach the caller.
 * Tests that check a refusal changed nothing read the file's write time or the paragraph count
 * after the calls.
 */
using System;
using System.IO;
using Xunit;
using static Plgn_OpenOfficeWriter_Object.Tests.Host;

namespace Plgn_OpenOfficeWriter_Object.Tests
{
    /// <summary>The rules and error paths the jobs rest on.</summary>
    public class RuleTests
    {
        [Fact]
        public void MissingFileGivesFalseEmptyTextAndZero()
        {
            // Each command reports a missing file with its own empty result, text as "", a success
            // flag as "false" and a count as "0".
            Assert.Equal("", Run("get_document_text", "path=missing.odt"));
            Assert.Equal("false", Run("replace_text", "path=missing.odt", "find_text=a", "new_text=b"));
            Assert.Equal("0", Run("get_word_count", "path=missing.odt"));
            // A path given as the literal None is expected to give the same empty result.
            Assert.Equal("", Run("get_bookmark", "path=None", "bookmark_name=SampleBookmark"));
        }

        [Fact]
        public void NothingIsSavedWhenTheTargetIsNotFound()
        {
            string doc = Sample();
            // Comparing write times at the end shows that refused calls did not save the file.
            DateTime written = File.GetLastWriteTimeUtc(Path.Combine(Folder, doc));
            Assert.Equal("false", Run("add_hyperlink", "path=" + doc, "paragraph_start_with=No such paragraph", "text=t", "href=h"));
            Assert.Equal("false", Run("set_bookmark_text", "path=" + doc, "bookmark_name=NoSuchBookmark", "bookmark_text=t"));
            Assert.Equal("", Run("get_bookmark", "path=" + doc, "bookmark_name=NoSuchBookmark"));
            Assert.Equal(written, File.GetLastWriteTimeUtc(Path.Combine(Folder, doc)));
        }

        [Theory]
        [InlineData("no-such-field")]
        [InlineData("bookmark-start")]
        public void FieldTypeMustBeATextElement(string fieldType)
        {
            // The theory covers an unknown name and a known name, and both are expected to be
            // refused with "false".
            Assert.Equal("false", Run("add_field", "path=" + Sample(), "paragraph_start_with=", "field_text=x", "field_type=" + fieldType));
        }

        [Fact]
        public void UnknownWeightOrAlignmentIsRefused()
        {
            string doc = Sample();
            Assert.Equal("false", Run("set_font_paragraph", "path=" + doc, "paragraph_start_with=The", "font_name=A", "font_family=A",
                "font_size=12pt", "font_weight=heavy", "font_style=normal"));
            Assert.Equal("false", Run("set_alignment_paragraph", "path=" + doc, "paragraph_start_with=The", "text_alignment=middle"));
        }

        [Fact]
        public void ZeroColumnsAndEmptyListsAddNothing()
        {
            string doc = Sample();
            Assert.Equal("false", Run("add_section_column", "path=" + doc, "columns_count=0", "left_space=1cm", "right_space=1cm", "list_content=a"));
            Assert.Equal("false", Run("add_section_column", "path=" + doc, "columns_count=2", "left_space=1cm", "right_space=1cm", "list_content=;;"));
            Assert.Equal("false", Run("add_bullet_list", "path=" + doc, "list_content=;", "suffix_character=", "bullet_character=-",
                "start_indent=0cm", "minimum_label_width=1cm"));
            // The refused calls must leave the fresh copy at 5 paragraphs.
            Assert.Equal("5", Run("get_paragraph_count", "path=" + doc));
        }

        [Fact]
        public void ImageExtensionIgnoresCaseAndRefusesOthers()
        {
            // testImage.jpg is read from the script folder right after this command, so the test
            // relies on it being there by then.
            Run("InitTest");
            // Overwriting is allowed so a file left by an earlier run does not make the copy
            // throw.
            File.Copy(Path.Combine(Folder, "testImage.jpg"), Path.Combine(Folder, "CAPITALS.JPG"), true);
            File.Copy(Path.Combine(Folder, "testImage.jpg"), Path.Combine(Folder, "picture.gif"), true);
            string doc = Sample();
            // The upper-case .JPG extension is accepted, while the .gif copy of the same bytes is
            // refused.
            Assert.Equal("true", Run("insert_image", "path=" + doc, "image_path=CAPITALS.JPG", "image_width=1cm", "image_height=1cm"));
            Assert.Equal("false", Run("insert_image", "path=" + doc, "image_path=picture.gif", "image_width=1cm", "image_height=1cm"));
        }

        [Fact]
        public void BadNumbersAndLengthsFail()
        {
            string doc = Sample();
            Exception rows = Record.Exception(() => Run("insert_table", "path=" + doc, "row_count=two", "col_count=2", "table_description=T"));
            // GetBaseException unwraps any inner exceptions, so only the innermost one has to be a
            // FormatException.
            Assert.IsType<FormatException>(rows.GetBaseException());
            Exception size = Record.Exception(() => Run("set_font_paragraph", "path=" + doc, "paragraph_start_with=The", "font_name=A",
                "font_family=A", "font_size=big", "font_weight=bold", "font_style=normal"));
            Assert.IsType<FormatException>(size.GetBaseException());
        }
    }
}
