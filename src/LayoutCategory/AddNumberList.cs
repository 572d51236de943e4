/*
 * A workflow activity that gathers six required string inputs describing a numbered list and
 * passes them to the static add_number_list call. The Boolean that call returns becomes the
 * activity result. Every value, including the indent and width settings, is handled as text, so
 * any parsing happens beyond this class. The MEF export and localized attributes make the activity
 * discoverable and labelled in the designer.
 */
using Plgn_OpenOfficeWriter_Object;
using Plgn_OpenOfficeWriter_Object.Work;
using System;
using System.Activities;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.ComponentModel.Design;

using XHEPluginsCommon.Attributes;

namespace XHEActivity.Plgn.OpenOfficeWriterPlugin.LayoutCategory
{
    /// <summary>
    /// Exported through MEF as an Activity. As a CodeActivity&lt;bool&gt;, its Execute return value
    /// is published as Result.
    /// </summary>
    [Export(typeof(System.Activities.Activity))]
    [LocalizedPluginDisplayName("plugin_display_name", typeof(AddNumberList))]
    [LocalizedCategory("ActivityCategory_Layout", typeof(AddNumberList))]
    [LocalizedDisplayName("ActivityDisplayName_AddNumberList", typeof(AddNumberList))]
    [LocalizedDescription("ActivityDescription_AddNumberList", typeof(AddNumberList))]
    public sealed class AddNumberList : CodeActivity<System.Boolean>
    {

        [LocalizedPluginDisplayName("plugin_display_name", typeof(AddNumberList))]
        [LocalizedCategory("Main", typeof(AddNumberList))]
        [LocalizedDisplayName("Path", typeof(AddNumberList))]
        [LocalizedDescription("Description_Path", typeof(AddNumberList))]
        [RequiredArgument]
        public InArgument<System.String> Path { get; set; }

        /// <summary>
        /// The list content is the second argument. It is forwarded as a single string, and this
        /// class does no splitting or checking of it.
        /// </summary>
        [LocalizedPluginDisplayName("plugin_display_name", typeof(AddNumberList))]
        [LocalizedCategory("Main", typeof(AddNumberList))]
        [LocalizedDisplayName("ListContent", typeof(AddNumberList))]
        [LocalizedDescription("Description_ListContent", typeof(AddNumberList))]
        [RequiredArgument]
        public InArgument<System.String> ListContent { get; set; }

        [LocalizedPluginDisplayName("plugin_display_name", typeof(AddNumberList))]
        [LocalizedCategory("Main", typeof(AddNumberList))]
        [LocalizedDisplayName("SuffixCharacter", typeof(AddNumberList))]
        [LocalizedDescription("Description_SuffixCharacter", typeof(AddNumberList))]
        [RequiredArgument]
        public InArgument<System.String> SuffixCharacter { get; set; }

        [LocalizedPluginDisplayName("plugin_display_name", typeof(AddNumberList))]
        [LocalizedCategory("Main", typeof(AddNumberList))]
        [LocalizedDisplayName("NumberFormat", typeof(AddNumberList))]
        [LocalizedDescription("Description_NumberFormat", typeof(AddNumberList))]
        [RequiredArgument]
        public InArgument<System.String> NumberFormat { get; set; }

        /// <summary>
        /// Although it holds an indent, this input is typed as String and is passed without
        /// conversion. A value that is not numeric therefore still gets past this class and reaches
        /// add_number_list.
        /// </summary>
        [LocalizedPluginDisplayName("plugin_display_name", typeof(AddNumberList))]
        [LocalizedCategory("Main", typeof(AddNumberList))]
        [LocalizedDisplayName("StartIndent", typeof(AddNumberList))]
        [LocalizedDescription("Description_StartIndent", typeof(AddNumberList))]
        [RequiredArgument]
        public InArgument<System.String> StartIndent { get; set; }

        /// <summary>
        /// Like StartIndent, this width is kept as text and forwarded unchanged as the last
        /// argument.
        /// </summary>
        [LocalizedPluginDisplayName("plugin_display_name", typeof(AddNumberList))]
        [LocalizedCategory("Main", typeof(AddNumberList))]
        [LocalizedDisplayName("MinimumLabelWidth", typeof(AddNumberList))]
        [LocalizedDescription("Description_MinimumLabelWidth", typeof(AddNumberList))]
        [RequiredArgument]
        public InArgument<System.String> MinimumLabelWidth { get; set; }

        public AddNumberList()
        {
            // The caption is composed of the plugin-name resource, a colon, and this activity's
            // name resource.
            DisplayName = Plgn_OpenOfficeWriter_Object.Properties.Resources.plugin_display_name + ":" + Plgn_OpenOfficeWriter_Object.Properties.Resources.ActivityDisplayName_AddNumberList;
        }

        protected override System.Boolean Execute(CodeActivityContext context)
        {
            // The six inputs are read in the exact parameter order of add_number_list. All are
            // strings, so a mistaken reordering would still compile. Null values are forwarded,
            // and exceptions from the call are not handled here, so they fault the activity.
            return Plgn_OpenOfficeWriter.add_number_list(Path.Get(context), ListContent.Get(context), SuffixCharacter.Get(context), NumberFormat.Get(context), StartIndent.Get(context), MinimumLabelWidth.Get(context));
        }
    }
}
