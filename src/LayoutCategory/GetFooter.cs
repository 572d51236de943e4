/*
 * A workflow activity that reads a file path and returns the string produced by the static
 * get_footer call as its result. It is exported through MEF and labelled by localized attributes.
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
    /// Deriving from CodeActivity&lt;string&gt; makes the string returned by Execute the activity's
    /// Result.
    /// </summary>
    [Export(typeof(System.Activities.Activity))]
    [LocalizedPluginDisplayName("plugin_display_name", typeof(GetFooter))]
    [LocalizedCategory("ActivityCategory_Layout", typeof(GetFooter))]
    [LocalizedDisplayName("ActivityDisplayName_GetFooter", typeof(GetFooter))]
    [LocalizedDescription("ActivityDescription_GetFooter", typeof(GetFooter))]
    public sealed class GetFooter : CodeActivity<System.String>
    {

        [LocalizedPluginDisplayName("plugin_display_name", typeof(GetFooter))]
        [LocalizedCategory("Main", typeof(GetFooter))]
        [LocalizedDisplayName("Path", typeof(GetFooter))]
        [LocalizedDescription("Description_Path", typeof(GetFooter))]
        [RequiredArgument]
        public InArgument<System.String> Path { get; set; }

        public GetFooter()
        {
            DisplayName = Plgn_OpenOfficeWriter_Object.Properties.Resources.plugin_display_name + ":" + Plgn_OpenOfficeWriter_Object.Properties.Resources.ActivityDisplayName_GetFooter;
        }

        protected override System.String Execute(CodeActivityContext context)
        {
            // The required Path is read from the context and passed straight through. Whatever
            // get_footer returns, including null, becomes the Result, and any exception faults the
            // activity.
            return Plgn_OpenOfficeWriter.get_footer(Path.Get(context));
        }
    }
}
