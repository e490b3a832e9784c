/// <summary>
/// Declares sealed classes that each have one static field of their own type, which holds null
/// until something assigns it.
/// </summary>
internal sealed class Holder004
{
    public static Holder004 Instance;
}

internal sealed class Holder006
{
    public static Holder006 Instance;
}

/// <summary>
/// Internal field on an internal class, so reachable assembly-wide like the public ones.
/// </summary>
internal sealed class Holder010
{
    internal static Holder010 Instance;
}

internal sealed class Holder011
{
    internal static Holder011 Instance;
}

internal sealed class Holder012
{
    internal static Holder012 Instance;
}

internal sealed class Holder013
{
    internal static Holder013 Instance;
}

internal sealed class Holder014
{
    internal static Holder014 Instance;
}

internal sealed class Holder015
{
    internal static Holder015 Instance;
}

internal sealed class Holder016
{
    public static Holder016 Instance;
}
