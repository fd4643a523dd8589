// Stand-in for the Zenject DI container: instances bound by type, [Inject] fields filled,
// constructors resolved by type, and a scene context that runs the installers. Only what is called.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Zenject
{
    [AttributeUsage(AttributeTargets.Field)]
    public class InjectAttribute : Attribute { }

    public class DiContainer
    {
        private readonly Dictionary<Type, object> _instances = new Dictionary<Type, object>();

        public void BindInstance<T>(T instance) => _instances[typeof(T)] = instance;

        public T Resolve<T>() => (T)Resolve(typeof(T));

        /// <summary>
        /// Resolving an unbound type throws InvalidOperationException in this stub, whereas Zenject
        /// throws ZenjectException.
        /// </summary>
        private object Resolve(Type type) =>
            _instances.TryGetValue(type, out var instance) ? instance : throw new InvalidOperationException("Unable to resolve " + type.Name);

        /// <summary>
        /// Only [Inject] fields are filled here, while Zenject also injects [Inject] properties and
        /// methods.
        /// </summary>
        public void Inject(object target)
        {
            for (var type = target.GetType(); type != null; type = type.BaseType)
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (field.IsDefined(typeof(InjectAttribute)))
                        field.SetValue(target, Resolve(field.FieldType));
        }

        public T Instantiate<T>()
        {
            var constructor = typeof(T).GetConstructors()[0];
            var instance = (T)constructor.Invoke(constructor.GetParameters().Select(p => Resolve(p.ParameterType)).ToArray());
            Inject(instance);
            return instance;
        }
    }

    public abstract class MonoInstaller : MonoBehaviour
    {
        [Inject] protected DiContainer Container;

        public abstract void InstallBindings();
    }

    // At Awake: each installer's bindings, then every MonoBehaviour of the scene injected.
    public class SceneContext : MonoBehaviour
    {
        [SerializeField] private MonoInstaller[] _monoInstallers = new MonoInstaller[0];

        public DiContainer Container { get; } = new DiContainer();

        private void Awake()
        {
            Container.BindInstance(Container);
            foreach (var installer in _monoInstallers)
            {
                Container.Inject(installer);
                installer.InstallBindings();
            }
            foreach (var behaviour in FindObjectsOfType<MonoBehaviour>())
                Container.Inject(behaviour);
        }
    }
}
