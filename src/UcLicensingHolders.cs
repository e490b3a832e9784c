/// <summary>
/// Declares two sealed classes, each with a static self-typed field.
/// </summary>
internal sealed class Holder003
{
    public static Holder003 Instance;
}

internal sealed class Holder005
{
    public static Holder005 Instance;
}
