/*
 * A workflow activity that reads a path, an integer column count, left and right spacing strings,
 * and content, then forwards them to the static add_section_column call. It returns that call's
 * Boolean as the activity result. Only the column count is typed numerically; the spacing values
 * stay as text. The activity is exported through MEF and described by localized attributes.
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
    /// The Export attribute lets a MEF catalog load this type. The CodeActivity&lt;bool&gt; base
    /// turns the Execute return value into Result.
    /// </summary>
    [Export(typeof(System.Activities.Activity))]
    [LocalizedPluginDisplayName("plugin_display_name", typeof(AddSectionColumn))]
    [LocalizedCategory("ActivityCategory_Layout", typeof(AddSectionColumn))]
    [LocalizedDisplayName("ActivityDisplayName_AddSectionColumn", typeof(AddSectionColumn))]
    [LocalizedDescription("ActivityDescription_AddSectionColumn", typeof(AddSectionColumn))]
    public sealed class AddSectionColumn : CodeActivity<System.Boolean>
    {

        [LocalizedPluginDisplayName("plugin_display_name", typeof(AddSectionColumn))]
        [LocalizedCategory("Main", typeof(AddSectionColumn))]
        [LocalizedDisplayName("Path", typeof(AddSectionColumn))]
        [LocalizedDescription("Description_Path", typeof(AddSectionColumn))]
        [RequiredArgument]
        public InArgument<System.String> Path { get; set; }

        /// <summary>
        /// This is the only non-string input in the class. Any Int32 that is bound, including 0 or
        /// a negative number, is forwarded without a range check.
        /// </summary>
        [LocalizedPluginDisplayName("plugin_display_name", typeof(AddSectionColumn))]
        [LocalizedCategory("Main", typeof(AddSectionColumn))]
        [LocalizedDisplayName("ColumnsCount", typeof(AddSectionColumn))]
        [LocalizedDescription("Description_ColumnsCount", typeof(AddSectionColumn))]
        [RequiredArgument]
        public InArgument<System.Int32> ColumnsCount { get; set; }

        /// <summary>
        /// The spacing is passed as a string rather than a number, so units or format are left to
        /// add_section_column.
        /// </summary>
        [LocalizedPluginDisplayName("plugin_display_name", typeof(AddSectionColumn))]
        [LocalizedCategory("Main", typeof(AddSectionColumn))]
        [LocalizedDisplayName("LeftSpace", typeof(AddSectionColumn))]
        [LocalizedDescription("Description_LeftSpace", typeof(AddSectionColumn))]
        [RequiredArgument]
        public InArgument<System.String> LeftSpace { get; set; }

        [LocalizedPluginDisplayName("plugin_display_name", typeof(AddSectionColumn))]
        [LocalizedCategory("Main", typeof(AddSectionColumn))]
        [LocalizedDisplayName("RightSpace", typeof(AddSectionColumn))]
        [LocalizedDescription("Description_RightSpace", typeof(AddSectionColumn))]
        [RequiredArgument]
        public InArgument<System.String> RightSpace { get; set; }

        /// <summary>
        /// The content is the final argument and is forwarded unchanged, with no splitting in this
        /// class.
        /// </summary>
        [LocalizedPluginDisplayName("plugin_display_name", typeof(AddSectionColumn))]
        [LocalizedCategory("Main", typeof(AddSectionColumn))]
        [LocalizedDisplayName("ListContent", typeof(AddSectionColumn))]
        [LocalizedDescription("Description_ListContent", typeof(AddSectionColumn))]
        [RequiredArgument]
        public InArgument<System.String> ListContent { get; set; }

        public AddSectionColumn()
        {
            DisplayName = Plgn_OpenOfficeWriter_Object.Properties.Resources.plugin_display_name + ":" + Plgn_OpenOfficeWriter_Object.Properties.Resources.ActivityDisplayName_AddSectionColumn;
        }

        protected override System.Boolean Execute(CodeActivityContext context)
        {
            // The arguments are read left to right, matching add_section_column's order: path,
            // count, left spacing, right spacing, content. Exceptions from that call are not
            // caught here and fault the activity.
            return Plgn_OpenOfficeWriter.add_section_column(Path.Get(context), ColumnsCount.Get(context), LeftSpace.Get(context), RightSpace.Get(context), ListContent.Get(context));
        }
    }
}
