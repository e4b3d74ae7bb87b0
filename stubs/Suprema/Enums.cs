// Stand-in for the Suprema fingerprint SDK (not served by NuGet): the status and type enums that
// BioScan names. Both spellings used by BioScan (OK and UFS_OK) carry the same value.
namespace Suprema
{
    public enum UFS_STATUS
    {
        OK = 0,
        UFS_OK = OK,
        UFS_ERROR_GENERAL = -1,
        UFS_ERROR_NOT_SUPPORTED = -2,
        UFS_ERROR_INVALID_PARAMETER = -3,
        UFS_ERROR_ALREADY_INITIALIZED = -4,
        UFS_ERROR_NOT_INITIALIZED = -5,
        UFS_ERROR_DEVICE_NUMBER = -6,
        UFS_ERROR_ALREADY_START_CAPTURING = -7,
        UFS_ERROR_TIMEOUT = -8,
        UFS_ERROR_NO_FINGER = -9,
        UFS_ERROR_BAD_IMAGE = -10,
        UFS_ERROR_EXTRACTION = -11,
        UFS_ERROR_CANNOT_FIND_CORE = -12,
        UFS_ERROR_LOOP_LEFTBOTTOM = -13,
        UFS_ERROR_LOOP_BOTTOM = -14,
        UFS_ERROR_LOOP_RIGHTBOTTOM = -15,
        UFS_ERROR_LOOP_RIGHT = -16,
        UFS_ERROR_LOOP_RIGHTTOP = -17,
        UFS_ERROR_LOOP_TOP = -18,
        UFS_ERROR_LOOP_LEFTTOP = -19,
        UFS_LICENSE_ERROR_INACTIVATIVE_STATUS = -20,
        UFS_LICENSE_ERROR_EXPIRED_LICENSE = -21,
        UFS_LICENSE_ERROR_INVALID_LICENSE = -22
    }

    public enum UFM_STATUS
    {
        OK = 0,
        UFM_OK = OK,
        UFM_ERROR_GENERAL = -1,
        UFM_ERROR_NOT_SUPPORTED = -2,
        UFM_ERROR_INVALID_PARAMETER = -3,
        UFM_ERROR_TIMEOUT = -4,
        UFM_ERROR_ABORTED = -5,
        UFM_ERROR_TEMPLATE_TYPE = -6,
        UFM_LICENSE_ERROR_INACTIVATIVE_STATUS = -7,
        UFM_LICENSE_ERROR_INVALID_LICENSE = -8,
        UFM_LICENSE_ERROR_EXPIRED_LICENSE = -9
    }

    public enum UFE_STATUS
    {
        OK = 0
    }

    /// <summary>ISO 19794-2 is 2002, the number BioScan sets as nTemplateType.</summary>
    public enum UFS_TEMPLATE_TYPE
    {
        UFS_TEMPLATE_TYPE_SUPREMA = 2001,
        UFS_TEMPLATE_TYPE_ISO19794_2 = 2002,
        UFS_TEMPLATE_TYPE_ANSI378 = 2003,
        ISO19794_2 = UFS_TEMPLATE_TYPE_ISO19794_2
    }

    public enum UFM_TEMPLATE_TYPE
    {
        UFM_TEMPLATE_TYPE_SUPREMA = 2001,
        UFM_TEMPLATE_TYPE_ISO19794_2 = 2002,
        UFM_TEMPLATE_TYPE_ANSI378 = 2003,
        ISO19794_2 = UFM_TEMPLATE_TYPE_ISO19794_2
    }

    public enum UFS_SCANNER_TYPE
    {
        UFS_SCANNER_TYPE_SFR200,
        UFS_SCANNER_TYPE_SFR300S,
        UFS_SCANNER_TYPE_SFR300V2,
        UFS_SCANNER_TYPE_SFR410,
        UFS_SCANNER_TYPE_SFR300V3,
        UFS_SCANNER_TYPE_SFR600,
        UFS_SCANNER_TYPE_SFR550,
        UFS_SCANNER_TYPE_SFR700
    }
}
