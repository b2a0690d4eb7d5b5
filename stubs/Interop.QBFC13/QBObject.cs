// Stands in for QuickBooks' QBFC13 interop (a host program): one object type behind every request.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Xml.Linq;

namespace Interop.QBFC13
{
    /// <summary>
    /// Takes the shape of any QBFC interface: a property getter gives the child element of its
    /// type (made once), SetValue/GetValue keep a value, Append/Add/Count/GetAt make a list.
    /// </summary>
    internal class QBObject : RealProxy
    {
        private readonly Type _type;
        private readonly Dictionary<string, object> _fields = new Dictionary<string, object>();
        private readonly List<object> _items = new List<object>();
        private object _value;

        private QBObject(Type type) : base(type)
        {
            _type = type;
        }

        internal static T Create<T>()
        {
            return (T)Create(typeof(T));
        }

        private static object Create(Type type)
        {
            return new QBObject(type).GetTransparentProxy();
        }

        internal static Type TypeOf(object element)
        {
            return ((QBObject)RemotingServices.GetRealProxy(element))._type;
        }

        public override IMessage Invoke(IMessage message)
        {
            var call = (IMethodCallMessage)message;
            return new ReturnMessage(Answer((MethodInfo)call.MethodBase, call.Args), null, 0, call.LogicalCallContext, call);
        }

        private object Answer(MethodInfo method, object[] args)
        {
            switch (method.Name)
            {
                case "SetValue":
                    _value = args[0];
                    return null;
                case "GetValue":
                    return _value ?? (method.ReturnType.IsValueType ? Activator.CreateInstance(method.ReturnType) : null);
                case "Add":
                    _items.Add(args[0]);
                    return null;
                case "get_Count":
                    return _items.Count;
                case "GetAt":
                    return _items[(int)args[0]];
                case "get_RequestList":
                    return RequestList();
                case "ToXMLString":
                    // Gives a QBXMLMsgsRq root with no QBXML wrapper, qbxml header or onError
                    // attribute, and children in order of first access, while the QBFC13 interop
                    // writes a full qbXML document in schema order.
                    return new XDocument(ToXml("QBXMLMsgsRq")).ToString();
            }

            if (method.Name.StartsWith("Append"))
            {
                var item = Create(method.ReturnType);
                _items.Add(item);
                return item;
            }

            var name = method.Name.Substring("get_".Length);
            object field;
            if (!_fields.TryGetValue(name, out field))
            {
                _fields[name] = field = Create(method.ReturnType);
            }
            return field;
        }

        private IRequestList RequestList()
        {
            var list = new QBObject(typeof(IRequestList));
            foreach (var item in _items)
            {
                var request = new QBObject(typeof(IRequest));
                request._fields["Detail"] = item;
                list._items.Add(request.GetTransparentProxy());
            }
            return (IRequestList)list.GetTransparentProxy();
        }

        private XElement ToXml(string name)
        {
            var element = new XElement(name);
            if (_value != null) element.Value = Convert.ToString(_value, CultureInfo.InvariantCulture);
            foreach (var field in _fields)
            {
                element.Add(((QBObject)RemotingServices.GetRealProxy(field.Value)).ToXml(field.Key));
            }
            foreach (var item in _items)
            {
                if (!RemotingServices.IsTransparentProxy(item))
                {
                    element.Add(new XElement("Value", item));
                    continue;
                }
                var itemName = TypeOf(item).Name.Substring(1) + (_type == typeof(IMsgSetRequest) ? "Rq" : "");
                element.Add(((QBObject)RemotingServices.GetRealProxy(item)).ToXml(itemName));
            }
            return element;
        }
    }
}
