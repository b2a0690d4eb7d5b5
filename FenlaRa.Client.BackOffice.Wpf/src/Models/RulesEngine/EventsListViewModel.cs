/*
 * Loads every rule event defined in the configured rules file and shows them as a list, with an
 * Edit command that navigates to the event editor for the selected event's type. The constructor
 * starts the load. When it completes, one RuleEventDataViewModel per returned event is appended to
 * Events, or the failure is shown.
 */
using System.Collections.ObjectModel;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.RulesEngine
{
  public class EventsListViewModel : ViewModel
  {
    public EventsListViewModel()
    {
      Events = new ObservableCollection<RuleEventDataViewModel>();

      // The command has no canExecute, so it is always enabled and does nothing when no event is
      // selected, and only RuleEventType is passed to the EditEvent action.
      EditCommand = new ViewAction("Edit",
                                  execute: (action, o) => { if (SelectedEvent != null) Controller.Action("RulesEngine", "EditEvent", new { SelectedEvent.RuleEventType }); });

      Actions.Add( new CloseCurrentViewAction(this, "Close"));
      
      LoadData();
    }

    public ViewAction EditCommand { get; set; }

    public ObservableCollection<RuleEventDataViewModel> Events { get; set; }

    public RuleEventDataViewModel SelectedEvent { get; set; }

    private static GetRuleEventsResponse GetRuleEvents(GetRuleEventsRequest request)
    {
      var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetRuleEvents(request)) as GetRuleEventsResponse;
      if (response == null)
        response = ServiceHelper.PopulateNullResponse<GetRuleEventsResponse>();
      return response;
    }

    public void LoadData()
    {
      // Unlike the rule editor's request, no RuleId is set here, so only the rules file name is
      // sent.
      AsyncWorker.Execute(() => GetRuleEvents(new GetRuleEventsRequest{RuleFileName = YardOptions.RulesEngineFileName}),

                          response =>
                          {
                            if (response.Success)
                            {
                              foreach (var tempRuleEvent in response.RuleEvents)
                              {
                                var newEvent = new RuleEventDataViewModel();
                                Mapper.Map(tempRuleEvent, newEvent);
                              
                                Events.Add(newEvent);

                              }
                            }
                            else
                            {
                              MessageBoxHelper.ShowError(response.FailureInformation);
                            }
                          },
                          this);
    }


  }
}
