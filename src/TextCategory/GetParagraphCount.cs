/*
 * Exposes a paragraph count as a workflow activity. Execute reads the required Path, calls
 * get_paragraph_count with it, and returns that int as the activity's Result, with no checks or
 * conversion in between.
 */
using System.Activities;
using System.ComponentModel.Composition;
using XHEPluginsCommon.Attributes;

namespace XHEActivity.Plgn.OpenOfficeWriterPlugin.TextCategory
{
    /// <summary>
    /// Export lets the host's MEF composition find this class as an Activity. The localized
    /// attributes name its plugin, category, caption and description by resource key.
    /// </summary>
    [Export(typeof(System.Activities.Activity))]
    [LocalizedPluginDisplayName("plugin_display_name", typeof(GetParagraphCount))]
    [LocalizedCategory("ActivityCategory_Text", typeof(GetParagraphCount))]
    [LocalizedDisplayName("ActivityDisplayName_GetParagraphCount", typeof(GetParagraphCount))]
    [LocalizedDescription("ActivityDescription_GetParagraphCount", typeof(GetParagraphCount))]
    public sealed class GetParagraphCount : CodeActivity<int>
    {
        [LocalizedPluginDisplayName("plugin_display_name", typeof(GetParagraphCount))]
        [LocalizedCategory("Main", typeof(GetParagraphCount))]
        [LocalizedDisplayName("Path", typeof(GetParagraphCount))]
        [LocalizedDescription("Description_Path", typeof(GetParagraphCount))]
        [RequiredArgument]
        public InArgument<string> Path { get; set; }

        public GetParagraphCount()
        {
            this.DisplayName = Plgn_OpenOfficeWriter_Object.Properties.Resources.plugin_display_name + ":" + Plgn_OpenOfficeWriter_Object.Properties.Resources.ActivityDisplayName_GetParagraphCount;
        }

        protected override int Execute(CodeActivityContext context)
        {
            // Whatever int comes back, including zero, is returned as is.
            return Plgn_OpenOfficeWriter_Object.Work.Plgn_OpenOfficeWriter.get_paragraph_count(Path.Get(context));
        }
    }
}
