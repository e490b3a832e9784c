/// <summary>
/// Declares two sealed classes, each with a static self-typed field.
/// </summary>
internal sealed class Holder026
{
    public static Holder026 Instance;
}

internal sealed class Holder027
{
    public static Holder027 Instance;
}
