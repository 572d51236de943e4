/*
 * Exposes document conversion as a workflow activity. Execute reads the source path, the output
 * path and the SwriterPath value from the context, passes them to Plgn_OpenOfficeWriter.convert
 * and returns its bool as Result. Inside this namespace, an unqualified Convert resolves to this
 * class rather than to System.Convert, even though System is imported.
 */
using System;
using System.Activities;
using System.ComponentModel;
using System.ComponentModel.Composition;
using Plgn_OpenOfficeWriter_Object.Work;
using XHEPluginsCommon.Attributes;
using Resources = Plgn_OpenOfficeWriter_Object.Properties.Resources;

namespace XHEActivity.Plgn.OpenOfficeWriterPlugin.ExportCategory
{
    /// <summary>
    /// Exported under the Activity contract and placed in the export category through
    /// nameof-checked resource keys.
    /// </summary>
    [Export(typeof(Activity))]
    [LocalizedPluginDisplayName("plugin_display_name", typeof(Resources))]
    [LocalizedCategory(nameof(Resources.ActivityCategory_Export), typeof(Resources))]
    [LocalizedDisplayName(nameof(Resources.ActivityDisplayName_Convert), typeof(Resources))]
    [LocalizedDescription(nameof(Resources.ActivityDescription_Convert), typeof(Resources))]

    public sealed class Convert : CodeActivity<bool>
    {
        [LocalizedPluginDisplayName("plugin_display_name", typeof(Resources))]
        [LocalizedCategory(nameof(Resources.Main), typeof(Resources))]
        [LocalizedDisplayName(nameof(Resources.Path), typeof(Resources))]
        [LocalizedDescription(nameof(Resources.Description_Path), typeof(Resources))]
        [RequiredArgument]
        public InArgument<string> Path { get; set; }

        [LocalizedPluginDisplayName("plugin_display_name", typeof(Resources))]
        [LocalizedCategory(nameof(Resources.Main), typeof(Resources))]
        [LocalizedDisplayName(nameof(Resources.OutputPath), typeof(Resources))]
        [LocalizedDescription(nameof(Resources.Description_OutputPath), typeof(Resources))]
        [RequiredArgument]
        public InArgument<string> OutputPath { get; set; }

        /// <summary>
        /// Required like the other inputs and passed on unchanged as the third argument; the
        /// activity does not check that the location exists.
        /// </summary>
        [LocalizedPluginDisplayName("plugin_display_name", typeof(Resources))]
        [LocalizedCategory(nameof(Resources.Main), typeof(Resources))]
        [LocalizedDisplayName(nameof(Resources.SwriterPath), typeof(Resources))]
        [LocalizedDescription(nameof(Resources.Description_SwriterPath), typeof(Resources))]
        [RequiredArgument]
        public InArgument<string> SwriterPath { get; set; }

        public Convert()
        {
            DisplayName = Resources.plugin_display_name + ":" + Resources.ActivityDisplayName_Convert;
        }

        /// <summary>
        /// Neither the output location nor the result of convert is checked here, and any exception
        /// from convert propagates and faults the activity.
        /// </summary>
        protected override bool Execute(CodeActivityContext context)
        {
            return Plgn_OpenOfficeWriter.convert(Path.Get(context), OutputPath.Get(context), SwriterPath.Get(context));

        }
    }


}
