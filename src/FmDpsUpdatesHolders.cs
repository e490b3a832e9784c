/// <summary>
/// Declares two sealed classes, each with a static self-typed field.
/// </summary>
internal sealed class Holder001
{
    public static Holder001 Instance;
}

internal sealed class Holder002
{
    public static Holder002 Instance;
}
