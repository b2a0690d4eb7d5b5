// Stands in for CODE Framework (CODE.Framework.Wpf.Mvvm), an outside application framework not served by any registry.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Windows;

namespace CODE.Framework.Wpf.Mvvm
{
    /// <summary>Base of the program's controllers: runs actions by name and shows their views.</summary>
    public class Controller
    {
        private static readonly Dictionary<string, Type> ControllerTypes = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);

        /// <summary>Finds &lt;controller&gt;Controller, calls its action with the route values and executes the result.
        /// The call sites name the route values and the sinks several ways; each group is merged.</summary>
        public static RequestContext Action(string controller = "Home", string action = "Index", object routeValues = null, ViewResultEventSinks eventSinks = null,
            object parameters = null, object dataObject = null, ViewResultEventSinks intentions = null,
            ViewResultEventSinks resultEventSinks = null, ViewResultEventSinks viewResultEvents = null)
        {
            routeValues = routeValues ?? parameters ?? dataObject;
            eventSinks = eventSinks ?? intentions ?? resultEventSinks ?? viewResultEvents;
            var type = FindControllerType(controller);
            if (type == null) throw new InvalidOperationException("Controller not found: " + controller);
            object[] arguments = null;
            var method = type.GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .Where(m => string.Equals(m.Name, action, StringComparison.OrdinalIgnoreCase) && typeof(ActionResult).IsAssignableFrom(m.ReturnType))
                .OrderBy(m => Math.Abs(m.GetParameters().Length - RouteValueCount(routeValues)))
                .FirstOrDefault(m => (arguments = BindArguments(m.GetParameters(), routeValues)) != null);
            if (method == null) throw new InvalidOperationException("Action not found: " + controller + "." + action);

            var instance = (Controller)Activator.CreateInstance(type);
            var context = new RequestContext
            {
                RouteData = new RouteData { Controller = controller },
                ProcessingController = instance
            };
            try
            {
                context.Result = (ActionResult)method.Invoke(instance, arguments);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
            var viewResult = context.Result as ViewResult;
            if (viewResult != null)
            {
                viewResult.EventSinks = eventSinks;
                if (viewResult.ViewName == null) viewResult.ViewName = method.Name;
            }
            context.Result?.Execute(context);
            return context;
        }

        private static Type FindControllerType(string controller)
        {
            lock (ControllerTypes)
            {
                Type type;
                if (ControllerTypes.TryGetValue(controller, out type)) return type;
                var names = new[] { controller + "Controller", controller };
                var entry = Assembly.GetEntryAssembly();
                var candidates = AppDomain.CurrentDomain.GetAssemblies()
                    .OrderBy(a => a == entry ? 0 : 1)
                    .SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); } })
                    .Where(t => !t.IsAbstract && typeof(Controller).IsAssignableFrom(t));
                type = names.Select(n => candidates.FirstOrDefault(t => string.Equals(t.Name, n, StringComparison.OrdinalIgnoreCase))).FirstOrDefault(t => t != null);
                if (type != null) ControllerTypes[controller] = type;
                return type;
            }
        }

        private static List<KeyValuePair<string, object>> RouteValues(object routeValues)
        {
            var values = new List<KeyValuePair<string, object>>();
            if (routeValues == null) return values;
            var type = routeValues.GetType();
            foreach (var property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.GetIndexParameters().Length == 0))
                values.Add(new KeyValuePair<string, object>(property.Name, property.GetValue(routeValues, null)));
            foreach (var field in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
                values.Add(new KeyValuePair<string, object>(field.Name, field.GetValue(routeValues)));
            return values;
        }

        private static int RouteValueCount(object routeValues) => routeValues == null ? 0 : RouteValues(routeValues).Count;

        private static bool Fits(Type parameterType, object value)
        {
            if (value == null) return !parameterType.IsValueType || Nullable.GetUnderlyingType(parameterType) != null;
            return parameterType.IsInstanceOfType(value);
        }

        /// <summary>Matches the route values to the parameters by name, else by position, else passes the object itself.</summary>
        private static object[] BindArguments(ParameterInfo[] parameters, object routeValues)
        {
            var values = RouteValues(routeValues);
            if (parameters.Length == 0) return values.Count == 0 || routeValues == null ? new object[0] : null;

            var byName = parameters.Select(p =>
            {
                var match = values.FirstOrDefault(v => string.Equals(v.Key, p.Name, StringComparison.OrdinalIgnoreCase));
                if (match.Key != null && Fits(p.ParameterType, match.Value)) return new object[] { match.Value };
                return p.IsOptional ? new[] { p.DefaultValue } : null;
            }).ToArray();
            if (byName.All(a => a != null) && values.Count > 0 && values.All(v => parameters.Any(p => string.Equals(v.Key, p.Name, StringComparison.OrdinalIgnoreCase))))
                return byName.Select(a => a[0]).ToArray();

            if (values.Count == parameters.Length && parameters.Select((p, i) => Fits(p.ParameterType, values[i].Value)).All(f => f))
                return values.Select(v => v.Value).ToArray();

            if (parameters.Length == 1 && routeValues != null && Fits(parameters[0].ParameterType, routeValues))
                return new[] { routeValues };
            return null;
        }

        protected ActionResult View(object model = null, ViewLevel level = ViewLevel.Normal, bool forceNewShell = false)
        {
            return new ViewResult { Model = model, ViewLevel = level, ForceNewShell = forceNewShell };
        }

        protected ActionResult View(object model, bool forceNewShell)
        {
            return View(model, ViewLevel.Normal, forceNewShell);
        }

        protected ActionResult View(string viewName, object model = null, ViewLevel level = ViewLevel.Normal, bool forceNewShell = false, bool checkForChanges = false)
        {
            return new ViewResult { ViewName = viewName, Model = model, ViewLevel = level, ForceNewShell = forceNewShell };
        }

        protected ActionResult ViewModal(object model, ViewLevel level = ViewLevel.Popup, ViewScope scope = ViewScope.Global)
        {
            return new ViewResult { Model = model, ViewLevel = level, IsModal = true };
        }

        protected ActionResult ViewModal(string viewName, object model, ViewLevel level = ViewLevel.Popup, ViewScope scope = ViewScope.Global)
        {
            return new ViewResult { ViewName = viewName, Model = model, ViewLevel = level, IsModal = true };
        }

        protected ActionResult Shell(object model, string title = "")
        {
            return new ViewResult { Model = model, ViewTitle = title, IsShell = true };
        }

        /// <summary>Closes the open view (window or shell tab) whose model is the given one.</summary>
        public static bool CloseViewForModel(object model)
        {
            var open = ViewHost.OpenViews.FirstOrDefault(v => ReferenceEquals(v.Model, model));
            if (open == null) return false;
            ViewHost.Close(open);
            return true;
        }

        public static void CloseAllViews()
        {
            foreach (var open in ViewHost.OpenViews.Where(v => !v.IsShell).ToList()) ViewHost.Close(open);
        }

        /// <summary>Loads a view by name from the program's Views folders (or a standard view).</summary>
        public static FrameworkElement LoadView(string viewName)
        {
            var entry = Assembly.GetEntryAssembly();
            return (entry == null ? null : ViewLocator.Find(entry, "Shared", viewName)) ?? new System.Windows.Controls.ContentPresenter();
        }

        /// <summary>Shows a short notification in the shell's status line.</summary>
        /// <remarks>Touches no WPF type until a shell exists, so device code can call it where WPF is absent.</remarks>
        public static void Notification(string text, string text2 = "", string number = "", string imageResource = "",
            object logoBrush = null, object model = null, string viewName = "", string controllerType = null, TimeSpan? overrideTimeout = null)
        {
            // Only text and text2 reach the status line, joined by a space and always reported as
            // Information. The number, image, logo brush, model, view name, controller type and
            // timeout arguments are ignored here. CODE Framework uses them to show a notification
            // in the shell.
            StatusSink?.Invoke(string.IsNullOrEmpty(text2) ? text : text + " " + text2, ApplicationStatus.Information);
        }

        public static void Status(string message, ApplicationStatus status = ApplicationStatus.Ready)
        {
            StatusSink?.Invoke(message, status);
        }

        /// <summary>Set by the shell: shows a status line on the UI thread.</summary>
        internal static Action<string, ApplicationStatus> StatusSink;

        /// <summary>Shows a message box with the standard buttons (or the given actions), and the model as extra content, and reports the answer to onComplete.</summary>
        public static MessageBoxResult Message(string messageBoxText = "", string caption = "Notice", MessageBoxButtons buttons = MessageBoxButtons.OK,
            MessageBoxImages icon = MessageBoxImages.Information, Action<MessageBoxResult> onComplete = null, IEnumerable<IViewAction> actions = null,
            object model = null)
        {
            var messageBoxModel = new MessageBoxViewModel { Text = messageBoxText, Caption = caption, OnComplete = onComplete, Content = model };
            messageBoxModel.SetActions(buttons, actions);
            var result = new MessageBoxResult { Model = messageBoxModel, ViewTitle = caption, IsModal = true, View = ViewHost.MessageBoxView(messageBoxModel) };
            result.View.DataContext = messageBoxModel;
            ViewHost.Show(result, true);
            // onComplete is called as soon as ViewHost.Show returns, with the result as it stands
            // at that moment. In CODE Framework, onComplete runs when the message box closes and
            // receives the answer the user chose.
            onComplete?.Invoke(result);
            return result;
        }
    }
}
