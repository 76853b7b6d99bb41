using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Elronex.Library.Extensions
{
    public static class AssemblyExtension
    {
        /// <summary>
        /// Find all classes in the assembly that implement an interface
        /// </summary>
        /// <param name="assembly">Containing assembly that will be inspected</param>
        /// <param name="interfaceType">Type of the interface to be found</param>
        public static IEnumerable<Type> FindClassesWithInterface(this Assembly assembly, Type interfaceType)
        {
            // This is true only for an open generic such as IList<>. A closed type like IList<int>
            // is matched exactly.
            var searchingGenericTypeDefintion = interfaceType.IsGenericTypeDefinition
                                                &&
                                                interfaceType.GetGenericArguments().All(argument => argument.FullName == null);

            // GetTypes throws ReflectionTypeLoadException if any type fails to load. Abstract
            // classes are included, interfaces are not.
            return assembly.GetTypes().Where(type =>
                !type.IsInterface
                &&
                type.GetInterfaces().Any(item =>
                    (searchingGenericTypeDefintion && item.IsGenericType
                        ? item.GetGenericTypeDefinition()
                        : item) == interfaceType
                    )
                );
        }

        /// <summary>
        /// Find all classes in the assembly that being decorated with specified attribute type.
        /// </summary>
        /// <param name="assembly">Containing assembly that will be inspected</param>
        /// <param name="attribute">Type of attribute</param>
        public static IEnumerable<Type> FindClassesWithAttribute(this Assembly assembly, Type attribute)
        {
            // HasAttribute is not shown here.
            return assembly.GetTypes().Where(type => type.HasAttribute(attribute));
        }
    }
}
