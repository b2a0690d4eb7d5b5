/*
 * Lists the inventory items that went negative for the selected yard and offers actions on the
 * selected row. LoadNegativeInventory asks the back office service for the rows on a background
 * worker and maps each one into an InventoryNegativesDataModel. It is also called again by Reload
 * after a correction view closes without cancel, and after a successful "Recalculate All". The
 * action buttons depend on SelectedNegative and NegativesList, so the code re-checks them whenever
 * either changes.
 */
using System;
using System.Linq;
using CODE.Framework.Wpf.Mvvm;
using System.Collections.ObjectModel;
using System.Windows.Media;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using CODE.Framework.Core.Utilities;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Inventory
{
	/// <summary>
	/// View model for inventory negatives from inventory on current value
	/// </summary>
	public class InventoryNegativesListViewModel : InventoryModel
	{
		/// <summary>
		/// Default constructor used to initialize new instance of inventory negatives list
		/// </summary>
		/// <param name="rollMonth">Current yard roll month used to display the current filtered month of negatives found</param>
		public InventoryNegativesListViewModel(DateTime? rollMonth = null)
		{
			// The month filter applies only when a roll month is passed; otherwise loading starts
			// at CurrentInventoryDateTime with no end date.
			if (rollMonth != null)
			{
				var filteredMonth = rollMonth.Value;
				// The date strings are parsed with a fixed en-US format so that month-first order
				// holds on any machine culture.
				_beginningFilterDate = Convert.ToDateTime(filteredMonth.Month + "/01/" + filteredMonth.Year,
					new System.Globalization.CultureInfo("en-US", false).DateTimeFormat);

				// The last day comes from DaysInMonth, so for month 4 the string ends in day 30,
				// and February gets 28 or 29 by year.
				var lastDayOfTheMonth = Convert.ToDateTime(filteredMonth.Month + "/" +
					DateTime.DaysInMonth(filteredMonth.Year, filteredMonth.Month) + "/" + filteredMonth.Year,
					new System.Globalization.CultureInfo("en-US", false).DateTimeFormat);

				_endFilterDate = lastDayOfTheMonth;
			}

			InitialTrendBrush = new SolidColorBrush(Colors.Red);
			LowestTrendBrush = new SolidColorBrush(Colors.Blue);
			CurrentTrendBrush = new SolidColorBrush(Colors.Black);

			// Each action's second lambda decides whether it can run; three need a selected row
			// and "Recalculate All" needs at least one row.
			Actions.Add(new ViewAction("Run Transactions Report", false,
				(a, o) => PreviewTransactionsReport(),
				(a, o) => SelectedNegative != null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-Page"));

			Actions.Add(new ViewAction("Correct Selected", false,
				(a, o) => Correct(),
				(a, o) => SelectedNegative != null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-Edit"));

			Actions.Add(new ViewAction("Recalculate All", false,
				(a, o) => RecalculateListInventory(),
				(a, o) => NegativesList.Any(), "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-Refresh"));

			Actions.Add(new ViewAction("Inventory Status", false,
				(a, o) => LaunchInventoryStatus(),
				(a, o) => SelectedNegative != null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-View"));

			Actions.Add(new CloseCurrentViewAction(this, "Close"));
		}

		/// <summary>
		/// Brush used to display the initial trend values
		/// </summary>
		public SolidColorBrush InitialTrendBrush
		{
			get; set;
		}

		/// <summary>
		/// Brush used to display the lowest trend values
		/// </summary>
		public SolidColorBrush LowestTrendBrush
		{
			get; set;
		}

		/// <summary>
		/// Brush used to display the current trend values
		/// </summary>
		public SolidColorBrush CurrentTrendBrush
		{
			get; set;
		}

		/// <summary>
		/// Gets or Sets Property of NegativesList
		/// </summary>
		public ObservableCollection<InventoryNegativesDataModel> NegativesList
		{
			get { return _negativesList; }

			set
			{
				_negativesList = value;
				NotifyChanged("NegativesList");
			}
		}

		/// <summary>
		/// Property of SelectedNegative
		/// </summary>
		public InventoryNegativesDataModel SelectedNegative
		{
			get { return _selectedNegative; }
			set
			{
				_selectedNegative = value;
				NotifyChanged("SelectedNegative");
				// Re-evaluates the can-run checks, which read SelectedNegative.
				InvalidateAllActions();
			}
		}

		/// <summary>
		/// Both filter dates are set together in the constructor, and LoadNegativeInventory uses
		/// them only when both are non-null.
		/// </summary>
		private System.Nullable<DateTime> _beginningFilterDate;

		private System.Nullable<DateTime> _endFilterDate;

		private InventoryNegativesDataModel _selectedNegative;

		private ObservableCollection<InventoryNegativesDataModel> _negativesList
			= new ObservableCollection<InventoryNegativesDataModel>();

		private void LaunchInventoryStatus()
		{
			if (SelectedNegative == null || SelectedYard == null)
			{
				return;
			}

			Controller.Action("Inventory", "InventoryStatus", new Pair<Guid, Guid>(SelectedNegative.InventoryId,
				SelectedYard.Id));
		}

		private void PreviewTransactionsReport()
		{
			// If the internal report cannot be loaded, the user gets a message and no preview
			// opens.
			var reportInfo = Helper.LoadInternalReport("MTDInvTranswithBalanceExtended");

			if (reportInfo == null)
			{
				MessageBoxHelper.Show("Report could not be loaded.");
				return;
			}

			var parameters = new System.Collections.Generic.List<Report.ReportParameterViewModel>
			{
				new Report.ReportParameterViewModel
				{
					ParameterName = "InventoryId",
					GuidValue = SelectedNegative.InventoryId,
					IsFilter = true,
					ParameterType = ReportParameterControlTypes.InventoryLookup
				},

				new Report.ReportParameterViewModel
				{
					ParameterName = "CurrentInventoryDate",
					DateValue = Convert.ToDateTime(SelectedYard.CurrentInventoryMonth + "-01-" +
						SelectedYard.CurrentInventoryYear, System.Globalization.CultureInfo.InvariantCulture),
					IsFilter = true,
					ParameterType = ReportParameterControlTypes.ComboboxList
				}
			};

			Controller.Action("Report", "Preview", new Quadruple<string, string,
				System.Collections.Generic.List<Report.ReportParameterViewModel>, string>(reportInfo.Definition,
					reportInfo.TypeName, parameters, reportInfo.Name));
		}

		private void Correct()
		{
			if (SelectedNegative == null)
			{
				return;
			}

			var listItem = SelectedNegative;

			// Gathers up to four adjustment ids from the row, skipping nulls, in the order initial
			// cost, initial loose, lowest loose, lowest cost.
			var adjustmentIds = new System.Collections.Generic.List<Guid>();

			if (listItem.InitialCostAdjustmentId != null)
			{
				adjustmentIds.Add((Guid)listItem.InitialCostAdjustmentId);
			}
			if (listItem.InitialLooseAdjustmentId != null)
			{
				adjustmentIds.Add((Guid)listItem.InitialLooseAdjustmentId);
			}
			if (listItem.LowestLooseAdjustmentId != null)
			{
				adjustmentIds.Add((Guid)listItem.LowestLooseAdjustmentId);
			}
			if (listItem.LowestCostAdjustmentId != null)
			{
				adjustmentIds.Add((Guid)listItem.LowestCostAdjustmentId);
			}

			// The close handler is attached before the view opens, so a completed correction
			// triggers a reload.
			var sinks = new ViewResultEventSinks();
			sinks.ViewClosed += GetCorrectInputClosed;

			// Distinct drops repeats, such as one adjustment that is both the initial cost and the
			// initial loose point, so that id is passed only once.
			Controller.Action("Inventory", "CorrectInventoryList", new Wrapper<InventoryNegativeData>(new InventoryNegativeData(SelectedYard.Id,
				CurrentInventoryDateTime, adjustmentIds.Distinct().ToList(), SelectedNegative)), sinks);
		}

		private void GetCorrectInputClosed(object sender, ViewResultEventArgs args)
		{
			var model = args.ViewResult.Model as InventoryCorrectionListViewModel;
			// A closed view whose model is not a correction list, or one that was cancelled,
			// leaves the list unchanged.
			if (model == null || model.IsCancel)
			{
				return;
			}

			Reload();
		}

		private void Reload()
		{
			LoadNegativeInventory();
		}

		private static GetInventoryNegativesResponse GetInventoryNegatives(GetInventoryNegativesRequest request)
		{
			// Runs on the worker thread started by LoadNegativeInventory; a null result is swapped
			// for what PopulateNullResponse builds before the callback reads Success.
			GetInventoryNegativesResponse response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetInventoryNegatives(request), false) as GetInventoryNegativesResponse;

			if (response == null)
			{
				response = ServiceHelper.PopulateNullResponse<GetInventoryNegativesResponse>();
			};

			return response;
		}

		/// <summary>
		/// Loads the Inventory Negatives information for the current yard
		/// </summary>
		public void LoadNegativeInventory()
		{
			if (SelectedYard == null)
			{
				return;
			}

			// The list is cleared at once, before the request runs, so the rows stay empty until
			// the response arrives or if the call fails.
			NegativesList.Clear();

			var request = new GetInventoryNegativesRequest
			{
				YardId = SelectedYard.Id,
				BeginningDate = CurrentInventoryDateTime
			};

			// The month range overrides the default start date only when both bounds exist.
			if (_beginningFilterDate != null && _endFilterDate != null)
			{
				request.BeginningDate = _beginningFilterDate.Value;
				request.EndDate = _endFilterDate;
			}

			AsyncWorker.Execute(() => GetInventoryNegatives(request),
				response =>
				{
					if (response.Success)
					{
						foreach (var inventoryItem in response.InventoryNegativesList)
						{
							var newListItem = new InventoryNegativesDataModel();
							// Mapper copies the service item's values into a new row model.
							Mapper.Map(inventoryItem, newListItem);

							NegativesList.Add(newListItem);
						}

						// An empty property name signals that all bound properties changed.
						NotifyChanged("");

						// The list may have gone from empty to filled, which changes whether
						// "Recalculate All" can run.
						InvalidateAllActions();

						return;
					}

					MessageBoxHelper.ShowError(response.FailureInformation);
				},
				this);
		}

		private static RecalculateStaticInventoryResponse RecalculateStaticInventory(RecalculateStaticInventoryRequest request)
		{
			RecalculateStaticInventoryResponse response = new ServiceHelper().Call<IBackOfficeService>(service => service.RecalculateStaticInventory(request), false) as RecalculateStaticInventoryResponse;

			if (response == null)
			{
				response = ServiceHelper.PopulateNullResponse<RecalculateStaticInventoryResponse>();
			};

			return response;
		}

		private void RecalculateListInventory()
		{
			// The ids are copied before the background call, so later list changes do not alter
			// the request.
			var inventoryIdList = NegativesList.Select(item => item.InventoryId).ToList();

			AsyncWorker.Execute(() => RecalculateStaticInventory(
				new RecalculateStaticInventoryRequest
				{
					InventoryIds = inventoryIdList,
					BeginningDate = CurrentInventoryDateTime,
					ReturnLock = false,
					FullService = true
				}),
				response =>
				{
					if (response.Success)
					{
						StatusMessageHelper.Show("Inventory items have been recalculated for current inventory period");
						// Reloading replaces the rows with the recalculated figures.
						Reload();
						return;
					}

					MessageBoxHelper.ShowError(response.FailureInformation);
				},
				this);
		}
	}
}
