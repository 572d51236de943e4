/*
 * Two formatting activities act on a paragraph chosen by the ParagraphStartWith argument: one sets
 * font properties, the other sets text alignment. Each reads its arguments from the
 * CodeActivityContext during Execute and forwards them to the matching static method on
 * Plgn_OpenOfficeWriter, returning that method's bool as Result. Neither activity holds state
 * between runs. The localized attributes pull every caption and description from the Resources
 * class.
 */
using System.Activities;
using System.ComponentModel;
using System.ComponentModel.Composition;
using Plgn_OpenOfficeWriter_Object.Work;
using XHEPluginsCommon.Attributes;
using Resources = Plgn_OpenOfficeWriter_Object.Properties.Resources;

namespace XHEActivity.Plgn.OpenOfficeWriterPlugin.FormattingCategory
{
    /// <summary>
    /// Exported under the Activity contract so that a MEF import of Activity finds it; its category
    /// key places it beside SetAlignmentParagraph.
    /// </summary>
    [Export(typeof(Activity))]
    [LocalizedPluginDisplayName("plugin_display_name", typeof(Resources))]
    [LocalizedCategory(nameof(Resources.ActivityCategory_Formatting), typeof(Resources))]
    [LocalizedDisplayName(nameof(Resources.ActivityDisplayName_SetFontParagraph), typeof(Resources))]
    [LocalizedDescription(nameof(Resources.ActivityDescription_SetFontParagraph), typeof(Resources))]
    public sealed class SetFontParagraph : CodeActivity<bool>
    {
        [LocalizedPluginDisplayName("plugin_display_name", typeof(Resources))]
        [LocalizedCategory(nameof(Resources.Main), typeof(Resources))]
        [LocalizedDisplayName(nameof(Resources.Path), typeof(Resources))]
        [LocalizedDescription(nameof(Resources.Description_Path), typeof(Resources))]
        [RequiredArgument]
        public InArgument<string> Path { get; set; }

        /// <summary>
        /// SetAlignmentParagraph uses the same selector input; here it is passed to
        /// set_font_paragraph untrimmed and unchecked.
        /// </summary>
        [LocalizedPluginDisplayName("plugin_display_name", typeof(Resources))]
        [LocalizedCategory(nameof(Resources.Main), typeof(Resources))]
        [LocalizedDisplayName(nameof(Resources.ParagraphStartWith), typeof(Resources))]
        [LocalizedDescription(nameof(Resources.Description_ParagraphStartWith), typeof(Resources))]
        [RequiredArgument]
        public InArgument<string> ParagraphStartWith { get; set; }

        [LocalizedPluginDisplayName("plugin_display_name", typeof(Resources))]
        [LocalizedCategory(nameof(Resources.Main), typeof(Resources))]
        [LocalizedDisplayName(nameof(Resources.FontName), typeof(Resources))]
        [LocalizedDescription(nameof(Resources.Description_FontName), typeof(Resources))]
        [RequiredArgument]
        public InArgument<string> FontName { get; set; }

        [LocalizedPluginDisplayName("plugin_display_name", typeof(Resources))]
        [LocalizedCategory(nameof(Resources.Main), typeof(Resources))]
        [LocalizedDisplayName(nameof(Resources.FontFamily), typeof(Resources))]
        [LocalizedDescription(nameof(Resources.Description_FontFamily), typeof(Resources))]
        [RequiredArgument]
        public InArgument<string> FontFamily { get; set; }

        /// <summary>
        /// FontSize, FontWeight and FontStyle are all strings, so the activity performs no numeric
        /// or enum conversion. Whatever text the workflow binds reaches set_font_paragraph as it
        /// is; for example, "12" stays the string "12".
        /// </summary>
        [LocalizedPluginDisplayName("plugin_display_name", typeof(Resources))]
        [LocalizedCategory(nameof(Resources.Main), typeof(Resources))]
        [LocalizedDisplayName(nameof(Resources.FontSize), typeof(Resources))]
        [LocalizedDescription(nameof(Resources.Description_FontSize), typeof(Resources))]
        [RequiredArgument]
        public InArgument<string> FontSize { get; set; }

