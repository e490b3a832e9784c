/// <summary>
/// Sealed class with one static self-typed field, null until assigned.
/// </summary>
internal sealed class Holder018
{
    internal static Holder018 Instance;
}
