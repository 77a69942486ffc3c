// Stand-in for the Composite UI Application Block (CAB) and ObjectBuilder: work items, injection, commands and smart parts.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.ObjectBuilder;

namespace Microsoft.Practices.CompositeUI
{
    [AttributeUsage(AttributeTargets.Property)]
    public class ServiceDependencyAttribute : Attribute
    {
    }

    /// <summary>
    /// A container of objects, services, state and commands. Objects added with AddNew are built:
    /// [ServiceDependency]/[Dependency] properties get the containing work item or a service found
    /// up to the root, [CreateNew] properties get a new built object, and [CommandHandler] methods
    /// are subscribed to this work item's commands.
    /// </summary>
    public class WorkItem
    {
        public WorkItem()
        {
            Items = new ManagedObjectCollection<object>(this);
            WorkItems = new ManagedObjectCollection<WorkItem>(this);
            Services = new ServiceCollection(this);
        }

        public WorkItem Parent { get; internal set; }
        public WorkItem RootWorkItem => Parent == null ? this : Parent.RootWorkItem;
        public ManagedObjectCollection<object> Items { get; }
        public ManagedObjectCollection<WorkItem> WorkItems { get; }
        public ServiceCollection Services { get; }
        public State State { get; } = new State();
        public CommandCollection Commands { get; } = new CommandCollection();

        public void Run()
        {
            OnRunStarted();
        }

        protected virtual void OnRunStarted()
        {
        }

        internal object BuildUp(object item)
        {
            foreach (PropertyInfo property in item.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.CanWrite))
            {
                if (property.IsDefined(typeof(CreateNewAttribute), true))
                {
                    property.SetValue(item, BuildUp(Activator.CreateInstance(property.PropertyType)));
                }
                else if (property.IsDefined(typeof(ServiceDependencyAttribute), true) || property.IsDefined(typeof(DependencyAttribute), true))
                {
                    // A type that no work item up to the root has registered leaves the property
                    // null in this stub. In CAB a [ServiceDependency] is required by default, and
                    // a missing service throws ServiceMissingException.
                    property.SetValue(item, property.PropertyType.IsInstanceOfType(this) ? this : Services.Get(property.PropertyType));
                }
            }
            foreach (MethodInfo method in item.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance))
            {
                foreach (CommandHandlerAttribute handler in method.GetCustomAttributes(typeof(CommandHandlerAttribute), true))
                {
                    Commands[handler.CommandName].ExecuteAction += (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), item, method);
                }
            }
            return item;
        }
    }

    public class ManagedObjectCollection<TItem>
    {
        private readonly WorkItem owner;
        private readonly Dictionary<string, TItem> items = new Dictionary<string, TItem>();

        internal ManagedObjectCollection(WorkItem owner)
        {
            this.owner = owner;
        }

        public T AddNew<T>() where T : TItem
        {
            return AddNew<T>(Guid.NewGuid().ToString());
        }

        public T AddNew<T>(string id) where T : TItem
        {
            T item = Activator.CreateInstance<T>();
            if (item is WorkItem child)
            {
                child.Parent = owner;
            }
            owner.BuildUp(item);
            // A second object added under an id already in use replaces the first here, while CAB
            // throws when the id is already taken.
            items[id] = item;
            return item;
        }

        public T Get<T>(string id) where T : TItem
        {
            return items.TryGetValue(id, out TItem item) && item is T found ? found : default(T);
        }

        public void Remove(TItem item)
        {
            foreach (string id in items.Where(pair => Equals(pair.Value, item)).Select(pair => pair.Key).ToList())
            {
                items.Remove(id);
            }
        }
    }

    public class ServiceCollection
    {
        private readonly WorkItem owner;
        private readonly Dictionary<Type, object> services = new Dictionary<Type, object>();

        internal ServiceCollection(WorkItem owner)
        {
            this.owner = owner;
        }

        public void Add<TService>(TService service)
        {
            // A second service of the same type replaces the first in this stub, while CAB's
            // ServiceCollection throws ArgumentException when that type is already registered in
            // the work item.
            services[typeof(TService)] = service;
        }

        public object Get(Type serviceType)
        {
            return services.TryGetValue(serviceType, out object service) ? service : owner.Parent?.Services.Get(serviceType);
        }
    }

    public class State
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public object this[string key]
        {
            get { return values.TryGetValue(key, out object value) ? value : null; }
            set { values[key] = value; }
        }
    }

    public class Controller
    {
        [ServiceDependency]
        public WorkItem WorkItem { get; set; }
    }

    public abstract class ModuleInit
    {
        public virtual void Load()
        {
        }
    }
}

namespace Microsoft.Practices.CompositeUI.Commands
{
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public class CommandHandlerAttribute : Attribute
    {
        public CommandHandlerAttribute(string commandName)
        {
            CommandName = commandName;
        }

        public string CommandName { get; }
    }

    public class Command
    {
        public event EventHandler ExecuteAction;

        internal void Execute(EventArgs e)
        {
            ExecuteAction?.Invoke(this, e);
        }
    }

    public class CommandCollection
    {
        private readonly Dictionary<string, Command> commands = new Dictionary<string, Command>();

        public Command this[string name]
        {
            get
            {
                if (!commands.TryGetValue(name, out Command command))
                {
                    commands[name] = command = new Command();
                }
                return command;
            }
        }
    }
}

namespace Microsoft.Practices.CompositeUI.SmartParts
{
    [AttributeUsage(AttributeTargets.Class)]
    public class SmartPartAttribute : Attribute
    {
    }

    public interface ISmartPartInfo
    {
    }

    public class SmartPartInfo : ISmartPartInfo
    {
        public string Title { get; set; }
        public string Description { get; set; }
    }

    public interface ISmartPartInfoProvider
    {
        ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType);
    }

    public class SmartPartInfoProvider : ISmartPartInfoProvider
    {
        public List<ISmartPartInfo> Items { get; } = new List<ISmartPartInfo>();

        public ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType)
        {
            return Items.FirstOrDefault(smartPartInfoType.IsInstanceOfType);
        }
    }
}

namespace Microsoft.Practices.ObjectBuilder
{
    [AttributeUsage(AttributeTargets.Property)]
    public class CreateNewAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class DependencyAttribute : Attribute
    {
    }
}
