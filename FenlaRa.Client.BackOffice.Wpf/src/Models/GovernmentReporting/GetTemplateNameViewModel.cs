/*
 * Backs a dialog that collects a template name and a GovernmentReportTemplateType. The Create
 * action sets Saved and closes the view, and Close closes it without touching Saved, so Saved
 * records which of the two ended the dialog.
 */
using System.Collections.Generic;
using System.Linq;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.GovernmentReporting
{
    public class GetTemplateNameViewModel : ViewModel
    {
        public GetTemplateNameViewModel(GovernmentReportTemplateType templateType)
        {
            TemplateType = templateType;
            Actions.Add(new ViewAction("Create", false, (a, o) =>
            {
                // Set before CloseViewForModel so Saved is already true once the view closes.
                Saved = true;
                Controller.CloseViewForModel(this);
            }));
            Actions.Add(new CloseCurrentViewAction(this, "Close", true));
        }

        public bool Saved { get; set; }

        private string _templateName = string.Empty;
        public string TemplateName
        {
            get { return _templateName; }
            set
            {
                _templateName = value;
                NotifyChanged("TemplateName");
            }
        }

        private GovernmentReportTemplateType _templateType;
        public GovernmentReportTemplateType TemplateType
        {
            get { return _templateType; }
            set
            {
                _templateType = value;
                NotifyChanged("TemplateType");
            }
        }

        public List<GovernmentReportTemplateType> TemplateTypeList
        {
            // Builds a new list on each get, projecting every binding item EnumSupport returns for
            // the enum down to its value.
            get { return EnumSupport.GetEnumForBinding<GovernmentReportTemplateType>().Select(c => c.ItemType).ToList(); }
        }

    }
}
