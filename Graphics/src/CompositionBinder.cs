using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Synchronization.Signals;

namespace Graphics
{
    /// <summary>
    /// Lets a composition file name only the types a composition is made of: the program's own
    /// compositions and signals, plain values and lists of them. Any other type in the file stops
    /// the loading before an object of it is created.
    /// </summary>
    public class CompositionBinder : SerializationBinder
    {
        // ****************************************************************
        /// <summary>
        /// Resolves a type named in the file, or throws if a composition holds no such type.
        /// </summary>
        public override Type BindToType(string assemblyName, string typeName) {
            Type type = Type.GetType(typeName + ", " + assemblyName, true);
            if (!IsCompositionType(type)) {
                throw new SerializationException("A composition holds no " + typeName + ".");
            }
            return type;
        }

        private static bool IsCompositionType(Type type) {
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) {
                return IsCompositionType(type.GetGenericArguments()[0]);
            }
            return type.IsPrimitive || type == typeof(string) ||
                type.Assembly == typeof(Composition).Assembly || type.Assembly == typeof(Signal).Assembly;
        }
    }
}
