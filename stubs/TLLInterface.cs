/*
 * Stand-in for the licensing library's TLLInterface, which no registry serves. The project only
 * holds a reference to it (LicenseHost) and calls no member, so it has none.
 */
namespace TreeksLicensingLibrary2.EasyIntegration
{
    public class TLLInterface
    {
    }
}
