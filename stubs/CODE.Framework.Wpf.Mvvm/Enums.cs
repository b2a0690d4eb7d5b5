// Stands in for CODE Framework (CODE.Framework.Wpf.Mvvm), an outside application framework not served by any registry.
namespace CODE.Framework.Wpf.Mvvm
{
    public enum ViewLevel { Normal, BaseView, Level1, Level2, Level4, Popup, StackedPopup, Modal }

    public enum ViewScope { Global, Controller }

    public enum ViewActionSignificance { Normal, Default = Normal, Lowest, High, Highest }

    public enum ModelStatus
    {
        Ready, Loading, Saving, Busy, Unknown, Working, Refreshing, LoadingData, Updating, ShowStatusMessage, Error, Retrieving,
        WaitingForServer, Init, Idle, Warning, UpdatingWorkInProgress, Silent, Processing, NoStatusMessage, NewItem, Failed, Critical,
        SavingData, InquiryData, InProgress, ExecutingServiceCall
    }

    public enum ApplicationStatus
    {
        Ready, Information, Warning, Error, Busy, Alert, ApplicationError, Attention, BusyInformation, Complete, Critical, Default,
        ErrorWithModelMessageBox, Failed, Failure, FailureSilent, Faulted, Idle, Info, Loading, Locator, NeedsAttention, Ok,
        OperationFailed, ReadyError, ReadyWarning, Stopping, Success
    }

    public enum MessageBoxButtons { OK, OKCancel, YesNo, YesNoCancel, SaveDiscardCancel, Ok = OK, OkCancel = OKCancel }

    public enum MessageBoxImages
    {
        None, Information, Question, Warning, Error, Exclamation, Stop, Hand, Asterisk,
        Info = Information, Informational = Information, ExclamationPoint = Warning, WarningQuestion = Question, UserQuestion = Question
    }

    public enum MessageBoxResults { OK, Cancel, Yes, No, Save, Discard, None, Ok = OK }

    public static class StandardIcons
    {
        public const string OpenFile = "CODE.Framework-Icon-OpenFile";
        public const string Photo = "CODE.Framework-Icon-Photo";
        public const string Pictures = "CODE.Framework-Icon-Pictures";
    }

    public static class StandardIconNames
    {
        public const string Add = "CODE.Framework-Icon-Add";
        public const string Edit = "CODE.Framework-Icon-Edit";
        public const string ClosePane = "CODE.Framework-Icon-ClosePane";
    }

    public static class StandardViews
    {
        public const string ShellTile = "CODE.Framework-StandardViews-ShellTile";
        public const string Resource = "CODE.Framework-StandardViews-Resource";
    }
}
