// Stands in for CODE Framework (CODE.Framework.Wpf.Mvvm), an outside application framework not served by any registry.
using System;
using System.Windows;

namespace CODE.Framework.Wpf.Mvvm
{
    public class RouteData
    {
        public string Controller { get; set; }
    }

    public class RequestContext
    {
        public RouteData RouteData { get; set; }
        public Controller ProcessingController { get; set; }
        public ActionResult Result { get; set; }
    }

    public class ActionResult
    {
        public virtual void Execute(RequestContext context)
        {
        }
    }

    public class ViewResultEventArgs : EventArgs
    {
        public ViewResultEventArgs(ViewResult viewResult)
        {
            ViewResult = viewResult;
        }

        public ViewResult ViewResult { get; private set; }
    }

    public class ViewResultEventSinks
    {
        public EventHandler<ViewResultEventArgs> ViewOpened { get; set; }
        public EventHandler<ViewResultEventArgs> ViewClosed { get; set; }
    }

    /// <summary>A view model with the view found for it by name; executing it shows the view.</summary>
    public class ViewResult : ActionResult
    {
        public object Model { get; set; }
        public string ViewName { get; set; }
        public string ViewTitle { get; set; }
        public FrameworkElement View { get; set; }
        public ViewLevel ViewLevel { get; set; }
        public bool IsModal { get; set; }
        public bool IsShell { get; set; }
        public bool ForceNewShell { get; set; }
        public Window Host { get; set; }
        public ViewResultEventSinks EventSinks { get; set; }

        public event EventHandler<ViewResultEventArgs> ViewClosed;

        public override void Execute(RequestContext context)
        {
            if (View == null)
            {
                var controllerType = context.ProcessingController.GetType();
                var controllerName = context.RouteData.Controller;
                if (controllerName.EndsWith("Controller")) controllerName = controllerName.Substring(0, controllerName.Length - 10);
                View = ViewLocator.Find(controllerType.Assembly, controllerName, ViewName) ?? ViewLocator.Missing(controllerName, ViewName);
            }
            View.DataContext = Model;
            if (string.IsNullOrEmpty(ViewTitle)) ViewTitle = ViewName;
            ViewHost.Show(this);
        }

        internal void RaiseViewOpened()
        {
            EventSinks?.ViewOpened?.Invoke(this, new ViewResultEventArgs(this));
        }

        internal void RaiseViewClosed()
        {
            var args = new ViewResultEventArgs(this);
            EventSinks?.ViewClosed?.Invoke(this, args);
            ViewClosed?.Invoke(this, args);
        }
    }

    public class MessageBoxResult : ViewResult
    {
        public MessageBoxViewModel ModelMessageBox => Model as MessageBoxViewModel;
    }
}
