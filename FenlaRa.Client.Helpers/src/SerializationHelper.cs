/*
 * Converts objects to and from XML strings with XmlSerializer. Serialization may take
 * XmlAttributeOverrides. The Add extension lets those overrides be keyed by a lambda such as x =>
 * x.Name instead of a string, and BuildString turns the lambda into the member name.
 */
using System;
using System.IO;
using System.Linq.Expressions;
using System.Text;
using System.Xml.Serialization;

namespace FenlaRa.Client.Helpers
{
    public static class SerializationHelper
    {
        /// <summary>
        /// Applies XML serialization without overrides.
        /// </summary>
        /// <param name="obj">The obj.</param>
        public static string XmlSerialize<T>(this T obj)
        {
            // Passing null selects the serializer built without overrides in the overload below.
            return XmlSerialize(obj, null);
        }

        /// <summary>
        /// Applies the XML serialize.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="overrides">The overrides.</param>
        public static string XmlSerialize<T>(this T obj, XmlAttributeOverrides overrides)
        {
            // Only the type-only constructor reuses its generated serializer, so it is taken when
            // there are no overrides.
            var ser = overrides == null ? new XmlSerializer(typeof(T)) : new XmlSerializer(typeof(T), overrides);

            using (var memorystream = new MemoryStream())
            {
                ser.Serialize(memorystream, obj);
                // Serialize leaves the stream position at the end. ReadFullStream seeks back to
                // the start before copying, which is why the whole document comes back.
                var wordResFile = StreamHelper.ReadFullStream(memorystream);
                // UTF-8 with byte-order-mark detection, so a BOM written by the serializer is
                // consumed and not returned as text.
                using (var reader = new StreamReader(new MemoryStream(wordResFile), Encoding.UTF8, true))
                {
                    return reader.ReadToEnd();
                }
            }
        }

        public static T XmlDeserialize<T>(this string str) where T : class
        {
            var xs = new XmlSerializer(typeof(T));
            using (var memoryStream = new StringReader(str))
            {
                // When the deserialized object isn't a T, a new T from its parameterless
                // constructor is returned instead of null. Malformed XML still throws from
                // Deserialize.
                var obj = xs.Deserialize(memoryStream) as T ?? Activator.CreateInstance<T>();
                return obj;
            }
        }

        /// <summary>
        /// Safes the add.
        /// </summary>
        /// <param name="overrides">The overrides.</param>
        /// <param name="propertySelector">The property selector.</param>
        /// <param name="attributes">The attributes.</param>
        public static void Add<T>(this XmlAttributeOverrides overrides, Expression<Func<T, object>> propertySelector, XmlAttributes attributes)
        {
            // Registers the attributes under the member path built from the selector. For example,
            // x => x.Address.City registers "Address.City" on type T.
            overrides.Add(typeof(T), propertySelector.BuildString(), attributes);
        }

        /// <summary>
        /// Builds the string.
        /// </summary>
        /// <param name="propertySelector">The property selector.</param>
        public static string BuildString(this Expression propertySelector)
        {
            // Walks the expression tree down to the member chain, joining member names with dots
            // from the lambda parameter outward.
            var exprType = propertySelector.NodeType;
            switch (exprType)
            {
                case ExpressionType.Lambda:
                    return ((LambdaExpression)propertySelector).Body.BuildString();
                case ExpressionType.MemberAccess:
                    var memberExpr = (MemberExpression)propertySelector;
                    var memberExprMemberInfo = memberExpr.Member;
                    // A member read directly off the lambda parameter ends the chain, so x =>
                    // x.Name gives just "Name".
                    if (memberExpr.Expression is ParameterExpression)
                    {
                        return memberExprMemberInfo.Name;
                    }

                    return memberExpr.Expression.BuildString() + "." + memberExprMemberInfo.Name;
                // Selecting a value-type member as object wraps it in a Convert node. For example,
                // x => x.Age becomes Convert(x.Age), and unwrapping it yields "Age".
                case ExpressionType.Convert:
                case ExpressionType.Quote:
                    return ((UnaryExpression)propertySelector).Operand.BuildString();
                default:
                    // Method calls, constants and any other node kinds are rejected.
                    throw new InvalidOperationException("Expression must be a member expression: " + propertySelector);
            }
        }
    }
}
