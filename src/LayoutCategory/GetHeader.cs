/*
 * A workflow activity that reads a file path and returns the string from the static get_header
 * call as its result. It mirrors the footer reader, and MEF export plus localized attributes make
 * it available in the designer.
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
    /// As a CodeActivity&lt;string&gt;, this activity's Execute return value is published as Result
    /// for later workflow steps.
    /// </summary>
    [Export(typeof(System.Activities.Activity))]
    [LocalizedPluginDisplayName("plugin_display_name", typeof(GetHeader))]
    [LocalizedCategory("ActivityCategory_Layout", typeof(GetHeader))]
    [LocalizedDisplayName("ActivityDisplayName_GetHeader", typeof(GetHeader))]
    [LocalizedDescription("ActivityDescription_GetHeader", typeof(GetHeader))]
    public sealed class GetHeader : CodeActivity<System.String>
    {

        [LocalizedPluginDisplayName("plugin_display_name", typeof(GetHeader))]
        [LocalizedCategory("Main", typeof(GetHeader))]
        [LocalizedDisplayName("Path", typeof(GetHeader))]
        [LocalizedDescription("Description_Path", typeof(GetHeader))]
        [RequiredArgument]
        public InArgument<System.String> Path { get; set; }

        public GetHeader()
        {
            DisplayName = Plgn_OpenOfficeWriter_Object.Properties.Resources.plugin_display_name + ":" + Plgn_OpenOfficeWriter_Object.Properties.Resources.ActivityDisplayName_GetHeader;
        }

        protected override System.String Execute(CodeActivityContext context)
        {
            // Path is the only input and is forwarded unchanged. The string from get_header, null
            // included, is returned as is, and exceptions are not caught, so they fault the
            // activity.
            return Plgn_OpenOfficeWriter.get_header(Path.Get(context));
        }
    }
}
