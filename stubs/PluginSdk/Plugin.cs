// Stand-in for the host program's plug-in SDK (XHE.Plugin): only the members this plug-in calls.
// The real SDK ships with the host program, which is not available here.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Resources;
using System.Threading.Tasks;
using XHEPluginsCommon;
using XHEPluginsCommon.Attributes;
using XHEPluginsCommon.ForTests;

namespace XHE.Plugin
{
    /// <summary>Marks a class as a plug-in for the host.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class PluginAttribute : Attribute
    {
    }

    /// <summary>What the host gives a plug-in: its script folder and its debug pane.</summary>
    public interface IPluginConnector
    {
        string ScriptFolder { get; }

        void AddErrorToDebugPane(string error);
    }

    /// <summary>The base class of every plug-in the host loads through MEF.</summary>
    public abstract class PluginBase
    {
        /// <summary>The host's connector, set by the host before any command runs.</summary>
        public static IPluginConnector _Connector;

        readonly TestContentItem[] _testContent;

        /// <summary>The host reads the plug-in's texts from the resource manager; this stand-in shows none.</summary>
        protected PluginBase(ResourceManager resourceManager, TestContentItem[] testContent)
        {
            _testContent = testContent ?? new TestContentItem[0];
        }

        public abstract ICollection<PluginCommandInfo> Commands { get; }

        public virtual int PluginContentFlags => 0;

        public abstract string GetFullName(string language);

        public abstract Task<string> RunCommand(string command, NameValueCollection args);

        /// <summary>Copies each test content item from the plug-in's folder into the script folder.</summary>
        protected Task InitTest()
        {
            return Task.Run(() =>
            {
                string from = Path.GetDirectoryName(GetType().Assembly.Location);

                foreach (TestContentItem item in _testContent)
                {
                    File.Copy(Path.Combine(from, item.RelativePath),
                        Path.Combine(_Connector.ScriptFolder, Path.GetFileName(item.RelativePath)), true);
                }
            });
        }
    }
}

namespace XHE.Plugin.Tools
{
    public static class FileTools
    {
        /// <summary>Resolves a relative path against the script folder; null and rooted paths stay as they are.</summary>
        public static Task<string> GetFullPathFromScriptFolder(string path, IPluginConnector connector, FilePathAttribute attribute)
        {
            if (path == null || Path.IsPathRooted(path))
                return Task.FromResult(path);

            return Task.FromResult(Path.GetFullPath(Path.Combine(connector.ScriptFolder, path)));
        }
    }
}
