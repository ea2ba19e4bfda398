namespace ZenvoRix.InstallKey.Common
{
    /// <summary>
    /// The EnumValidationStatus enumeration holds the outcome of validating an install key or a surety.
    /// </summary>
    public enum EnumValidationStatus
    {
        None,
        OK,
        Failed,
        InvalidKey,
        Revoked,
        Violation
    }
}
