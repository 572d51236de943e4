/*
 * Replaces text in a document as a workflow activity. The path, the text to find and its
 * replacement are read from the execution context and passed in one call to replace_text, whose
 * bool becomes the activity's result. Nothing is validated or transformed on the way.
 */
using System.Activities;
using System.ComponentModel.Composition;
using XHEPluginsCommon.Attributes;

namespace XHEActivity.Plgn.OpenOfficeWriterPlugin.TextCategory
{
    [Export(typeof(System.Activities.Activity))]
    [LocalizedPluginDisplayName("plugin_display_name", typeof(ReplaceText))]
    [LocalizedCategory("ActivityCategory_Text", typeof(ReplaceText))]
    [LocalizedDisplayName("ActivityDisplayName_ReplaceText", typeof(ReplaceText))]
    [LocalizedDescription("ActivityDescription_ReplaceText", typeof(ReplaceText))]
    public sealed class ReplaceText : CodeActivity<bool>
    {
        [LocalizedPluginDisplayName("plugin_display_name", typeof(ReplaceText))]
        [LocalizedCategory("Main", typeof(ReplaceText))]
        [LocalizedDisplayName("Path", typeof(ReplaceText))]
        [LocalizedDescription("Description_Path", typeof(ReplaceText))]
        [RequiredArgument]
        public InArgument<string> Path { get; set; }

        [LocalizedPluginDisplayName("plugin_display_name", typeof(ReplaceText))]
        [LocalizedCategory("Main", typeof(ReplaceText))]
        [LocalizedDisplayName("FindText", typeof(ReplaceText))]
        [LocalizedDescription("Description_FindText", typeof(ReplaceText))]
        [RequiredArgument]
        public InArgument<string> FindText { get; set; }

        /// <summary>
        /// Required only means the argument must be bound; an empty string can still be supplied
        /// and is passed through as is.
        /// </summary>
        [LocalizedPluginDisplayName("plugin_display_name", typeof(ReplaceText))]
        [LocalizedCategory("Main", typeof(ReplaceText))]
        [LocalizedDisplayName("NewText", typeof(ReplaceText))]
        [LocalizedDescription("Description_NewText", typeof(ReplaceText))]
        [RequiredArgument]
        public InArgument<string> NewText { get; set; }

        public ReplaceText()
        {
            // Uses the same colon-joined caption pattern as the other activities.
            this.DisplayName = Plgn_OpenOfficeWriter_Object.Properties.Resources.plugin_display_name + ":" + Plgn_OpenOfficeWriter_Object.Properties.Resources.ActivityDisplayName_ReplaceText;
        }

        protected override bool Execute(CodeActivityContext context)
        {
            // FindText and NewText are both strings, so swapping them here would still compile but
            // reverse the replacement. Keep the order path, find, new.
            return Plgn_OpenOfficeWriter_Object.Work.Plgn_OpenOfficeWriter.replace_text(Path.Get(context), FindText.Get(context), NewText.Get(context));
        }
    }
}
