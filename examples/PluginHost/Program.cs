// The host program's part, and no more: loads the plug-in through MEF, gives it a console connector
// whose script folder is the current folder, then lists it, runs a command or runs an activity.
using System;
using System.Activities;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using XHE.Plugin;

namespace PluginHost
{
    /// <summary>
    /// Connector handed to the plug-in: it resolves script paths against the process's working
    /// directory and sends error text to standard error, so standard output carries only the
    /// listing or the result.
    /// </summary>
    class ConsoleConnector : IPluginConnector
    {
        /// <summary>
        /// This is read again on each access, so a later change of working directory is seen by the
        /// plug-in.
        /// </summary>
        public string ScriptFolder => Directory.GetCurrentDirectory();

        public void AddErrorToDebugPane(string error) => Console.Error.WriteLine(error);
    }

    class Program
    {
        /// <summary>
        /// Filled by ComposeParts from the catalog's exports; it stays unset until composition
        /// runs.
        /// </summary>
        [ImportMany]
        public IEnumerable<PluginBase> Plugins { get; set; }

        [ImportMany]
        public IEnumerable<Activity> Activities { get; set; }

        static int Main(string[] args)
        {
            Program host = new Program();
            // The catalog covers only this one file name in the program's base folder, so only
            // that assembly's exports can be composed.
            using (DirectoryCatalog catalog = new DirectoryCatalog(AppContext.BaseDirectory, "Plgn_OpenOfficeWriter_Object.dll"))
            using (CompositionContainer container = new CompositionContainer(catalog))
            {
                // Both import properties are filled here, before the container is disposed.
                container.ComposeParts(host);
            }

            // Set before the first plug-in call; the field is static and shared by every
            // PluginBase.
            PluginBase._Connector = new ConsoleConnector();
            // Single throws unless the assembly exports exactly one PluginBase.
            PluginBase plugin = host.Plugins.Single();

            if (args.Length == 0)
            {
                Console.WriteLine(plugin.GetFullName("en"));
                Console.WriteLine("Commands: " + string.Join(", ", plugin.Commands.Select(c => c.Name)));
                Console.WriteLine("Activities:");
                foreach (Activity activity in host.Activities)
                {
                    Type type = activity.GetType();
                    // Every exported activity type must carry both a Category and a DisplayName
                    // attribute, or this line throws a NullReferenceException.
                    Console.WriteLine($"  {type.GetCustomAttribute<CategoryAttribute>().Category} / " +
                        type.GetCustomAttribute<DisplayNameAttribute>().DisplayName + $" ({type.Name})");
                }

                return 0;
            }

            // Arguments after the first are split at the first '=' only, so "a=b=c" gives key "a"
            // with value "b=c", and "flag" gives "". A repeated key makes ToDictionary throw.
            Dictionary<string, string> values = args.Skip(1).Select(a => a.Split('=', 2))
                .ToDictionary(p => p[0], p => p.Length > 1 ? p[1] : "");
            // The first argument is compared case-sensitively with each activity's short type
            // name. An activity therefore wins over a command of the same name.
            Activity step = host.Activities.FirstOrDefault(a => a.GetType().Name == args[0]);

            if (step == null)
            {
                NameValueCollection commandArgs = new NameValueCollection();
                foreach (KeyValuePair<string, string> value in values)
                    commandArgs.Add(value.Key, value.Value);

                // The task is awaited synchronously, so an exception from the command is rethrown
                // as it is, not wrapped.
                Console.WriteLine(plugin.RunCommand(args[0], commandArgs).GetAwaiter().GetResult());
                return 0;
            }

            // Each value is converted to the type of its InArgument, as the designer does.
            Dictionary<string, object> inputs = new Dictionary<string, object>();
            foreach (KeyValuePair<string, string> value in values)
            {
                PropertyInfo property = step.GetType().GetProperty(value.Key);
                // An InArgument<int> property gives int. A key that names no property, or a
                // non-generic property, falls back to string.
                Type argumentType = property?.PropertyType.GetGenericArguments().FirstOrDefault() ?? typeof(string);
                // The invariant culture makes "1.5" parse the same on any locale. Text that does
                // not convert throws here.
                inputs[value.Key] = System.Convert.ChangeType(value.Value, argumentType, CultureInfo.InvariantCulture);
            }

            // The outputs dictionary must contain "Result", or the indexer throws
            // KeyNotFoundException.
            Console.WriteLine(WorkflowInvoker.Invoke(step, inputs)["Result"]);
            return 0;
        }
    }
}
