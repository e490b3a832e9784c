/// <summary>
/// Sealed class with one static self-typed field, null until assigned.
/// </summary>
internal sealed class Holder017
{
    internal static Holder017 Instance;
}
