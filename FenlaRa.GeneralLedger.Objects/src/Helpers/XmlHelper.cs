/*
 * Builds and queries a small XML log with LINQ to XML. CreateXml makes a document with a single
 * root, and the extension methods add children and attributes or find elements by attribute
 * values. Children added to a document go under its root. The finders search all descendants, so
 * nesting depth does not matter. The setters go through SetAttributeValue, so writing an existing
 * attribute replaces its value.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace FenlaRa.GeneralLedger.Objects.Helpers
{
    /// <summary>
    /// Builds and reads the transfer log. A document stands for its root element; a null element
    /// is passed over, and lookups on it find nothing.
    /// </summary>
    public static class XmlHelper
    {
        public static XDocument CreateXml(string rootName)
        {
            return new XDocument(new XElement(rootName));
        }

        public static void AddChildToElement(this XContainer container, string name, Dictionary<string, string> attributes)
        {
            // An XDocument is unwrapped to its Root. A container that is neither a document nor an
            // XElement leaves parent null, and nothing is added.
            var parent = container is XDocument ? ((XDocument)container).Root : container as XElement;
            if (parent == null) return;

            var child = new XElement(name);
            AddAttributesToElement(child, attributes);
            parent.Add(child);
        }

        public static void AddChildToElementIfNotFound(this XElement element, string name, Dictionary<string, string> attributes)
        {
            if (element == null) return;

            // Only direct children named name are checked. A child matches only when every given
            // attribute equals the wanted value. A missing attribute casts to null, so it fails
            // unless the wanted value is also null. With an empty dictionary, any child of that
            // name counts as found.
            var found = element.Elements(name).Any(e => attributes.All(a => (string)e.Attribute(a.Key) == a.Value));
            if (!found) AddChildToElement(element, name, attributes);
        }

        /// <summary>
        /// The first element, in document order, with the given attribute value.
        /// </summary>
        public static XElement GetElementByAttribute(this XContainer container, string attributeName, string value)
        {
            if (container == null) return null;

            // Returns the first match in document order. With a null value, an element lacking the
            // attribute matches, because the missing attribute casts to null.
            return container.Descendants().FirstOrDefault(e => (string)e.Attribute(attributeName) == value);
        }

        public static XElement GetElementByAttributes(this XContainer container, List<KeyValuePair<string, string>> attributes)
        {
            if (container == null) return null;

            // Every pair in attributes must match. An empty list matches the first descendant, if
            // there is one.
            return container.Descendants().FirstOrDefault(e => attributes.All(a => (string)e.Attribute(a.Key) == a.Value));
        }

        public static IEnumerable<XElement> GetElementsByName(this XContainer container, string name)
        {
            if (container == null) return Enumerable.Empty<XElement>();

            // ToList runs the search now, so adding or removing elements afterward does not change
            // the returned list.
            return container.Descendants(name).ToList();
        }

        public static string GetAttribute(this XElement element, string name)
        {
            if (element == null) return null;

            return (string)element.Attribute(name);
        }

        public static void AddAttributeToElement(this XElement element, string name, string value)
        {
            if (element == null) return;

            // SetAttributeValue adds the attribute or replaces its value, and a null value removes
            // it.
            element.SetAttributeValue(name, value);
        }

        public static void AddAttributesToElement(this XElement element, Dictionary<string, string> attributes)
        {
            // attributes must not be null, or the foreach throws. A null element is passed on, and
            // each call returns without change.
            foreach (var attribute in attributes)
            {
                AddAttributeToElement(element, attribute.Key, attribute.Value);
            }
        }

        /// <summary>
        /// Same as AddAttributeToElement: it sets or replaces the value, and does nothing when the
        /// element is null.
        /// </summary>
        public static void ChangeAttribute(this XElement element, string name, string value)
        {
            AddAttributeToElement(element, name, value);
        }
    }
}
