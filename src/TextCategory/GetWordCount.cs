/*
 * Counts the words in a document through a workflow activity. It forwards its one required Path
 * argument to get_word_count and returns the resulting int as its Result.
 */
using System.Activities;
using System.ComponentModel.Composition;
using XHEPluginsCommon.Attributes;

namespace XHEActivity.Plgn.OpenOfficeWriterPlugin.TextCategory
{
    [Export(typeof(System.Activities.Activity))]
    [LocalizedPluginDisplayName("plugin_display_name", typeof(GetWordCount))]
    [LocalizedCategory("ActivityCategory_Text", typeof(GetWordCount))]
    [LocalizedDisplayName("ActivityDisplayName_GetWordCount", typeof(GetWordCount))]
    [LocalizedDescription("ActivityDescription_GetWordCount", typeof(GetWordCount))]
    public sealed class GetWordCount : CodeActivity<int>
    {
        /// <summary>
        /// RequiredArgument makes validation reject an unbound Path, though a bound expression can
        /// still evaluate to null or empty.
        /// </summary>
        [LocalizedPluginDisplayName("plugin_display_name", typeof(GetWordCount))]
        [LocalizedCategory("Main", typeof(GetWordCount))]
        [LocalizedDisplayName("Path", typeof(GetWordCount))]
        [LocalizedDescription("Description_Path", typeof(GetWordCount))]
        [RequiredArgument]
        public InArgument<string> Path { get; set; }

        public GetWordCount()
        {
            // The caption is built at construction so it shows before any run: plugin name, a
            // colon, then the activity name.
            this.DisplayName = Plgn_OpenOfficeWriter_Object.Properties.Resources.plugin_display_name + ":" + Plgn_OpenOfficeWriter_Object.Properties.Resources.ActivityDisplayName_GetWordCount;
        }

        protected override int Execute(CodeActivityContext context)
        {
            return Plgn_OpenOfficeWriter_Object.Work.Plgn_OpenOfficeWriter.get_word_count(Path.Get(context));
        }
    }
}
