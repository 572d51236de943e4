using System;
using System.Collections.Specialized;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml.Linq;
using XHE.Plugin;
using Xunit;

// The tests share one script folder and the connector, as scripts of one host do, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Plgn_OpenOfficeWriter_Object.Tests
{
    /// <summary>
    /// Does the host's part for the tests: loads the plug-in through MEF and gives it a connector
    /// whose script folder is one temporary folder, where each test works on its own copy of the sample.
    /// </summary>
    static class Host
    {
        class Connector : IPluginConnector
        {
            public string ScriptFolder { get; set; }

            public void AddErrorToDebugPane(string error) => Console.Error.WriteLine(error);
        }

        public static readonly string Folder = Directory.CreateTempSubdirectory("writer-tests").FullName;

        public static readonly PluginBase Plugin;

        public static readonly XNamespace Text = "urn:oasis:names:tc:opendocument:xmlns:text:1.0";
        public static readonly XNamespace Style = "urn:oasis:names:tc:opendocument:xmlns:style:1.0";
        public static readonly XNamespace Fo = "urn:oasis:names:tc:opendocument:xmlns:xsl-fo-compatible:1.0";
        public static readonly XNamespace Table = "urn:oasis:names:tc:opendocument:xmlns:table:1.0";

        static Host()
        {
            PluginBase._Connector = new Connector { ScriptFolder = Folder };
            using (CompositionContainer container = new CompositionContainer(new AssemblyCatalog(typeof(Work.Plgn_OpenOfficeWriter).Assembly)))
            {
                Plugin = container.GetExportedValue<PluginBase>();
            }
        }

        /// <summary>Copies the sample into the script folder and returns the copy's file name.</summary>
        public static string Sample()
        {
            string name = Guid.NewGuid().ToString("N") + ".odt";
            File.Copy(Path.Combine(AppContext.BaseDirectory, "Resources", "SampleData.odt"), Path.Combine(Folder, name));
            return name;
        }

        /// <summary>Runs a command with name=value pairs, as a script does.</summary>
        public static string Run(string command, params string[] pairs)
        {
            NameValueCollection args = new NameValueCollection();
            foreach (string[] pair in pairs.Select(p => p.Split('=', 2)))
                args.Add(pair[0], pair[1]);

            return Plugin.RunCommand(command, args).GetAwaiter().GetResult();
        }

        /// <summary>Reads one XML part of a saved document.</summary>
        public static XDocument Part(string name, string part = "content.xml")
        {
            using (ZipArchive zip = ZipFile.OpenRead(Path.Combine(Folder, name)))
            using (Stream stream = zip.GetEntry(part).Open())
            {
                return XDocument.Load(stream);
            }
        }

        /// <summary>The style of the first paragraph that starts with the text, looked up in content.xml.</summary>
        public static XElement ParagraphStyle(XDocument content, string startsWith)
        {
            string name = content.Descendants().First(e => (e.Name == Text + "p" || e.Name == Text + "h") &&
                e.Value.StartsWith(startsWith)).Attribute(Text + "style-name").Value;
            return content.Descendants(Style + "style").Single(s => s.Attribute(Style + "name").Value == name);
        }
    }
}
