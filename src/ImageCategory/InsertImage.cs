/*
 * Wraps image insertion as a workflow activity. Execute reads the document path, the image path,
 * the width and the height from the context, forwards them to Plgn_OpenOfficeWriter.insert_image
 * and returns its bool as Result. No state is kept between executions.
 */
using System.Activities;
using System.ComponentModel;
using System.ComponentModel.Composition;
using Plgn_OpenOfficeWriter_Object.Work;
using XHEPluginsCommon.Attributes;
using Resources = Plgn_OpenOfficeWriter_Object.Properties.Resources;

namespace XHEActivity.Plgn.OpenOfficeWriterPlugin.ImageCategory
{
    /// <summary>
    /// Exported under the Activity contract and placed in the image category through nameof-checked
    /// resource keys, so renaming one of those resource properties breaks the build instead of the
    /// caption.
    /// </summary>
    [Export(typeof(Activity))]
    [LocalizedPluginDisplayName("plugin_display_name", typeof(Resources))]
    [LocalizedCategory(nameof(Resources.ActivityCategory_Image), typeof(Resources))]
    [LocalizedDisplayName(nameof(Resources.ActivityDisplayName_InsertImage), typeof(Resources))]
    [LocalizedDescription(nameof(Resources.ActivityDescription_InsertImage), typeof(Resources))]

    public sealed class InsertImage : CodeActivity<bool>
    {
        [LocalizedPluginDisplayName("plugin_display_name", typeof(Resources))]
        [LocalizedCategory(nameof(Resources.Main), typeof(Resources))]
        [LocalizedDisplayName(nameof(Resources.Path), typeof(Resources))]
        [LocalizedDescription(nameof(Resources.Description_Path), typeof(Resources))]
        [RequiredArgument]
        public InArgument<string> Path { get; set; }

        [LocalizedPluginDisplayName("plugin_display_name", typeof(Resources))]
        [LocalizedCategory(nameof(Resources.Main), typeof(Resources))]
        [LocalizedDisplayName(nameof(Resources.ImagePath), typeof(Resources))]
        [LocalizedDescription(nameof(Resources.Description_ImagePath), typeof(Resources))]
        [RequiredArgument]
        public InArgument<string> ImagePath { get; set; }

        /// <summary>
        /// Width and height are strings, so the activity does no numeric parsing or range checking;
        /// a value such as "100" reaches insert_image as text.
        /// </summary>
        [LocalizedPluginDisplayName("plugin_display_name", typeof(Resources))]
        [LocalizedCategory(nameof(Resources.Main), typeof(Resources))]
        [LocalizedDisplayName(nameof(Resources.ImageWidth), typeof(Resources))]
        [LocalizedDescription(nameof(Resources.Description_ImageWidth), typeof(Resources))]
        [RequiredArgument]
        public InArgument<string> ImageWidth { get; set; }

        [LocalizedPluginDisplayName("plugin_display_name", typeof(Resources))]
        [LocalizedCategory(nameof(Resources.Main), typeof(Resources))]
        [LocalizedDisplayName(nameof(Resources.ImageHeight), typeof(Resources))]
        [LocalizedDescription(nameof(Resources.Description_ImageHeight), typeof(Resources))]
        [RequiredArgument]
        public InArgument<string> ImageHeight { get; set; }

        public InsertImage()
        {
            DisplayName = Resources.plugin_display_name + ":" + Resources.ActivityDisplayName_InsertImage;
        }

        /// <summary>
        /// The four strings are passed by position. Width and height share a type, so swapping them
        /// would compile and silently swap the dimensions. Exceptions from insert_image are not
        /// caught.
        /// </summary>
        protected override bool Execute(CodeActivityContext context)
        {
            return Plgn_OpenOfficeWriter.insert_image(Path.Get(context), ImagePath.Get(context), ImageWidth.Get(context), ImageHeight.Get(context));

        }
    }


}
