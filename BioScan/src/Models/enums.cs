/*
 * Holds the shared enumerations, nested inside one Enums class so callers write Enums.Name: image
 * formats, finger and eye positions, scanner kinds, socket commands and service states. Enums
 * without explicit values are numbered from zero in declaration order, so adding or reordering
 * members shifts the integers that any stored or cast value depends on. The enums marked
 * DataContract pair each member with EnumMember text equal to its name, which is what a
 * data-contract serializer writes and parses. Under a DataContract enum, only members that carry
 * EnumMember take part in serialization.
 */
using System.Runtime.Serialization;

namespace BioScan.Models
{
    public class Enums
    {
        /// <summary>
        /// Has the same members in the same order as FingerprintFormat, so WSQ is 0 and ALL is 7 in
        /// both, and an integer cast between the two keeps its meaning.
        /// </summary>
        public enum BiometricImageFormat
        {
            WSQ,
            JPG,
            BMP,
            ISO19794_2,
            ISO19794_4,
            ANSI378,
            ANSI381,
            ALL
        }
        
        /// <summary>
        /// The none member is last with value 15, so a default or zero-initialised
        /// CommandDestination is leye, not none; code that treats none as unset must assign it
        /// explicitly.
        /// </summary>
        public enum CommandDestination
        {
            leye,
            reye,
            lt,
            li,
            lm,
            lr,
            lp,
            rt,
            ri,
            rm,
            rr,
            rp,
            n,
            s,
            h,
            none
        }
        
        public enum FingerprintFormat
        {
            WSQ,
            JPG,
            BMP,
            ISO19794_2,
            ISO19794_4,
            ANSI378,
            ANSI381,
            ALL
        }
        
        /// <summary>
        /// UNKNOWN is 0 and so the default; the right hand runs 1 to 5 from thumb to little finger
        /// and the left hand 6 to 10, so LEFT_INDEX is 7.
        /// </summary>
        public enum FingerprintPosition
        {
            UNKNOWN,
            RIGHT_THUMB,
            RIGHT_INDEX,
            RIGHT_MIDDLE,
            RIGHT_RING,
            RIGHT_LITTLE,
            LEFT_THUMB,
            LEFT_INDEX,
            LEFT_MIDDLE,
            LEFT_RING,
            LEFT_LITTLE
        }

        /// <summary>
        /// POST is 0, so an unassigned HttpActions value means POST, not GET.
        /// </summary>
        public enum HttpActions
        {
            POST,
            PUT,
            GET,
            DELETE,
            PATCH
        }
        /// <summary>
        /// Unlike FingerprintPosition, UNKNOWN is last here with value 2, so an unassigned
        /// IrisPosition reads as LEFT_EYE rather than UNKNOWN.
        /// </summary>
        public enum IrisPosition
        {
            LEFT_EYE,
            RIGHT_EYE,
            UNKNOWN
        }

        /// <summary>
        /// MultiScan is 0 and therefore the default mode.
        /// </summary>
        public enum ScanMode
        {
            MultiScan,
            UniScan
        }

        /// <summary>
        /// IRIS, FINGERPRINT and RETINA take 0, 1 and 2, the same numbers as the first three
        /// members of DeviceCapability.
        /// </summary>
        public enum ScannerCategory
        {
            IRIS,
            FINGERPRINT,
            RETINA
        }

        /// <summary>
        /// Each name here also appears in DeviceCategory but one place later, because
        /// DeviceCategory starts with EXTERNAL; SUPREMA is 0 here and 1 there, so convert between
        /// them by name, not by integer cast.
        /// </summary>
        public enum ScannerClass
        {
            SUPREMA,
            GREENBIT,
            ARATEK,
            INTEGRATED_BIOMETRICS,
            DIGITAL_PERSONA,
            NEXT_BIOMETRICS,
            IRIS_ID,
            DELTA_ID
        }

        /// <summary>
        /// Values are set explicitly from 1 to 7, so default(ServiceState) is 0, which matches no
        /// member, and Enum.IsDefined reports false for it.
        /// </summary>
        public enum ServiceState
        {
            SERVICE_STOPPED = 0x00000001,
            SERVICE_START_PENDING = 0x00000002,
            SERVICE_STOP_PENDING = 0x00000003,
            SERVICE_RUNNING = 0x00000004,
            SERVICE_CONTINUE_PENDING = 0x00000005,
            SERVICE_PAUSE_PENDING = 0x00000006,
            SERVICE_PAUSED = 0x00000007,
        }
        
