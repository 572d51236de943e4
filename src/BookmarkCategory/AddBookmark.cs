/*
 * Three workflow activities work with bookmarks. Each one adapts arguments: during Execute it
 * reads its bound inputs from the CodeActivityContext and passes them, in declaration order, to
 * the matching static method on Plgn_OpenOfficeWriter. That method's return value becomes the
 * activity's Result. None of the activities keeps state between runs, since every value comes from
 * the context of the current execution. The MEF export lets a host that imports Activity discover
 * each class, and the localized attributes look up captions and descriptions in the Resources
 * class by key.
 */
using System.Activities;
using System.ComponentModel;
using System.ComponentModel.Composition;
using Plgn_OpenOfficeWriter_Object.Work;
using XHEPluginsCommon.Attributes;
using Resources = Plgn_OpenOfficeWriter_Object.Properties.Resources;

namespace XHEActivity.Plgn.OpenOfficeWriterPlugin.BookmarkCategory
{
    /// <summary>
    /// Exported under the Activity contract rather than under its own type, so a MEF import of
    /// Activity finds this class. The category key groups it with the other bookmark activities.
    /// Keys passed through nameof are checked against Resources at compile time, but the literal
    /// "plugin_display_name" key is not.
    /// </summary>
    [Export(typeof(Activity))]
    [LocalizedPluginDisplayName("plugin_display_name", typeof(Resources))]
    [LocalizedCategory(nameof(Resources.ActivityCategory_Bookmark), typeof(Resources))]
    [LocalizedDisplayName(nameof(Resources.ActivityDisplayName_AddBookmark), typeof(Resources))]
    [LocalizedDescription(nameof(Resources.ActivityDescription_AddBookmark), typeof(Resources))]

    public sealed class AddBookmark : CodeActivity<bool>
    {
        /// <summary>
        /// RequiredArgument makes workflow validation report an error when this input is left
        /// unbound. Execute can therefore assume each input has an expression, though the value
        /// that expression yields may still be null or empty.
        /// </summary>
        [LocalizedPluginDisplayName("plugin_display_name", typeof(Resources))]
        [LocalizedCategory(nameof(Resources.Main), typeof(Resources))]
        [LocalizedDisplayName(nameof(Resources.Path), typeof(Resources))]
        [LocalizedDescription(nameof(Resources.Description_Path), typeof(Resources))]
        [RequiredArgument]
        public InArgument<string> Path { get; set; }

        /// <summary>
        /// Passed unchanged as the second argument of add_bookmark; the activity does not trim or
        /// check it.
        /// </summary>
        [LocalizedPluginDisplayName("plugin_display_name", typeof(Resources))]
        [LocalizedCategory(nameof(Resources.Main), typeof(Resources))]
        [LocalizedDisplayName(nameof(Resources.ParagraphStartWith), typeof(Resources))]
        [LocalizedDescription(nameof(Resources.Description_ParagraphStartWith), typeof(Resources))]
        [RequiredArgument]
        public InArgument<string> ParagraphStartWith { get; set; }

        [LocalizedPluginDisplayName("plugin_display_name", typeof(Resources))]
        [LocalizedCategory(nameof(Resources.Main), typeof(Resources))]
        [LocalizedDisplayName(nameof(Resources.BookmarkName), typeof(Resources))]
        [LocalizedDescription(nameof(Resources.Description_BookmarkName), typeof(Resources))]
        [RequiredArgument]
        public InArgument<string> BookmarkName { get; set; }

        [LocalizedPluginDisplayName("plugin_display_name", typeof(Resources))]
        [LocalizedCategory(nameof(Resources.Main), typeof(Resources))]
        [LocalizedDisplayName(nameof(Resources.BookmarkText), typeof(Resources))]
        [LocalizedDescription(nameof(Resources.Description_BookmarkText), typeof(Resources))]
        [RequiredArgument]
        public InArgument<string> BookmarkText { get; set; }

        /// <summary>
        /// The default DisplayName joins two resource strings with a colon. For example, a plugin
        /// caption "Writer" and an activity caption "Add bookmark" give "Writer:Add bookmark". The
        /// strings are read when each instance is created, so they reflect the resource culture in
        /// effect at that moment.
        /// </summary>
        public AddBookmark()
        {
            DisplayName = Resources.plugin_display_name + ":" + Resources.ActivityDisplayName_AddBookmark;
        }

        /// <summary>
        /// Arguments are read left to right and forwarded as they are. Whatever add_bookmark
        /// returns becomes Result, and any exception it throws is not caught here, so it faults the
        /// activity.
        /// </summary>
        protected override bool Execute(CodeActivityContext context)
        {
            return Plgn_OpenOfficeWriter.add_bookmark(Path.Get(context), ParagraphStartWith.Get(context), BookmarkName.Get(context), BookmarkText.Get(context));

        }
    }


