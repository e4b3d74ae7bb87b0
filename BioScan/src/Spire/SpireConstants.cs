/*
 * Holds the fixed endpoint paths and request values for the remote API. SPIRE_BASE_URL joins HOST
 * and BASE_URL, and each endpoint URL adds one path segment to it.
 */
namespace BioScan.Spire
{
    class SpireConstants
    {
        /// <summary>
        /// Declared above HOST and BASE_URL, but C# resolves const values by dependency rather than
        /// by textual order, so this still joins both.
        /// </summary>
        public const string SPIRE_BASE_URL = HOST + BASE_URL;
        private const string HOST = "http://biometrics-api.example:8080";
        private const string BASE_URL = "/taldario-rest/rest/publicapi/";
        /// <summary>
        /// The open, close, verify and register URLs share this base, so changing HOST or BASE_URL
        /// moves all four.
        /// </summary>
        public const string OPEN_CONNECTION_URL = SPIRE_BASE_URL+"open";
        public const string CLOSE_CONNECTION_URL = SPIRE_BASE_URL+"close";
        public const string VERIFY_URL = SPIRE_BASE_URL+"verifyperson";
        public const string ENROLL_URL = SPIRE_BASE_URL+"registerMember";

        public const string CLIENT_REGISTRATION_ID = "<CLIENT_SECRET>";
        public const string CLIENT = "TALDARIOServer";

        public const int NIST_INDEX_VERIFY = 4;
        public const int SEQUENCE_INT = 0;

        public const string INTERNAL_CONTENT = null;
        public const string CONTENT_TYPE = "EXTERNAL_CLIENT";
        public const string SEQUENCE_STR = "0";
        public const string USER = "<CLIENT_SECRET>";
        public const string INTERNAL_TYPE = "C";
        public const string CENTER_ID = "";
        public const string FORMAT = "WSQ";
        public const string MEMBER_ID_PREFIX = "org:";
    }
}
