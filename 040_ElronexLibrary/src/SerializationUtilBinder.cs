/*
 * Resolves serialized type names in the executing assembly first, whatever assembly the stream
 * names, and tries the named assembly only when that lookup yields null.
 */
using System;
using System.Reflection;
using System.Runtime.Serialization;

namespace Elronex.Library {
    public class SerializationUtilBinder : SerializationBinder {
        public override Type BindToType(string assemblyName, string typeName) {
            Type resultType = Type.GetType(string.Format("{0}, {1}", typeName, Assembly.GetExecutingAssembly().FullName));
            if (resultType == null) {
                resultType = Type.GetType(string.Format("{0}, {1}", typeName, assemblyName));
            }
            return resultType;
        }
    }
}
