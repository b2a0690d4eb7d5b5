/*
 * VehicleListModel holds a list of VehicleModel items, and VehicleModel is a bindable vehicle
 * record whose setters store a value and then raise NotifyChanged with the property name. The
 * lookup id setters and the Make setter also pass an id to SendAlert. Its two commands send
 * EditItem or RemoveItem alerts carrying the vehicle's Id. The constructor builds the commands
 * first and then calls Initialization, which assigns defaults through the setters, so change
 * notifications already fire during construction.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Service.Contracts.BackOffice;
using CODE.Framework.Wpf.Layout;
using CODE.Framework.Wpf.Mvvm;

#pragma warning disable 1591

namespace FenlaRa.Client.BackOffice.Wpf.Models.Buy
{
    /// <summary>
    /// Container for a list of vehicles; it adds no behaviour beyond holding the list.
    /// </summary>
    public class VehicleListModel : ViewModelLite
    {
        public VehicleListModel()
        {
            // The list starts empty rather than null, so callers can enumerate or add to it
            // without a null check.
            VehicleModels = new List<VehicleModel>();

        }

        public List<VehicleModel> VehicleModels { get; set; }

    }

    public class VehicleModel : ViewModelLite
    {

        private string _body;
        private Guid? _bodyId;
        private string _color;
        private Guid? _colorId;
        private Guid _customerId;
        private Guid _id;
        private DateTime _lastUpdate;
        private string _make;
        private Guid? _makeId;
        private string _model;
        private Guid? _modelId;
        private string _plate;
        private string _state;
        private int _weight;
        private string _year;

        public VehicleModel()
        {
            // The lambda reads Id when the command runs, not when it is built, so the alert
            // carries whatever Id has been assigned since construction.
            EditItemCommand = new ViewActionLite(o => SendAlert(AlertType.EditItem, Id), null,
                                                 Helper.GetTextOptionsText(TextBindingName.EditItemToolTip));

            RemoveItemCommand = new ViewActionLite(o => SendAlert(AlertType.RemoveItem, Id), null,
                                                   Helper.GetTextOptionsText(TextBindingName.RemoveItemToolTip));


            // Runs after both commands exist; every default below goes through a setter and so
            // raises its own change notification.
            Initialization();
        }

        private void Initialization()
        {
            Year = string.Empty;
            Weight = 0;
            // The default state comes from YardOptions.YardState rather than a literal.
            State = YardOptions.YardState;
            Plate = string.Empty;
            // Setting the four lookup ids to null sends no alerts, because their setters only call
            // SendAlert for a non-null value.
            ModelId = null;
            MakeId = null;
            ColorId = null;
            BodyId = null;
        }

        public string Body
        {
            get { return _body; }
            set
            {
                _body = value;
                NotifyChanged("Body");
            }
        }

        public Guid? BodyId
        {
            get { return _bodyId; }
            set
            {
                _bodyId = value;
                NotifyChanged("BodyId");
                // Clearing BodyId to null only raises the change notification; an alert is sent
                // only when an actual id is assigned.
                if (_bodyId != null)
                {
                    SendAlert(AlertType.VehicleBodyIdChanged, _bodyId ?? Guid.Empty);
                }

            }
        }

        public string Color
        {
            get { return _color; }
            set
            {
                _color = value;
                NotifyChanged("Color");
            }
        }

        public Guid? ColorId
        {
            get { return _colorId; }
            set
            {
                _colorId = value;
                NotifyChanged("ColorId");
                // Same rule as BodyId: a null colour id notifies but sends no alert.
                if (_colorId != null)
                {

                    SendAlert(AlertType.VehicleColorIdChanged, _colorId ?? Guid.Empty);
                }
            }
        }

        public Guid CustomerId
        {
            get { return _customerId; }
            set
            {
                _customerId = value;
                NotifyChanged("CustomerId");
            }
        }


        public ViewActionLite EditItemCommand { get; set; }

        public Guid Id
        {
            get { return _id; }
            set
            {
                _id = value;
                NotifyChanged("Id");
            }
        }

        public DateTime LastUpdate
        {
            get { return _lastUpdate; }
            set
            {
                _lastUpdate = value;
                NotifyChanged("LastUpdate");
            }
        }

        public string Make
        {
            get { return _make; }
            set
            {
                _make = value;
                NotifyChanged("Make");
                // Unlike the id setters, this alert is sent on every assignment, including null,
                // and it passes ModelId, or Guid.Empty when no model id is set.
                SendAlert(AlertType.MakeChanged, ModelId ?? Guid.Empty);
            }
        }

        public Guid? MakeId
        {
            get { return _makeId; }
            set
            {
                _makeId = value;
                NotifyChanged("MakeId");
                // A null make id only notifies; a real id is also passed to SendAlert.
                if (_makeId != null)
                {
                    SendAlert(AlertType.VehicleMakeIdChanged, _makeId ?? Guid.Empty);
                }
            }
        }

        public string Model
        {
            get { return _model; }
            set
            {
                _model = value;
                NotifyChanged("Model");
            }
        }

        public Guid? ModelId
        {
            get { return _modelId; }
            set
            {
                _modelId = value;
                NotifyChanged("ModelId");
                // A null model id only notifies; a real id is also passed to SendAlert.
                if (_modelId != null)
                {
                    SendAlert(AlertType.VehicleModelIdChanged, _modelId ?? Guid.Empty);
                }
            }
        }

        public string Plate
        {
            get { return _plate; }
            set
            {
                _plate = value;
                NotifyChanged("Plate");
            }
        }

        public ViewActionLite RemoveItemCommand { get; set; }



        public string State
        {
            get { return _state; }
            set
            {
                _state = value;
                NotifyChanged("State");
            }
        }

        public int Weight
        {
            get { return _weight; }
            set
            {
                _weight = value;
                NotifyChanged("Weight");
            }
        }

        /// <summary>
        /// MaxLength is a data-annotation attribute only, and the setter stores a string of any
        /// length; the limit applies only where annotations are validated.
        /// </summary>
        [MaxLength(4)]
        public string Year
        {
            get { return _year; }
            set
            {
                _year = value;
                NotifyChanged("Year");
            }
        }
    }
}
