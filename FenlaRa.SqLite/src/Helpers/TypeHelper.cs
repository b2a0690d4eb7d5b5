/*
 * Reflection helpers the generators use to map property types to columns. They detect generic
 * collections and Nullable<T>, unwrap them to their first generic argument, list a type's
 * properties, and test whether a type lies under the custom namespace that marks nested objects.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace FenlaRa.SqLite.Helpers
{
    public static class TypeHelper
    {
        /// <summary>
        /// True only when the type is itself generic and implements ICollection&lt;&gt;:
        /// List&lt;int&gt; gives true, while int[] and a non-generic subclass of List&lt;int&gt;
        /// give false.
        /// </summary>
        public static bool IsGenericList(Type type)
        {
            if (type == null) throw new ArgumentNullException(nameof(type));
            foreach (var @interface in type.GetInterfaces())
            {
                if (type.IsGenericType && @interface.IsGenericType && @interface.GetGenericTypeDefinition() == typeof (ICollection<>))
                {
                    return true;
                }
            }

            return false;
        }

        public static bool IsArray(Type type)
        {
            return type.IsArray;
        }

        /// <summary>
        /// Unwraps one level: int? gives int and List&lt;string&gt; gives string; any other type
        /// comes back unchanged.
        /// </summary>
        public static Type GetType(Type type)
        {
            if (IsGenericList(type) || IsNullable(type))
            {
                return type.GetGenericArguments()[0];
            }
            return type;
        }

        public static bool IsNullable(Type type)
        {
            if (type == null) throw new ArgumentNullException(nameof(type));
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof (Nullable<>))
            {
                return true;
            }
            return false;
        }

        //http://stackoverflow.com/questions/2433281/getting-the-values-of-an-unknown-generic-type-property
        public static IEnumerable<PropertyInfo> GetPropertyInformation<T>()
        {
            return typeof (T).GetProperties().Select(property => property);
        }

        public static IEnumerable<PropertyInfo> GetPropertyInformation(Type type)
        {
            return type.GetProperties().Select(property => property);
        }

        public static bool TypeContainsCustomNamespace<T>(string customNamespace)
        {
            return TypeContainsCustomNamespace(typeof(T), customNamespace);
        }

        /// <summary>
        /// Plain prefix match on the namespace, so "App.Models" matches both App.Models.Orders and
        /// App.ModelsExtra; an empty customNamespace always gives false.
        /// </summary>
        public static bool TypeContainsCustomNamespace(Type type, string customNamespace)
        {
            return !string.IsNullOrEmpty(customNamespace) && type.Namespace != null && type.Namespace.StartsWith(customNamespace);
        }

        /// <summary>
        /// Returns default for the declared type of the argument; the argument's value is not read.
        /// </summary>
        public static T GetDefaultValue<T>(T obj)
        {
            return default(T);
        }
    }
}
