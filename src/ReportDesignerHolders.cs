/// <summary>
/// Declares two sealed classes, each with a static self-typed field.
/// </summary>
internal sealed class Holder008
{
    internal static Holder008 Instance;
}

internal sealed class Holder009
{
    internal static Holder009 Instance;
}
