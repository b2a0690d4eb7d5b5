/*
 * Holds a government report template's id, name and type as bindable properties. It also exposes
 * every GovernmentReportTemplateType value as a list that a type picker can bind to.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.GovernmentReporting {
    public class TemplateDataViewModel : CODE.Framework.Wpf.Mvvm.ViewModel {
        private Guid _id;
        private string _templateName;
        private GovernmentReportTemplateType _templateType;

        public Guid Id {
            get { return _id; }
            set {
                _id = value;
                NotifyChanged("Id");
            }
        }

        public string TemplateName {
            get { return _templateName; }
            set {
                _templateName = value;
                NotifyChanged("TemplateName");
            }
        }

        public GovernmentReportTemplateType TemplateType {
            get {
                return _templateType;
            }
            set {
                _templateType = value;
                NotifyChanged("TemplateType");
            }
        }

        public List<GovernmentReportTemplateType> TemplateTypeList {
            // Each read builds a new list from EnumSupport.GetEnumForBinding and keeps only each
            // entry's ItemType. Nothing is cached, so two reads return different list instances.
            get { return EnumSupport.GetEnumForBinding<GovernmentReportTemplateType>().Select(items => items.ItemType).ToList(); }
        }
    }
}
