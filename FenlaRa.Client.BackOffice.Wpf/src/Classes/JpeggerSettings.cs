using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.JpeggerSettings;

namespace FenlaRa.Client.BackOffice.Wpf.Classes
{
    /// <summary>
    /// Jpegger set-up read once from the business service.
    /// </summary>
    public class JpeggerSettings
    {
        private static readonly JpeggerSettings _instance = new JpeggerSettings();
        private bool? _isYardIdUsed;

        public static JpeggerSettings Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// Whether Jpegger stores a yard id with its rows; a failed read counts as no and is asked
        /// again next time.
        /// </summary>
        public bool GetIsYardIdUsed()
        {
            if (_isYardIdUsed.HasValue) return _isYardIdUsed.Value;
            var request = new GetIsJpeggerYardIdUsedRequest();
            var response = new ServiceHelper().Call(service => service.GetIsJpeggerYardIdUsed(request)) as GetIsJpeggerYardIdUsedResponse;
            if (response == null || !response.Success) return false;
            _isYardIdUsed = response.Value;
            return response.Value;
        }
    }
}
