/*
 * Helpers for disposal, actions conditional on an object's type, and reflection over a type's base
 * classes and attributes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Elronex.Library.Extensions
{
    public static class TypeExtensions
    {
        public static void SafeDispose<T>(ref T disposableObject) where T : class, IDisposable
        {
            if (disposableObject != null)
            {
                // The caller's variable is cleared before Dispose runs, so it is null even if
                // Dispose throws, and a repeated call does nothing.
                T swap = disposableObject;
                disposableObject = null;
                swap.Dispose();
            }
        }

        public static void SafeDispose(this IDisposable disposableObject)
        {
            // An extension method can be called on a null reference, so this check spares callers
            // their own.
            if (disposableObject != null)
            {
                disposableObject.Dispose();
            }
        }

        public static void InvokeIfType<T>(this object obj, Action<T> action) where T : class
        {
            // A null obj is not T, so the action is skipped.
            if (obj is T)
            {
                action(obj as T);
            }
        }

        public static IEnumerable<Type> BaseTypes(this Type type)
        {
            if (type != null)
            {
                // Object and interface types have no base type and yield nothing; for string the
                // sequence is just Object, nearest base first.
                if (type.BaseType == null)
                {
                    yield break;
                }

                yield return type.BaseType;

                foreach (var t in BaseTypes(type.BaseType))
                {
                    yield return t;
                }
            }
        }

        public static bool HasAttribute(this Type type, Type attribute)
        {
            // Inherited attributes count, and IsInstanceOfType also matches attributes derived
            // from the given type.
            return Attribute.GetCustomAttributes(type, true).Any(attribute.IsInstanceOfType);
        }

        public static T GetAttribute<T>(this Type type)
            where T : Attribute
        {
            return Attribute.GetCustomAttributes(type, true).OfType<T>().FirstOrDefault();
        }

        public static IEnumerable<T> GetAttributes<T>(this Type type)
            where T : Attribute
        {
            return Attribute.GetCustomAttributes(type, true).OfType<T>();
        }
    }
}