        [LocalizedPluginDisplayName("plugin_display_name", typeof(Resources))]
        [LocalizedCategory(nameof(Resources.Main), typeof(Resources))]
        [LocalizedDisplayName(nameof(Resources.FontWeight), typeof(Resources))]
        [LocalizedDescription(nameof(Resources.Description_FontWeight), typeof(Resources))]
        [RequiredArgument]
        public InArgument<string> FontWeight { get; set; }

        [LocalizedPluginDisplayName("plugin_display_name", typeof(Resources))]
        [LocalizedCategory(nameof(Resources.Main), typeof(Resources))]
        [LocalizedDisplayName(nameof(Resources.FontStyle), typeof(Resources))]
        [LocalizedDescription(nameof(Resources.Description_FontStyle), typeof(Resources))]
        [RequiredArgument]
        public InArgument<string> FontStyle { get; set; }

        /// <summary>
        /// DisplayName joins the plugin caption and this activity's caption with a colon, in the
        /// form "PluginCaption:ActivityCaption".
        /// </summary>
        public SetFontParagraph()
        {
            DisplayName = Resources.plugin_display_name + ":" + Resources.ActivityDisplayName_SetFontParagraph;
        }

        /// <summary>
        /// All seven arguments go to set_font_paragraph in declaration order. Keep that order:
        /// every parameter is a string, so swapping two of them would still compile and would pass
        /// the wrong values.
        /// </summary>
        protected override bool Execute(CodeActivityContext context)
        {
            return Plgn_OpenOfficeWriter.set_font_paragraph(Path.Get(context), ParagraphStartWith.Get(context), FontName.Get(context), FontFamily.Get(context),
            FontSize.Get(context), FontWeight.Get(context), FontStyle.Get(context));
        }
    }

    /// <summary>
    /// Sibling of SetFontParagraph that uses the same paragraph selector but takes a single
    /// TextAlignment value.
    /// </summary>
    [Export(typeof(Activity))]
    [LocalizedPluginDisplayName("plugin_display_name", typeof(Resources))]
    [LocalizedCategory(nameof(Resources.ActivityCategory_Formatting), typeof(Resources))]
    [LocalizedDisplayName(nameof(Resources.ActivityDisplayName_SetAlignmentParagraph), typeof(Resources))]
    [LocalizedDescription(nameof(Resources.ActivityDescription_SetAlignmentParagraph), typeof(Resources))]
    public sealed class SetAlignmentParagraph : CodeActivity<bool>
    {
        [LocalizedPluginDisplayName("plugin_display_name", typeof(Resources))]
        [LocalizedCategory(nameof(Resources.Main), typeof(Resources))]
        [LocalizedDisplayName(nameof(Resources.Path), typeof(Resources))]
        [LocalizedDescription(nameof(Resources.Description_Path), typeof(Resources))]
        [RequiredArgument]
        public InArgument<string> Path { get; set; }

        [LocalizedPluginDisplayName("plugin_display_name", typeof(Resources))]
        [LocalizedCategory(nameof(Resources.Main), typeof(Resources))]
        [LocalizedDisplayName(nameof(Resources.ParagraphStartWith), typeof(Resources))]
        [LocalizedDescription(nameof(Resources.Description_ParagraphStartWith), typeof(Resources))]
        [RequiredArgument]
        public InArgument<string> ParagraphStartWith { get; set; }

        /// <summary>
        /// TextAlignment is a free-form string rather than an enum, and the activity neither
        /// validates nor converts it.
        /// </summary>
        [LocalizedPluginDisplayName("plugin_display_name", typeof(Resources))]
        [LocalizedCategory(nameof(Resources.Main), typeof(Resources))]
        [LocalizedDisplayName(nameof(Resources.TextAlignment), typeof(Resources))]
        [LocalizedDescription(nameof(Resources.Description_TextAlignment), typeof(Resources))]
        [RequiredArgument]
        public InArgument<string> TextAlignment { get; set; }

        public SetAlignmentParagraph()
        {
            DisplayName = Resources.plugin_display_name + ":" + Resources.ActivityDisplayName_SetAlignmentParagraph;
        }

        /// <summary>
        /// Returns the bool from set_alignment_paragraph as Result; a false result does not fault
        /// the workflow.
        /// </summary>
        protected override bool Execute(CodeActivityContext context)
        {
            return Plgn_OpenOfficeWriter.set_alignment_paragraph(Path.Get(context), ParagraphStartWith.Get(context), TextAlignment.Get(context));
        }
    }
}
