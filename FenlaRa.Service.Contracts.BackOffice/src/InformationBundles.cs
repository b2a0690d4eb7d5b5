using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
	/// <summary>
	/// Represents a complete bundle of service agreement report's information
	/// </summary>
	[DataContract]
	public class ServiceAgreementReportInformation
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public ServiceAgreementReportInformation()
		{
			// The serializer does not run this constructor when it reads an instance off the wire,
			// so these defaults apply only to objects built in code. A received object holds
			// exactly what the sender wrote.
			TitleDisplay = string.Empty;
			// BeginDate is set from DateHelper.Now() at the moment of construction. Each new
			// instance therefore carries a different time unless a caller overwrites it.
			BeginDate = DateHelper.Now();
			// The non-nullable ids start at Guid.Empty because a Guid cannot be null.
			AgreementId = Guid.Empty;
			AgreementNumber =  0;
			CustomerName = string.Empty;
			AddressType = string.Empty;
			Address1 = string.Empty;
			City = string.Empty;
			State = string.Empty;
			Zip = string.Empty;
			CityStateZip = string.Empty;
			CustomerNumber = string.Empty;
			ContainerType = string.Empty;
			ContainerNumber = string.Empty;
			Commodity = string.Empty;
			// The swap and work order fields start as null rather than as a placeholder date or
			// number, so a report can tell "none yet" apart from a real value.
			LastSwap = null;
			DaysSinceLastSwap = null;
			// WorkOrderNumber is a string here and starts as null. Its sibling text fields start
			// as string.Empty, so consumers must handle both null and empty text.
			WorkOrderNumber = null;
			WorkOrderDate = null;
			WorkOrderCommodity = string.Empty;
			TaskType = string.Empty;
			WorkOrderStatus = string.Empty;
			YardId = Guid.Empty;
			// Status is not assigned in this constructor, so a locally built instance leaves it at
			// the int default of zero.
			YardName = string.Empty;
		}
		#region Public properties
		/// <summary>
		/// Gets or sets the TitleDisplay property
		/// </summary>
		[DataMember(IsRequired=true)]
		public string TitleDisplay
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the AgreementId property
		/// </summary>
		[DataMember(IsRequired=true)]
		public Guid AgreementId
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the AgreementNumber property
		/// </summary>
		[DataMember(IsRequired=true)]
		public long AgreementNumber
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the CustomerName property
		/// </summary>
		[DataMember(IsRequired=true)]
		public string CustomerName
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the AddressType property
		/// </summary>
		[DataMember(IsRequired=true)]
		public string AddressType
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the Address1 property
		/// </summary>
		[DataMember(IsRequired=true)]
		public string Address1
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the CityStateZip property
		/// </summary>
		[DataMember(IsRequired=true)]
		public string CityStateZip
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the CustomerNumber property
		/// </summary>
		[DataMember(IsRequired=true)]
		public string CustomerNumber
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the ContainerType property
		/// </summary>
		[DataMember(IsRequired=true)]
		public string ContainerType
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the ContainerNumber property
		/// </summary>
		[DataMember(IsRequired=true)]
		public string ContainerNumber
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the Commodity property
		/// </summary>
		[DataMember(IsRequired=true)]
		public string Commodity
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the LastSwap property
		/// </summary>
		[DataMember(IsRequired=true)]
		public DateTime? LastSwap
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the DaysSinceLastSwap property
		/// </summary>
		[DataMember(IsRequired=true)]
		public int? DaysSinceLastSwap
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the WorkOrderNumber property
		/// </summary>
		[DataMember(IsRequired=true)]
		public string WorkOrderNumber
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the WorkOrderDate property
		/// </summary>
		[DataMember(IsRequired=true)]
		public DateTime? WorkOrderDate
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the WorkOrderCommodity property
		/// </summary>
		[DataMember(IsRequired=true)]
		public string WorkOrderCommodity
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the TaskType property
		/// </summary>
		[DataMember(IsRequired=true)]
		public string TaskType
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the WorkOrderStatus property
		/// </summary>
		[DataMember(IsRequired=true)]
		public string WorkOrderStatus
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the Status property
		/// </summary>
		[DataMember(IsRequired=true)]
		public int Status
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the City property
		/// </summary>
		[DataMember(IsRequired=true)]
		public string City
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the State property
		/// </summary>
		[DataMember(IsRequired=true)]
		public string State
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the Zip property
		/// </summary>
		[DataMember(IsRequired=true)]
		public string Zip
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the BeginDate property
		/// </summary>
		[DataMember(IsRequired=true)]
		public DateTime BeginDate
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the YardId property
		/// </summary>
		[DataMember(IsRequired=true)]
		public Guid YardId
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the YardName property
		/// </summary>
		[DataMember(IsRequired=true)]
		public string YardName
		{
			get;
			set;
		}
		#endregion Public properties
	}
	/// <summary>
	/// Represents a complete bundle of service agreement form's information
	/// </summary>
	public class ServiceAgreementFormInformation
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public ServiceAgreementFormInformation()
		{
			// BeginDate and EndDate each take their own DateHelper.Now() call, so a fresh instance
			// starts with the two dates equal or nearly equal, never forming a meaningful range
			// until set.
			BeginDate = DateHelper.Now();
			EndDate = DateHelper.Now();
			AgreementId = Guid.Empty;
			AgreementNumber =  0;
			CustomerName = string.Empty;
			AddressType = string.Empty;
			Address1 = string.Empty;
			City = string.Empty;
			State = string.Empty;
			Zip = string.Empty;
			CustomerNumber = string.Empty;
			ContainerType = string.Empty;
			ContainerNumber = string.Empty;
			Commodity = string.Empty;
			LastSwap = null;
			DaysSinceLastSwap = null;
			// WorkOrderNumber starts null while the other text fields start empty. It shares the
			// null-versus-empty handling of the report bundle.
			WorkOrderNumber = null;
			WorkOrderDate = null;
			WorkOrderCommodity = string.Empty;
			TaskType = string.Empty;
			WorkOrderStatus = string.Empty;
			YardId = Guid.Empty;
			YardName = string.Empty;
			YardAddress1 = string.Empty;
			YardCity = string.Empty;
			YardState = string.Empty;
			YardZip = string.Empty;
			Phone = string.Empty;
			Fax = string.Empty;
			Notes = string.Empty;
			// The fees are decimal and start at zero. A printed form would show zero, not blank,
			// for an agreement whose fees were never filled.
			HaulingFee =  0;
			RentalFee =  0;
			// TripNumber is nullable here, so a form may have no trip, whereas
			// PrintTripInformation always carries a non-nullable trip number.
			TripNumber = null;
		}
		#region Public properties
		/// <summary>
		/// Gets or sets the AgreementId property
		/// </summary>
		[DataMember(IsRequired=true)]
		public Guid AgreementId
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the AgreementNumber property
		/// </summary>
		[DataMember(IsRequired=true)]
		public long AgreementNumber
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the CustomerName property
		/// </summary>
		[DataMember(IsRequired=true)]
		public string CustomerName
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the AddressType property
		/// </summary>
		[DataMember(IsRequired=true)]
		public string AddressType
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the Address1 property
		/// </summary>
		[DataMember(IsRequired=true)]
		public string Address1
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the CustomerNumber property
		/// </summary>
		[DataMember(IsRequired=true)]
		public string CustomerNumber
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the ContainerType property
		/// </summary>
		[DataMember(IsRequired=true)]
		public string ContainerType
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the ContainerNumber property
		/// </summary>
		[DataMember(IsRequired=true)]
		public string ContainerNumber
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the Commodity property
		/// </summary>
		[DataMember(IsRequired=true)]
		public string Commodity
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the LastSwap property
		/// </summary>
		[DataMember(IsRequired=true)]
		public DateTime? LastSwap
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the DaysSinceLastSwap property
		/// </summary>
		[DataMember(IsRequired=true)]
		public int? DaysSinceLastSwap
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the WorkOrderNumber property
		/// </summary>
		[DataMember(IsRequired=true)]
		public string WorkOrderNumber
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the WorkOrderDate property
		/// </summary>
		[DataMember(IsRequired=true)]
		public DateTime? WorkOrderDate
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the WorkOrderCommodity property
		/// </summary>
		[DataMember(IsRequired=true)]
		public string WorkOrderCommodity
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the TaskType property
		/// </summary>
		[DataMember(IsRequired=true)]
		public string TaskType
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the WorkOrderStatus property
		/// </summary>
		[DataMember(IsRequired=true)]
		public string WorkOrderStatus
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the Status property
		/// </summary>
		[DataMember(IsRequired=true)]
		public int Status
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the City property
		/// </summary>
		[DataMember(IsRequired=true)]
		public string City
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the State property
		/// </summary>
		[DataMember(IsRequired=true)]
		public string State
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the Zip property
		/// </summary>
		[DataMember(IsRequired=true)]
		public string Zip
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the BeginDate property
		/// </summary>
		[DataMember(IsRequired=true)]
		public DateTime BeginDate
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the EndDate property
		/// </summary>
		[DataMember(IsRequired=true)]
		public DateTime EndDate
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the YardId property
		/// </summary>
		[DataMember(IsRequired=true)]
		public Guid YardId
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the YardName property
		/// </summary>
		[DataMember(IsRequired=true)]
		public string YardName
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the YardAddress1 property
		/// </summary>
		[DataMember(IsRequired=true)]
		public string YardAddress1
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the YardCity property
		/// </summary>
		[DataMember(IsRequired=true)]
		public string YardCity
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the YardState property
		/// </summary>
		[DataMember(IsRequired=true)]
		public string YardState
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the YardZip property
		/// </summary>
		[DataMember(IsRequired=true)]
		public string YardZip
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the Fax property
		/// </summary>
		[DataMember(IsRequired=true)]
		public string Fax
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the Phone property
		/// </summary>
		[DataMember(IsRequired=true)]
		public string Phone
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the Notes property
		/// </summary>
		[DataMember(IsRequired=true)]
		public string Notes
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the HaulingFee property
		/// </summary>
		[DataMember(IsRequired=true)]
		public decimal HaulingFee
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the RentalFee property
		/// </summary>
		[DataMember(IsRequired=true)]
		public decimal RentalFee
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the TripNumber property
		/// </summary>
		[DataMember(IsRequired=true)]
		public long? TripNumber
		{
			get;
			set;
		}
		#endregion Public properties
	}
	/// <summary>
	/// Represents a complete bundle of print trip's information
	/// </summary>
	public class PrintTripInformation
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public PrintTripInformation()
		{
			TripId = Guid.Empty;
			// TripNumber and WorkOrderNumber start at zero, because long cannot be null. Zero is
			// the only "unset" marker these fields have.
			TripNumber =  0;
			WorkOrderId = Guid.Empty;
			SourceYardId = Guid.Empty;
			YardName = string.Empty;
			YardAddress1 = string.Empty;
			YardCity = string.Empty;
			YardState = string.Empty;
			YardZip = string.Empty;
			Phone = string.Empty;
			TaskId = Guid.Empty;
			TaskType = string.Empty;
			// The container, truck, driver and trip date fields start as null, and ContainerType
			// is null here rather than string.Empty. Printing code must expect null for trips
			// without a container.
			ContainerId = null;
			ContainerType = null;
			ContainerNumber = null;
			TruckNumber = null;
			Driver = null;
			TripDate = null;
			// WorkOrderNumber is a long in this bundle, while WorkOrderReportInformation keeps it
			// as a string. UserWorkOrderNumber is a separate text field and is left null by this
			// constructor.
			WorkOrderNumber = 0;
			// DateCreated and WorkOrderDate come from two separate DateHelper.Now() calls. They
			// may differ slightly on a freshly built instance.
			DateCreated = DateHelper.Now();
			WorkOrderDate = DateHelper.Now();
			// StartTime and EndTime start null. Nothing in this class orders them or checks that
			// EndTime follows StartTime.
			StartTime = null;
			EndTime = null;
			// Sequence starts at 1, not 0, so a single-leg trip built with defaults already reads
			// as the first leg.
			Sequence = 1;
			FromLocation = string.Empty;
			ToLocation = string.Empty;
			Commodity = null;
			// Status and TruckType are not assigned here and stay null on a locally built
			// instance.
			Directions = string.Empty;
		}
		#region Public properties
		/// <summary>
		/// Gets or sets the TripId property
		/// </summary>
		[DataMember(IsRequired=true)]
		public Guid TripId
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the WorkOrderId property
		/// </summary>
		[DataMember(IsRequired=true)]
		public Guid WorkOrderId
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the SourceYardId property
		/// </summary>
		[DataMember(IsRequired=true)]
		public Guid SourceYardId
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the YardName property
		/// </summary>
		[DataMember(IsRequired=true)]
		public string YardName
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the TripNumber property
		/// </summary>
		[DataMember(IsRequired=true)]
		public long TripNumber
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the ContainerId property
		/// </summary>
		[DataMember(IsRequired=true)]
		public Guid? ContainerId
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the ContainerType property
		/// </summary>
		[DataMember(IsRequired=true)]
		public string ContainerType
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the ContainerNumber property
		/// </summary>
		[DataMember(IsRequired=true)]
		public long? ContainerNumber
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the TruckNumber property
		/// </summary>
		[DataMember(IsRequired=true)]
		public string TruckNumber
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the WorkOrderNumber property
		/// </summary>
		[DataMember(IsRequired=true)]
		public long WorkOrderNumber
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the UserWorkOrderNumber property
		/// </summary>
		[DataMember(IsRequired=true)]
		public string UserWorkOrderNumber
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the DateCreated property
		/// </summary>
		[DataMember(IsRequired=true)]
		public DateTime DateCreated
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the TripDate property
		/// </summary>
		[DataMember(IsRequired=true)]
		public DateTime? TripDate
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the WorkOrderDate property
		/// </summary>
		[DataMember(IsRequired=true)]
		public DateTime WorkOrderDate
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the TaskId property
		/// </summary>
		[DataMember(IsRequired=true)]
		public Guid TaskId
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the TaskType property
		/// </summary>
		[DataMember(IsRequired=true)]
		public string TaskType
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the YardAddress1 property
		/// </summary>
		[DataMember(IsRequired=true)]
		public string YardAddress1
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the YardCity property
		/// </summary>
		[DataMember(IsRequired=true)]
		public string YardCity
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the YardState property
		/// </summary>
		[DataMember(IsRequired=true)]
		public string YardState
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the YardZip property
		/// </summary>
		[DataMember(IsRequired=true)]
		public string YardZip
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the Phone property
		/// </summary>
		[DataMember(IsRequired=true)]
		public string Phone
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the Driver property
		/// </summary>
		[DataMember(IsRequired=true)]
		public string Driver
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the Status property
		/// </summary>
		[DataMember(IsRequired=true)]
		public string Status
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the TruckType property
		/// </summary>
		[DataMember(IsRequired=true)]
		public string TruckType
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the Commodity property
		/// </summary>
		[DataMember(IsRequired=true)]
		public string Commodity
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the StartTime property
		/// </summary>
		[DataMember(IsRequired=true)]
		public DateTime? StartTime
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the EndTime property
		/// </summary>
		[DataMember(IsRequired=true)]
		public DateTime? EndTime
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the FromLocation property
		/// </summary>
		[DataMember(IsRequired=true)]
		public string FromLocation
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the ToLocation property
		/// </summary>
		[DataMember(IsRequired=true)]
		public string ToLocation
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the Sequence property
		/// </summary>
		[DataMember(IsRequired=true)]
		public int Sequence
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the Directions property
		/// </summary>
		[DataMember(IsRequired=true)]
		public string Directions
		{
			get;
			set;
		}
		#endregion Public properties
	}
	/// <summary>
	/// Represents a complete bundle of truck list report's information
	/// </summary>
	[DataContract]
	public class TruckListReportInformation
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public TruckListReportInformation()
		{
			TitleDisplay = string.Empty;
			// Id, TruckTypeId and GroupId default to Guid.Empty. The two Udlv ids are nullable and
			// default to null, so only they can express "not set" directly.
			Id = Guid.Empty;
			TruckTypeId = Guid.Empty;
			FuelTypeUdlvId = null;
			TruckStatusUdlvId = null;
			TruckType = string.Empty;
			FuelType = string.Empty;
			Status = string.Empty;
			// CurrentMileage is a long starting at zero. The last and next service mileages are
			// nullable longs, so a truck with no service history keeps them null rather than zero.
			CurrentMileage =  0;
			GroupId = Guid.Empty;
			GroupName = string.Empty;
			GroupedBy = string.Empty;
			TruckNumber = string.Empty;
			Description = string.Empty;
			Vin = string.Empty;
			// InServiceDate is non-nullable and starts at the construction time from
			// DateHelper.Now(). The service and tag dates below are nullable and start null.
			InServiceDate = DateHelper.Now();
			TagNumber = string.Empty;
			RfidNumber = string.Empty;
			LastServiceDate = null;
			NextServiceDate = null;
			LastServiceMileage = null;
			NextServiceMileage = null;
			TagExpiration = null;
			TagRenewalDate = null;
			// OrderByString and OrderByDate are not assigned here and stay null on a locally built
			// instance.
			Yard = string.Empty;
		}
		#region Public properties
		/// <summary>
		/// Gets or sets the TitleDisplay property
		/// </summary>
		[DataMember(IsRequired=true)]
		public string TitleDisplay
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the Id property
		/// </summary>
		[DataMember(IsRequired=true)]
		public Guid Id
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the TruckTypeId property
		/// </summary>
		[DataMember(IsRequired=true)]
		public Guid TruckTypeId
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the FuelTypeUdlvId property
		/// </summary>
		[DataMember(IsRequired=true)]
		public Guid? FuelTypeUdlvId
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the TruckStatusUdlvId property
		/// </summary>
		[DataMember(IsRequired=true)]
		public Guid? TruckStatusUdlvId
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the TruckNumber property
		/// </summary>
		[DataMember(IsRequired=true)]
		public string TruckNumber
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the Description property
		/// </summary>
		[DataMember(IsRequired=true)]
		public string Description
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the Vin property
		/// </summary>
		[DataMember(IsRequired=true)]
		public string Vin
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the InServiceDate property
		/// </summary>
		[DataMember(IsRequired=true)]
		public DateTime InServiceDate
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the TagNumber property
		/// </summary>
		[DataMember(IsRequired=true)]
		public string TagNumber
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the RfidNumber property
		/// </summary>
		[DataMember(IsRequired=true)]
		public string RfidNumber
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the LastServiceDate property
		/// </summary>
		[DataMember(IsRequired=true)]
		public DateTime? LastServiceDate
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the NextServiceDate property
		/// </summary>
		[DataMember(IsRequired=true)]
		public DateTime? NextServiceDate
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the LastServiceMileage property
		/// </summary>
		[DataMember(IsRequired=true)]
		public long? LastServiceMileage
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the NextServiceMileage property
		/// </summary>
		[DataMember(IsRequired=true)]
		public long? NextServiceMileage
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the TagExpiration property
		/// </summary>
		[DataMember(IsRequired=true)]
		public DateTime? TagExpiration
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the TagRenewalDate property
		/// </summary>
		[DataMember(IsRequired=true)]
		public DateTime? TagRenewalDate
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the Yard property
		/// </summary>
		[DataMember(IsRequired=true)]
		public string Yard
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the TruckType property
		/// </summary>
		[DataMember(IsRequired=true)]
		public string TruckType
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the FuelType property
		/// </summary>
		[DataMember(IsRequired=true)]
		public string FuelType
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the Status property
		/// </summary>
		[DataMember(IsRequired=true)]
		public string Status
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the CurrentMileage property
		/// </summary>
		[DataMember(IsRequired=true)]
		public long CurrentMileage
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the GroupId property
		/// </summary>
		[DataMember(IsRequired=true)]
		public Guid GroupId
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the GroupName property
		/// </summary>
		[DataMember(IsRequired=true)]
		public string GroupName
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the GroupedBy property
		/// </summary>
		[DataMember(IsRequired=true)]
		public string GroupedBy
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the OrderByString property
		/// </summary>
		[DataMember(IsRequired=true)]
		public string OrderByString
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the OrderByDate property
		/// </summary>
		[DataMember(IsRequired=true)]
		public DateTime? OrderByDate
		{
			get;
			set;
		}
		#endregion Public properties
	}
	/// <summary>
	/// Represents a complete bundle of work order sheet report's information
	/// </summary>
	public class WorkOrderReportInformation
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public WorkOrderReportInformation()
		{
			TitleDisplay = string.Empty;
			WorkOrderId = Guid.Empty;
			SourceYardId = Guid.Empty;
			YardName = string.Empty;
			CustomerId = Guid.Empty;
			Customer = string.Empty;
			CustomerNumber = string.Empty;
			CustomerLocation = string.Empty;
			Address1 = string.Empty;
			City = string.Empty;
			State = string.Empty;
			Zip = string.Empty;
			// CustomerAddress is a separate field from Address1, City, State and Zip, and it is
			// not built from them here.
			CustomerAddress = string.Empty;
			// Trip, container, truck, commodity and agreement start as null, so a work order sheet
			// can be created before any of them is assigned.
			TripNumber = null;
			ContainerType = null;
			ContainerNumber = null;
			TruckType = null;
			TruckNumber = null;
			Commodity = null;
			Agreement = null;
			WorkOrderNumber = string.Empty;
			// DateCreated and WorkOrderDate come from two separate DateHelper.Now() calls.
			DateCreated = DateHelper.Now();
			Status = string.Empty;
			Driver = string.Empty;
			WorkOrderDate = DateHelper.Now();
			Priority = string.Empty;
			TaskType = string.Empty;
			// The call, request and pickup dates are nullable and start null. Nothing here
			// enforces any order between them.
			DateCalled = null;
			DateRequested = null;
			DatePickedUp = null;
			Initials = string.Empty;
			Company = string.Empty;
			NameOfPersonCalling = string.Empty;
			Location = string.Empty;
			// LocationId is nullable and starts null, while CustomerId and SourceYardId start at
			// Guid.Empty. Only LocationId can say "no location" without a sentinel.
			LocationId = null;
			// WorkOrderStatus is not assigned here and stays at the int default of zero. It sits
			// beside the string Status, and the two are not kept in step by this class.
			Instructions = string.Empty;
		}
		#region Public properties
		/// <summary>
		/// Gets or sets the WorkOrderId property
		/// </summary>
		[DataMember(IsRequired=true)]
		public Guid WorkOrderId
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the SourceYardId property
		/// </summary>
		[DataMember(IsRequired=true)]
		public Guid SourceYardId
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the YardName property
		/// </summary>
		[DataMember(IsRequired=true)]
		public string YardName
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the CustomerId property
		/// </summary>
		[DataMember(IsRequired=true)]
		public Guid CustomerId
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the Customer property
		/// </summary>
		[DataMember(IsRequired=true)]
		public string Customer
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the CustomerNumber property
		/// </summary>
		[DataMember(IsRequired=true)]
		public string CustomerNumber
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the CustomerLocation property
		/// </summary>
		[DataMember(IsRequired=true)]
		public string CustomerLocation
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the CustomerAddress property
		/// </summary>
		[DataMember(IsRequired=true)]
		public string CustomerAddress
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the TripNumber property
		/// </summary>
		[DataMember(IsRequired=true)]
		public long? TripNumber
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the ContainerType property
		/// </summary>
		[DataMember(IsRequired=true)]
		public string ContainerType
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the ContainerNumber property
		/// </summary>
		[DataMember(IsRequired=true)]
		public long? ContainerNumber
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the TruckType property
		/// </summary>
		[DataMember(IsRequired=true)]
		public string TruckType
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the TruckNumber property
		/// </summary>
		[DataMember(IsRequired=true)]
		public string TruckNumber
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the Commodity property
		/// </summary>
		[DataMember(IsRequired=true)]
		public string Commodity
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the Agreement property
		/// </summary>
		[DataMember(IsRequired=true)]
		public long? Agreement
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the WorkOrderNumber property
		/// </summary>
		[DataMember(IsRequired=true)]
		public string WorkOrderNumber
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the DateCreated property
		/// </summary>
		[DataMember(IsRequired=true)]
		public DateTime DateCreated
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the Status property
		/// </summary>
		[DataMember(IsRequired=true)]
		public string Status
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the WorkOrderStatus property
		/// </summary>
		[DataMember(IsRequired=true)]
		public int WorkOrderStatus
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the Driver property
		/// </summary>
		[DataMember(IsRequired=true)]
		public string Driver
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the WorkOrderDate property
		/// </summary>
		[DataMember(IsRequired=true)]
		public DateTime WorkOrderDate
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the Priority property
		/// </summary>
		[DataMember(IsRequired=true)]
		public string Priority
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the TaskType property
		/// </summary>
		[DataMember(IsRequired=true)]
		public string TaskType
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the Address1 property
		/// </summary>
		[DataMember(IsRequired=true)]
		public string Address1
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the City property
		/// </summary>
		[DataMember(IsRequired=true)]
		public string City
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the State property
		/// </summary>
		[DataMember(IsRequired=true)]
		public string State
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the Zip property
		/// </summary>
		[DataMember(IsRequired=true)]
		public string Zip
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the TitleDisplay property
		/// </summary>
		[DataMember(IsRequired=true)]
		public string TitleDisplay
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the Initials property
		/// </summary>
		[DataMember(IsRequired=true)]
		public string Initials
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the Company property
		/// </summary>
		[DataMember(IsRequired=true)]
		public string Company
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the NameOfPersonCalling property
		/// </summary>
		[DataMember(IsRequired=true)]
		public string NameOfPersonCalling
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the Location property
		/// </summary>
		[DataMember(IsRequired=true)]
		public string Location
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the LocationId property
		/// </summary>
		[DataMember(IsRequired=true)]
		public Guid? LocationId
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the Instructions property
		/// </summary>
		[DataMember(IsRequired=true)]
		public string Instructions
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the DateCalled property
		/// </summary>
		[DataMember(IsRequired=true)]
		public DateTime? DateCalled
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the DateRequested property
		/// </summary>
		[DataMember(IsRequired=true)]
		public DateTime? DateRequested
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the DatePickedUp property
		/// </summary>
		[DataMember(IsRequired=true)]
		public DateTime? DatePickedUp
		{
			get;
			set;
		}
		#endregion Public properties
	}
}
