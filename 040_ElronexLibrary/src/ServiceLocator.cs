using System;
using System.Collections.Generic;
using System.Linq;

namespace Elronex.Library {
  /// <summary>
  /// Process-wide registry keyed by the exact requested type. Instance can be replaced for tests.
  /// </summary>
  public class ServiceLocator : IServiceLocator {
    public static IServiceLocator Instance { get; private set; }

    static ServiceLocator() {
      Instance = new ServiceLocator();
    }

    private readonly Dictionary<Type, Func<object>> registeredServices = new Dictionary<Type, Func<object>>();
    private readonly object locatorLock = new object();

    private ServiceLocator() {
    }

    public int Count {
      get {
        lock (locatorLock) {
          return registeredServices.Count;
        }
      }
    }

    public static void SetCustomServiceLocator(IServiceLocator serviceLocator) {
      Instance = serviceLocator;
    }

    /// <summary>
    ///   Registers a singelton service.
    /// </summary>
    /// <typeparam name="T">The type of object to register.</typeparam>
    /// <param name="service">The object to use whenever the type is requested.</param>
    public void Add<T>(T service) {
      lock (locatorLock) {
        // Dictionary.Add throws if T is already registered; call Remove first to replace an entry.
        registeredServices.Add(typeof (T), () => service);
      }
    }

    public void Add<T, TClass>() {
      lock (locatorLock) {
        // A new TClass is built on every Resolve by constructor injection.
        registeredServices.Add(typeof (T), () => GetObject(typeof (TClass)));
      }
    }

    /// <summary>
    ///   Registers a service that is created by the callback whenever the type is requested.
    /// </summary>
    /// <typeparam name="T">The type of object to register.</typeparam>
    /// <param name="callback">The method that will create the instance.</param>
    public void Add<T>(Func<T> callback) {
      lock (locatorLock) {
        registeredServices.Add(typeof (T), () => callback());
      }
    }

    /// <summary>
    ///   Removes the specified type from the registered services.
    /// </summary>
    /// <typeparam name="T">The type of object to remove.</typeparam>
    public void Remove<T>() {
      lock (locatorLock) {
        registeredServices.Remove(typeof (T));
      }
    }

    /// <summary>
    ///   Gets the registered type implementation.
    /// </summary>
    /// <typeparam name="T">The type of object to retrieve.</typeparam>
    /// <returns>The instance of the type.</returns>
    public T Resolve<T>() {
      lock (locatorLock) {
        // Throws KeyNotFoundException for an unregistered type. Factories run while the lock is
        // held, so a factory that resolves from another thread can deadlock.
        return (T) registeredServices[typeof (T)]();
      }
    }

    /// <summary>
    /// Builds the type directly without the lock, even when it is not registered itself.
    /// </summary>
    public T Resolve<T>(Type type) {
      return (T) GetObject(type);
    }

    public void Clear() {
      lock (locatorLock) {
        registeredServices.Clear();
      }
    }

    public bool Contains<T>() {
      return Contains(typeof (T));
    }

    public bool Contains(Type type) {
      lock (locatorLock) {
        return registeredServices.ContainsKey(type);
      }
    }

    /// <summary>
    /// Tries each public constructor that has parameters, filling each parameter from a
    /// registration or from this locator. The first constructor that can be fully filled wins, then
    /// the parameterless one, otherwise it throws.
    /// </summary>
    private object GetObject(Type type) {
      foreach (var constructor in type.GetConstructors()) {
        var parameters = constructor.GetParameters().Select(arg => {
                                                              if (arg != null) {
                                                                return arg.ParameterType;
                                                              }
                                                              return null;
                                                            }).ToList();
        if (parameters.Count == 0) {
          continue;
        }

        var args = new List<object>();
        foreach (var parameter in parameters) {
          if (registeredServices.ContainsKey(parameter)) {
            args.Add(registeredServices[parameter]());
          } else if (parameter.IsInstanceOfType(this)) {
            args.Add(this);
          }
        }

        if (parameters.Count == args.Count) {
          return constructor.Invoke(args.ToArray());
        }
      }

      var constructorInfo = type.GetConstructor(new Type[0]);
      if (constructorInfo != null) {
        return constructorInfo.Invoke(new object[] {});
      }

      throw new NotSupportedException(String.Format("{0}: no matching constructor found", type));
    }
  }
}
