/// <summary>
/// Whether this build licenses its PAF processing. It always does, so LimeLmLicenceManager checks
/// the licence on every run.
/// </summary>
internal static class PafLicenceBase
{
    public static bool Licensed => true;
}
