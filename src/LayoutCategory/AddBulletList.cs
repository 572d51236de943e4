/*
 * Exposes a workflow activity that adds a bullet list to a Writer document. It collects six string
 * arguments and passes them in one call to the plugin's add_bullet_list method, and that method's
 * bool becomes the activity's result. The MEF export lets a host discover the class as an
 * Activity. The localized attributes supply designer text from resource keys. The constructor sets
 * a display name before any execution, and Execute reads each argument from the current context.
 */
using System.Activities;
using System.ComponentModel.Composition;
using XHEPluginsCommon.Attributes;

namespace XHEActivity.Plgn.OpenOfficeWriterPlugin.LayoutCategory
{
    [Export(typeof(System.Activities.Activity))]
    [LocalizedPluginDisplayName("plugin_display_name", typeof(AddBulletList))]
    [LocalizedCategory("ActivityCategory_Layout", typeof(AddBulletList))]
    [LocalizedDisplayName("ActivityDisplayName_AddBulletList", typeof(AddBulletList))]
    [LocalizedDescription("ActivityDescription_AddBulletList", typeof(AddBulletList))]
    public sealed class AddBulletList : CodeActivity<bool>
    {
        /// <summary>
        /// Every argument here is marked required, so workflow validation flags the activity if the
        /// argument is left unbound. A bound value can still be null or empty at run time, and it
        /// is passed on unchecked.
        /// </summary>
        [LocalizedPluginDisplayName("plugin_display_name", typeof(AddBulletList))]
        [LocalizedCategory("Main", typeof(AddBulletList))]
        [LocalizedDisplayName("Path", typeof(AddBulletList))]
        [LocalizedDescription("Description_Path", typeof(AddBulletList))]
        [RequiredArgument]
        public InArgument<string> Path { get; set; }

        [LocalizedPluginDisplayName("plugin_display_name", typeof(AddBulletList))]
        [LocalizedCategory("Main", typeof(AddBulletList))]
        [LocalizedDisplayName("ListContent", typeof(AddBulletList))]
        [LocalizedDescription("Description_ListContent", typeof(AddBulletList))]
        [RequiredArgument]
        public InArgument<string> ListContent { get; set; }

        [LocalizedPluginDisplayName("plugin_display_name", typeof(AddBulletList))]
        [LocalizedCategory("Main", typeof(AddBulletList))]
        [LocalizedDisplayName("SuffixCharacter", typeof(AddBulletList))]
        [LocalizedDescription("Description_SuffixCharacter", typeof(AddBulletList))]
        [RequiredArgument]
        public InArgument<string> SuffixCharacter { get; set; }

        [LocalizedPluginDisplayName("plugin_display_name", typeof(AddBulletList))]
        [LocalizedCategory("Main", typeof(AddBulletList))]
        [LocalizedDisplayName("BulletCharacter", typeof(AddBulletList))]
        [LocalizedDescription("Description_BulletCharacter", typeof(AddBulletList))]
        [RequiredArgument]
        public InArgument<string> BulletCharacter { get; set; }

        /// <summary>
        /// Indent and label width arrive as text like the other inputs and are not parsed or
        /// range-checked here.
        /// </summary>
        [LocalizedPluginDisplayName("plugin_display_name", typeof(AddBulletList))]
        [LocalizedCategory("Main", typeof(AddBulletList))]
        [LocalizedDisplayName("StartIndent", typeof(AddBulletList))]
        [LocalizedDescription("Description_StartIndent", typeof(AddBulletList))]
        [RequiredArgument]
        public InArgument<string> StartIndent { get; set; }

        [LocalizedPluginDisplayName("plugin_display_name", typeof(AddBulletList))]
        [LocalizedCategory("Main", typeof(AddBulletList))]
        [LocalizedDisplayName("MinimumLabelWidth", typeof(AddBulletList))]
        [LocalizedDescription("Description_MinimumLabelWidth", typeof(AddBulletList))]
        [RequiredArgument]
        public InArgument<string> MinimumLabelWidth { get; set; }

        public AddBulletList()
        {
            // Joins two resource strings with a colon. With resources "Writer" and "Add bullet
            // list", the designer would show "Writer:Add bullet list".
            this.DisplayName = Plgn_OpenOfficeWriter_Object.Properties.Resources.plugin_display_name + ":" + Plgn_OpenOfficeWriter_Object.Properties.Resources.ActivityDisplayName_AddBulletList;
        }

        protected override bool Execute(CodeActivityContext context)
        {
            // All six values are strings, so the compiler cannot catch swapped positions, and this
            // order must match the parameter order of add_bullet_list. Each value is read through
            // the context because an InArgument holds a binding, not the data.
            return Plgn_OpenOfficeWriter_Object.Work.Plgn_OpenOfficeWriter.add_bullet_list(Path.Get(context), ListContent.Get(context), SuffixCharacter.Get(context), BulletCharacter.Get(context), StartIndent.Get(context), MinimumLabelWidth.Get(context));
        }
    }
}
