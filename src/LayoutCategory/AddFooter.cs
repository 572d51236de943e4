/*
 * A workflow activity that takes a file path and footer text and forwards both to the static
 * add_footer call. It returns that call's Boolean as the activity result. Its attributes register
 * it for MEF discovery and give it localized designer metadata.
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
    /// Because it is a CodeActivity&lt;bool&gt;, the value returned by Execute is published as the
    /// activity's Result.
    /// </summary>
    [Export(typeof(System.Activities.Activity))]
    [LocalizedPluginDisplayName("plugin_display_name", typeof(AddFooter))]
    [LocalizedCategory("ActivityCategory_Layout", typeof(AddFooter))]
    [LocalizedDisplayName("ActivityDisplayName_AddFooter", typeof(AddFooter))]
    [LocalizedDescription("ActivityDescription_AddFooter", typeof(AddFooter))]
    public sealed class AddFooter : CodeActivity<System.Boolean>
    {

        [LocalizedPluginDisplayName("plugin_display_name", typeof(AddFooter))]
        [LocalizedCategory("Main", typeof(AddFooter))]
        [LocalizedDisplayName("Path", typeof(AddFooter))]
        [LocalizedDescription("Description_Path", typeof(AddFooter))]
        [RequiredArgument]
        public InArgument<System.String> Path { get; set; }

        [LocalizedPluginDisplayName("plugin_display_name", typeof(AddFooter))]
        [LocalizedCategory("Main", typeof(AddFooter))]
        [LocalizedDisplayName("FooterText", typeof(AddFooter))]
        [LocalizedDescription("Description_FooterText", typeof(AddFooter))]
        [RequiredArgument]
        public InArgument<System.String> FooterText { get; set; }

        public AddFooter()
        {
            // The caption joins two resource strings with a colon, for example the plugin name
            // followed by ":" and the activity name.
            DisplayName = Plgn_OpenOfficeWriter_Object.Properties.Resources.plugin_display_name + ":" + Plgn_OpenOfficeWriter_Object.Properties.Resources.ActivityDisplayName_AddFooter;
        }

        protected override System.Boolean Execute(CodeActivityContext context)
        {
            // Path is passed first and FooterText second. No validation or exception handling
            // happens here, so null values and errors reach or leave add_footer as they are.
            return Plgn_OpenOfficeWriter.add_footer(Path.Get(context), FooterText.Get(context));
        }
    }
}
