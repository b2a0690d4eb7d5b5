/*
 * Backs an admin screen that lists or searches users, shows the sessions of a chosen user and
 * removes sessions for that selection, for one user, or for everyone. Every service call runs
 * through AsyncWorker, and its callback fills Users or Sessions or shows the failure text.
 * UserCollectionVisibility decides which list is showing, and SessionCollectionVisibility is
 * always its opposite. Choosing a user loads that user's sessions and starts a repeating 30-second
 * timer that reloads them while the session list is visible. The timer is stopped when the
 * selection is cleared, before a new one is made, and when the view closes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Security.Cryptography;
using System.Timers;
using System.Windows;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.Security;
using RequestAndResponse = FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Admin
{
  /// <summary>
  /// Builds on SearchViewModel, which calls the ShowAll and TriggerSearch overrides at the end of
  /// the class.
  /// </summary>
  public class ClearSessionsViewModel : SearchViewModel
  {
    #region Constructor

    public ClearSessionsViewModel()
      : base( AutoCompleteType.User, false )
    {
      // Reset runs first so Users, Sessions and SelectedSessions exist, because SetUsers and
      // SetSessions call Clear on them without a null check.
      InitializeComponents();

      LoadActions();
    }

    #region Methods

    private void LoadActions()
    {
      // Enabled only while the session list is showing, and Reset brings back the user list.
      Actions.Add( new ViewAction( "Back to Users", false, ( action, o ) => Reset(), ( action, o ) => SessionCollectionVisibility == Visibility.Visible, iconKey: "CODE.Framework-Icon-Previous" ) );

      // Enabled only when exactly one session is selected and that session has more than one
      // session item.
      Actions.Add( new ViewAction( "Show Details", false, ( action, o ) => ShowDetails(), ( action, o ) => (SelectedSessions != null) && (SelectedSessions.Count == 1) && SelectedSessions.First().SessionData.SessionItems.Count > 1, iconKey: "CODE.Framework-Icon-List" ) );

      Actions.Add( new ViewAction( "Clear Selected", false, ( action, o ) => ClearSelectedSessions(), ( action, o ) => (SelectedSessions != null) && (SelectedSessions.Any()), iconKey: "CODE.Framework-Icon-Discard" ) );
      // The predicate keeps SelectedUser non-null, which ClearSessions(false) depends on when it
      // reads SelectedUser.Id.
      Actions.Add( new ViewAction( "Clear All User Sessions", false, ( action, o ) => ClearSessions( false ), ( action, o ) => (SelectedUser != null), iconKey: "CODE.Framework-Icon-Discard" ) );
      // Has no enable predicate, and the confirmation prompt in PromptClearSessions guards it
      // instead.
      Actions.Add( new ViewAction( "Clear All Sessions", false, ( action, o ) => ClearSessions( true ), iconKey: "CODE.Framework-Icon-Discard" ) );

      Actions.Add( new CloseCurrentViewAction( this, "Close", true ) );

      // Stops the refresh timer when the view closes so it does not keep reloading for a closed
      // screen.
      Closed += ( sender, args ) => OnClose();
    }

    /// <summary>
    /// Also used to stop the timer when the selection is cleared or a new timer is about to be
    /// made, and the null check makes repeated calls harmless.
    /// </summary>
    private void OnClose()
    {
      if( SessionRefreshTimer == null )
        return;

      SessionRefreshTimer.Stop();
      SessionRefreshTimer.Dispose();
      SessionRefreshTimer = null;
    }

    private void AutoLoadSessions()
    {
      if( SelectedUser == null )
        return;

      LoadUserSessions( SelectedUser.Id );
      // Stops any earlier timer first, so only one timer with a RefreshSessions handler is running
      // at a time.
      OnClose();
      // 30 seconds is 30000 milliseconds, and AutoReset makes Elapsed fire every interval rather
      // than once.
      SessionRefreshTimer = new Timer( TimeSpan.FromSeconds( 30 ).TotalMilliseconds ) { AutoReset = true };
      SessionRefreshTimer.Elapsed += RefreshSessions;
      SessionRefreshTimer.Start();
    }

    /// <summary>
    /// Reloads only while the session list is visible and a user is selected, so a tick after
    /// returning to the user list does nothing.
    /// </summary>
    private void RefreshSessions( object sender, ElapsedEventArgs e )
    {
      if( SessionCollectionVisibility == Visibility.Visible && SelectedUser != null )
        LoadUserSessions( SelectedUser.Id );
    }

    private void ShowDetails()
    {
      if( SelectedSessions == null || !SelectedSessions.Any() )
        return;

      // The action predicate already requires a single selection, but this guard covers direct
      // calls.
      if( SelectedSessions.Count > 1 )
      {
        StatusMessageHelper.Show( "Please select only one session!", ApplicationStatus.Warning );
        return;
      }

      // If the action yields a ViewResult, closing the details view reloads the sessions and
      // restarts the refresh timer through AutoLoadSessions.
      var result = Controller.Action( "Admin", "ViewSessionItem", new Params<SessionViewModel>( SelectedSessions.First() ) ).Result as ViewResult;
      if( result != null ) 
        result.ViewClosed += ( s, e ) => AutoLoadSessions();
    }

    private void Reset()
    {
      // Existing collections are cleared in place and are only created when they are still null.
      if( Users != null )
        Users.Clear();
      else
        Users = new ObservableCollection<UserViewModel>();

      if( Sessions != null )
        Sessions.Clear();
      else
        Sessions = new ObservableCollection<SessionViewModel>();

      if (SelectedSessions != null)
        SelectedSessions.Clear();
      else
        SelectedSessions = new ObservableCollection<SessionViewModel>();

      // Each change to the selection re-evaluates the action predicates so the buttons enable and
      // disable.
      SelectedSessions.CollectionChanged += SelectedSessionsCollectionChanged;

      // The setter for Visible already sets SelectedUser to null, which stops the timer.
      UserCollectionVisibility = Visibility.Visible;
      SelectedUser = null;
    }

    private void SelectedSessionsCollectionChanged( object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e )
    {
      InvalidateAllActions();
    }

    private void InitializeComponents()
    {
      SearchDisplay = Helper.GetTextOptionsText( TextBindingName.SearchUsername );

      Reset();
      ShouldHideMultiYard = true;
    }

    #region ServiceMethods

    /// <summary>
    /// Each service wrapper makes a new ServiceHelper and casts the reply, and it substitutes
    /// PopulateNullResponse when the reply is null or of another type, so callers read Success
    /// without a null check.
    /// </summary>
    private static SearchUsersResponse SearchUsers( SearchUsersRequest request )
    {
      return new ServiceHelper().Call<ISecurityService>( service => service.SearchUsers( request ) ) as SearchUsersResponse ??
             ServiceHelper.PopulateNullResponse<SearchUsersResponse>();
    }

    private static GetUsersResponse GetUsers( GetUsersRequest request )
    {
      return new ServiceHelper().Call<ISecurityService>( service => service.GetUsers( request ) ) as GetUsersResponse ??
             ServiceHelper.PopulateNullResponse<GetUsersResponse>();
    }

    private static GetSessionsByUserIdResponse GetSessionsByUserId( GetSessionsByUserIdRequest request )
    {
      return new ServiceHelper().Call<IBackOfficeService>( service => service.GetSessionsByUserId( request ) ) as GetSessionsByUserIdResponse ??
             ServiceHelper.PopulateNullResponse<GetSessionsByUserIdResponse>();
    }

    private static RequestAndResponse.Sessions.RemoveSessionsByUserIdResponse RemoveSessionsByUserId( RequestAndResponse.Sessions.RemoveSessionsByUserIdRequest request )
    {
      return new ServiceHelper().Call<IBackOfficeService>( service => service.RemoveSessionsByUserId( request ) ) as RequestAndResponse.Sessions.RemoveSessionsByUserIdResponse ??
             ServiceHelper.PopulateNullResponse<RequestAndResponse.Sessions.RemoveSessionsByUserIdResponse>();
    }

    private static RequestAndResponse.Sessions.RemoveSessionsResponse RemoveSessions( RequestAndResponse.Sessions.RemoveSessionsRequest request )
    {
      return new ServiceHelper().Call<IBackOfficeService>( service => service.RemoveSessions( request ) ) as RequestAndResponse.Sessions.RemoveSessionsResponse ??
             ServiceHelper.PopulateNullResponse<RequestAndResponse.Sessions.RemoveSessionsResponse>();
    }

    private static RequestAndResponse.Sessions.RemoveAllSessionsResponse RemoveAllSessions( RequestAndResponse.Sessions.RemoveAllSessionsRequest request )
    {
      return new ServiceHelper().Call<IBackOfficeService>( service => service.RemoveAllSessions( request ) ) as RequestAndResponse.Sessions.RemoveAllSessionsResponse ??
             ServiceHelper.PopulateNullResponse<RequestAndResponse.Sessions.RemoveAllSessionsResponse>();
    }

    #endregion

    #region Clear Methods

    /// <summary>
    /// With all false this reads SelectedUser.Id, and only the action predicate keeps SelectedUser
    /// from being null.
    /// </summary>
    private void ClearSessions( bool all )
    {
      if( !all )
        ClearUserSessions( SelectedUser.Id );
      else
        PromptClearSessions();
    }

    private void ClearUserSessions( Guid id )
    {
      // On success this reloads the sessions of whichever user is selected when the reply arrives.
      AsyncWorker.Execute( () => RemoveSessionsByUserId( new RequestAndResponse.Sessions.RemoveSessionsByUserIdRequest { UserId = id } ),
        response =>
        {
          if( response.Success )
          {
            if( SelectedUser != null )
              LoadUserSessions( SelectedUser.Id );
          }
          else
            MessageBoxHelper.ShowError( response.FailureInformation );
        },
        this, ModelStatus.Ready );
    }

    private void ClearSelectedSessions()
    {
      // The list of session ids is built when the worker runs the delegate, from whatever
      // SelectedSessions holds then.
      AsyncWorker.Execute( () => RemoveSessions( new RequestAndResponse.Sessions.RemoveSessionsRequest { Sessions = SelectedSessions.Select( s => s.SessionData.Id ).ToList() } ),
        response =>
        {
          if( response.Success )
          {
            if( SelectedUser != null )
              LoadUserSessions( SelectedUser.Id );
          }
          else
            MessageBoxHelper.ShowError( response.FailureInformation );
        },
        this, ModelStatus.Ready );
    }

    private void PromptClearSessions()
    {
      MessageBoxHelper.ShowQuestion( "Clear All Sessions? This action cannot be undone.", "Clear All", MessageBoxButtons.YesNoCancel,
        r =>
        {
          // Only Yes goes on to remove the sessions, and No and Cancel leave everything as it was.
          if( r.ModelMessageBox.Result == MessageBoxResults.Yes )
            ClearAllSessions();
        }
      );
    }

    private void ClearAllSessions()
    {
      AsyncWorker.Execute( () => RemoveAllSessions( new RequestAndResponse.Sessions.RemoveAllSessionsRequest() ),
        response =>
        {
          // After every session is removed, the view is closed instead of reloading a list.
          if( response.Success )
            Controller.CloseViewForModel( this );
          else
            MessageBoxHelper.ShowError( response.FailureInformation );
        },
        this, ModelStatus.Ready );
    }

    #endregion

    #region LoadMethods

    /// <summary>
    /// On success SetSessions fills the session list and switches the screen to it.
    /// </summary>
    public void LoadUserSessions( Guid id )
    {
      AsyncWorker.Execute( () => GetSessionsByUserId( new GetSessionsByUserIdRequest { UserId = id } ),
        response =>
        {
          if( response.Success )
            SetSessions( response.Sessions );
          else
            MessageBoxHelper.ShowError( response.FailureInformation );
        },
        this, ModelStatus.Ready );
    }

    public void LoadAllUsers()
    {
      // Does nothing unless the user list is the one showing.
      if( UserCollectionVisibility != Visibility.Visible )
        return;

      AsyncWorker.Execute( () => GetUsers( new GetUsersRequest() ),
        response =>
        {
          if( response.Success )
            SetUsers( response.Users );
          else
            MessageBoxHelper.ShowError( response.FailureInformation );
        },
        this, ModelStatus.Ready );
    }

    private void TriggerSearchMethod()
    {
      if( UserCollectionVisibility != Visibility.Visible )
        return;

      // A search string that is empty or only whitespace after trimming sends no request. Unlike
      // the other calls, this one passes no model and status to AsyncWorker.
      var searchString = SearchString.Trim();
      if( string.IsNullOrEmpty( searchString ) )
        return;

      AsyncWorker.Execute( () => SearchUsers( new SearchUsersRequest { SearchString = searchString } ),
        response =>
        {
          if( response.Success )
            SetUsers( response.Users );
          else
            MessageBoxHelper.ShowError( response.FailureInformation );
        } );
    }


    #endregion

    #endregion

    #endregion


    #region Properties

    private UserViewModel _selectedUser;
    public UserViewModel SelectedUser
    {
      get
      {
        return _selectedUser;
      }
      set
      {
        // A non-null user loads sessions and starts the timer, and null stops the timer. This
        // setter never changes UserCollectionVisibility, so the two setters do not call each other
        // in a loop.
        _selectedUser = value;
        if( _selectedUser != null )
          AutoLoadSessions();
        else
          OnClose();

        InvalidateAllActions();
        NotifyChanged();
      }
    }

    [UIHint( "Hidden" )]
    public string ViewTitle => Helper.GetTextOptionsText( TextBindingName.ClearSessions );

    public ObservableCollection<UserViewModel> Users { get; set; }

    private ObservableCollection<SessionViewModel> _selectedSessions;
    public ObservableCollection<SessionViewModel> SelectedSessions
    {
      get { return _selectedSessions; }
      set { _selectedSessions = value; }
    }
    public ObservableCollection<SessionViewModel> Sessions { get; set; }

    public System.Timers.Timer SessionRefreshTimer { get; set; }

    private Visibility _userCollectionVisibility;
    public Visibility UserCollectionVisibility
    {
      get
      {
        return _userCollectionVisibility;
      }
      set
      {
        _userCollectionVisibility = value;
        // Going back to the user list drops the selected user, which also stops the refresh timer.
        if( value == Visibility.Visible )
          SelectedUser = null;

        // Both names are raised because SessionCollectionVisibility is derived from the same
        // field.
        NotifyChanged( "UserCollectionVisibility" );
        NotifyChanged( "SessionCollectionVisibility" );
        InvalidateAllActions();
      }
    }

    public Visibility SessionCollectionVisibility
    {
      get
      {
        // Collapsed gives Visible, while Visible or Hidden gives Collapsed, so Hidden hides both
        // lists.
        return _userCollectionVisibility == Visibility.Collapsed ? Visibility.Visible : Visibility.Collapsed;
      }
    }

    #endregion

    #region Private Methods

    private void SetUsers( IEnumerable<FenlaRa.Service.Contracts.Security.UserListInformation> users )
    {
      // The input is turned into a list once so it is enumerated only one time.
      users = users.ToList();

      Users.Clear();
      // Users is swapped for a new collection, so the Clear above affects only the old instance,
      // and NotifyChanged with an empty name tells bindings that all properties changed and makes
      // them pick up the new one.
      Users = users.ConvertToObservableType<FenlaRa.Service.Contracts.Security.UserListInformation, UserViewModel>();

      NotifyChanged( "" );
    }

    private void SetSessions( IEnumerable<FenlaRa.Service.Contracts.BackOffice.Information.Session.SessionInformation> sessions )
    {
      Sessions.Clear();

      // Sessions keeps the same instance and is refilled in place, one SessionViewModel per
      // returned session.
      sessions.ToList().ForEach( s => Sessions.Add( new SessionViewModel( s ) ) );
      // Collapsed shows the session list and leaves SelectedUser as it is, since only Visible
      // clears it.
      UserCollectionVisibility = Visibility.Collapsed;

      NotifyChanged( "" );
    }

    #endregion

    #region Overrides

    internal override void ShowAll()
    {
      LoadAllUsers();
    }

    internal override void ShowAllParent()
    {
    }

    internal override void TriggerSearch()
    {
      TriggerSearchMethod();
    }

    #endregion
  }
}
