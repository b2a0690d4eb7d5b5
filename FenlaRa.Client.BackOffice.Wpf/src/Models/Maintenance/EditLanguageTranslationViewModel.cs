using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Maintenance
{
    /// <summary>
    /// View model for Edit Language Translation
    /// </summary>
    public class EditLanguageTranslationViewModel : ViewModel
    {
        #region Private members

        /// <summary>
        /// Selected Language
        /// </summary>
        LanguageDataModel _selectedLanguage;
        /// <summary>
        /// Available Languages
        /// </summary>
        ObservableCollection<LanguageDataModel> _languages = new ObservableCollection<LanguageDataModel>();
        List<ApplicationTextTranslationDataModel> _loadedTranslations = new List<ApplicationTextTranslationDataModel>();
        ObservableCollection<ApplicationTextTranslationDataModel> _translations = new ObservableCollection<ApplicationTextTranslationDataModel>();

        #endregion


        #region Constructor

        /// <summary>
        /// Default constructor
        /// </summary>
        public EditLanguageTranslationViewModel()
        {
            // The sort and filter are attached before any data arrives. LoadData sets the source
            // later, in its callback.
            TranslationView = new System.Windows.Data.CollectionViewSource();
            TranslationView.SortDescriptions.Add(new System.ComponentModel.SortDescription("BindingCode", System.ComponentModel.ListSortDirection.Ascending));
            TranslationView.Filter += TranslationFilter;

            // Loading starts before the actions are added and finishes later on the UI thread.
            LoadData();

            //Set up the actions and what they do
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Edit).Text, false, (a, o) => EditLanguage(false), (a, o) => SelectedLanguage != null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-Edit", "", "", 10000, ' ', System.Windows.Input.Key.None, System.Windows.Input.ModifierKeys.None, ' ', false, false, ""));
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Add).Text, false, (a, o) => EditLanguage(true), null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-Add", "", "", 10000, ' ', System.Windows.Input.Key.None, System.Windows.Input.ModifierKeys.None, ' ', false, false, ""));
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Save).Text, false, (a, o) => Save(), null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-Save", "", "", 10000, ' ', System.Windows.Input.Key.None, System.Windows.Input.ModifierKeys.None, ' ', false, false, ""));
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Close).Text, false, (a, o) => Controller.CloseViewForModel(this), null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-ClosePane", "", "", 10000, ' ', System.Windows.Input.Key.None, System.Windows.Input.ModifierKeys.None, ' ', false, false, ""));
        }
        #endregion

        #region Public properties

        /// <summary>
        /// Current translation display
        /// </summary>
        public string CurrentTranslationDisplay
        {
            // Each display text is looked up in the loaded text options at read time. First throws
            // if the binding code is missing.
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.CurrentTranslation).Text; }
        }

        /// <summary>
        /// Description display
        /// </summary>
        public string DescriptionDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Description).Text; }
        }

        /// <summary>
        /// English translation display
        /// </summary>
        public string EnglishTranslationDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.EnglishTranslation).Text; }
        }

        /// <summary>
        /// Languages
        /// </summary>
        public ObservableCollection<LanguageDataModel> Languages
        {
            get { return _languages; }
            set { _languages = value; }
        }
        /// <summary>
        /// Display for Languages
        /// </summary>
        public string LanguagesDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Languages).Text; }
        }

        /// <summary>
        /// Current selection in Language panel
        /// </summary>
        public LanguageDataModel SelectedLanguage
        {
            get { return _selectedLanguage; }
            set
            {
                _selectedLanguage = value;
                // The filter depends on the selected language, so the view has to be refreshed
                // whenever it changes. This setter is first reached from the load callback after
                // the view source is set.
                TranslationView.View.Refresh();
                // The Edit action can run only while a language is selected, so its enabled state
                // is checked again here.
                InvalidateAllActions();
            }
        }

        /// <summary>
        /// Display for Text header
        /// </summary>
        public string TextHeaderDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Text).Text; }
        }

        /// <summary>
        /// Translation list
        /// </summary>
        public ObservableCollection<ApplicationTextTranslationDataModel> Translations
        {
            get { return _translations; }
            set { _translations = value; }
        }

        /// <summary>
        /// Translation collection view
        /// </summary>
        public System.Windows.Data.CollectionViewSource TranslationView { get; set; }

        /// <summary>
        /// View Title
        /// </summary>
        public string ViewTitle
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ChangeLanguageTranslations).Text; }
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Wfc call to the backoffice to get the translation list
        /// </summary>
        /// <param name="request">request information</param>
        /// <returns>GetTextTranslationListResponse</returns>
        static GetTextTranslationListResponse GetTextTranslationList(GetTextTranslationListRequest request)
        {
            var response = (new ServiceHelper().Call<IBackOfficeService>
                (service => service.GetTextTranslationList(request), false)) as GetTextTranslationListResponse;

            // A missing or wrongly typed response becomes a filled-in failure response, so callers
            // can read Success without checking for null.
            return response ?? ServiceHelper.PopulateNullResponse<GetTextTranslationListResponse>();
        }

        /// <summary>
        /// Wfc call to the backoffice to save the text translations
        /// </summary>
        /// <param name="request">Request data</param>
        /// <returns>SaveTextTranslationListResponse</returns>
        static SaveTextTranslationListResponse SaveTextTranslationList(SaveTextTranslationListRequest request)
        {
            var response = (new ServiceHelper().Call<IBackOfficeService>
                (service => service.SaveTextTranslationList(request), false)) as SaveTextTranslationListResponse;

            // Same null handling as in GetTextTranslationList.
            return response ?? ServiceHelper.PopulateNullResponse<SaveTextTranslationListResponse>();
        }

        /// <summary>
        /// method to Edit Language details
        /// </summary>
        /// <param name="isNew">True if adding a new Language</param>
        void EditLanguage(bool isNew)
        {
            // Editing needs a selected language. Adding does not.
            if (!isNew && (SelectedLanguage == null))
            {
                return;
            }
            var sinks = new ViewResultEventSinks();
            sinks.ViewClosed += EditLanguageClosed;

            if (isNew)
            {
                Controller.Action("Maintenance", "AddLanguage", null, sinks);
            }
            else
            {
                // The selected language's Id is passed so the editor opens that record.
                Controller.Action("Maintenance", "EditLanguage", new { id = SelectedLanguage.Id }, sinks);
            }
        }

        /// <summary>
        /// Handler for Language edit closed
        /// </summary>
        /// <param name="o"></param>
        /// <param name="args"></param>
        void EditLanguageClosed(object o, ViewResultEventArgs args)
        {
            // Only a result from the language editor triggers the reload.
            if (!(args.ViewResult.Model is EditLanguageViewModel))
            {
                return;
            }

            // A closed language editor may have added or renamed a language, so everything is
            // loaded again. Any translation edits not yet saved are lost.
            Reset();
        }

        /// <summary>
        ///  gets a save request object to send to the backoffice
        /// </summary>
        ///<returns>translation save request</returns>
        SaveTextTranslationListRequest GetSaveRequest()
        {
            var request = new SaveTextTranslationListRequest();
            // Except yields only rows whose Id or Text differs from the snapshot taken at load, so
            // an untouched translation is never sent. Except also drops duplicates, so two rows
            // with the same Id and Text go out once.
            foreach (var translation in Translations.Except(_loadedTranslations, new TranslationComparer()).ToList())
            {
                var info = new ApplicationTextTranslationInformation();
                Mapper.Map(translation, info);

                request.TranslationList.Add(info);
            }
            return request;
        }

        /// <summary>
        /// Wait for the async call to finish and update the user interface
        /// </summary>
        void LoadData()
        {
            // The service call runs off the UI thread, and the callback runs on the WPF thread.
            // The model shows the Loading status until it is done.
            AsyncWorker.Execute(() => GetTextTranslationList(new GetTextTranslationListRequest())
                , (response) =>
                {
                    //Callback - WPF context
                    if (response.Success)
                    {
                        foreach (var language in response.LanguageList)
                        {
                            var newLanguage = new LanguageDataModel();
                            Mapper.Map(language, newLanguage);
                            Languages.Add(newLanguage);
                        }
                        foreach (var translation in response.TranslationList)
                        {
                            var newTranslation = new ApplicationTextTranslationDataModel();
                            Mapper.Map(translation, newTranslation);
                            Translations.Add(newTranslation);
                        }
                        // The snapshot is filled from fresh objects mapped off the same response,
                        // not from the rows in Translations. If it shared those instances, edits
                        // in the grid would change the snapshot too and no change would ever be
                        // found.
                        foreach (var translation in response.TranslationList)
                        {
                            var newTranslation = new ApplicationTextTranslationDataModel();
                            Mapper.Map(translation, newTranslation);
                            _loadedTranslations.Add(newTranslation);
                        }

                        // The source is set only after both lists are filled, so the filter does
                        // not run on a half-loaded list.
                        TranslationView.Source = Translations;
                        // The language in the yard options is picked first. If it is not in the
                        // list, SelectedLanguage becomes null and the grid stays empty until the
                        // user picks one.
                        SelectedLanguage = Languages.FirstOrDefault(l => l.Id == YardOptions.LanguageId);
                        // An empty property name marks every property as changed, so all bound
                        // display texts are read again.
                        NotifyChanged(""); //we just need all the computations to run
                    }
                    else
                    {

                        MessageBoxHelper.ShowError(response.FailureInformation);
                    }
                }
                , this, ModelStatus.Loading);
        }

        /// <summary>
        /// Reset the view with new service data
        /// </summary>
        void Reset()
        {
            // All three lists are cleared before reloading, because LoadData only adds to them.
            // Without this, every row would appear twice.
            Languages.Clear();
            Translations.Clear();
            _loadedTranslations.Clear();
            LoadData();
        }

        /// <summary>
        /// Save the changes to translations
        /// </summary>
        void Save()
        {
            var request = GetSaveRequest();
            // With no changed rows the service is never called and the view stays open.
            if (!request.TranslationList.Any())
            {
                return;
            }

            AsyncWorker.Execute(() => SaveTextTranslationList(request)
                , (response) =>
                {
                    //Callback - WPF context
                    if (response.Success)
                    {
                        //Reload the text display with the new language
                        TextOptions.LoadTextOptions();
                        Controller.CloseViewForModel(this);
                    }
                    else
                    {
                        MessageBoxHelper.ShowError(response.FailureInformation);
                    }
                }
                , this, ModelStatus.Loading);
        }

        /// <summary>
        /// Filter the translations for viewing
        /// </summary>
        /// <param name="sender">The collection view itself</param>
        /// <param name="e">The event args</param>
        void TranslationFilter(object sender, FilterEventArgs e)
        {
            if (e.Item == null)
            {
                return;
            }
            // The cast assumes the view source holds only ApplicationTextTranslationDataModel
            // items.
            var item = (ApplicationTextTranslationDataModel)e.Item;

            // With no language selected, every row is hidden rather than all languages being shown
            // at once.
            if (SelectedLanguage == null)
            {
                e.Accepted = false;
                return;
            }

            e.Accepted = item.LanguageId == SelectedLanguage.Id;
            // This runs for every item on each refresh, so it raises the change notice once per
            // row.
            NotifyChanged("TranslationView");
        }
        #endregion
    }


    /// <summary>
    /// The Model for Languages
    /// </summary>
    public class LanguageDataModel : StandardViewModel
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public LanguageDataModel()
        {
            // Id and Language start at an empty Guid and an empty string rather than null.
            Id = Guid.Empty;
            Language = string.Empty;
        }

        /// <summary>
        /// Language table Id
        /// </summary>
        public Guid Id { get; set; }
        /// <summary>
        /// Language
        /// </summary>
        public string Language { get; set; }

        #region Display properties

        public override string Text1 => Language;
        #endregion

    }

    /// <summary>
    /// Comparison class for Translations
    /// </summary>
    public class TranslationComparer : IEqualityComparer<ApplicationTextTranslationDataModel>
    {
        public bool Equals(ApplicationTextTranslationDataModel x, ApplicationTextTranslationDataModel y)
        {
            //Check whether the objects are the same object.
            if (ReferenceEquals(x, y))
            {
                return true;
            }

            //Check whether any of the compared objects is null.
            if ((x is null) || (y is null))
            {
                return false;
            }

            //Check whether the Id and Text properties are equal.
            return x.Id == y.Id && x.Text == y.Text;
        }

        public int GetHashCode(ApplicationTextTranslationDataModel obj)
        {
            //Check whether the object is null
            if (ReferenceEquals(obj, null))
            {
                return 0;
            }

            //Get hash code for the Id field.
            var hashId = obj.Id.GetHashCode();

            //Get hash code for the Text field.
            var hashText = obj.Text == null ? 0 : obj.Text.GetHashCode();

            //Calculate the hash code for the translation.
            return hashId ^ hashText;
        }
    }
}
