// Stand-in for the host program's shared plug-in library (XHEPluginsCommon): only the members this
// plug-in calls. The real library ships with the host program, which is not available here.
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Resources;

namespace XHEPluginsCommon
{
    /// <summary>A command a plug-in offers to the host's scripts.</summary>
    public class PluginCommandInfo
    {
        public PluginCommandInfo(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    /// <summary>Converts script argument strings to typed values and back, in the invariant culture.</summary>
    public static class StringObjectConverter
    {
        public static T convert_from_string<T>(string value)
        {
            return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
        }

        public static string convert_to_string<T>(T value)
        {
            if (value is bool b)
                return b ? "true" : "false";

            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }
    }
}

namespace XHEPluginsCommon.Attributes
{
    /// <summary>Marks a Work method parameter as a file path.</summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public class FilePathAttribute : Attribute
    {
    }

    /// <summary>Marks the class whose static methods do the plug-in's work.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class WorkClassAttribute : Attribute
    {
    }

    /// <summary>The category, name and description the host's code generator shows for a Work method.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class CodeGenerationAttribute : Attribute
    {
        public CodeGenerationAttribute(string category, string name, string description)
        {
            Category = category;
            Name = name;
            Description = description;
        }

        public string Category { get; }

        public string Name { get; }

        public string Description { get; }
    }

    /// <summary>Reads a key from the Properties.Resources table of a type's assembly.</summary>
    static class ResourceText
    {
        public static string Get(string key, Type type)
        {
            Type resources = type.Assembly.GetTypes()
                .First(t => t.Name == "Resources" && (t.Namespace ?? "").EndsWith("Properties"));
            ResourceManager manager = (ResourceManager)resources
                .GetProperty("ResourceManager", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
                .GetValue(null);

            return manager.GetString(key);
        }
    }

    /// <summary>Names the plug-in an activity or argument belongs to; the designer groups by it.</summary>
    public class LocalizedPluginDisplayName : Attribute
    {
        public LocalizedPluginDisplayName(string key, Type type)
        {
        }
    }

    public class LocalizedCategory : CategoryAttribute
    {
        readonly Type _type;

        public LocalizedCategory(string key, Type type) : base(key)
        {
            _type = type;
        }

        protected override string GetLocalizedString(string value) => ResourceText.Get(value, _type);
    }

    public class LocalizedDisplayName : DisplayNameAttribute
    {
        public LocalizedDisplayName(string key, Type type) : base(ResourceText.Get(key, type))
        {
        }
    }

    public class LocalizedDescription : DescriptionAttribute
    {
        public LocalizedDescription(string key, Type type) : base(ResourceText.Get(key, type))
        {
        }
    }
}

namespace XHEPluginsCommon.ForTests
{
    /// <summary>A file the plug-in ships for trying it out, relative to the plug-in's folder.</summary>
    public class TestContentItem
    {
        public TestContentItem(string relativePath)
        {
            RelativePath = relativePath;
        }

        public string RelativePath { get; }
    }

    public static class TestContentItemFactory
    {
        public static TestContentItem CreateManualItem(string relativePath) => new TestContentItem(relativePath);
    }
}
