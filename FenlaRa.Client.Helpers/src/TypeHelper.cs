using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace FenlaRa.Client.Helpers
{
    public static class TypeHelper
    {
        /// <summary>
        /// Determines whether [is system type] [the specified type].
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns>
        /// 	<c>true</c> if [is system type] [the specified type]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsSystemType(System.Type type)
        {
            // True only for types defined in the assembly that holds string. Types from other
            // framework assemblies, and constructed generics such as List<int>, count as
            // non-system.
            return Assembly.GetAssembly(typeof (string)).GetTypes().Where(sysType => sysType == type).Any();
        }

        /// <summary>
        /// Gets the properties.
        /// </summary>
        /// <param name="obj">The obj.</param>
        public static IEnumerable<PropertyInfo> GetProperties<T>(T obj)
        {
            // Uses the compile-time T, so an object passed as its base type yields only the base
            // type's public properties.
            return typeof(T).GetProperties();
        }

        /// <summary>
        /// Fetches all fields from type object passed in.
        /// </summary>
        /// <param name="t">The t.</param>
        public static IEnumerable<FieldInfo> GetAllFields(System.Type t)
        {
            if (t == null)
            {
                return Enumerable.Empty<FieldInfo>();
            }

            const BindingFlags flags = BindingFlags.Static | BindingFlags.Instance | BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic;
            // DeclaredOnly combined with the walk up BaseType lists each field once, base-class
            // private fields included. The walk ends at object, whose BaseType is null.
            return t.GetFields(flags).Concat(GetAllFields(t.BaseType));
        }
    }
}
