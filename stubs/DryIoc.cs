// Stand-in for the DryIoc package (not served by any registry): a container with Register (service to implementation,
// concrete type, open generic), Reuse.Singleton / Transient / InWebRequest, Resolve with IfUnresolved, IEnumerable<T>,
// OpenScope (scoped instances are disposed with their scope) and Dispose. Constructor injection takes the constructor
// with the most parameters that all resolve.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace DryIoc
{
    public enum IfUnresolved { Throw, ReturnDefault }

    public class ContainerException : InvalidOperationException
    {
        public ContainerException(string message) : base(message) { }
    }

    public sealed class Rules
    {
        public static readonly Rules Default = new Rules(true);
        private Rules(bool throwOnDisposableTransient) { ThrowOnRegisteringDisposableTransient = throwOnDisposableTransient; }
        public bool ThrowOnRegisteringDisposableTransient { get; }
        public Rules WithoutThrowOnRegisteringDisposableTransient() => new Rules(false);
    }

    public interface IReuse { }

    public static class Reuse
    {
        public const string WebRequestScopeName = "WebRequestScopeName";
        public static readonly IReuse Transient = new Kind(null), Singleton = new Kind(null), InWebRequest = new Kind(WebRequestScopeName);

        internal sealed class Kind : IReuse
        {
            internal readonly string ScopeName;
            internal Kind(string scopeName) { ScopeName = scopeName; }
        }
    }

    public interface IResolver
    {
        object Resolve(Type serviceType, IfUnresolved ifUnresolved = IfUnresolved.Throw);
    }

    public interface IContainer : IResolver, IDisposable
    {
        void Register(Type serviceType, Type implementationType, IReuse reuse = null);
        IContainer OpenScope(string name = null);
    }

    public static class Resolver
    {
        public static T Resolve<T>(this IResolver resolver, IfUnresolved ifUnresolved = IfUnresolved.Throw) => (T)resolver.Resolve(typeof(T), ifUnresolved);
    }

    public static class Registrator
    {
        public static void Register<TService, TImplementation>(this IContainer container, IReuse reuse = null) where TImplementation : TService
            => container.Register(typeof(TService), typeof(TImplementation), reuse);

        public static void Register<TService>(this IContainer container, IReuse reuse = null) => container.Register(typeof(TService), typeof(TService), reuse);
    }

    public class Container : IContainer
    {
        private sealed class Registration { internal Type Implementation; internal IReuse Reuse; }

        private readonly Dictionary<Type, List<Registration>> _registry;
        private readonly Container _parent, _root;
        private readonly string _scopeName;
        private readonly Dictionary<(Registration, Type), object> _instances = new Dictionary<(Registration, Type), object>();
        private readonly List<IDisposable> _disposables = new List<IDisposable>();
        private bool _disposed;

        public Container(Func<Rules, Rules> rules = null)
        {
            Rules = rules == null ? Rules.Default : rules(Rules.Default);
            _registry = new Dictionary<Type, List<Registration>>();
            _root = this;
        }

        private Container(Container parent, string scopeName)
        {
            Rules = parent.Rules;
            _registry = parent._registry;
            _parent = parent;
            _root = parent._root;
            _scopeName = scopeName;
        }

        public Rules Rules { get; }

        public void Register(Type serviceType, Type implementationType, IReuse reuse = null)
        {
            reuse = reuse ?? Reuse.Transient;
            if (reuse == Reuse.Transient && Rules.ThrowOnRegisteringDisposableTransient && typeof(IDisposable).IsAssignableFrom(implementationType))
                throw new ContainerException($"Registering disposable transient {implementationType} is not allowed: give it a reuse or use the rule WithoutThrowOnRegisteringDisposableTransient.");
            lock (_registry)
            {
                if (!_registry.TryGetValue(serviceType, out var list)) _registry[serviceType] = list = new List<Registration>();
                list.Add(new Registration { Implementation = implementationType, Reuse = reuse });
            }
        }

        public IContainer OpenScope(string name = null) => new Container(this, name);

        public object Resolve(Type serviceType, IfUnresolved ifUnresolved = IfUnresolved.Throw)
        {
            var found = Find(serviceType);
            if (found.Count > 1) throw new ContainerException($"Expecting a single registration of {serviceType} but found {found.Count}.");
            if (found.Count == 1) return Create(found[0], serviceType);
            if (IsEnumerable(serviceType))
            {
                var itemType = serviceType.GetGenericArguments()[0];
                var items = Find(itemType);
                var array = Array.CreateInstance(itemType, items.Count);
                for (var i = 0; i < items.Count; i++) array.SetValue(Create(items[i], itemType), i);
                return array;
            }
            if (ifUnresolved == IfUnresolved.ReturnDefault) return null;
            throw new ContainerException($"Unable to resolve {serviceType}: it is not registered.");
        }

        public void Dispose()
        {
            List<IDisposable> disposables;
            lock (_instances)
            {
                if (_disposed) return;
                _disposed = true;
                disposables = _disposables.ToList();
                _instances.Clear();
            }
            for (var i = disposables.Count - 1; i >= 0; i--) disposables[i].Dispose();
        }

        private static bool IsEnumerable(Type type) => type.IsGenericType && type.GetGenericTypeDefinition() == typeof(IEnumerable<>);

        private List<Registration> Find(Type serviceType)
        {
            lock (_registry)
            {
                if (_registry.TryGetValue(serviceType, out var list)
                    || serviceType.IsGenericType && _registry.TryGetValue(serviceType.GetGenericTypeDefinition(), out list))
                    return list.ToList();
                return new List<Registration>();
            }
        }

        private object Create(Registration registration, Type serviceType)
        {
            var implementation = registration.Implementation.IsGenericTypeDefinition
                ? registration.Implementation.MakeGenericType(serviceType.GetGenericArguments())
                : registration.Implementation;
            if (registration.Reuse == Reuse.Transient) return Construct(implementation);
            var owner = registration.Reuse == Reuse.Singleton ? _root : FindScope(((Reuse.Kind)registration.Reuse).ScopeName);
            lock (owner._instances)
            {
                if (owner._disposed) throw new ContainerException("The container or scope is disposed.");
                if (!owner._instances.TryGetValue((registration, implementation), out var instance))
                {
                    instance = owner.Construct(implementation);
                    owner._instances[(registration, implementation)] = instance;
                    if (instance is IDisposable disposable) owner._disposables.Add(disposable);
                }
                return instance;
            }
        }

        private Container FindScope(string name)
        {
            for (var c = this; c != null; c = c._parent)
                if (c._scopeName == name) return c;
            throw new ContainerException($"No open scope named '{name}': resolve it from a container returned by OpenScope(\"{name}\").");
        }

        /// <summary>
        /// This stub picks the public constructor with the most parameters where each parameter is
        /// registered, is an IEnumerable&lt;T&gt;, or has a default value, and it falls back to
        /// shorter constructors. DryIoc by default throws when a type has more than one public
        /// constructor, unless a constructor-selection rule is configured. A parameter counts as
        /// resolvable once it is registered, even if its own dependencies are not, so that
        /// constructor is still chosen and then fails.
        /// </summary>
        private object Construct(Type implementation)
        {
            foreach (var ctor in implementation.GetConstructors().OrderByDescending(c => c.GetParameters().Length))
            {
                var parameters = ctor.GetParameters();
                if (!parameters.All(p => p.HasDefaultValue || CanResolve(p.ParameterType))) continue;
                var args = parameters.Select(p => CanResolve(p.ParameterType) ? Resolve(p.ParameterType) : p.DefaultValue).ToArray();
                try { return ctor.Invoke(args); }
                catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
            }
            throw new ContainerException($"Unable to resolve {implementation}: no public constructor has parameters that all resolve.");
        }

        private bool CanResolve(Type type) => Find(type).Count > 0 || IsEnumerable(type);
    }
}
