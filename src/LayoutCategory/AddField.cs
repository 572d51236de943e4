/*
 * A Windows Workflow activity that reads four required string inputs from the running workflow and
 * hands them, in a fixed order, to the static add_field call. The Boolean that call returns
 * becomes the activity's result. The MEF export lets a host discover the activity, and the
 * localized attributes supply its designer name, category and help text.
 */
using Plgn_OpenOfficeWriter_Object;
using Plgn_OpenOfficeWriter_Object.Work;
using System;
using System.Activities;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.ComponentModel.Design;
using System.Runtime;

using XHEPluginsCommon.Attributes;

namespace XHEActivity.Plgn.OpenOfficeWriterPlugin.LayoutCategory
{
    /// <summary>
    /// Exporting the type as a plain Activity lets a MEF catalog load it. Deriving from
    /// CodeActivity&lt;bool&gt; makes whatever Execute returns the activity's Result.
    /// </summary>
    [Export(typeof(System.Activities.Activity))]
    [LocalizedPluginDisplayName("plugin_display_name", typeof(AddField))]
    [LocalizedCategory("ActivityCategory_Layout", typeof(AddField))]
    [LocalizedDisplayName("ActivityDisplayName_AddField", typeof(AddField))]
    [LocalizedDescription("ActivityDescription_AddField", typeof(AddField))]
    public sealed class AddField : CodeActivity<System.Boolean>
    {

        [LocalizedPluginDisplayName("plugin_display_name", typeof(AddField))]
        [LocalizedCategory("Main", typeof(AddField))]
        [LocalizedDisplayName("Path", typeof(AddField))]
        [LocalizedDescription("Description_Path", typeof(AddField))]
        [RequiredArgument]
        public InArgument<System.String> Path { get; set; }

        /// <summary>
        /// This is the second argument to add_field. Like every input here, RequiredArgument makes
        /// workflow validation reject the activity while it is unbound.
        /// </summary>
        [LocalizedPluginDisplayName("plugin_display_name", typeof(AddField))]
        [LocalizedCategory("Main", typeof(AddField))]
        [LocalizedDisplayName("ParagraphStartWith", typeof(AddField))]
        [LocalizedDescription("Description_ParagraphStartWith", typeof(AddField))]
        [RequiredArgument]
        public InArgument<System.String> ParagraphStartWith { get; set; }

        [LocalizedPluginDisplayName("plugin_display_name", typeof(AddField))]
        [LocalizedCategory("Main", typeof(AddField))]
        [LocalizedDisplayName("FieldText", typeof(AddField))]
        [LocalizedDescription("Description_FieldText", typeof(AddField))]
        [RequiredArgument]
        public InArgument<System.String> FieldText { get; set; }

        [LocalizedPluginDisplayName("plugin_display_name", typeof(AddField))]
        [LocalizedCategory("Main", typeof(AddField))]
        [LocalizedDisplayName("FieldType", typeof(AddField))]
        [LocalizedDescription("Description_FieldType", typeof(AddField))]
        [RequiredArgument]
        public InArgument<System.String> FieldType { get; set; }

        public AddField()
        {
            // The designer caption is the plugin name, a colon, then the activity name, with both
            // parts read from resources.
            DisplayName = Plgn_OpenOfficeWriter_Object.Properties.Resources.plugin_display_name + ":" + Plgn_OpenOfficeWriter_Object.Properties.Resources.ActivityDisplayName_AddField;
        }

        protected override System.Boolean Execute(CodeActivityContext context)
        {
            // C# evaluates arguments left to right, so the inputs are read in parameter order. A
            // null value is forwarded unchanged, and any exception from add_field is not caught
            // here, so it faults the activity.
            return Plgn_OpenOfficeWriter.add_field(Path.Get(context), ParagraphStartWith.Get(context), FieldText.Get(context), FieldType.Get(context));
        }
    }
}
