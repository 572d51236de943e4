// Stand-in for Windows Workflow Foundation (System.Activities), which is in neither .NET 10 nor Mono
// and is served by no package: the members this plug-in's activities and the example host call,
// and WorkflowInvoker.Invoke, the host's way of running one activity.
using System.Collections.Generic;
using System.Reflection;

namespace System.Activities
{
    /// <summary>A step of a workflow.</summary>
    public abstract class Activity
    {
        public string DisplayName { get; set; }

        internal abstract object Run(CodeActivityContext context);
    }

    /// <summary>A step that gives a result.</summary>
    public abstract class Activity<TResult> : Activity
    {
    }

    /// <summary>A step whose work is the code in Execute.</summary>
    public abstract class CodeActivity<TResult> : Activity<TResult>
    {
        protected abstract TResult Execute(CodeActivityContext context);

        internal override object Run(CodeActivityContext context) => Execute(context);
    }

    /// <summary>The context an activity runs in.</summary>
    public sealed class CodeActivityContext
    {
        internal CodeActivityContext()
        {
        }
    }

    /// <summary>An input of an activity.</summary>
    public sealed class InArgument<T>
    {
        readonly T _value;

        public InArgument()
        {
        }

        public InArgument(T value)
        {
            _value = value;
        }

        public T Get(CodeActivityContext context) => _value;
    }

    /// <summary>Marks an input that must be given before the activity runs.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class RequiredArgumentAttribute : Attribute
    {
    }

    public static class WorkflowInvoker
    {
        /// <summary>
        /// Binds each input to the InArgument property of that name, refuses a required argument
        /// left unset, runs the activity and returns its outputs, the result under "Result".
        /// </summary>
        public static IDictionary<string, object> Invoke(Activity workflow, IDictionary<string, object> inputs)
        {
            foreach (PropertyInfo property in workflow.GetType().GetProperties())
            {
                Type type = property.PropertyType;

                if (!type.IsGenericType || type.GetGenericTypeDefinition() != typeof(InArgument<>))
                    continue;

                if (inputs.TryGetValue(property.Name, out object value))
                    property.SetValue(workflow, Activator.CreateInstance(type, value));
                else if (property.GetValue(workflow) == null && property.GetCustomAttribute<RequiredArgumentAttribute>() != null)
                    throw new ArgumentException($"The required argument '{property.Name}' was not supplied.", property.Name);
            }

            return new Dictionary<string, object> { ["Result"] = workflow.Run(new CodeActivityContext()) };
        }
    }
}
