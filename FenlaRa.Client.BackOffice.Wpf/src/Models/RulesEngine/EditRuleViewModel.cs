/*
 * Edits which events fire a given rule by keeping two lists, the events associated with the rule
 * and the remaining unused ones, and moving items between them. The constructor wires the Add,
 * Remove, Save and Close actions and then starts LoadData. LoadData fetches the rule, and only
 * after that fetches all rule events, so the unused ones can be filtered against what the rule
 * already has. Selection in the two lists is mutually exclusive and decides which actions are
 * enabled. Save sends the current associated list for the rule Id to the back-office service.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Client.BackOffice.Wpf.Models.RulesEngine
{
  public class EditRuleViewModel : ViewModel
  {
    public EditRuleViewModel(Guid ruleId)
    {
      // Add command: moves the selected unused event into the rule's events
      var add = new ViewAction("Add",
                               execute: (action, o) => NewConfiguration(),
                               canExecute: (action, o) => IsUnusedEventSelected,
                               brushResourceKey: "CODE.Framework-Icon-Add");
      Actions.Add(add);

      // Remove command: moves the selected event back to the unused events
      var remove = new ViewAction("Remove",
                                  execute: (action, o) => Remove(),
                                  canExecute: (action, o) => IsEventSelected,
                                  brushResourceKey: "CODE.Framework-Icon-Remove");

      Actions.Add(remove);

      // Save stays disabled until IsDirty is set, which happens on remove and whenever
      // SelectedEvent is assigned, including the assignment at the end of NewConfiguration.
      var save = new ViewAction("Save",
                                execute: (action, o) => Save(),
                                canExecute: (action, o) => IsDirty,
                                brushResourceKey: "CODE.Framework-Icon-Save");

      Actions.Add(save);
      Actions.Add(new CloseCurrentViewAction(this, "Close"));

      // The load completes asynchronously, so both lists are still empty right after construction.
      LoadData(ruleId);
    }

    #region Actions

    private static GetRuleResponse GetRule(GetRuleRequest request)
    {
      // The result is cast with as, so a null or differently typed result is replaced by a
      // response from PopulateNullResponse, whose Success DisplayRule then reads.
      var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetRule(request)) as GetRuleResponse;
      if (response == null)
        response = ServiceHelper.PopulateNullResponse<GetRuleResponse>();
      return response;
    }

    private void Save()
    {
      AsyncWorker.Execute(() =>
      {
        // Every event currently in the associated list is mapped to a
        // RuleAssociatedEventInformation, so the request carries the full list rather than only
        // the changes, and removed events are simply absent from it.
        var listOfEventsToSave = EventsCollection.Select(eventViewModel =>
        {
          var eventToSave = new RuleAssociatedEventInformation();
          Mapper.Map(eventViewModel, eventToSave);
          return eventToSave;
        }).ToList();
        return SaveRule(new SaveRuleRequest()
        {
          RuleId = Id,
          EventsToSave = listOfEventsToSave
        });

      }, response =>
      {
        // Only a failure is reported, and the response is otherwise not used.
        if (!response.Success)
        {
          MessageBoxHelper.ShowError(response.FailureInformation);
        }
      }, this);
    }

    private void Remove()
    {
      if (SelectedEvent == null)
        return;

      // Any answer other than Yes, including Cancel, leaves both lists unchanged.
      MessageBoxHelper.Show("Are you sure you want to stop firing this rule in this place?",
                            "Please Verify", MessageBoxButtons.YesNoCancel, MessageBoxImages.Question,
                            r =>
                            {
                              if (r.ModelMessageBox.Result == MessageBoxResults.Yes)
                              {
                                // The selection is read again inside the callback because the
                                // callback runs only after the dialog closes.
                                if (SelectedEvent == null)
                                  return;
                                var itemToRemoveAsEvent = SelectedEvent;

                                if (itemToRemoveAsEvent == null) return;

                                // The item keeps its Id and other values when it moves back, so
                                // adding it again reuses that Id.
                                EventsCollection.Remove(itemToRemoveAsEvent);
                                UnusedEventsCollection.Add(itemToRemoveAsEvent);
                                IsDirty = true;
                              }
                            });
    }


    private void NewConfiguration()
    {
      var itemToAdd = SelectedUnusedEvent;

      if (itemToAdd == null) return;

      // Events built in DisplayUnusedEvents get Guid.Empty from the constructor, so each newly
      // associated event receives a fresh Id here, while one that was removed and added again
      // keeps its earlier Id.
      if (itemToAdd.Id == Guid.Empty)
        itemToAdd.Id = Guid.NewGuid();

      UnusedEventsCollection.Remove(itemToAdd);

      EventsCollection.Add(itemToAdd);

      // Selecting the moved item goes through the SelectedEvent setter, which clears the unused
      // selection, marks the model dirty and re-evaluates the actions, so Add stays disabled until
      // another unused event is chosen.
      SelectedEvent = itemToAdd;
    }

    #endregion

    #region Events

    /// <summary>
    /// These views wrap the two collections below and are created lazily by the Events and
    /// UnusedEvents getters.
    /// </summary>
    private ICollectionView _events;
    private AssociatedRuleEventViewModel _selectedEvent;
    private AssociatedRuleEventViewModel _selectedUnusedEvent;
    private ICollectionView _unusedEvents;

    private string _description = string.Empty;
    private ObservableCollection<AssociatedRuleEventViewModel> _eventsCollection = new ObservableCollection<AssociatedRuleEventViewModel>();
    private string _name = string.Empty;
    private ObservableCollection<AssociatedRuleEventViewModel> _unusedEventsCollection = new ObservableCollection<AssociatedRuleEventViewModel>();

    #endregion

    #region Initialize

    /// <summary>
    /// Filled by mapping the loaded rule in DisplayRule, and sent as RuleId both in the
    /// unused-events request and on save.
    /// </summary>
    public Guid Id { get; set; }

    public string Name
    {
      get { return _name; }
      set
      {
        _name = value;
        NotifyChanged("Name");
      }
    }

    public string Description
    {
      get { return _description; }
      set
      {
        _description = value;
        NotifyChanged("Description");
      }
    }

    public ICollectionView UnusedEvents
    {
      get
      {
        if (_unusedEvents == null)
        {
          // GetDefaultView returns the shared view of this collection, so items added to or
          // removed from UnusedEventsCollection show up in it, kept in Description order by the
          // sort that is added once when the view is created.
          _unusedEvents = CollectionViewSource.GetDefaultView(UnusedEventsCollection);
          _unusedEvents.SortDescriptions.Add(new SortDescription("Description", ListSortDirection.Ascending));
        }

        return _unusedEvents;
      }
    }
    private ObservableCollection<AssociatedRuleEventViewModel> UnusedEventsCollection
    {
      get { return _unusedEventsCollection; }
      set { _unusedEventsCollection = value; }
    }

    public AssociatedRuleEventViewModel SelectedUnusedEvent
    {
      get { return _selectedUnusedEvent; }
      set
      {
        _selectedUnusedEvent = value;
        // The other selection is cleared through its field, so only one of the two lists has a
        // selection at a time, and all four properties are then raised so that both lists and the
        // enabled states update.
        _selectedEvent = null;
        NotifyChanged("SelectedUnusedEvent");
        NotifyChanged("IsUnusedEventSelected");
        NotifyChanged("SelectedEvent");
        NotifyChanged("IsEventSelected");
        // InvalidateAllActions makes the framework query canExecute again, and for Add that reads
        // IsUnusedEventSelected.
        InvalidateAllActions();
      }
    }

    public ICollectionView Events
    {
      get
      {
        if (_events == null)
        {
          _events = CollectionViewSource.GetDefaultView(EventsCollection);
          _events.SortDescriptions.Add(new SortDescription("Description", ListSortDirection.Ascending));
        }

        return _events;
      }
    }
    private ObservableCollection<AssociatedRuleEventViewModel> EventsCollection
    {
      get { return _eventsCollection; }
      set { _eventsCollection = value; }
    }

    public AssociatedRuleEventViewModel SelectedEvent
    {
      get { return _selectedEvent; }
      set
      {
        _selectedEvent = value;
        _selectedUnusedEvent = null;
        NotifyChanged("SelectedEvent");
        NotifyChanged("IsEventSelected");
        NotifyChanged("SelectedUnusedEvent");
        NotifyChanged("IsUnusedEventSelected");
        // Any assignment marks the model dirty and so enables Save, even when only the selection
        // changed.
        IsDirty = true;
        InvalidateAllActions();
      }
    }

    public bool IsEventSelected
    {
      get { return SelectedEvent != null; }
    }

    public bool IsUnusedEventSelected
    {
      get { return SelectedUnusedEvent != null; }
    }

    /// <summary>
    /// A plain auto-property with no change notification, read by Save's canExecute whenever the
    /// actions are invalidated.
    /// </summary>
    public bool IsDirty { get; set; }

    public void LoadData(Guid ruleId)
    {
      // The rules file name comes from YardOptions, and DisplayRule handles the response.
      AsyncWorker.Execute(() => GetRule(new GetRuleRequest
      {
        RuleId = ruleId,
        RuleFileName = YardOptions.RulesEngineFileName
      }),
      DisplayRule,
      this);
    }

    private static GetRuleEventsResponse GetRuleEvents(GetRuleEventsRequest request)
    {
      var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetRuleEvents(request)) as GetRuleEventsResponse;
      if (response == null)
        response = ServiceHelper.PopulateNullResponse<GetRuleEventsResponse>();
      return response;
    }

    private void DisplayRule(GetRuleResponse response)
    {
      if (response.Success)
      {
        // Mapping the rule onto this view model fills Id before the follow-up request below uses
        // it.
        Mapper.Map(response.Rule, this);

        foreach (var singleAssociatedEvent in response.Rule.AssociatedEvents)
        {
          var singleModel = new AssociatedRuleEventViewModel();
          Mapper.Map(singleAssociatedEvent, singleModel);
          EventsCollection.Add(singleModel);
        }

        // All rule events are fetched only after the associated ones are in place, because
        // DisplayUnusedEvents filters against EventsCollection.
        AsyncWorker.Execute(() => GetRuleEvents(new GetRuleEventsRequest
        {
          RuleId = Id,
          RuleFileName = YardOptions.RulesEngineFileName
        }),
        DisplayUnusedEvents,
        this);
      }
      else
      {
        MessageBoxHelper.ShowError(response.FailureInformation);
      }
    }

    private void DisplayUnusedEvents(GetRuleEventsResponse response)
    {
      if (response.Success)
      {
        // Sorting here only sets the insertion order, since the UnusedEvents view applies its own
        // Description sort.
        foreach (var tempRuleEvent in response.RuleEvents.OrderBy(e => e.Description))
        {
          var newEvent = new AssociatedRuleEventViewModel
          {
            RuleEventType = tempRuleEvent.RuleEventType,
            Description = tempRuleEvent.Description
          };

          // Events are matched by RuleEventType alone. If the rule already has an event of some
          // type, a service event of that same type is skipped, so after loading each type appears
          // in at most one of the two lists.
          if (EventsCollection.Any(e => e.RuleEventType == newEvent.RuleEventType)) continue;

          UnusedEventsCollection.Add(newEvent);

        }
      }
      else
      {
        MessageBoxHelper.ShowError(response.FailureInformation);
      }
    }

    private static SaveRuleResponse SaveRule(SaveRuleRequest request)
    {
      var response = new ServiceHelper().Call<IBackOfficeService>(service => service.SaveRule(request)) as SaveRuleResponse;
      if (response == null)
      {
        response = ServiceHelper.PopulateNullResponse<SaveRuleResponse>();
      }
      return response;
    }

    #endregion
  }
}
