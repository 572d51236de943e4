/*
 * A workflow activity that reads a path and header text from the workflow and passes them on to
 * the static add_header call. It returns that call's Boolean result. It is built the same way as
 * the footer activity: exported through MEF, labelled by localized attributes, and captioned from
 * resources.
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
    /// The activity is exported as a System.Activities.Activity so the host's composition container
    /// can find it. The Boolean returned by Execute becomes the activity's Result.
    /// </summary>
    [Export(typeof(System.Activities.Activity))]
    [LocalizedPluginDisplayName("plugin_display_name", typeof(AddHeader))]
    [LocalizedCategory("ActivityCategory_Layout", typeof(AddHeader))]
    [LocalizedDisplayName("ActivityDisplayName_AddHeader", typeof(AddHeader))]
    [LocalizedDescription("ActivityDescription_AddHeader", typeof(AddHeader))]
    public sealed class AddHeader : CodeActivity<System.Boolean>
    {

        /// <summary>
        /// The path of the openoffice file.
        /// </summary>
        [LocalizedPluginDisplayName("plugin_display_name", typeof(AddHeader))]
        [LocalizedCategory("Main", typeof(AddHeader))]
        [LocalizedDisplayName("Path", typeof(AddHeader))]
        [LocalizedDescription("Description_Path", typeof(AddHeader))]
        [RequiredArgument]
        public InArgument<System.String> Path { get; set; }

        /// <summary>
        /// The header text to be added.
        /// </summary>
        [LocalizedPluginDisplayName("plugin_display_name", typeof(AddHeader))]
        [LocalizedCategory("Main", typeof(AddHeader))]
        [LocalizedDisplayName("HeaderText", typeof(AddHeader))]
        [LocalizedDescription("Description_HeaderText", typeof(AddHeader))]
        [RequiredArgument]
        public InArgument<System.String> HeaderText { get; set; }

        public AddHeader()
        {
            // The DisplayName is assembled once, in the constructor, from the plugin-name and
            // activity-name resources separated by a colon.
            DisplayName = Plgn_OpenOfficeWriter_Object.Properties.Resources.plugin_display_name + ":" + Plgn_OpenOfficeWriter_Object.Properties.Resources.ActivityDisplayName_AddHeader;
        }

        protected override System.Boolean Execute(CodeActivityContext context)
        {
            // Both required inputs are read from the current context and forwarded in this order.
            // Nothing is checked or caught, so a null string is passed through and any exception
            // faults the activity.
            return Plgn_OpenOfficeWriter.add_header(Path.Get(context), HeaderText.Get(context));
        }
    }
}
