// Stand-in for ScannerUtility (the ID card scanner library, a device not served by any registry): a scanner that reports that no scanner is attached.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Media.Imaging;
using ScannerUtility.Models;

namespace ScannerUtility
{
    public class ScannerResponse
    {
        public bool Success { get; set; }
        public string FailureInformation { get; set; } = string.Empty;
    }

    public class ScannerInitializationRequest
    {
    }

    public class ScannerInitializationResponse : ScannerResponse
    {
        public bool CanCalibrate { get; set; }
    }

    public class GetIdentifierInformationRequest
    {
        public bool AutoDetect { get; set; }
        public int StateId { get; set; }
        public int RegionId { get; set; }
        public string AutoState { get; set; }
    }

    public class GetIdentifierInformationResponse : ScannerResponse
    {
        public IdentifierInformation ReaderInformation { get; set; } = new IdentifierInformation();
    }

    public class GetOcrCountryListRequest
    {
        public string RegionId { get; set; }
    }

    public class GetOcrCountryListResponse : ScannerResponse
    {
        public List<string> CountryList { get; set; } = new List<string>();
    }

    public class GetOcrStateListRequest
    {
        public string CountryId { get; set; }
    }

    public class GetOcrStateListResponse : ScannerResponse
    {
        public List<string> StateList { get; set; } = new List<string>();
    }

    public class ScannerCalibrationRequest
    {
    }

    public class ScannerCalibrationResponse : ScannerResponse
    {
    }

    public class Scanner
    {
        private const string NoScanner = "No ID scanner is attached to this computer.";

        public Scanner(ScannerInitializationRequest request)
        {
            Initialized = new ScannerInitializationResponse { FailureInformation = NoScanner };
        }

        public ScannerInitializationResponse Initialized { get; }
        public bool CanCleanScanner { get; }
        public bool CancelRequest { get; set; }

        public Task<GetIdentifierInformationResponse> GetIdentifierInformation(GetIdentifierInformationRequest request)
        {
            return Task.FromResult(new GetIdentifierInformationResponse { FailureInformation = NoScanner });
        }

        public GetOcrCountryListResponse GetOcrCountryList(GetOcrCountryListRequest request)
        {
            return new GetOcrCountryListResponse { FailureInformation = NoScanner };
        }

        public GetOcrStateListResponse GetOcrStateList(GetOcrStateListRequest request)
        {
            return new GetOcrStateListResponse { FailureInformation = NoScanner };
        }

        public ScannerCalibrationResponse ScannerCalibration(ScannerCalibrationRequest request)
        {
            return new ScannerCalibrationResponse { FailureInformation = NoScanner };
        }

        public void CleanScanner()
        {
        }
    }
}

namespace ScannerUtility.Models
{
    public class IdentifierInformation
    {
        public Guid CustomerId { get; set; }
        public string CustomerNumber { get; set; }
        public string FirstName { get; set; }
        public string MiddleName { get; set; }
        public string LastName { get; set; }
        public string NameSuffix { get; set; }
        public string Address { get; set; }
        public string City { get; set; }
        public string County { get; set; }
        public string State { get; set; }
        public string Zip { get; set; }
        public string IdNumber { get; set; }
        public string ExpirationDate { get; set; }
        public string DateOfBirth { get; set; }
        public string Height { get; set; }
        public string Weight { get; set; }
        public string HairColor { get; set; }
        public string EyeColor { get; set; }
        public string Sex { get; set; }
        public string ImageFull { get; set; }
        public string ImageFace { get; set; }
        public string ImageSignature { get; set; }
        public BitmapImage ImageFullBitmap { get; set; }
        public BitmapImage ImageFaceBitmap { get; set; }
    }
}
