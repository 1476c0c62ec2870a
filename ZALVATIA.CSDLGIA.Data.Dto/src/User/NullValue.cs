namespace ZALVATIA.CSDLGIA.Data.Dto.User
{
    /// <summary>
    /// Stand-in values meaning "no value"; Int matches no unit id, so a tree built from it has no fixed root.
    /// </summary>
    public static class NullValue
    {
        public const int Int = int.MinValue;
    }
}
