// Stand-in for Prism.Ioc's ContainerLocator and container (Prism is not served by the registry
// here). Types are registered as instances, as singletons or as transients; a type that is not
// registered is built through its constructor, whose parameters are resolved in turn.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Prism.Ioc
{
    public class Container
    {
        private readonly Dictionary<Type, Func<object>> _registrations = new Dictionary<Type, Func<object>>();

        public void RegisterInstance<T>(T instance) => _registrations[typeof(T)] = () => instance;

        public void Register<T>() => _registrations[typeof(T)] = () => Construct(typeof(T));

        public void RegisterSingleton<T>()
        {
            object instance = null;
            _registrations[typeof(T)] = () => instance ??= Construct(typeof(T));
        }

        public object Resolve(Type type) =>
            _registrations.TryGetValue(type, out Func<object> create) ? create() : Construct(type);

        private object Construct(Type type)
        {
            var constructor = type.GetConstructors().OrderByDescending(c => c.GetParameters().Length).First();
            return constructor.Invoke(constructor.GetParameters().Select(p => Resolve(p.ParameterType)).ToArray());
        }
    }

    public static class ContainerLocator
    {
        public static Container Container { get; } = new Container();
    }

    public static class ContainerExtensions
    {
        public static T Resolve<T>(this Container container) => (T)container.Resolve(typeof(T));
    }
}
