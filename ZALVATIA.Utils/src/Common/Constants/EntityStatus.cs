namespace ZALVATIA.Utils.Common.Constants
{
    /// <summary>
    /// Values of the TRANG_THAI / TRANGTHAI status columns.
    /// </summary>
    public enum EntityStatus
    {
        Disable = 0,
        Enable = 1
    }
}
