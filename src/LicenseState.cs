/// <summary>
/// Holds one process-wide flag that starts false until some code sets it.
/// </summary>
internal static class LicenseState
{
    internal static bool IsLicensed = false;
}
