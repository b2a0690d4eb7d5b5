// Stands in for CODE Framework (CODE.Framework.Wpf.Mvvm), an outside application framework not served by any registry.
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Media;

namespace CODE.Framework.Wpf.Mvvm
{
    /// <summary>Base view model: property-change notification, actions and model status.</summary>
    public class ViewModel : INotifyPropertyChanged
    {
        private ModelStatus _modelStatus = ModelStatus.Ready;
        private int _operationsInProgress;

        public ViewModel()
        {
            Actions = new ViewActionsCollection();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public ViewActionsCollection Actions { get; set; }

        public ModelStatus ModelStatus
        {
            get { return _modelStatus; }
            set { _modelStatus = value; NotifyChanged("ModelStatus"); }
        }

        public int OperationsInProgress
        {
            get { return _operationsInProgress; }
            set { _operationsInProgress = value; NotifyChanged("OperationsInProgress"); }
        }

        /// <summary>Raised when the view of this model has opened, is closing and has closed.</summary>
        public event EventHandler Opened;
        public event EventHandler Closing;
        public event EventHandler Closed;

        public virtual void NotifyChanged(string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public void NotifyChanged<T>(Expression<Func<T>> property)
        {
            NotifyChanged((property.Body as MemberExpression)?.Member.Name ?? string.Empty);
        }

        public void RaiseClosingEvent() => RaiseClosing();

        public void InvalidateAllActions()
        {
            foreach (var action in Actions) action.InvalidateCanExecute();
        }

        public Brush GetBrushFromResource(string resourceKey)
        {
            return Application.Current == null ? null : Application.Current.TryFindResource(resourceKey) as Brush;
        }

        internal void RaiseOpened() => Opened?.Invoke(this, EventArgs.Empty);
        internal void RaiseClosing() => Closing?.Invoke(this, EventArgs.Empty);
        internal void RaiseClosed() => Closed?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>View model with the standard display properties the standard views bind to.</summary>
    public class StandardViewModel : ViewModel
    {
        private string _text1;
        private string _text2;
        private string _text3;
        private string _text4;
        private string _text5;
        private string _text6;
        private string _text7;
        private string _text8;
        private string _text9;
        private string _text10;
        private string _number1;
        private Brush _image1, _image2;
        private Brush _logo1;

        public virtual string Text1 { get { return _text1; } set { _text1 = value; NotifyChanged("Text1"); } }
        public virtual string Text2 { get { return _text2; } set { _text2 = value; NotifyChanged("Text2"); } }
        public virtual string Text3 { get { return _text3; } set { _text3 = value; NotifyChanged("Text3"); } }
        public virtual string Text4 { get { return _text4; } set { _text4 = value; NotifyChanged("Text4"); } }
        public virtual string Text5 { get { return _text5; } set { _text5 = value; NotifyChanged("Text5"); } }
        public virtual string Text6 { get { return _text6; } set { _text6 = value; NotifyChanged("Text6"); } }
        public virtual string Text7 { get { return _text7; } set { _text7 = value; NotifyChanged("Text7"); } }
        public virtual string Text8 { get { return _text8; } set { _text8 = value; NotifyChanged("Text8"); } }
        public virtual string Text9 { get { return _text9; } set { _text9 = value; NotifyChanged("Text9"); } }
        public virtual string Text10 { get { return _text10; } set { _text10 = value; NotifyChanged("Text10"); } }
        public virtual string Number1 { get { return _number1; } set { _number1 = value; NotifyChanged("Number1"); } }
        public virtual Brush Image1 { get { return _image1; } set { _image1 = value; NotifyChanged("Image1"); } }
        public virtual Brush Image2 { get { return _image2; } set { _image2 = value; NotifyChanged("Image2"); } }
        public virtual Brush Logo1 { get { return _logo1; } set { _logo1 = value; NotifyChanged("Logo1"); } }
    }
}

namespace CODE.Framework.Wpf.Mvvm
{
    public static class ViewModelNotificationExtensions
    {
        public static void NotifyChanged<TModel>(this TModel model, Expression<Func<TModel, object>> property) where TModel : ViewModel
        {
            var body = property.Body is UnaryExpression unary ? unary.Operand : property.Body;
            model.NotifyChanged((body as MemberExpression)?.Member.Name ?? string.Empty);
        }
    }
}