    /// <summary>
    /// Follows the same export and resource pattern as AddBookmark but is typed
    /// CodeActivity&lt;string&gt;, so the workflow receives the text returned by get_bookmark in
    /// Result.
    /// </summary>
    [Export(typeof(Activity))]
    [LocalizedPluginDisplayName("plugin_display_name", typeof(Resources))]
    [LocalizedCategory(nameof(Resources.ActivityCategory_Bookmark), typeof(Resources))]
    [LocalizedDisplayName(nameof(Resources.ActivityDisplayName_GetBookmark), typeof(Resources))]
    [LocalizedDescription(nameof(Resources.ActivityDescription_GetBookmark), typeof(Resources))]
    public sealed class GetBookmark : CodeActivity<string>
    {
        [LocalizedPluginDisplayName("plugin_display_name", typeof(Resources))]
        [LocalizedCategory(nameof(Resources.Main), typeof(Resources))]
        [LocalizedDisplayName(nameof(Resources.Path), typeof(Resources))]
        [LocalizedDescription(nameof(Resources.Description_Path), typeof(Resources))]
        [RequiredArgument]
        public InArgument<string> Path { get; set; }

        [LocalizedPluginDisplayName("plugin_display_name", typeof(Resources))]
        [LocalizedCategory(nameof(Resources.Main), typeof(Resources))]
        [LocalizedDisplayName(nameof(Resources.BookmarkName), typeof(Resources))]
        [LocalizedDescription(nameof(Resources.Description_BookmarkName), typeof(Resources))]
        [RequiredArgument]
        public InArgument<string> BookmarkName { get; set; }

        public GetBookmark()
        {
            DisplayName = Resources.plugin_display_name + ":" + Resources.ActivityDisplayName_GetBookmark;
        }

        /// <summary>
        /// Needs only the document path and the bookmark name; the string from get_bookmark goes
        /// straight to Result, null included if that is what comes back.
        /// </summary>
        protected override string Execute(CodeActivityContext context)
        {
            return Plgn_OpenOfficeWriter.get_bookmark(Path.Get(context), BookmarkName.Get(context));
        }
    }



    /// <summary>
    /// Unlike AddBookmark, this activity takes no paragraph selector: set_bookmark_text receives
    /// only the path, the bookmark name and the new text.
    /// </summary>
    [Export(typeof(Activity))]
    [LocalizedPluginDisplayName("plugin_display_name", typeof(Resources))]
    [LocalizedCategory(nameof(Resources.ActivityCategory_Bookmark), typeof(Resources))]
    [LocalizedDisplayName(nameof(Resources.ActivityDisplayName_SetBookmarkText), typeof(Resources))]
    [LocalizedDescription(nameof(Resources.ActivityDescription_SetBookmarkText), typeof(Resources))]
    public sealed class SetBookmarkText : CodeActivity<bool>
    {
        [LocalizedPluginDisplayName("plugin_display_name", typeof(Resources))]
        [LocalizedCategory(nameof(Resources.Main), typeof(Resources))]
        [LocalizedDisplayName(nameof(Resources.Path), typeof(Resources))]
        [LocalizedDescription(nameof(Resources.Description_Path), typeof(Resources))]
        [RequiredArgument]
        public InArgument<string> Path { get; set; }

        [LocalizedPluginDisplayName("plugin_display_name", typeof(Resources))]
        [LocalizedCategory(nameof(Resources.Main), typeof(Resources))]
        [LocalizedDisplayName(nameof(Resources.BookmarkName), typeof(Resources))]
        [LocalizedDescription(nameof(Resources.Description_BookmarkName), typeof(Resources))]
        [RequiredArgument]
        public InArgument<string> BookmarkName { get; set; }

        [LocalizedPluginDisplayName("plugin_display_name", typeof(Resources))]
        [LocalizedCategory(nameof(Resources.Main), typeof(Resources))]
        [LocalizedDisplayName(nameof(Resources.BookmarkText), typeof(Resources))]
        [LocalizedDescription(nameof(Resources.Description_BookmarkText), typeof(Resources))]
        [RequiredArgument]
        public InArgument<string> BookmarkText { get; set; }

        public SetBookmarkText()
        {
            DisplayName = Resources.plugin_display_name + ":" + Resources.ActivityDisplayName_SetBookmarkText;
        }

        /// <summary>
        /// Returns the bool from set_bookmark_text as Result. A false value is not turned into an
        /// exception, so callers must check Result themselves.
        /// </summary>
        protected override bool Execute(CodeActivityContext context)
        {
            return Plgn_OpenOfficeWriter.set_bookmark_text(Path.Get(context), BookmarkName.Get(context), BookmarkText.Get(context));
        }
    }
}