        /// <summary>
        /// Names are lower case, so ToString and a case-sensitive Enum.Parse use exactly these
        /// lower-case words; login is 0 and the default.
        /// </summary>
        public enum SocketArguments
        {
            login,
            logout,
            enroll,
            identify,
            update,
            verify,
            all,
            location,
            serial,
            mac,
            ip,
            model,
            manufacturer
        }

        /// <summary>
        /// none is last with value 2, so a default Command is acquire.
        /// </summary>
        public enum Command {
            acquire,
            submit,
            none
        }

        /// <summary>
        /// none is last with value 8; a zero value means enroll.
        /// </summary>
        public enum CommandTask {
            enroll,
            verify,
            update,
            identify,
            host,
            meta,
            auth,
            user,
            none
        }

        /// <summary>
        /// none is last with value 8, so a default CommandType is fingerprint.
        /// </summary>
        public enum CommandType {
            fingerprint,
            iris,
            face,
            voice,
            signature,
            information,
            login,
            logout,
            none
        }

        public enum BiometricStore {
            HUDUMA,
            SPIRE,
            ELNODEX
        }

        /// <summary>
        /// UNKNOWN is not first, so a default BiometricType is IRIS with value 0.
        /// </summary>
        [DataContract]
        public enum BiometricType {
            [EnumMember(Value = "IRIS")]
            IRIS,
            [EnumMember(Value = "FINGERPRINT")]
            FINGERPRINT,
            [EnumMember(Value = "FACE")]
            FACE,
            [EnumMember(Value = "VOICE")]
            VOICE,
            [EnumMember(Value = "UNKNOWN")]
            UNKNOWN,
        }

        /// <summary>
        /// NONE is 0, so an unset search type reads as NONE.
        /// </summary>
        [DataContract]
        public enum SearchType
        {
            [EnumMember(Value = "NONE")]
            NONE,
            [EnumMember(Value = "NATIONAL_ID")]
            NATIONAL_ID,
            [EnumMember(Value = "NHIF_NUMBER")]
            NHIF_NUMBER,
            [EnumMember(Value = "BIOMETRIC_NUMBER")]
            BIOMETRIC_NUMBER,
            [EnumMember(Value = "UPI_NUMBER")]
            UPI_NUMBER,
            [EnumMember(Value = "BIOMETRIC_TYPE")]
            BIOMETRIC_TYPE,
            [EnumMember(Value = "USERNAME")]
            USERNAME,
            [EnumMember(Value = "DEVICE_ID")]
            DEVICE_ID,
        }

        /// <summary>
        /// The finger members keep the same names and numbers, 0 to 10, as FingerprintPosition;
        /// RIGHT_EYE 11, LEFT_EYE 12 and FACE 13 follow, with right before left, the reverse of
        /// IrisPosition's order.
        /// </summary>
        [DataContract]
        public enum BiometricPosition
        {
            [EnumMember(Value = "UNKNOWN")]
            UNKNOWN,
            [EnumMember(Value = "RIGHT_THUMB")]
            RIGHT_THUMB,
            [EnumMember(Value = "RIGHT_INDEX")]
            RIGHT_INDEX,
            [EnumMember(Value = "RIGHT_MIDDLE")]
            RIGHT_MIDDLE,
            [EnumMember(Value = "RIGHT_RING")]
            RIGHT_RING,
            [EnumMember(Value = "RIGHT_LITTLE")]
            RIGHT_LITTLE,
            [EnumMember(Value = "LEFT_THUMB")]
            LEFT_THUMB,
            [EnumMember(Value = "LEFT_INDEX")]
            LEFT_INDEX,
            [EnumMember(Value = "LEFT_MIDDLE")]
            LEFT_MIDDLE,
            [EnumMember(Value = "LEFT_RING")]
            LEFT_RING,
            [EnumMember(Value = "LEFT_LITTLE")]
            LEFT_LITTLE,
            [EnumMember(Value = "RIGHT_EYE")]
            RIGHT_EYE,
            [EnumMember(Value = "LEFT_EYE")]
            LEFT_EYE,
            [EnumMember(Value = "FACE")]
            FACE,
        }

        /// <summary>
        /// UNKNOWN is 0, so an unset directive reads as UNKNOWN rather than START.
        /// </summary>
        [DataContract]
        public enum BiometricDirective
        {
            [EnumMember(Value = "UNKNOWN")]
            UNKNOWN,
            [EnumMember(Value = "START")]
            START,
            [EnumMember(Value = "STOP")]
            STOP,
            [EnumMember(Value = "SKIP")]
            SKIP,
            [EnumMember(Value = "FINISH")]
            FINISH,
        }

