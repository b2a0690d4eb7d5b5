/*
 * A trigger action that runs an ICommand when its trigger fires, passing the trigger's parameter
 * to both CanExecute and Execute.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Interactivity;

namespace FenlaRa.Client.BackOffice.Wpf.Classes.EventTriggers
{
  public class ExecuteCommandAction : TriggerAction<DependencyObject>
  {
    /// <summary>
    /// The same property also works as an attached property on the associated element through
    /// GetCommand and SetCommand.
    /// </summary>
    public static readonly DependencyProperty CommandProperty = DependencyProperty.Register(
    "Command", typeof(ICommand), typeof(ExecuteCommandAction), new PropertyMetadata(default(ICommand)));

    public ICommand Command
    {
      get { return (ICommand)GetValue(CommandProperty); }
      set { SetValue(CommandProperty, value); }
    }

    public static ICommand GetCommand(DependencyObject obj)
    {
      return (ICommand)obj.GetValue(CommandProperty);
    }

    public static void SetCommand(DependencyObject obj, ICommand value)
    {
      obj.SetValue(CommandProperty, value);
    }

    protected override void Invoke(object parameter)
    {
      // The action's own Command takes precedence, and the attached value on the associated
      // element is used only when it is null. Nothing runs if neither is set or CanExecute returns
      // false.
      var command = this.Command ?? GetCommand(this.AssociatedObject);
      if (command != null && command.CanExecute(parameter))
        command.Execute(parameter);
    }
  }
}
