/*
 * Keeps process-wide licence bytes, null until assigned, and an interface from the licensing
 * library.
 */
using TreeksLicensingLibrary2.EasyIntegration;

internal static class LicenseHost
{
    private static byte[] licenseData;
    internal static TLLInterface licensingInterface;
}
