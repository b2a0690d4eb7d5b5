/*
 * Translates the integer status codes returned by the SGFingerPrintManager calls in
 * HamsterFingerPrintReader into readable messages. The codes are an enum whose explicit values are
 * the raw integers, and a static dictionary pairs each member with a message. GetErrorString casts
 * the raw integer to the enum and looks it up, so callers pass whatever int a device call returned
 * and log the text it gives back.
 */
using System.Collections.Generic;

namespace FenlaRa.Devices
{
    internal static class ErrorConsts
    {
        /// <summary>
        /// The values fall in three gapped groups (0 to 7, 51 to 60, 101 to 109). Callers compare
        /// device return values against these members cast to int, so a new member needs the exact
        /// integer the device returns, not the next free number.
        /// </summary>
        public enum ErrorEnumeration
        {
            ERROR_NONE = 0,
            ERROR_CREATION_FAILED = 1,
            ERROR_FUNCTION_FAILED = 2,
            ERROR_INVALID_PARAM = 3,
            ERROR_NOT_USED = 4,
            ERROR_LOAD_DRIVER_MODULE = 5,
            ERROR_LOAD_EXTRACTION_MODULE = 6,
            ERROR_LOAD_MATCHING_MODULE = 7,
            ERROR_SYSLOAD_FAILED = 51,
            ERROR_INITIALIZE_FAILED = 52,
            ERROR_LINE_DROPPED = 53,
            ERROR_TIME_OUT = 54,
            ERROR_DEVICE_NOT_FOUND = 55,
            ERROR_DLLLOAD_FAILED = 56,
            ERROR_WRONG_IMAGE = 57,
            ERROR_LACK_OF_BANDWIDTH = 58,
            ERROR_DEV_ALREADY_OPEN = 59,
            ERROR_GETSN_FAILED = 60,
            ERROR_UNLOCK_FAIL = 101,
            ERROR_DLL_LOCKED = 102,
            ERROR_REGIST_FAIL = 103,
            ERROR_VERIFY_FAIL = 104,
            ERROR_IMAGE_LOCKED = 105,
            ERROR_EXTRACT_FAIL = 106,
            ERROR_VERIFY_FAKE = 107,
            ERROR_NO_SEARCH_DATA = 108,
            ERROR_NOT_GOOD_IMAGE = 109
        };

        /// <summary>
        /// Holds one message for each of the 27 enum members. Codes 5 and 56 share the same text,
        /// so the message alone does not tell which of them failed. A member added to the enum
        /// without an entry here falls through to the generic message in GetErrorString.
        /// </summary>
        public static Dictionary<ErrorEnumeration, string> ErrorDictionary = new Dictionary<ErrorEnumeration, string>
        {
            { ErrorEnumeration.ERROR_NONE, "Function was successful." },
            { ErrorEnumeration.ERROR_CREATION_FAILED, "Failed to create SGFPM instance." },
            { ErrorEnumeration.ERROR_FUNCTION_FAILED, "Function failed. (Various reasons)" },
            { ErrorEnumeration.ERROR_INVALID_PARAM, "Invalid parameter." },
            { ErrorEnumeration.ERROR_NOT_USED, "Function is not used or not supported." },
            { ErrorEnumeration.ERROR_LOAD_DRIVER_MODULE, "Cannot load device driver. Please ensure all drivers are installed." },
            { ErrorEnumeration.ERROR_LOAD_EXTRACTION_MODULE, "Cannot load Extraction module. Please ensure the device is plugged in." },
            { ErrorEnumeration.ERROR_LOAD_MATCHING_MODULE, "Cannot load matching module."},
            { ErrorEnumeration.ERROR_SYSLOAD_FAILED, "Failed to load driver sys file."},
            { ErrorEnumeration.ERROR_INITIALIZE_FAILED, "Failed to initialize device."},
            { ErrorEnumeration.ERROR_LINE_DROPPED, "Image data loss occured during capturing."},
            { ErrorEnumeration.ERROR_TIME_OUT, "Timeout occurred during capturing."},
            { ErrorEnumeration.ERROR_DEVICE_NOT_FOUND, "Cannot find the device. Please ensure the device is plugged in."},
            { ErrorEnumeration.ERROR_DLLLOAD_FAILED, "Cannot load device driver. Please ensure all drivers are installed."},
            { ErrorEnumeration.ERROR_WRONG_IMAGE, "Wrong image - not recognized as a fingerprint image. Please try again."},
            { ErrorEnumeration.ERROR_LACK_OF_BANDWIDTH, "Not enough USB bandwidth to complete the operation."},
            { ErrorEnumeration.ERROR_DEV_ALREADY_OPEN, "Device Exclusive Access Error. Cannot open the device exclusively."},
            { ErrorEnumeration.ERROR_GETSN_FAILED, "Failed to get Device Serial Number."},
            { ErrorEnumeration.ERROR_UNLOCK_FAIL, "Failed to unlock DLL."},
            { ErrorEnumeration.ERROR_DLL_LOCKED, "Extraction or Matching DLL is locked."},
            { ErrorEnumeration.ERROR_REGIST_FAIL, "Not matched for registration."},
            { ErrorEnumeration.ERROR_VERIFY_FAIL, "Not matched for verification."},
            { ErrorEnumeration.ERROR_IMAGE_LOCKED, "Image data is locked."},
            { ErrorEnumeration.ERROR_EXTRACT_FAIL, "Extraction failed."},
            { ErrorEnumeration.ERROR_VERIFY_FAKE, "False data."},
            { ErrorEnumeration.ERROR_NO_SEARCH_DATA, "No search data. (Used in identification mode)"},
            { ErrorEnumeration.ERROR_NOT_GOOD_IMAGE, "Image quality too poor to extract minutiae."}
        };

        /// <summary>
        /// Example: 54 gives "Timeout occurred during capturing.", while 200 is not a member, so
        /// the lookup misses and the result is "An error occurred while processing: 200". Casting
        /// an undefined int to an enum does not throw in C#, so any int is accepted.
        /// </summary>
        public static string GetErrorString(int error)
        {
            var errorString = string.Empty;
            // On a miss TryGetValue sets errorString to null, overwriting the initial empty
            // string; the null check below is what sends that case to the fallback message.
            ErrorDictionary.TryGetValue((ErrorEnumeration)error, out errorString);

            if (!string.IsNullOrEmpty(errorString))
                return errorString;

            return string.Format("An error occurred while processing: {0}", error);
        }
    }
}
