/// <summary>
/// Declares seven sealed classes, each with one static field of its own type; with no initializer,
/// every field holds null until something assigns it.
/// </summary>
internal sealed class Holder019
{
    public static Holder019 Instance;
}

internal sealed class Holder020
{
    internal static Holder020 Instance;
}

internal sealed class Holder021
{
    internal static Holder021 Instance;
}

internal sealed class Holder022
{
    internal static Holder022 Instance;
}

internal sealed class Holder023
{
    public static Holder023 Instance;
}

internal sealed class Holder024
{
    internal static Holder024 Instance;
}

internal sealed class Holder025
{
    internal static Holder025 Instance;
}
