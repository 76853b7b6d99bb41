/*
 * Resolves services first from local registrations and otherwise from a MEF CompositionContainer.
 * Each Add stores a factory keyed by the service type. Resolve and Contains check that dictionary
 * before the container, so a local registration hides any export for the same type.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.Linq;

using IServiceLocator = Elronex.Library.IServiceLocator;

namespace Elronex.AlphaControl.Services
{
    public class CaliburnMicroServiceLocator : IServiceLocator
    {
        #region Fields

        private readonly CompositionContainer _compositionContainer;

        private readonly IDictionary<Type, Func<object>> _dictionary = new Dictionary<Type, Func<object>>();

        #endregion

        #region Constructors and Destructors

        public CaliburnMicroServiceLocator(CompositionContainer compositionContainer)
        {
            _compositionContainer = compositionContainer;
        }

        #endregion

        #region Properties

        public int Count { get; private set; }

        #endregion

        /// <summary>
        /// Every Resolve returns this same instance. Adding a type that is already registered
        /// throws, so Remove it first.
        /// </summary>
        public void Add<T>(T service)
        {
            _dictionary.Add(typeof(T), () => service);
        }

        /// <summary>
        /// Creates a new instance on each Resolve. TClass needs a public parameterless constructor
        /// and must be assignable to T, but neither is checked until Resolve runs.
        /// </summary>
        public void Add<T, TClass>()
        {
            _dictionary.Add(typeof(T), () => Activator.CreateInstance(typeof(TClass)));
        }

        /// <summary>
        /// Invoked on every Resolve, so the callback decides whether instances are shared.
        /// </summary>
        public void Add<T>(Func<T> callback)
        {
            _dictionary.Add(typeof(T), () => callback());
        }

        public void Remove<T>()
        {
            if (!_dictionary.ContainsKey(typeof(T)))
            {
                return;
            }

            _dictionary.Remove(typeof(T));
        }

        public T Resolve<T>()
        {
            if (!_dictionary.ContainsKey(typeof(T)))
            {
                // GetExport throws when the container has no export for T, or more than one.
                var export = _compositionContainer.GetExport<T>();
                return export.Value;
            }

            return (T)_dictionary[typeof(T)].Invoke();
        }

        public T Resolve<T>(Type type)
        {
            if (!_dictionary.ContainsKey(type))
            {
                // The container is queried using the type's full name as the contract name.
                var export = _compositionContainer.GetExport<T>(type.FullName);
                return export.Value;
            }

            return (T)_dictionary[type].Invoke();
        }

        public bool Contains<T>()
        {
            return Contains(typeof(T));
        }

        public bool Contains(Type type)
        {
            if (_dictionary.ContainsKey(type))
            {
                return true;
            }

            return _compositionContainer.Catalog.Parts.Any(
                part => part.ExportDefinitions.Any(def => def.ContractName == type.FullName));
        }
    }
}
