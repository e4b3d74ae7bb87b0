/*
 * Shared constants for the BioScan service: endpoint addresses, finger codes, template formats and
 * sizes, the listening port, and enums that name the commands and arguments the service works
 * with.
 */
namespace BioScan
{
    class MainConstants
    {
        public const string MATCHER_URL = "https://biometrics.example:3037/matcher";
        public const string API_URL = "https://biometrics.example:3037/api";

        public const string WSQ_FILE = "file.wsq";
        /// <summary>
        /// Ten two-letter finger codes, five starting with l and five with r; EnrollDataArgs and
        /// VerifyCommandArgs repeat the same codes as enum members, so the string and enum forms
        /// match.
        /// </summary>
        public const string FT_LT = "lt";
        public const string FT_LI = "li";
        public const string FT_LM = "lm";
        public const string FT_LR = "lr";
        public const string FT_LP = "lp";
        public const string FT_RT = "rt";
        public const string FT_RI = "ri";
        public const string FT_RM = "rm";
        public const string FT_RR = "rr";
        public const string FT_RP = "rp";
        public const string UNKNOWN_CMD = "Unkown Directive";
        public const string TT_ISO = "iso2";
        public const string TT_ANSI = "ants378";
        public const int PORT = 13000;
        public const int DEFAULT_TEMPLATESIZE = 1024;
        public const int DEFAULT_BUFFERSIZE = 1024;
        public const int DEFAULT_TEMPLATE_INPUT_NUM = 4;
        public const int DEFAULT_TEMPLATE_OUTPUT_NUM = 1;	// Number of output templates for merge.
        public const int DEFAULT_ENROLLQUALITY = 40;
        /// <summary>
        /// The scanner and matcher default template types are both ISO19794_2; changing one without
        /// the other would leave them on different formats.
        /// </summary>
        public const Suprema.UFS_TEMPLATE_TYPE DEFAULT_TEMPLATETYPE = Suprema.UFS_TEMPLATE_TYPE.ISO19794_2;
        public const Suprema.UFM_TEMPLATE_TYPE DEFAULT_MATCHERTEMPLATETYPE = Suprema.UFM_TEMPLATE_TYPE.ISO19794_2;
        public enum HttpActions { POST, PUT, GET, DELETE, PATCH };

        public enum MainCommands { enroll, identify, verify, login, logout };
        public enum EnrollCommandArgs { hand, finger, finish };
        /// <summary>
        /// EnrollDataArgs adds skip to the ten finger codes, which VerifyCommandArgs does not have.
        /// </summary>
        public enum EnrollDataArgs { lt, li, lm, lr, lp, rt, ri, rm, rr, rp, skip };
        public enum SpireVerifyCommandData { finger, membernumber };
        public enum VerifyCommandArgs { lt, li, lm, lr, lp, rt, ri, rm, rr, rp };


    }
}
