/// <summary>
/// Sealed class with one static self-typed field, null until assigned.
/// </summary>
internal sealed class Holder007
{
    public static Holder007 Instance;
}
