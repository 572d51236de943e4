/*
 * Exposes a set of document commands as an MEF-exported plugin. The host calls RunCommand with a
 * command name and a NameValueCollection of text arguments, and a switch sends each name to the
 * static method of the same name on Plgn_OpenOfficeWriter. In each case the work runs on the
 * thread pool. File-path arguments are resolved through FileTools.GetFullPathFromScriptFolder,
 * using the FilePathAttribute that reflection reads from the target method's matching parameter.
 * The other arguments are converted from text with StringObjectConverter, and the typed result is
 * converted back to text. The Commands list names the twenty-one document commands that the switch
 * handles. The static _testContentItems array is initialized before any instance exists, so the
 * constructor can pass it to the base class together with the resource manager.
 */
using System; // Hỗ trợ các kiểu dữ liệu cơ bản (Console, String, Boolean, ...)
using System.Collections.Generic; // Hỗ trợ ICollection — kiểu dữ liệu danh sách lệnh
using System.ComponentModel.Composition; // Hỗ trợ MEF (Managed Extensibility Framework) - cho phép load plugin tự động
using System.IO; // Hỗ trợ đọc/ghi file, thư mục
using System.Linq; // Hỗ trợ truy vấn dữ liệu (LINQ)
using System.Reflection; // Hỗ trợ phản chiếu (Reflection) - dùng để lấy thông tin runtime
using System.Threading.Tasks; // Hỗ trợ lập trình bất đồng bộ (Task, async, await)
using System.Xml.Linq; // Hỗ trợ đọc/ghi file XML
using XHE.Plugin; // Namespace của dự án XHE - chứa PluginBase và các tools
using XHE.Plugin.Tools; // Chứa FileTools, IConnector...
using XHEPluginsCommon; // Namespace chứa PluginCommandInfo và các tiện ích chung
using XHEPluginsCommon.Attributes; // Namespace chứa FilePath, ParameterType attributes
using XHEPluginsCommon.ForTests; // Namespace chứa TestContentItemFactory
using System.Collections.Specialized; // Hỗ trợ NameValueCollection — kiểu dữ liệu tham số của lệnh
using Plgn_OpenOfficeWriter_Object.Work; // Namespace chứa class xử lý công việc chính: Plgn_OpenOfficeWriter

namespace Plgn_OpenOfficeWriter_Object
{
    // [PluginAttribute]: Đánh dấu class này là Plugin, để hệ thống nhận dạng
    // [Export(typeof(PluginBase))]: MEF (Managed Extensibility Framework) - Phát hiện và load class này như một plugin tự động khi hệ thống khởi động
    [PluginAttribute]
    [Export(typeof(PluginBase))]
    public class Plgn_OpenOfficeWriter_Object : PluginBase
    {
        // =====================================================================================================
        // Property
        //
        // ICollection<PluginCommandInfo>: Danh sách các lệnh của plugin
        //
        // Thuộc tính "Commands" của plugin
        // "Commands" là những lệnh mà plugin hỗ trợ
        // =====================================================================================================
        public override ICollection<PluginCommandInfo> Commands { get; } =
                new PluginCommandInfo[] {
                new PluginCommandInfo("get_document_text"),
                new PluginCommandInfo("replace_text"),
                new PluginCommandInfo("get_word_count"),
                new PluginCommandInfo("get_paragraph_count"),
                new PluginCommandInfo("add_header"),
                new PluginCommandInfo("get_header"),
                new PluginCommandInfo("add_footer"),
                new PluginCommandInfo("get_footer"),
                new PluginCommandInfo("add_field"),
                new PluginCommandInfo("add_section_column"),
                new PluginCommandInfo("add_hyperlink"),
                new PluginCommandInfo("add_number_list"),
                new PluginCommandInfo("add_bullet_list"),
                new PluginCommandInfo("add_bookmark"),
                new PluginCommandInfo("get_bookmark"),
                new PluginCommandInfo("set_bookmark_text"),
                new PluginCommandInfo("set_font_paragraph"),
                new PluginCommandInfo("set_alignment_paragraph"),
                new PluginCommandInfo("insert_table"),
                new PluginCommandInfo("insert_image"),
                new PluginCommandInfo("convert")
            };

        // Hàm khởi tạo (Constructor) của plugin
        // Gọi base() đến lớp cha PluginBase, truyền tài nguyên và nội dung kiểm thử mẫu
        public Plgn_OpenOfficeWriter_Object() :
            base(Properties.Resources.ResourceManager, _testContentItems)
        {
        }

        // Lấy tên đầy đủ của plugin để hiển thị
        public override String GetFullName(String language)
        {
            // Returns the same fixed display name for every language value. The language parameter
            // is never read, so a localized name would have to be chosen here.
            return "Plgn_OpenOfficeWriter";
        }

        // Cờ nội dung của plugin
        public override int PluginContentFlags => 9;

