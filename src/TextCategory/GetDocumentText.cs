/*
 * Wraps a single call as a workflow activity that returns a document's text. The required Path
 * argument is read from the execution context and handed to get_document_text, and that string
 * becomes the activity's result unchanged.
 */
using System.Activities;
using System.ComponentModel.Composition;
using XHEPluginsCommon.Attributes;

namespace XHEActivity.Plgn.OpenOfficeWriterPlugin.TextCategory
{
    [Export(typeof(System.Activities.Activity))]
    [LocalizedPluginDisplayName("plugin_display_name", typeof(GetDocumentText))]
    [LocalizedCategory("ActivityCategory_Text", typeof(GetDocumentText))]
    [LocalizedDisplayName("ActivityDisplayName_GetDocumentText", typeof(GetDocumentText))]
    [LocalizedDescription("ActivityDescription_GetDocumentText", typeof(GetDocumentText))]
    public sealed class GetDocumentText : CodeActivity<string>
    {
        [LocalizedPluginDisplayName("plugin_display_name", typeof(GetDocumentText))]
        [LocalizedCategory("Main", typeof(GetDocumentText))]
        [LocalizedDisplayName("Path", typeof(GetDocumentText))]
        [LocalizedDescription("Description_Path", typeof(GetDocumentText))]
        [RequiredArgument]
        public InArgument<string> Path { get; set; }

        public GetDocumentText()
        {
            // The designer caption is the plugin name and the activity name from resources, joined
            // by a colon.
            this.DisplayName = Plgn_OpenOfficeWriter_Object.Properties.Resources.plugin_display_name + ":" + Plgn_OpenOfficeWriter_Object.Properties.Resources.ActivityDisplayName_GetDocumentText;
        }

        protected override string Execute(CodeActivityContext context)
        {
            // There is no catch here, so any exception from the call propagates out of Execute
            // into the workflow instead of yielding an empty result.
            return Plgn_OpenOfficeWriter_Object.Work.Plgn_OpenOfficeWriter.get_document_text(Path.Get(context));
        }
    }
}
