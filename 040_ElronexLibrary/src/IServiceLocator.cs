/*
 * A type-keyed service registry: add an instance, implementation type or factory, then resolve,
 * check or remove it.
 */
using System;

namespace Elronex.Library {
  public interface IServiceLocator {
    int Count { get; }
    void Add<T>(T service);
    void Add<T, TClass>();
    void Add<T>(Func<T> callback);
    void Remove<T>();
    T Resolve<T>();
    T Resolve<T>(Type type);
    bool Contains<T>();
    bool Contains(Type type);
  }
}
