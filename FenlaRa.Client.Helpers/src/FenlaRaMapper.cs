using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace FenlaRa.Client.Helpers
{
    /// <summary>
    /// Creates a new T and fills it from any object by matching member names, ignoring case.
    /// Properties and fields are copied in separate passes, and nested classes and generic lists
    /// are mapped recursively.
    /// </summary>
    public static class FenlaRaMapper
    {
        /// <summary>
        /// The name-match helpers read this instead of receiving a parameter. Each Map call sets
        /// it for the current thread while it maps and then restores the previous value, so the
        /// recursive calls for nested objects and list items, which pass null, leave the outer
        /// object's overrides in place.
        /// </summary>
        public static Dictionary<string, string> NameMatchOverrides
        {
            get { return nameMatchOverrides; }
            set { nameMatchOverrides = value; }
        }

        [ThreadStatic]
        private static Dictionary<string, string> nameMatchOverrides;

        /// <summary>
        /// Maps the specified object.
        /// </summary>
        /// <param name="from">The object to start from.</param>
        /// <param name="nameMatchOverrides">The field name overrides.</param>
        public static T Map<T>(object from, Dictionary<string, string> nameMatchOverrides = null)
        {
            // T needs a public parameterless constructor. A null source returns this default
            // instance, never null.
            var to = Activator.CreateInstance(typeof(T));

            if (from == null)
            {
                return (T)to;
            }

            // Properties come first, then fields. The field pass includes non-public fields, so
            // compiler backing fields of auto-properties can be copied there again and overwrite
            // what the property pass set.
            var previousOverrides = NameMatchOverrides;
            NameMatchOverrides = nameMatchOverrides ?? new Dictionary<string, string>();
            SetProperties(from, to);
            SetFields(from, to);
            NameMatchOverrides = previousOverrides;

            return (T)to;
        }

        /// <summary>
        /// Sets the fields.
        /// </summary>
        /// <param name="from">The from.</param>
        /// <param name="to">The to.</param>
        private static void SetFields(object @from, object to)
        {
            // Static and private fields of the whole source hierarchy take part.
            var fields = TypeHelper.GetAllFields(@from.GetType());
            foreach (var fieldInfo in fields)
            {
                // A failing member is written to the console and skipped, so the remaining members
                // still get mapped.
                try
                {
                    SetFieldIfExists(
                        new MapperObjectInformation
                        {
                            CurrentFromFieldInfo = fieldInfo,
                            From = from,
                            To = to
                        });
                }
                catch
                {
                    Console.WriteLine("Unable to set: {0}", fieldInfo.Name);
                }
            }
        }

        /// <summary>
        /// Sets the properties
        /// </summary>
        /// <param name="from">The from.</param>
        /// <param name="to">The to.</param>
        private static void SetProperties(object @from, object to)
        {
            // Only public instance properties that have both a getter and a setter take part, on
            // both sides.
            var properties = from.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.CanWrite && p.CanRead);

            foreach (var propertyInfo in properties)
            {
                try
                {
                    SetPropertyIfExists(
                        new MapperObjectInformation
                         {
                             CurrentFromPropertyInfo = propertyInfo,
                             From = from,
                             To = to
                         });
                }
                catch
                {
                    Console.WriteLine("Unable to set: {0}", propertyInfo.Name);
                }
            }
        }

        /// <summary>
        /// Sets the field if exists.
        /// </summary>
        /// <param name="info">The info.</param>
        private static void SetFieldIfExists(MapperObjectInformation info)
        {
            // Every target field is tried against the one source field. The first assigner that
            // succeeds ends the scan, so a source field is written to at most one target field.
            // The order matters: enum and integer conversion comes before the exact-type copy, and
            // the deep class map comes before lists.
            var fields = TypeHelper.GetAllFields(info.To.GetType());
            foreach (var fieldInfo in fields)
            {
                info.CurrentToFieldInfo = fieldInfo;
                if (AssignIfFieldIsEnumType(info))
                {
                    return;
                }

                if (AssignIfFieldIsSimpleType(info))
                {
                    return;
                }

                if (AssignIfFieldIsNonSystemClass(info))
                {
                    return;
                }

                if (AssignIfFieldIsListType(info))
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Sets the property if exists.
        /// </summary>
        /// <param name="info">The info.</param>
        private static void SetPropertyIfExists(MapperObjectInformation info)
        {
            // The same scan for properties. A source property with no target that any assigner
            // accepts is skipped without notice.
            var properties = info.To.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.CanWrite && p.CanRead);
            foreach (var propertyInfo in properties)
            {
                info.CurrentToPropertyInfo = propertyInfo;
                if (AssignPropertyIfEnumType(info))
                {
                    return;
                }

                // Same-typed members are copied here by reference, classes and generic lists
                // included. The deep class map and the list copy below therefore act only when the
                // declared types differ.
                if (AssignPropertyIfSimpleType(info))
                {
                    return;
                }

                //Needs to be after simple types
                if (AssignIfNonSystemClass(info))
                {
                    return;
                }

                if (AssignIfListType(info))
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Assigns if field is list type.
        /// </summary>
        /// <param name="info">The info.</param>
        private static bool AssignIfFieldIsListType(MapperObjectInformation info)
        {
            // Needs an override-aware name match and a generic declared type. The new list is
            // created from the source list's runtime type when the target member accepts it,
            // otherwise from the target member's type.
            if (IsFieldNameMatch(info) && info.CurrentFromFieldInfo.FieldType.IsGenericType)
            {
                var fromObject = info.CurrentFromFieldInfo.GetValue(info.From);
                var fromList = fromObject as IList;
                if (fromList != null)
                {
                    var toListType = info.CurrentToFieldInfo.FieldType.IsInstanceOfType(fromList) ? fromList.GetType() : info.CurrentToFieldInfo.FieldType;
                    var toList = Activator.CreateInstance(toListType) as IList;
                    if (toList != null)
                    {
                        foreach (var item in fromList)
                        {
                            // The item type is the first type argument of the source member's
                            // declared type, or of the target member's type when the list is
                            // created from it. Classes with a parameterless constructor from outside
                            // the core library are mapped into new instances of that same type.
                            // Value types and core-library types are added as they are, and any
                            // other classes are dropped.
                            var newItemType = (toListType == fromList.GetType() ? info.CurrentFromFieldInfo.FieldType : toListType).GetGenericArguments()[0];
                            if (newItemType.IsClass && newItemType.GetConstructor(Type.EmptyTypes) != null && !TypeHelper.IsSystemType(newItemType) && info.CurrentFromFieldInfo.GetValue(info.From) != null)
                            {
                                var newItem = RunGenericFromType(newItemType, item);
                                if (newItem != null)
                                {
                                    toList.Add(newItem);
                                }
                            }
                            else
                            {
                                if (!newItemType.IsClass || TypeHelper.IsSystemType(newItemType))
                                {
                                    toList.Add(item);
                                }
                            }
                        }

                        info.CurrentToFieldInfo.SetValue(info.To, toList);
                    }

                    // Reports success whenever the source holds a list, even if no new list could
                    // be created, and that ends the scan for this member.
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Assigns if is list type.
        /// </summary>
        /// <param name="info">The info.</param>
        private static bool AssignIfListType(MapperObjectInformation info)
        {
            // The property counterpart of the field list copy, with the same rules for items.
            if (IsPropertyNameMatch(info) && info.CurrentFromPropertyInfo.PropertyType.IsGenericType)
            {
                var fromObject = info.CurrentFromPropertyInfo.GetValue(info.From, null);
                var fromList = fromObject as IList;
                if (fromList != null)
                {
                    var toListType = info.CurrentToPropertyInfo.PropertyType.IsInstanceOfType(fromList) ? fromList.GetType() : info.CurrentToPropertyInfo.PropertyType;
                    var toList = Activator.CreateInstance(toListType) as IList;
                    if (toList != null)
                    {
                        foreach (var item in fromList)
                        {
                            var newItemType = (toListType == fromList.GetType() ? info.CurrentFromPropertyInfo.PropertyType : toListType).GetGenericArguments()[0];
                            if (newItemType.IsClass && newItemType.GetConstructor(Type.EmptyTypes) != null && !TypeHelper.IsSystemType(newItemType) && !IsPropertyNull(info.CurrentFromPropertyInfo, info.From))
                            {
                                var newItem = RunGenericFromType(newItemType, item);
                                if (newItem != null)
                                {
                                    toList.Add(newItem);
                                }
                            }
                            else
                            {
                                if (!newItemType.IsClass || TypeHelper.IsSystemType(newItemType))
                                {
                                    toList.Add(item);
                                }
                            }
                        }

                        info.CurrentToPropertyInfo.SetValue(info.To, toList, null);
                    }

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Determines whether [is field name match] [the specified field].
        /// </summary>
        /// <param name="info">The info.</param>
        /// <returns>
        /// 	<c>true</c> if [is field name match] [the specified field]; otherwise, <c>false</c>.
        /// </returns>
        private static bool IsFieldNameMatch(MapperObjectInformation info)
        {
            // An override points a source name at a differently named target, and the source's own
            // name then no longer matches. A null override value falls back to same-name matching.
            // Keys are looked up with the dictionary's own comparer, and member names are compared
            // ignoring case.
            if (NameMatchOverrides.ContainsKey(info.CurrentFromFieldInfo.Name))
            {
                var mappingName = NameMatchOverrides[info.CurrentFromFieldInfo.Name];
                if (mappingName != null)
                {
                    return string.Equals(mappingName, info.CurrentToFieldInfo.Name, StringComparison.CurrentCultureIgnoreCase);
                }
            }

            return string.Equals(info.CurrentFromFieldInfo.Name, info.CurrentToFieldInfo.Name, StringComparison.CurrentCultureIgnoreCase);
        }

        /// <summary>
        /// Determines whether [is property name match] [the specified field].
        /// </summary>
        /// <param name="info">The info.</param>
        /// <returns>
        /// 	<c>true</c> if [is property name match] [the specified field]; otherwise, <c>false</c>.
        /// </returns>
        private static bool IsPropertyNameMatch(MapperObjectInformation info)
        {
            if (NameMatchOverrides.ContainsKey(info.CurrentFromPropertyInfo.Name))
            {
                var mappingName = NameMatchOverrides[info.CurrentFromPropertyInfo.Name];

                if (mappingName != null)
                {
                    return string.Equals(mappingName, info.CurrentToPropertyInfo.Name, StringComparison.CurrentCultureIgnoreCase);
                }
            }

            return string.Equals(info.CurrentFromPropertyInfo.Name, info.CurrentToPropertyInfo.Name, StringComparison.CurrentCultureIgnoreCase);
        }

        /// <summary>
        /// Assigns if field is simple type.
        /// </summary>
        /// <param name="info">The info.</param>
        private static bool AssignIfFieldIsSimpleType(MapperObjectInformation info)
        {
            // Ignores the overrides and needs identical declared types. A null source value is not
            // copied, so the target keeps the value its constructor gave it.
            var isFieldNameMatch = info.CurrentFromFieldInfo.Name.ToLower() == info.CurrentToFieldInfo.Name.ToLower();
            var isFieldTypeMatch = info.CurrentFromFieldInfo.FieldType == info.CurrentToFieldInfo.FieldType;

            if (isFieldNameMatch && isFieldTypeMatch)
            {
                var value = info.CurrentFromFieldInfo.GetValue(info.From);
                if (value != null)
                {
                    info.CurrentToFieldInfo.SetValue(info.To, value);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Assigns if field is enum type.
        /// </summary>
        /// <param name="info">The info.</param>
        private static bool AssignIfFieldIsEnumType(MapperObjectInformation info)
        {
            // Handles both directions, enum to integer field and integer to enum field, and uses
            // the override-aware name match.
            var assignFromEnum = false;
            var isEnumIntPair = false;
            var isFieldNameMatch = IsFieldNameMatch(info);
            var isEnumAndIntPair = info.CurrentFromFieldInfo.FieldType.IsEnum && IsIntType(info.CurrentToFieldInfo.FieldType);

            if (isEnumAndIntPair)
            {
                assignFromEnum = true;
            }
            else
            {
                isEnumAndIntPair = info.CurrentToFieldInfo.FieldType.IsEnum && IsIntType(info.CurrentFromFieldInfo.FieldType);
                isEnumIntPair = true;
            }

            if (isEnumAndIntPair && isFieldNameMatch)
            {
                object value = null;

                if (assignFromEnum)
                {
                    // Always converts to Int32, whatever the target's integer type. Enum values
                    // outside the Int32 range throw an OverflowException, which the caller logs.
                    value = Convert.ChangeType(info.CurrentFromFieldInfo.GetValue(info.From), typeof(int));
                }

                if (isEnumIntPair)
                {
                    // Enum.ToObject accepts any integer type and builds the target enum value,
                    // even for numbers that have no named member.
                    value = Enum.ToObject(info.CurrentToFieldInfo.FieldType, info.CurrentFromFieldInfo.GetValue(info.From));
                }

                if (value != null)
                {
                    info.CurrentToFieldInfo.SetValue(info.To, value);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Determines whether [is int type] [the specified t].
        /// </summary>
        /// <param name="t">The t.</param>
        /// <returns>
        /// 	<c>true</c> if [is int type] [the specified t]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsIntType(Type t)
        {
            // Byte, SByte, Char, Decimal and the floating-point types do not count. An enum type
            // reports the code of its underlying type, so enums pass this test too.
            switch (Type.GetTypeCode(t))
            {
                case TypeCode.Int16:
                case TypeCode.UInt16:
                case TypeCode.Int32:
                case TypeCode.UInt32:
                case TypeCode.Int64:
                case TypeCode.UInt64:
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Assigns the property if enum type.
        /// </summary>
        /// <param name="info">The info.</param>
        private static bool AssignPropertyIfEnumType(MapperObjectInformation info)
        {
            // Ignores the overrides and assigns the value exactly as read, with no conversion.
            // Whatever SetValue rejects throws, and the caller logs it. Because enums also pass
            // IsIntType, any enum source with a same-named target enters here.
            var isPropertyNameMatch = info.CurrentFromPropertyInfo.Name.ToLower() == info.CurrentToPropertyInfo.Name.ToLower();
            var isEnumType = info.CurrentFromPropertyInfo.PropertyType.IsEnum || info.CurrentToPropertyInfo.PropertyType.IsEnum;
            var isIntType = IsIntType(info.CurrentFromPropertyInfo.PropertyType) || IsIntType(info.CurrentToPropertyInfo.PropertyType);
            var isEnumAndIntPair = isEnumType && isIntType;

            if (isPropertyNameMatch && isEnumAndIntPair)
            {
                var value = info.CurrentFromPropertyInfo.GetValue(info.From, null);

                if (value != null)
                {
                    info.CurrentToPropertyInfo.SetValue(info.To, value, null);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Assigns the property if simple type.
        /// </summary>
        /// <param name="info">The info.</param>
        private static bool AssignPropertyIfSimpleType(MapperObjectInformation info)
        {
            var isPropertyNameMatch = IsPropertyNameMatch(info);
            var isPropertyTypeMatch = info.CurrentFromPropertyInfo.PropertyType == info.CurrentToPropertyInfo.PropertyType;

            if (isPropertyNameMatch && isPropertyTypeMatch)
            {
                var value = info.CurrentFromPropertyInfo.GetValue(info.From, null);
                if (value != null)
                {
                    info.CurrentToPropertyInfo.SetValue(info.To, value, null);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Assigns if field is non system class.
        /// </summary>
        /// <param name="info">The info.</param>
        private static bool AssignIfFieldIsNonSystemClass(MapperObjectInformation info)
        {
            // Deep-maps a same-named class member into a new instance of the target member's type.
            // The source type needs a public parameterless constructor, must come from outside the
            // core library, and must hold a value.
            var isFieldNameMatch = IsFieldNameMatch(info);
            var fromType = info.CurrentFromFieldInfo.FieldType;

            if (isFieldNameMatch && fromType.IsClass && fromType.GetConstructor(Type.EmptyTypes) != null && !TypeHelper.IsSystemType(fromType) && info.CurrentFromFieldInfo.GetValue(info.From) != null)
            {
                var newObject = RunGeneric(info.CurrentToFieldInfo, info.CurrentFromFieldInfo, info.From);
                if (newObject != null)
                {
                    info.CurrentToFieldInfo.SetValue(info.To, newObject);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Assigns if is non system non enum class.
        /// </summary>
        /// <param name="info">The info.</param>
        private static bool AssignIfNonSystemClass(MapperObjectInformation info)
        {
            // Strings and other core-library classes are excluded here, so they are never
            // deep-mapped.
            var isPropertyNameMatch = IsPropertyNameMatch(info);
            var fromType = info.CurrentFromPropertyInfo.PropertyType;

            if (isPropertyNameMatch && fromType.IsClass && fromType.GetConstructor(Type.EmptyTypes) != null && !TypeHelper.IsSystemType(fromType) && !IsPropertyNull(info.CurrentFromPropertyInfo, info.From))
            {
                var newObject = RunGeneric(info.CurrentToPropertyInfo, info.CurrentFromPropertyInfo, info.From);
                if (newObject != null)
                {
                    info.CurrentToPropertyInfo.SetValue(info.To, newObject, null);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Runs the generic.
        /// </summary>
        /// <param name="toPropertyInfo">The to property info.</param>
        /// <param name="fromPropertyInfo">From property info.</param>
        /// <param name="fromObj">From obj.</param>
        private static object RunGeneric(PropertyInfo toPropertyInfo, PropertyInfo fromPropertyInfo, object fromObj)
        {
            // Map<T> is called through reflection because the target type is known only at run
            // time. GetMethod looks up by name alone, so a second public method named Map would
            // make it throw. The null argument resets NameMatchOverrides for the nested call.
            return typeof(FenlaRaMapper).GetMethod("Map")
                .MakeGenericMethod(new[] { toPropertyInfo.PropertyType })
                .Invoke(null, new[] { fromPropertyInfo.GetValue(fromObj, null), null });
        }

        /// <summary>
        /// Runs the generic.
        /// </summary>
        /// <param name="toFieldInfo">The to field info.</param>
        /// <param name="froFieldInfo">The fro field info.</param>
        /// <param name="fromObj">From obj.</param>
        private static object RunGeneric(FieldInfo toFieldInfo, FieldInfo froFieldInfo, object fromObj)
        {
            return typeof(FenlaRaMapper).GetMethod("Map")
                .MakeGenericMethod(new[] { toFieldInfo.FieldType })
                .Invoke(null, new[] { froFieldInfo.GetValue(fromObj), null });
        }

        /// <summary>
        /// Runs the generic from type.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <param name="obj">The obj.</param>
        private static object RunGenericFromType(Type type, object obj)
        {
            return typeof(FenlaRaMapper).GetMethod("Map")
                .MakeGenericMethod(new[] { type })
                .Invoke(null, new[] { obj, null });
        }

        /// <summary>
        /// Determines whether [is property null] [the specified property info].
        /// </summary>
        /// <param name="propertyInfo">The property info.</param>
        /// <param name="from">The from.</param>
        /// <returns>
        /// 	<c>true</c> if [is property null] [the specified property info]; otherwise, <c>false</c>.
        /// </returns>
        private static bool IsPropertyNull(PropertyInfo propertyInfo, object @from)
        {
            return propertyInfo.GetValue(@from, null) == null;
        }
    }

    /// <summary>
    /// Provides description details for the properties and fields of the objects that were supplied to the Mapper.Map method.
    /// </summary>
    internal class MapperObjectInformation
    {
        /// <summary>
        /// Gets or sets the object we from mapping.
        /// </summary>
        /// <value>From.</value>
        public object From { get; set; }

        /// <summary>
        /// Gets or sets the object we are mapping to.
        /// </summary>
        /// <value>To.</value>
        public object To { get; set; }

        /// <summary>
        /// Gets or sets the current property info from "From" object.
        /// </summary>
        /// <value>The current property info from.</value>
        public PropertyInfo CurrentFromPropertyInfo { get; set; }

        /// <summary>
        /// Gets or sets the current property info from "To" object.
        /// </summary>
        /// <value>The current property info to.</value>
        public PropertyInfo CurrentToPropertyInfo { get; set; }

        /// <summary>
        /// Gets or sets the current field info from "From" object.
        /// </summary>
        /// <value>The current field info from.</value>
        public FieldInfo CurrentFromFieldInfo { get; set; }

        /// <summary>
        /// Gets or sets the current field info from "To" object.
        /// </summary>
        /// <value>The current field info to.</value>
        public FieldInfo CurrentToFieldInfo { get; set; }
    }
}
