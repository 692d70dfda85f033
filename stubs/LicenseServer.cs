// Stand-in for the licence server behind the capture core's licence checks (chs, cht, chu and
// CaptureCoreLicenseChecker's answers): it refuses every check.
internal static class LicenseServer
{
    public static bool Grants() => false;
}

internal partial class Module1
{
    internal static bool chs() => LicenseServer.Grants();

    internal static bool cht() => LicenseServer.Grants();

    internal static bool chu() => LicenseServer.Grants();
}