        // Thực thi lệnh của plugin
        // command: tên lệnh cần thực thi
        // args: tập hợp tham số dạng key-value truyền từ GUI hoặc script
        public override async Task<String> RunCommand(String command, NameValueCollection args)
        {
            // Kiểm tra tham số không null
            if (command == null)
            {
                // Both null checks run before dispatch. In C#, a null string in a switch on string
                // labels falls to default, so without this check a null command would quietly
                // return "command not found" instead of failing.
                throw new ArgumentNullException(nameof(command));
            }

            // A null collection is rejected because every case indexes it. A missing key inside a
            // non-null collection is a different case: the NameValueCollection indexer returns
            // null for it, and that null flows on to the converters and the path resolver instead
            // of being caught here.
            if (args == null)
            {
                // Throwing before any Task.Run starts means a bad call fails synchronously within
                // the awaited RunCommand, before any document work begins.
                throw new ArgumentNullException(nameof(args));
            }

            // Switch-case dựa theo command để xử lý từng lệnh
            switch (command)
            {
                // InitTest is handled by the switch although it is not one of the Commands
                // entries, so it is reached only by a caller that uses this exact, case-sensitive
                // name.
                case "InitTest": // Lệnh kiểm tra plugin
                    // Awaited, so an exception from the test setup reaches the caller of
                    // RunCommand before the empty string can be returned.
                    await InitTest();
                    // An empty string is the only result InitTest reports; nothing from the test
                    // run itself is passed back.
                    return "";
                // Takes only the path argument. It is resolved and passed to get_document_text,
                // and the string result goes back through convert_to_string<string> so the host
                // always receives text.
                case "get_document_text":
                {
                    // Task.Run with an async lambda unwraps to a task of the lambda's result, so
                    // the continuation sees the document method's return value directly.
                    // ContinueWith reads x.Result, which rethrows a failure wrapped in
                    // AggregateException, and that exception surfaces from the outer await.
                    return await Task.Run(async () =>
                    {
                        // Kiểm tra path file argument
                        string path = args["path"];
                        // Four spellings are matched case-sensitively as meaning no path. For
                        // example, "None" or "NULL" becomes null before resolution, while "none"
                        // or "Null" is passed through as a literal path. A missing key already
                        // yields null, which matches none of the four, so null is passed either
                        // way.
                        bool isArgPathEmpty = path == "null" || path == "null!" || path == "NULL" || path == "None";
                        
                        // Gọi plugin method để lấy document text
                        return Plgn_OpenOfficeWriter.get_document_text(
                            StringObjectConverter.convert_from_string<string>(
                                await FileTools.GetFullPathFromScriptFolder(
                                    isArgPathEmpty ? null : args["path"],
                                    _Connector,
                                    typeof(Plgn_OpenOfficeWriter).GetMethod("get_document_text").GetParameters()
                                        .Where(x => x.Name.Equals("path")).First().GetCustomAttribute<FilePathAttribute>()
                                )
                            )
                        );
                    }).ContinueWith((x) => { return StringObjectConverter.convert_to_string<string>(x.Result); });
                }
                // Takes path, find_text and new_text. Only path goes through the sentinel check
                // and the resolver; find_text and new_text reach replace_text as converted text,
                // and the bool result is turned back into text.
                case "replace_text":
                {
                    // The FilePathAttribute given to the resolver is read by reflection on every
                    // call. GetMethod throws if the name is overloaded, First throws if no
                    // parameter is named path, and GetCustomAttribute returns null when the
                    // parameter carries no attribute.
                    return await Task.Run(async () =>
                    {
                        // Kiểm tra path file argument
                        string path = args["path"];
                        // The local path serves only this test. The call below reads args["path"]
                        // again, which returns the same value because the collection is not
                        // changed between the two reads.
                        bool isArgPathEmpty = path == "null" || path == "null!" || path == "NULL" || path == "None";
                        
                        // Gọi plugin method để thay thế text
                        return Plgn_OpenOfficeWriter.replace_text(
                            StringObjectConverter.convert_from_string<string>(
                                await FileTools.GetFullPathFromScriptFolder(
                                    isArgPathEmpty ? null : args["path"],
                                    _Connector,
                                    typeof(Plgn_OpenOfficeWriter).GetMethod("replace_text").GetParameters()
                                        .Where(x => x.Name.Equals("path")).First().GetCustomAttribute<FilePathAttribute>()
                                )
                            ),
                            StringObjectConverter.convert_from_string<string>(
                                args["find_text"]
                            ),
                            StringObjectConverter.convert_from_string<string>(
                                args["new_text"]
                            )
                        );
                    }).ContinueWith((x) => { return StringObjectConverter.convert_to_string<bool>(x.Result); });
                }
                // Takes only path. get_word_count returns an int, so the continuation uses
                // convert_to_string<int> to turn the count into text for the host.
                case "get_word_count":
                {
                    // The work runs on a thread-pool thread, so the awaiting caller is not held
                    // while the document is processed. The path resolver is awaited inside the
                    // lambda, before the synchronous document call.
                    return await Task.Run(async () =>
                    {
                        // Kiểm tra path file argument
                        string path = args["path"];
                        // Same sentinel rule. For example, "null!" with the exclamation mark
                        // counts as no path, but "NULL!" does not, and is sent to the resolver as
                        // written.
                        bool isArgPathEmpty = path == "null" || path == "null!" || path == "NULL" || path == "None";
                        
                        // Gọi plugin method để lấy word count
                        return Plgn_OpenOfficeWriter.get_word_count(
                            StringObjectConverter.convert_from_string<string>(
                                await FileTools.GetFullPathFromScriptFolder(
                                    isArgPathEmpty ? null : args["path"],
                                    _Connector,
                                    typeof(Plgn_OpenOfficeWriter).GetMethod("get_word_count").GetParameters()
                                        .Where(x => x.Name.Equals("path")).First().GetCustomAttribute<FilePathAttribute>()
                                )
                            )
                        );
                    }).ContinueWith((x) => { return StringObjectConverter.convert_to_string<int>(x.Result); });
                }
                // Takes only path. get_paragraph_count returns an int, which is converted back to
                // text the same way as the word count.
                case "get_paragraph_count":
                {
                    // The continuation runs after the lambda's task finishes, whether it succeeded
                    // or failed, and the failure case only shows up when x.Result is read.
                    return await Task.Run(async () =>
                    {
                        // Kiểm tra path file argument
                        string path = args["path"];
                        // The sentinel check covers only the path key; no other argument of this
                        // command is tested for these spellings.
                        bool isArgPathEmpty = path == "null" || path == "null!" || path == "NULL" || path == "None";
                        
                        // Gọi plugin method để lấy paragraph count
                        return Plgn_OpenOfficeWriter.get_paragraph_count(
                            StringObjectConverter.convert_from_string<string>(
                                await FileTools.GetFullPathFromScriptFolder(
                                    isArgPathEmpty ? null : args["path"],
                                    _Connector,
                                    typeof(Plgn_OpenOfficeWriter).GetMethod("get_paragraph_count").GetParameters()
                                        .Where(x => x.Name.Equals("path")).First().GetCustomAttribute<FilePathAttribute>()
                                )
                            )
                        );
                    }).ContinueWith((x) => { return StringObjectConverter.convert_to_string<int>(x.Result); });
                }
                // Takes path and header_text and returns the bool from add_header as text.
                // Arguments are evaluated left to right, so the path is resolved and awaited
                // before header_text is read.
                case "add_header":
                {
                    // Each command repeats this same pipeline: resolve the path, convert the other
                    // arguments, call the static method, then stringify the result. A change to
                    // the pattern must be made in every case to keep them alike.
                    return await Task.Run(async () =>
                    {
                        // Kiểm tra path file argument
                        string path = args["path"];
                        // header_text is not checked for sentinels, so a header text of "None" is
                        // written as the literal word.
                        bool isArgPathEmpty = path == "null" || path == "null!" || path == "NULL" || path == "None";
                        
                        // Gọi plugin method để thêm header
                        return Plgn_OpenOfficeWriter.add_header(
                            StringObjectConverter.convert_from_string<string>(
                                await FileTools.GetFullPathFromScriptFolder(
                                    isArgPathEmpty ? null : args["path"],
                                    _Connector,
                                    typeof(Plgn_OpenOfficeWriter).GetMethod("add_header").GetParameters()
                                        .Where(x => x.Name.Equals("path")).First().GetCustomAttribute<FilePathAttribute>()
                                )
                            ),
                            StringObjectConverter.convert_from_string<string>(
                                args["header_text"]
                            )
                        );
                    }).ContinueWith((x) => { return StringObjectConverter.convert_to_string<bool>(x.Result); });
                }
                // Takes only path and returns the string from get_header through
                // convert_to_string<string>.
                case "get_header":
                {
                    // Reflection looks up get_header by name here, so renaming that method or its
                    // path parameter breaks this case at runtime, not at compile time.
                    return await Task.Run(async () =>
                    {
                        // Kiểm tra path file argument
                        string path = args["path"];
                        // With a missing path key, null is handed to the resolver with the
                        // attribute from get_header's path parameter; the outcome then depends on
                        // the resolver.
                        bool isArgPathEmpty = path == "null" || path == "null!" || path == "NULL" || path == "None";
                        
                        // Gọi plugin method để lấy header
                        return Plgn_OpenOfficeWriter.get_header(
                            StringObjectConverter.convert_from_string<string>(
                                await FileTools.GetFullPathFromScriptFolder(
                                    isArgPathEmpty ? null : args["path"],
                                    _Connector,
                                    typeof(Plgn_OpenOfficeWriter).GetMethod("get_header").GetParameters()
                                        .Where(x => x.Name.Equals("path")).First().GetCustomAttribute<FilePathAttribute>()
                                )
                            )
                        );
                    }).ContinueWith((x) => { return StringObjectConverter.convert_to_string<string>(x.Result); });
                }
                // Takes path and footer_text, mirroring add_header, and returns the bool result as
                // text.
                case "add_footer":
                {
                    // The string passed to GetMethod must match add_footer exactly, since a wrong
                    // name makes GetMethod return null and the chained GetParameters call then
                    // throws.
                    return await Task.Run(async () =>
                    {
                        // Kiểm tra path file argument
                        string path = args["path"];
                        // The sentinel spellings are compared exactly, so surrounding spaces, as
                        // in " None", stop the match and the value is passed on as a path.
                        bool isArgPathEmpty = path == "null" || path == "null!" || path == "NULL" || path == "None";
                        
                        // Gọi plugin method để thêm footer
                        return Plgn_OpenOfficeWriter.add_footer(
                            StringObjectConverter.convert_from_string<string>(
                                await FileTools.GetFullPathFromScriptFolder(
                                    isArgPathEmpty ? null : args["path"],
                                    _Connector,
                                    typeof(Plgn_OpenOfficeWriter).GetMethod("add_footer").GetParameters()
                                        .Where(x => x.Name.Equals("path")).First().GetCustomAttribute<FilePathAttribute>()
                                )
                            ),
                            StringObjectConverter.convert_from_string<string>(
                                args["footer_text"]
                            )
                        );
                    }).ContinueWith((x) => { return StringObjectConverter.convert_to_string<bool>(x.Result); });
                }
                // Takes only path and returns get_footer's string result as text, mirroring
                // get_header.
                case "get_footer":
                {
                    // Any exception from the resolver or get_footer reaches the host wrapped in
                    // AggregateException, because the continuation reads x.Result.
                    return await Task.Run(async () =>
                    {
                        // Kiểm tra path file argument
                        string path = args["path"];
                        // An empty string is not among the sentinels, so a blank path is passed to
                        // the resolver as an empty string, not as null.
                        bool isArgPathEmpty = path == "null" || path == "null!" || path == "NULL" || path == "None";
                        
                        // Gọi plugin method để lấy footer
                        return Plgn_OpenOfficeWriter.get_footer(
                            StringObjectConverter.convert_from_string<string>(
                                await FileTools.GetFullPathFromScriptFolder(
                                    isArgPathEmpty ? null : args["path"],
                                    _Connector,
                                    typeof(Plgn_OpenOfficeWriter).GetMethod("get_footer").GetParameters()
                                        .Where(x => x.Name.Equals("path")).First().GetCustomAttribute<FilePathAttribute>()
                                )
                            )
                        );
                    }).ContinueWith((x) => { return StringObjectConverter.convert_to_string<string>(x.Result); });
                }
                // Takes path, paragraph_start_with, field_text and field_type, all passed on as
                // strings, and returns a bool. paragraph_start_with is the text that add_field
                // receives for choosing the paragraph.
                case "add_field":
                {
                    // The three text arguments are converted only after the path has been
                    // resolved, because each one is a later argument in the same call expression.
                    return await Task.Run(async () =>
                    {
                        // Kiểm tra path file argument
                        string path = args["path"];
                        // A missing field_type key reaches add_field as the result of converting
                        // null, since only path is tested here.
                        bool isArgPathEmpty = path == "null" || path == "null!" || path == "NULL" || path == "None";
                        
                        // Gọi plugin method để thêm field
                        return Plgn_OpenOfficeWriter.add_field(
                            StringObjectConverter.convert_from_string<string>(
                                await FileTools.GetFullPathFromScriptFolder(
                                    isArgPathEmpty ? null : args["path"],
                                    _Connector,
                                    typeof(Plgn_OpenOfficeWriter).GetMethod("add_field").GetParameters()
                                        .Where(x => x.Name.Equals("path")).First().GetCustomAttribute<FilePathAttribute>()
                                )
                            ),
                            StringObjectConverter.convert_from_string<string>(
                                args["paragraph_start_with"]
                            ),
                            StringObjectConverter.convert_from_string<string>(
                                args["field_text"]
                            ),
                            StringObjectConverter.convert_from_string<string>(
                                args["field_type"]
                            )
                        );
                    }).ContinueWith((x) => { return StringObjectConverter.convert_to_string<bool>(x.Result); });
                }
                // columns_count is the one argument converted to int; left_space, right_space and
                // list_content stay strings, so spacing values arrive as text such as "1cm" and
                // are not parsed here.
                case "add_section_column":
                {
                    // Converting columns_count happens inside the lambda, so a conversion failure
                    // faults the task and surfaces through x.Result, not as a synchronous throw
                    // from RunCommand.
                    return await Task.Run(async () =>
                    {
                        // Kiểm tra path file argument
                        string path = args["path"];
                        // The sentinel test guards path only; a columns_count of "None" goes
                        // straight to the int conversion.
                        bool isArgPathEmpty = path == "null" || path == "null!" || path == "NULL" || path == "None";
                        
                        // Gọi plugin method để thêm section column
                        return Plgn_OpenOfficeWriter.add_section_column(
                            StringObjectConverter.convert_from_string<string>(
                                await FileTools.GetFullPathFromScriptFolder(
                                    isArgPathEmpty ? null : args["path"],
                                    _Connector,
                                    typeof(Plgn_OpenOfficeWriter).GetMethod("add_section_column").GetParameters()
                                        .Where(x => x.Name.Equals("path")).First().GetCustomAttribute<FilePathAttribute>()
                                )
                            ),
                            StringObjectConverter.convert_from_string<int>(
                                args["columns_count"]
                            ),
                            StringObjectConverter.convert_from_string<string>(
                                args["left_space"]
                            ),
                            StringObjectConverter.convert_from_string<string>(
                                args["right_space"]
                            ),
                            StringObjectConverter.convert_from_string<string>(
                                args["list_content"]
                            )
                        );
                    }).ContinueWith((x) => { return StringObjectConverter.convert_to_string<bool>(x.Result); });
                }
                // Takes path, paragraph_start_with, text and href, passes all of them as strings,
                // and returns the bool from add_hyperlink as text.
                case "add_hyperlink":
                {
                    // href does not go through the path resolver, so a link value reaches
                    // add_hyperlink exactly as the converter returns it.
                    return await Task.Run(async () =>
                    {
                        // Kiểm tra path file argument
                        string path = args["path"];
                        // The path is the document to edit. With no path key at all, the resolver
                        // receives null together with add_hyperlink's path attribute.
                        bool isArgPathEmpty = path == "null" || path == "null!" || path == "NULL" || path == "None";
                        
                        // Gọi plugin method để thêm hyperlink
                        return Plgn_OpenOfficeWriter.add_hyperlink(
                            StringObjectConverter.convert_from_string<string>(
                                await FileTools.GetFullPathFromScriptFolder(
                                    isArgPathEmpty ? null : args["path"],
                                    _Connector,
                                    typeof(Plgn_OpenOfficeWriter).GetMethod("add_hyperlink").GetParameters()
                                        .Where(x => x.Name.Equals("path")).First().GetCustomAttribute<FilePathAttribute>()
                                )
                            ),
                            StringObjectConverter.convert_from_string<string>(
                                args["paragraph_start_with"]
                            ),
                            StringObjectConverter.convert_from_string<string>(
                                args["text"]
                            ),
                            StringObjectConverter.convert_from_string<string>(
                                args["href"]
                            )
                        );
                    }).ContinueWith((x) => { return StringObjectConverter.convert_to_string<bool>(x.Result); });
                }
                // Takes path plus five list settings: list_content, suffix_character,
                // number_format, start_indent and minimum_label_width. All five are passed as
                // strings in that order, which must match the parameter order of add_number_list.
                case "add_number_list":
                {
                    // The five settings are passed positionally, so reordering these expressions
                    // would pass values to the wrong parameters without any compile error, because
                    // all are strings.
                    return await Task.Run(async () =>
                    {
                        // Kiểm tra path file argument
                        string path = args["path"];
                        // Only path is tested for sentinels; for example, a suffix_character of
                        // "None" is passed on unchanged.
                        bool isArgPathEmpty = path == "null" || path == "null!" || path == "NULL" || path == "None";
                        
                        // Gọi plugin method để thêm number list
                        return Plgn_OpenOfficeWriter.add_number_list(
                            StringObjectConverter.convert_from_string<string>(
                                await FileTools.GetFullPathFromScriptFolder(
                                    isArgPathEmpty ? null : args["path"],
                                    _Connector,
                                    typeof(Plgn_OpenOfficeWriter).GetMethod("add_number_list").GetParameters()
                                        .Where(x => x.Name.Equals("path")).First().GetCustomAttribute<FilePathAttribute>()
                                )
                            ),
                            StringObjectConverter.convert_from_string<string>(
                                args["list_content"]
                            ),
                            StringObjectConverter.convert_from_string<string>(
                                args["suffix_character"]
                            ),
                            StringObjectConverter.convert_from_string<string>(
                                args["number_format"]
                            ),
                            StringObjectConverter.convert_from_string<string>(
                                args["start_indent"]
                            ),
                            StringObjectConverter.convert_from_string<string>(
                                args["minimum_label_width"]
                            )
                        );
                    }).ContinueWith((x) => { return StringObjectConverter.convert_to_string<bool>(x.Result); });
                }
                // Same shape as add_number_list, except that bullet_character takes the place of
                // number_format in the third setting position.
                case "add_bullet_list":
                {
                    // Because both list cases pass five string settings, copying code between them
                    // needs care to swap number_format for bullet_character.
                    return await Task.Run(async () =>
                    {
                        // Kiểm tra path file argument
                        string path = args["path"];
                        // The sentinel result decides only whether the resolver gets the raw path
                        // text or null.
                        bool isArgPathEmpty = path == "null" || path == "null!" || path == "NULL" || path == "None";
                        
                        // Gọi plugin method để thêm bullet list
                        return Plgn_OpenOfficeWriter.add_bullet_list(
                            StringObjectConverter.convert_from_string<string>(
                                await FileTools.GetFullPathFromScriptFolder(
                                    isArgPathEmpty ? null : args["path"],
                                    _Connector,
                                    typeof(Plgn_OpenOfficeWriter).GetMethod("add_bullet_list").GetParameters()
                                        .Where(x => x.Name.Equals("path")).First().GetCustomAttribute<FilePathAttribute>()
                                )
                            ),
                            StringObjectConverter.convert_from_string<string>(
                                args["list_content"]
                            ),
                            StringObjectConverter.convert_from_string<string>(
                                args["suffix_character"]
                            ),
                            StringObjectConverter.convert_from_string<string>(
                                args["bullet_character"]
                            ),
                            StringObjectConverter.convert_from_string<string>(
                                args["start_indent"]
                            ),
                            StringObjectConverter.convert_from_string<string>(
                                args["minimum_label_width"]
                            )
                        );
                    }).ContinueWith((x) => { return StringObjectConverter.convert_to_string<bool>(x.Result); });
                }
                // Takes path, paragraph_start_with, bookmark_name and bookmark_text and returns
                // the bool from add_bookmark as text.
                case "add_bookmark":
                {
                    // bookmark_name is passed as given. Matching it against an existing bookmark
                    // is left to add_bookmark; nothing here checks for duplicates.
                    return await Task.Run(async () =>
                    {
                        // Kiểm tra path file argument
                        string path = args["path"];
                        // The resolved path identifies the document that receives the bookmark.
                        bool isArgPathEmpty = path == "null" || path == "null!" || path == "NULL" || path == "None";
                        
                        // Gọi plugin method để thêm bookmark
                        return Plgn_OpenOfficeWriter.add_bookmark(
                            StringObjectConverter.convert_from_string<string>(
                                await FileTools.GetFullPathFromScriptFolder(
                                    isArgPathEmpty ? null : args["path"],
                                    _Connector,
                                    typeof(Plgn_OpenOfficeWriter).GetMethod("add_bookmark").GetParameters()
                                        .Where(x => x.Name.Equals("path")).First().GetCustomAttribute<FilePathAttribute>()
                                )
                            ),
                            StringObjectConverter.convert_from_string<string>(
                                args["paragraph_start_with"]
                            ),
                            StringObjectConverter.convert_from_string<string>(
                                args["bookmark_name"]
                            ),
                            StringObjectConverter.convert_from_string<string>(
                                args["bookmark_text"]
                            )
                        );
                    }).ContinueWith((x) => { return StringObjectConverter.convert_to_string<bool>(x.Result); });
                }
                // Takes path and bookmark_name and returns the string from get_bookmark through
                // convert_to_string<string>.
                case "get_bookmark":
                {
                    // The lookup result is converted with the string converter, so whatever
                    // get_bookmark returns for an unknown name is passed through as text.
                    return await Task.Run(async () =>
                    {
                        // Kiểm tra path file argument
                        string path = args["path"];
                        // A path of "NULL" resolves exactly as if the key were missing.
                        bool isArgPathEmpty = path == "null" || path == "null!" || path == "NULL" || path == "None";
                        
                        // Gọi plugin method để lấy bookmark
                        return Plgn_OpenOfficeWriter.get_bookmark(
                            StringObjectConverter.convert_from_string<string>(
                                await FileTools.GetFullPathFromScriptFolder(
                                    isArgPathEmpty ? null : args["path"],
                                    _Connector,
                                    typeof(Plgn_OpenOfficeWriter).GetMethod("get_bookmark").GetParameters()
                                        .Where(x => x.Name.Equals("path")).First().GetCustomAttribute<FilePathAttribute>()
                                )
                            ),
                            StringObjectConverter.convert_from_string<string>(
                                args["bookmark_name"]
                            )
                        );
                    }).ContinueWith((x) => { return StringObjectConverter.convert_to_string<string>(x.Result); });
                }
                // Takes path, bookmark_name and bookmark_text and returns a bool. It pairs with
                // get_bookmark, which reads back the text set here.
                case "set_bookmark_text":
                {
                    // Name and text are converted after the path is resolved and are passed in
                    // that order.
                    return await Task.Run(async () =>
                    {
                        // Kiểm tra path file argument
                        string path = args["path"];
                        // Only the document path is checked for sentinels; the bookmark text may
                        // legitimately be "None".
                        bool isArgPathEmpty = path == "null" || path == "null!" || path == "NULL" || path == "None";
                        
                        // Gọi plugin method để set bookmark text
                        return Plgn_OpenOfficeWriter.set_bookmark_text(
                            StringObjectConverter.convert_from_string<string>(
                                await FileTools.GetFullPathFromScriptFolder(
                                    isArgPathEmpty ? null : args["path"],
                                    _Connector,
                                    typeof(Plgn_OpenOfficeWriter).GetMethod("set_bookmark_text").GetParameters()
                                        .Where(x => x.Name.Equals("path")).First().GetCustomAttribute<FilePathAttribute>()
                                )
                            ),
                            StringObjectConverter.convert_from_string<string>(
                                args["bookmark_name"]
                            ),
                            StringObjectConverter.convert_from_string<string>(
                                args["bookmark_text"]
                            )
                        );
                    }).ContinueWith((x) => { return StringObjectConverter.convert_to_string<bool>(x.Result); });
                }
                // Takes path, paragraph_start_with and five font settings: font_name, font_family,
                // font_size, font_weight and font_style. All are passed as strings, so a size such
                // as "12" is not parsed here.
                case "set_font_paragraph":
                {
                    // Seven positional string arguments go to set_font_paragraph, so their order
                    // here must match that method's parameters.
                    return await Task.Run(async () =>
                    {
                        // Kiểm tra path file argument
                        string path = args["path"];
                        // The sentinel spellings apply to path alone; font values are forwarded
                        // untouched apart from string conversion.
                        bool isArgPathEmpty = path == "null" || path == "null!" || path == "NULL" || path == "None";
                        
                        // Gọi plugin method để set font paragraph
                        return Plgn_OpenOfficeWriter.set_font_paragraph(
                            StringObjectConverter.convert_from_string<string>(
                                await FileTools.GetFullPathFromScriptFolder(
                                    isArgPathEmpty ? null : args["path"],
                                    _Connector,
                                    typeof(Plgn_OpenOfficeWriter).GetMethod("set_font_paragraph").GetParameters()
                                        .Where(x => x.Name.Equals("path")).First().GetCustomAttribute<FilePathAttribute>()
                                )
                            ),
                            StringObjectConverter.convert_from_string<string>(
                                args["paragraph_start_with"]
                            ),
                            StringObjectConverter.convert_from_string<string>(
                                args["font_name"]
                            ),
                            StringObjectConverter.convert_from_string<string>(
                                args["font_family"]
                            ),
                            StringObjectConverter.convert_from_string<string>(
                                args["font_size"]
                            ),
                            StringObjectConverter.convert_from_string<string>(
                                args["font_weight"]
                            ),
                            StringObjectConverter.convert_from_string<string>(
                                args["font_style"]
                            )
                        );
                    }).ContinueWith((x) => { return StringObjectConverter.convert_to_string<bool>(x.Result); });
                }
                // Takes path, paragraph_start_with and text_alignment, all as strings, and returns
                // a bool. Validating text_alignment is left to set_alignment_paragraph.
                case "set_alignment_paragraph":
                {
                    // Follows the same resolve, call and stringify order as the other paragraph
                    // commands.
                    return await Task.Run(async () =>
                    {
                        // Kiểm tra path file argument
                        string path = args["path"];
                        // The paragraph is selected by paragraph_start_with; this line only
                        // decides whether the document path is null.
                        bool isArgPathEmpty = path == "null" || path == "null!" || path == "NULL" || path == "None";
                        
                        // Gọi plugin method để set alignment paragraph
                        return Plgn_OpenOfficeWriter.set_alignment_paragraph(
                            StringObjectConverter.convert_from_string<string>(
                                await FileTools.GetFullPathFromScriptFolder(
                                    isArgPathEmpty ? null : args["path"],
                                    _Connector,
                                    typeof(Plgn_OpenOfficeWriter).GetMethod("set_alignment_paragraph").GetParameters()
                                        .Where(x => x.Name.Equals("path")).First().GetCustomAttribute<FilePathAttribute>()
                                )
                            ),
                            StringObjectConverter.convert_from_string<string>(
                                args["paragraph_start_with"]
                            ),
                            StringObjectConverter.convert_from_string<string>(
                                args["text_alignment"]
                            )
                        );
                    }).ContinueWith((x) => { return StringObjectConverter.convert_to_string<bool>(x.Result); });
                }
                // row_count and col_count are converted to int, and table_description stays a
                // string. The result is the bool from insert_table, returned as text.
                case "insert_table":
                {
                    // Both counts are converted inside the lambda, so a count that cannot be
                    // converted faults the task and is rethrown when the continuation reads
                    // x.Result.
                    return await Task.Run(async () =>
                    {
                        // Kiểm tra path file argument
                        string path = args["path"];
                        // Sentinel handling is the same as in the other cases; the counts are
                        // never compared with the sentinel spellings.
                        bool isArgPathEmpty = path == "null" || path == "null!" || path == "NULL" || path == "None";
                        
                        // Gọi plugin method để insert table
                        return Plgn_OpenOfficeWriter.insert_table(
                            StringObjectConverter.convert_from_string<string>(
                                await FileTools.GetFullPathFromScriptFolder(
                                    isArgPathEmpty ? null : args["path"],
                                    _Connector,
                                    typeof(Plgn_OpenOfficeWriter).GetMethod("insert_table").GetParameters()
                                        .Where(x => x.Name.Equals("path")).First().GetCustomAttribute<FilePathAttribute>()
                                )
                            ),
                            StringObjectConverter.convert_from_string<int>(
                                args["row_count"]
                            ),
                            StringObjectConverter.convert_from_string<int>(
                                args["col_count"]
                            ),
                            StringObjectConverter.convert_from_string<string>(
                                args["table_description"]
                            )
                        );
                    }).ContinueWith((x) => { return StringObjectConverter.convert_to_string<bool>(x.Result); });
                }
                // Resolves two file paths, the document and the image, before calling
                // insert_image. This case uses short locals in place of the isArgPathEmpty
                // pattern.
                case "insert_image":
                {
                    // The two paths are resolved one after the other, each awaited, so the image
                    // path is resolved only after the document path succeeds.
                    return await Task.Run(async () =>
                    {
                        // The sentinel test indexes args["path"] four times inline; the result
                        // goes to the resolver with the attribute from insert_image's path
                        // parameter.
                        string p = StringObjectConverter.convert_from_string<string>
                            (await FileTools.GetFullPathFromScriptFolder(
                                (args["path"] == "null" || args["path"] == "null!" || args["path"] == "NULL" || args["path"] == "None")
                                    ? null : args["path"], _Connector,
                                typeof(Plgn_OpenOfficeWriter).GetMethod("insert_image").GetParameters()
                                    .Where(x => x.Name.Equals("path")).First().GetCustomAttribute<FilePathAttribute>()));
                        // image_path gets its own sentinel check and the FilePathAttribute of
                        // insert_image's image_path parameter, so each path is resolved with the
                        // attribute of its own parameter.
                        string ip = StringObjectConverter.convert_from_string<string>
                            (await FileTools.GetFullPathFromScriptFolder(
                                (args["image_path"] == "null" || args["image_path"] == "null!" || args["image_path"] == "NULL" || args["image_path"] == "None")
                                    ? null : args["image_path"], _Connector,
                                typeof(Plgn_OpenOfficeWriter).GetMethod("insert_image").GetParameters()
                                    .Where(x => x.Name.Equals("image_path")).First().GetCustomAttribute<FilePathAttribute>()));
                        // image_width and image_height are passed as text without parsing, after
                        // both resolved paths, in insert_image's parameter order.
                        return Plgn_OpenOfficeWriter.insert_image(p, ip,
                            StringObjectConverter.convert_from_string<string>(args["image_width"]),
                            StringObjectConverter.convert_from_string<string>(args["image_height"]));
                    }).ContinueWith((x) => { return StringObjectConverter.convert_to_string<bool>(x.Result); });
                }
                // Resolves a source path and an output path, then calls convert with them and
                // swriter_path, and returns the bool result as text.
                case "convert":
                {
                    // As in insert_image, the two resolutions run in sequence inside one
                    // thread-pool task.
                    return await Task.Run(async () =>
                    {
                        // The source document path uses the attribute from convert's path
                        // parameter and the same four sentinel spellings.
                        string p = StringObjectConverter.convert_from_string<string>
                            (await FileTools.GetFullPathFromScriptFolder(
                                (args["path"] == "null" || args["path"] == "null!" || args["path"] == "NULL" || args["path"] == "None")
                                    ? null : args["path"], _Connector,
                                typeof(Plgn_OpenOfficeWriter).GetMethod("convert").GetParameters()
                                    .Where(x => x.Name.Equals("path")).First().GetCustomAttribute<FilePathAttribute>()));
                        // output_path is checked and resolved separately with its own parameter's
                        // attribute, so "None" here gives null for the output even when the source
                        // path is real.
                        string op = StringObjectConverter.convert_from_string<string>
                            (await FileTools.GetFullPathFromScriptFolder(
                                (args["output_path"] == "null" || args["output_path"] == "null!" || args["output_path"] == "NULL" || args["output_path"] == "None")
                                    ? null : args["output_path"], _Connector,
                                typeof(Plgn_OpenOfficeWriter).GetMethod("convert").GetParameters()
                                    .Where(x => x.Name.Equals("output_path")).First().GetCustomAttribute<FilePathAttribute>()));
                        // swriter_path skips both the sentinel check and the resolver, so it
                        // reaches convert exactly as the string converter returns it.
                        return Plgn_OpenOfficeWriter.convert(p, op,
                            StringObjectConverter.convert_from_string<string>(args["swriter_path"]));
                    }).ContinueWith((x) => { return StringObjectConverter.convert_to_string<bool>(x.Result); });
                }

                // Any name not matched above, including other casing such as "Convert" because
                // string switch matching is case-sensitive, gets this text as a normal result
                // without an exception, so callers must compare the returned text to detect it.
                default:
                    // Nếu lệnh không tồn tại
                    return "command not found";
            }
        }

        // Danh sách item kiểm thử plugin - chứa tài liệu odt, image mẫu
        private static readonly TestContentItem[] _testContentItems = new[]
            {
                TestContentItemFactory.CreateManualItem(Path.Combine("Resources", "SampleData.odt")),
                TestContentItemFactory.CreateManualItem(Path.Combine("Resources", "testImage.jpg")),
            };
    }
}
