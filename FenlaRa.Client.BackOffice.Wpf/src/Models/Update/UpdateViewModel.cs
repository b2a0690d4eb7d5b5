/*
 * Runs the start-up database update screen. The constructor checks the SystemLock system variable
 * through AsyncWorker. If the system is unlocked, it registers on a background delegate and then
 * posts CheckForRequiredUpdates to the UI dispatcher. The UpdateHelper callback then either raises
 * OnException, closes the view, shows a "Run Update" action for schema updates, or runs the
 * updates directly. Schema, finalization and base data updates set the system lock before calling
 * the service and release it in their completion callbacks. A successful schema update is followed
 * by a base data update.
 */
using System;
using System.Threading;
using System.Windows;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;
using static FenlaRa.Client.BackOffice.Wpf.Classes.Exceptions;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Update;
using CODE.Framework.Core.Utilities;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Update
{
	public class UpdateViewModel : ViewModel, IHaveKeyboardControl
	{
		/// <summary>
		/// Subscribers receive failures that stop the update flow, including a locked system and
		/// version mismatches.
		/// </summary>
		public EventHandler<ExceptionEventArgs> OnException;
		public EventHandler<StatusEventArgs> OnStatus;

		public EventHandler<EventArgs> OnUpdateComplete;

		private bool _canRunDatabaseDataUpdate;

		private bool _canRunDatabaseFinalizationUpdate;

		private bool _canRunDatabaseSchemaUpdate;

		private bool _canRunUpdates;

		private Visibility _loadingVisibility;

		private string _status;

		private string _title;

		public bool IsKeyboardButtonVisible { get; set; }

		public UpdateViewModel()
		{
			// Construction starts the lock check and everything after it, so creating this model
			// always contacts the service.
			IsKeyboardButtonVisible = false;
			CheckForUpdates();
		}

		/// <summary>
		/// Backed by _canRunDatabaseSchemaUpdate, which no other member reads or writes, so this
		/// flag stays independent of CanRunDatabaseSchemaUpdate.
		/// </summary>
		public bool CanRunDatabaseDataUpdate
		{
			get { return _canRunDatabaseSchemaUpdate; }
			set
			{
				if(_canRunDatabaseSchemaUpdate == value)
					return;
				_canRunDatabaseSchemaUpdate = value;
				NotifyChanged("CanRunDatabaseDataUpdate");
			}
		}

		public bool CanRunDatabaseFinalizationUpdate
		{
			get { return _canRunDatabaseFinalizationUpdate; }
			set
			{
				if(_canRunDatabaseFinalizationUpdate == value)
					return;
				_canRunDatabaseFinalizationUpdate = value;
				NotifyChanged("CanRunDatabaseFinalizationUpdate");
			}
		}

		/// <summary>
		/// Backed by _canRunDatabaseDataUpdate; see CanRunDatabaseDataUpdate for how the two
		/// backing fields pair with their properties.
		/// </summary>
		public bool CanRunDatabaseSchemaUpdate
		{
			get { return _canRunDatabaseDataUpdate; }
			set
			{
				if(_canRunDatabaseDataUpdate == value)
					return;
				_canRunDatabaseDataUpdate = value;
				NotifyChanged("CanRunDatabaseSchemaUpdate");
			}
		}

		public bool CanRunUpdates
		{
			get { return _canRunUpdates; }
			set
			{
				if(_canRunUpdates == value)
					return;
				_canRunUpdates = value;
				NotifyChanged("CanRunUpdates");
			}
		}

		public bool ClientUpdateRequired { get; set; }

		public bool DatabaseupdateRequired { get; set; }

		public bool IsSingleServer { get; set; }

		public Visibility LoadingVisibility
		{
			get { return _loadingVisibility; }

			// Unlike the other setters, this one raises the change notification even when the
			// value is unchanged.
			set
			{
				_loadingVisibility = value;
				NotifyChanged("LoadingVisibility");
			}
		}

		public FenlaRaVersions FenlaRaVersions { get; set; }

		public bool ServiceUpdateRequired { get; set; }

		public string Status
		{
			get { return _status; }
			set
			{
				if(_status == value)
					return;
				_status = value;
				NotifyChanged("Status");
			}
		}

		public string Title
		{
			get { return _title; }
			set
			{
				if(_title == value)
					return;
				_title = value;
				NotifyChanged("Title");
			}
		}

		/// <summary>
		/// Only the first enabled update runs, checked in the order schema, finalization, data. For
		/// example, with schema off and both finalization and data on, only finalization runs and
		/// the view then closes. A schema update continues into UpdateDatabaseBaseData, not
		/// UpdateDatabaseData.
		/// </summary>
		public void RunUpdates()
		{
			LoadingVisibility = Visibility.Visible;

			if(CanRunDatabaseSchemaUpdate)
			{
				UpdateDatabaseSchema();
			} else
				if(CanRunDatabaseFinalizationUpdate)
				{
					UpdateDatabaseFinalization();
				} else
					if(CanRunDatabaseDataUpdate)
					{
						UpdateDatabaseData();
					}
		}

		private static GetEarliestServerVersionResponse GetEarliestServerVersion(GetEarliestServerVersionRequest request)
		{
			// The "as" cast yields null when the call returns nothing or a different type.
			// PopulateNullResponse then supplies an object, so callers can read Success without a
			// null check. Every static service wrapper below follows this same pattern.
			var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetEarliestServerVersion(request), false, null) as GetEarliestServerVersionResponse;
			if(response == null)
				response = ServiceHelper.PopulateNullResponse<GetEarliestServerVersionResponse>();
			return response;
		}

		private static GetSystemVariableResponse GetSystemVariable(GetSystemVariableRequest request)
		{
			var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetSystemVariable(request), false, null) as GetSystemVariableResponse;
			if(response == null)
				response = ServiceHelper.PopulateNullResponse<GetSystemVariableResponse>();
			return response;
		}

		private static InsertSystemVariableResponse InsertSystemVariable(InsertSystemVariableRequest request)
		{
			var response = new ServiceHelper().Call<IBackOfficeService>(service => service.InsertSystemVariable(request), false, null) as InsertSystemVariableResponse;
			if(response == null)
				response = ServiceHelper.PopulateNullResponse<InsertSystemVariableResponse>();
			return response;
		}

		private static SaveSystemVariableResponse SaveSystemVariable(SaveSystemVariableRequest request)
		{
			var response = new ServiceHelper().Call<IBackOfficeService>(service => service.SaveSystemVariable(request), false, null) as SaveSystemVariableResponse;
			if(response == null)
				response = ServiceHelper.PopulateNullResponse<SaveSystemVariableResponse>();
			return response;
		}

		private static UpdateDatabaseResponse UpdateDatabase(UpdateDatabaseRequest request)
		{
			var response = new ServiceHelper().Call<IBackOfficeService>(service => service.UpdateDatabase(request), false, null) as UpdateDatabaseResponse;
			if(response == null)
				response = ServiceHelper.PopulateNullResponse<UpdateDatabaseResponse>();
			return response;
		}

		private static UpdateDatabaseBaseDataResponse UpdateDatabaseBaseData(UpdateDatabaseBaseDataRequest request)
		{
			var response = new ServiceHelper().Call<IBackOfficeService>(service => service.UpdateDatabaseBaseData(request), false, null) as UpdateDatabaseBaseDataResponse;
			if(response == null)
				response = ServiceHelper.PopulateNullResponse<UpdateDatabaseBaseDataResponse>();
			return response;
		}

		/// <summary>
		/// The completion handler is attached before GetRequiredUpdates so the event cannot be
		/// missed. Only exceptions thrown while starting the check are wrapped here.
		/// </summary>
		private void CheckForRequiredUpdates()
		{
			try
			{
				var helper = new UpdateHelper();
				helper.OnUpdateCheckComplete += updateHelper_OnUpdateCheckComplete;
				helper.GetRequiredUpdates();
			}
			catch(Exception e)
			{
				if(OnException != null)
					OnException(this, new ExceptionEventArgs { Exception = new Exception("Failure retrieving required updates.", e) });
			}
		}

		private void CheckForUpdates()
		{
			Title = "Loading";
			LoadingVisibility = Visibility.Visible;

			AsyncWorker.Execute(IsSystemLocked,
				result =>
				{
					if(!result.IsSystemLocked)
					{
						RegisterAndUpdate();
					}
					else
					{
						// Falls back to a fixed message when the lock response carries no status
						// text.
						var systemLockedStatus = !string.IsNullOrEmpty(result.StatusInformation) ? result.StatusInformation : "System is currently locked.\r\nPlease try reopening the program shortly.";
						OnException(this, new ExceptionEventArgs { Exception = new Exception(systemLockedStatus) });
					}
				}, this);
		}

		private static ResetLocalComputerSettingsShowWhatsNewResponse ResetLocalComputerSettingsShowWhatsNew(ResetLocalComputerSettingsShowWhatsNewRequest request)
		{
			var response = new ServiceHelper().Call<IBackOfficeService>(service => service.ResetLocalComputerSettingsShowWhatsNew(request), false, null) as ResetLocalComputerSettingsShowWhatsNewResponse;
			if(response == null)
				response = ServiceHelper.PopulateNullResponse<ResetLocalComputerSettingsShowWhatsNewResponse>();
			return response;
		}

		/// <summary>
		/// Returns 0.0 (new Version()) when the call fails, the information is missing or its name
		/// does not parse. For example, a name of "5.2.1" yields 5.2.1.
		/// </summary>
		private Version GetEarliestServerVersion()
		{
			var version = new Version();

			var response = GetEarliestServerVersion(new GetEarliestServerVersionRequest());
			Version parsedVersion;
			if(response.Success && response.VersionInformation != null && Version.TryParse(response.VersionInformation.Name, out parsedVersion))
				version = parsedVersion;

			return version;
		}

		/// <summary>
		/// Fails closed: any failure, including an unsuccessful read, is logged and reported as
		/// locked with an explanatory message.
		/// </summary>
		private IsSystemLockedResponse IsSystemLocked()
		{
			try
			{
				var result = new IsSystemLockedResponse();

				var getResponse = GetSystemVariable(new GetSystemVariableRequest { VariableType = (int)SystemVariableType.SystemLock });
				if(getResponse.Success)
				{
					if(getResponse.SystemVariable != null)
					{
						bool isSystemLocked;
						// bool.TryParse ignores case, so the "True"/"False" written by
						// SetSystemLock parse here. An unparsable value leaves the result false,
						// which means unlocked.
						bool.TryParse(getResponse.SystemVariable.Value, out isSystemLocked);
						result.IsSystemLocked = isSystemLocked;
					}
					else
						//This shouldn't be needed
						InsertSystemVariable(new InsertSystemVariableRequest { SystemVariablesInformation = new SystemVariablesInformation { Name = "SystemLock", Value = "false", VariableType = (int)SystemVariableType.SystemLock } });
				}
				else
					throw new InvalidOperationException(getResponse.FailureInformation);

				return result;
			}
			catch(Exception exception)
			{
				LoggingMediator.Log("IsSystemLocked", LogEventType.Information);
				LoggingMediator.Log(exception, LogEventType.Exception);
				return new IsSystemLockedResponse { IsSystemLocked = true, StatusInformation = "An error occurred while initializing the database. Please verify configuration and locked status." };
			}
		}

		/// <summary>
		/// Called once per completed update check. It leaves the schema update waiting for the user
		/// to press "Run Update".
		/// </summary>
		private void PrepareScreenForUpdate()
		{
			LoadingVisibility = Visibility.Collapsed;
			var serverInformation = RegistryHelper.GetServerRegistryInformation();
			Title = serverInformation != null ? string.Format("Database Update Required for Server: {0}", serverInformation.Name) : "Database Update Required";
			Status = "";

			Actions.Add(new ViewAction("Run Update", false, (a, o) => { RunUpdates(); }));
		}

		private void RegisterAndUpdate()
		{
			// Status messages raised during registration are forwarded to OnStatus on the UI
			// thread.
			RegistryHelper.StatusEventHandler += RegistryHelper_StatusEventHandler;

			// Captured before Register runs, so a version change caused by registration can be
			// detected afterwards.
			var versionBefore = VersionHelper.GetDatabaseVersion();

			//Registers and checks for an update
			var del = new Action(RegistryHelper.Register);
			// Register runs on a background thread. EndInvoke rethrows any exception from
			// Register, and the catch block marshals that exception to OnException on the
			// dispatcher.
			del.BeginInvoke(ar =>
			{
				try
				{
					del.EndInvoke(ar);

					var versionAfter = VersionHelper.GetDatabaseVersion();

					if(versionBefore != versionAfter)
						//Before check in for update notification, update database and reset local show flag
						ResetLocalComputerSettingsShowWhatsNew(new ResetLocalComputerSettingsShowWhatsNewRequest { ResetAll = true });

					//Instead of running it synchronously, we'll run it on the queue
					//If the owner (WPF Window) is disposed of, calling back into the
					//owner will throw a COM exception
					System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(CheckForRequiredUpdates));
				}
				catch(Exception e)
				{
					if(OnException != null)
						System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action<object, ExceptionEventArgs>(OnException), new object[] { this, new ExceptionEventArgs { Exception = e } });
				}
			}, null);

		}

		/// <summary>
		/// Registry status events may arrive off the UI thread, so they are re-posted through the
		/// dispatcher.
		/// </summary>
		private void RegistryHelper_StatusEventHandler(object sender, StatusEventArgs e)
		{
			System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action<object, StatusEventArgs>(OnStatus), new object[] { this, new StatusEventArgs { Status = e.Status } });
		}

		/// <summary>
		/// The service response is not inspected. The stored text is read back by IsSystemLocked
		/// through bool.TryParse.
		/// </summary>
		private void SetSystemLock(bool applyLock)
		{
			SaveSystemVariable(new SaveSystemVariableRequest
			{
				SystemVariable = new SystemVariablesInformation
				{
					VariableType = (int)SystemVariableType.SystemLock,
					Value = applyLock ? "True" : "False"
				}
			});
		}

		/// <summary>
		/// Runs only after a successful schema update. The completion callback always releases the
		/// lock and closes the view. A failure is reported through OnStatus rather than
		/// OnException.
		/// </summary>
		private void UpdateDatabaseBaseData()
		{
			AsyncWorker.Execute(() =>
			{
				// Status is assigned from inside the worker delegate, so its change notification
				// is raised from wherever AsyncWorker runs that delegate.
				Status = "Locking System";
				SetSystemLock(true);

				Status = "Data updates in progress. Please do not close the program.";
				return UpdateDatabaseBaseData(new UpdateDatabaseBaseDataRequest());
			},
				response =>
				{
					Status = "Releasing Lock";
					SetSystemLock(false);
					Status = "";

					if(!response.Success && OnStatus != null)
					{
						OnStatus(this, new StatusEventArgs { Status = string.Format("Data Updates Failed! {0}", response.FailureInformation) });
					}

					Controller.CloseViewForModel(this);
				}, this);
		}

		private void UpdateDatabaseData()
		{
			// Disables the update commands so the user cannot start a second update while this one
			// runs.
			CanRunUpdates = false;
			InvalidateAllActions();

			// This service call runs on the caller's thread before the worker starts. Unlike the
			// other updates, the data update never sets the system lock.
			var earliestServerVersion = GetEarliestServerVersion();
			// Skips the data update when the earliest server version is unknown (0.0). In that
			// case the view is closed without running it.
			if(earliestServerVersion != new Version())
			{
				AsyncWorker.Execute(() =>
				{
					Status = "Database Update in progress. Please do not close the program.";
					var request = new UpdateDatabaseRequest
					{
						UpdateFromVersion = earliestServerVersion,
						UpdateToVersion = FenlaRaVersions.ServerVersion,
						UpdateType = UpdateType.Data
					};
					return UpdateDatabase(request);
				},
				response => Controller.CloseViewForModel(this), this);
			}
			else
				Controller.CloseViewForModel(this);
		}

		/// <summary>
		/// Updates from the database version to the server version. The completion callback
		/// releases the lock and closes the view without checking the response.
		/// </summary>
		private void UpdateDatabaseFinalization()
		{
			CanRunUpdates = false;
			InvalidateAllActions();

			AsyncWorker.Execute(() =>
			{
				Status = "Locking System";
				SetSystemLock(true);

				Status = "Database Update in progress. Please do not close the program.";

				var request = new UpdateDatabaseRequest
				{
					UpdateFromVersion = FenlaRaVersions.DatabaseVersion,
					UpdateToVersion = FenlaRaVersions.ServerVersion,
					UpdateType = UpdateType.Finalization
				};
				return UpdateDatabase(request);
			},
				response =>
				{
					Status = "Releasing Lock";
					SetSystemLock(false);
					Controller.CloseViewForModel(this);
				}, this);
		}

		/// <summary>
		/// Single-server installations request SingleServerStructure instead of Schema. On failure,
		/// the lock is released and OnException is raised while the view stays open. On success,
		/// the flow continues into the base data update.
		/// </summary>
		private void UpdateDatabaseSchema()
		{
			CanRunUpdates = false;
			InvalidateAllActions();

			AsyncWorker.Execute(() =>
			{
				Status = "Locking System";
				SetSystemLock(true);

				Status = "Database Update in progress. Please do not close the program.";

				var request = new UpdateDatabaseRequest
				{
					UpdateFromVersion = FenlaRaVersions.DatabaseVersion,
					UpdateToVersion = FenlaRaVersions.ServerVersion
				};

				request.UpdateType = IsSingleServer
					? UpdateType.SingleServerStructure
					: UpdateType.Schema;

				return UpdateDatabase(request);
			},
				response =>
				{
					Status = "Releasing Lock";
					SetSystemLock(false);

					if(!response.Success)
					{
						if(OnException != null)
							OnException(this, new ExceptionEventArgs { Exception = new Exception(string.Format("Schema Update has Failed! {0}", response.FailureInformation)) });
					}
					else
						UpdateDatabaseBaseData();
				}, this);
		}
		/// <summary>
		/// Checks are made in this order. A client older than the server (for example 5.1 against
		/// 5.2) raises ClientUpdateException. Next, a server incompatible with the database with no
		/// schema update available raises a plain exception. Next, a finalization that has already
		/// run or a bypass closes the view. Otherwise, the flags are stored and either the update
		/// screen is shown or the updates start immediately.
		/// </summary>
		private void updateHelper_OnUpdateCheckComplete(object sender, UpdateEventArgs e)
		{
			if(e.FenlaRaVersions.ClientVersion < e.FenlaRaVersions.ServerVersion)
			{
				if(OnException != null)
					OnException(this, new ExceptionEventArgs { Exception = new ClientUpdateException("The client version of FenlaRa is not compatible with the server version. Please upgrade the client.") });
			}
			else
				if(!e.IsServerCompatibleWithDatabase && !e.IsDatabaseSchemaUpdateRequired)
				{
					if(OnException != null)
						OnException(this, new ExceptionEventArgs { Exception = new Exception("The current version of the server is not compatible with this database. An upgrade is required.") });
				}
				else
				{
					if(!e.HasDatabaseFinalizationBeenRun && !e.BypassUpdate)
					{
						// FenlaRaVersions must be set before RunUpdates, because the update
						// requests read their from and to versions from it.
						FenlaRaVersions = e.FenlaRaVersions;
						CanRunDatabaseSchemaUpdate = e.IsDatabaseSchemaUpdateRequired;
						CanRunDatabaseDataUpdate = e.IsDatabaseDataUpdateRequired;
						CanRunDatabaseFinalizationUpdate = e.IsDatabaseFinalizationRequired;
						IsSingleServer = e.IsSingleServer;

						if(CanRunDatabaseSchemaUpdate)
							PrepareScreenForUpdate();
						else
							RunUpdates();

					} else
						Controller.CloseViewForModel(this);
				}
		}

		/// <summary>
		/// Not part of the start-up update flow. It rebuilds full-text search through the service
		/// and reports only failures through OnStatus.
		/// </summary>
		public void UpdateFullText()
		{
			AsyncWorker.Execute(() => UpdateFullTextSearch(new UpdateFullTextSearchRequest()),
				response =>
				{
					if(!response.Success)
						OnStatus(this, new StatusEventArgs { Status = string.Format("{0}", response.FailureInformation) });
				});
		}

		private static UpdateFullTextSearchResponse UpdateFullTextSearch(UpdateFullTextSearchRequest request)
		{
			var response = new ServiceHelper().Call<IBackOfficeService>(service => service.UpdateFullTextSearch(request), false, null) as UpdateFullTextSearchResponse;
			if(response == null)
				response = ServiceHelper.PopulateNullResponse<UpdateFullTextSearchResponse>();
			return response;
		}
	}
}