        /// <summary>
        /// SPIRE comes after UNKNOWN, so SPIRE is 4 and UNKNOWN is 3; inserting members before
        /// SPIRE would change its integer.
        /// </summary>
        [DataContract]
        public enum CentreType
        {
            [EnumMember(Value = "BRANCH")]
            BRANCH,
            [EnumMember(Value = "HOSPITAL")]
            HOSPITAL,
            [EnumMember(Value = "ELNODEX")]
            ELNODEX,
            [EnumMember(Value = "UNKNOWN")]
            UNKNOWN,
            [EnumMember(Value = "SPIRE")]
            SPIRE
        }

        /// <summary>
        /// FACE, VOICE, CARD and SIGNATURE, 3 to 6, follow the three values shared with
        /// ScannerCategory.
        /// </summary>
        [DataContract]
        public enum DeviceCapability
        {
            [EnumMember(Value = "IRIS")]
            IRIS,
            [EnumMember(Value = "FINGERPRINT")]
            FINGERPRINT,
            [EnumMember(Value = "RETINA")]
            RETINA,
            [EnumMember(Value = "FACE")]
            FACE,
            [EnumMember(Value = "VOICE")]
            VOICE,
            [EnumMember(Value = "CARD")]
            CARD,
            [EnumMember(Value = "SIGNATURE")]
            SIGNATURE
        }

        /// <summary>
        /// EXTERNAL at 0 shifts every shared vendor name up by one, and MANTRA at 9 has no
        /// counterpart in ScannerClass.
        /// </summary>
        [DataContract]
        public enum DeviceCategory
        {
            [EnumMember(Value = "EXTERNAL")]
            EXTERNAL,
            [EnumMember(Value = "SUPREMA")]
            SUPREMA,
            [EnumMember(Value = "GREENBIT")]
            GREENBIT,
            [EnumMember(Value = "ARATEK")]
            ARATEK,
            [EnumMember(Value = "INTEGRATED_BIOMETRICS")]
            INTEGRATED_BIOMETRICS,
            [EnumMember(Value = "DIGITAL_PERSONA")]
            DIGITAL_PERSONA,
            [EnumMember(Value = "NEXT_BIOMETRICS")]
            NEXT_BIOMETRICS,
            [EnumMember(Value = "IRIS_ID")]
            IRIS_ID,
            [EnumMember(Value = "DELTA_ID")]
            DELTA_ID,
            [EnumMember(Value = "MANTRA")]
            MANTRA,
        }

        [DataContract]
        public enum DevicePurpose
        {
            [EnumMember(Value = "ENROLL")]
            ENROLL,
            [EnumMember(Value = "AUTHENTICATE")]
            AUTHENTICATE,
        }

        [DataContract]
        public enum FormFactor
        {
            [EnumMember(Value = "TABLET")]
            TABLET,
            [EnumMember(Value = "PC")]
            PC,
        }

        /// <summary>
        /// Twelve members from CAPTURE 0 to DEVICES 11; unlike SocketTarget there is no NONE
        /// member, so an unset value reads as CAPTURE.
        /// </summary>
        [DataContract]
        public enum SocketAction
        {
            [EnumMember(Value = "CAPTURE")]
            CAPTURE,
            [EnumMember(Value = "ENROLL")]
            ENROLL,
            [EnumMember(Value = "VERIFY")]
            VERIFY,
            [EnumMember(Value = "IDENTIFY")]
            IDENTIFY,
            [EnumMember(Value = "LICENSE")]
            LICENSE,
            [EnumMember(Value = "LOCATION")]
            LOCATION,
            [EnumMember(Value = "LIST")]
            LIST,
            [EnumMember(Value = "DETAIL")]
            DETAIL,
            [EnumMember(Value = "CREATE")]
            CREATE,
            [EnumMember(Value = "UPDATE")]
            UPDATE,
            [EnumMember(Value = "REMOVE")]
            REMOVE,
            [EnumMember(Value = "DEVICES")]
            DEVICES
        }

        /// <summary>
        /// NONE is last with value 6, so a default SocketTarget is AUTH.
        /// </summary>
        [DataContract]
        public enum SocketTarget
        {
            [EnumMember(Value = "AUTH")]
            AUTH,
            [EnumMember(Value = "BIOMETRIC")]
            BIOMETRIC,
            [EnumMember(Value = "HOST")]
            HOST,
            [EnumMember(Value = "LOG")]
            LOG,
            [EnumMember(Value = "PERSON")]
            PERSON,
            [EnumMember(Value = "USER")]
            USER,
            [EnumMember(Value = "NONE")]
            NONE,
        }
    }
}
