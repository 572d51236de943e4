/*
 * A workflow activity that collects a path, a paragraph-start string, the link text and an Href,
 * then forwards them to the static add_hyperlink call. Its Boolean result is returned as the
 * activity's result. The MEF export makes the activity discoverable, and the resource-keyed
 * attributes describe it in the designer.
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
    /// The CodeActivity&lt;bool&gt; base means the Boolean from Execute is surfaced as Result. The
    /// Export attribute is what lets a MEF catalog load the type.
    /// </summary>
    [Export(typeof(System.Activities.Activity))]
    [LocalizedPluginDisplayName("plugin_display_name", typeof(AddHyperlink))]
    [LocalizedCategory("ActivityCategory_Layout", typeof(AddHyperlink))]
    [LocalizedDisplayName("ActivityDisplayName_AddHyperlink", typeof(AddHyperlink))]
    [LocalizedDescription("ActivityDescription_AddHyperlink", typeof(AddHyperlink))]
    public sealed class AddHyperlink : CodeActivity<System.Boolean>
    {

        [LocalizedPluginDisplayName("plugin_display_name", typeof(AddHyperlink))]
        [LocalizedCategory("Main", typeof(AddHyperlink))]
        [LocalizedDisplayName("Path", typeof(AddHyperlink))]
        [LocalizedDescription("Description_Path", typeof(AddHyperlink))]
        [RequiredArgument]
        public InArgument<System.String> Path { get; set; }

        /// <summary>
        /// This value is passed second, between Path and Text. It is sent on as a raw string with
        /// no trimming or checking, including when it is empty.
        /// </summary>
        [LocalizedPluginDisplayName("plugin_display_name", typeof(AddHyperlink))]
        [LocalizedCategory("Main", typeof(AddHyperlink))]
        [LocalizedDisplayName("ParagraphStartWith", typeof(AddHyperlink))]
        [LocalizedDescription("Description_ParagraphStartWith", typeof(AddHyperlink))]
        [RequiredArgument]
        public InArgument<System.String> ParagraphStartWith { get; set; }

        [LocalizedPluginDisplayName("plugin_display_name", typeof(AddHyperlink))]
        [LocalizedCategory("Main", typeof(AddHyperlink))]
        [LocalizedDisplayName("Text", typeof(AddHyperlink))]
        [LocalizedDescription("Description_Text", typeof(AddHyperlink))]
        [RequiredArgument]
        public InArgument<System.String> Text { get; set; }

        /// <summary>
        /// Href is the last argument to add_hyperlink. It is forwarded as given, with no URI
        /// parsing or validation in this class.
        /// </summary>
        [LocalizedPluginDisplayName("plugin_display_name", typeof(AddHyperlink))]
        [LocalizedCategory("Main", typeof(AddHyperlink))]
        [LocalizedDisplayName("Href", typeof(AddHyperlink))]
        [LocalizedDescription("Description_Href", typeof(AddHyperlink))]
        [RequiredArgument]
        public InArgument<System.String> Href { get; set; }

        public AddHyperlink()
        {
            // The caption is the plugin name and the activity name from resources, joined by a
            // colon.
            DisplayName = Plgn_OpenOfficeWriter_Object.Properties.Resources.plugin_display_name + ":" + Plgn_OpenOfficeWriter_Object.Properties.Resources.ActivityDisplayName_AddHyperlink;
        }

        protected override System.Boolean Execute(CodeActivityContext context)
        {
            // The four inputs are read left to right in the order add_hyperlink expects. Swapping
            // two arguments of the same string type would still compile, so the order here must
            // match that method's parameter order.
            return Plgn_OpenOfficeWriter.add_hyperlink(Path.Get(context), ParagraphStartWith.Get(context), Text.Get(context), Href.Get(context));
        }
    }
}
