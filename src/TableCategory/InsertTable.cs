/*
 * Wraps table insertion as a workflow activity. Execute reads the document path, the row and
 * column counts and a table description from the context, forwards them to
 * Plgn_OpenOfficeWriter.insert_table and returns its bool as Result. No state is kept between
 * executions.
 */
using System.Activities;
using System.ComponentModel;
using System.ComponentModel.Composition;
using Plgn_OpenOfficeWriter_Object.Work;
using XHEPluginsCommon.Attributes;
using Resources = Plgn_OpenOfficeWriter_Object.Properties.Resources;

namespace XHEActivity.Plgn.OpenOfficeWriterPlugin.TableCategory
{
    [Export(typeof(Activity))]
    [LocalizedPluginDisplayName("plugin_display_name", typeof(Resources))]
    [LocalizedCategory(nameof(Resources.ActivityCategory_Table), typeof(Resources))]
    [LocalizedDisplayName(nameof(Resources.ActivityDisplayName_InsertTable), typeof(Resources))]
    [LocalizedDescription(nameof(Resources.ActivityDescription_InsertTable), typeof(Resources))]

    public sealed class InsertTable : CodeActivity<bool>
    {
        [LocalizedPluginDisplayName("plugin_display_name", typeof(Resources))]
        [LocalizedCategory(nameof(Resources.Main), typeof(Resources))]
        [LocalizedDisplayName(nameof(Resources.Path), typeof(Resources))]
        [LocalizedDescription(nameof(Resources.Description_Path), typeof(Resources))]
        [RequiredArgument]
        public InArgument<string> Path { get; set; }

        /// <summary>
        /// RowCount and ColCount are the only integer inputs among these activities.
        /// RequiredArgument ensures they are bound, but zero or negative values are not rejected
        /// here and go straight to insert_table.
        /// </summary>
        [LocalizedPluginDisplayName("plugin_display_name", typeof(Resources))]
        [LocalizedCategory(nameof(Resources.Main), typeof(Resources))]
        [LocalizedDisplayName(nameof(Resources.RowCount), typeof(Resources))]
        [LocalizedDescription(nameof(Resources.Description_RowCount), typeof(Resources))]
        [RequiredArgument]
        public InArgument<int> RowCount { get; set; }

        [LocalizedPluginDisplayName("plugin_display_name", typeof(Resources))]
        [LocalizedCategory(nameof(Resources.Main), typeof(Resources))]
        [LocalizedDisplayName(nameof(Resources.ColCount), typeof(Resources))]
        [LocalizedDescription(nameof(Resources.Description_ColCount), typeof(Resources))]
        [RequiredArgument]
        public InArgument<int> ColCount { get; set; }

        /// <summary>
        /// A required string passed as the last argument; the activity does not check whether it is
        /// empty.
        /// </summary>
        [LocalizedPluginDisplayName("plugin_display_name", typeof(Resources))]
        [LocalizedCategory(nameof(Resources.Main), typeof(Resources))]
        [LocalizedDisplayName(nameof(Resources.TableDescription), typeof(Resources))]
        [LocalizedDescription(nameof(Resources.Description_TableDescription), typeof(Resources))]
        [RequiredArgument]
        public InArgument<string> TableDescription { get; set; }

        public InsertTable()
        {
            DisplayName = Resources.plugin_display_name + ":" + Resources.ActivityDisplayName_InsertTable;
        }

        /// <summary>
        /// Row count goes before column count, matching the order of the properties. For example,
        /// RowCount 3 and ColCount 2 send 3 and then 2 to insert_table, and the bool it returns
        /// becomes Result.
        /// </summary>
        protected override bool Execute(CodeActivityContext context)
        {
            return Plgn_OpenOfficeWriter.insert_table(Path.Get(context), RowCount.Get(context), ColCount.Get(context), TableDescription.Get(context));
        }
    }


}
