namespace FenlaRa.Service.Contracts.BackOffice
{
     /// <summary>
     /// NoAction is 0, so an unset behavior does nothing.
     /// </summary>
     public enum TouchViewActionBehavior { NoAction, SelectItem, GoToMenu, LaunchView }
}
