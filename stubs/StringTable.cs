// Stand-in for the string table behind StringTable (003), which the parts do not ship.
// The strings stay hidden: each number comes back as a placeholder, "s" followed by the number.
public static class StringTable
{
    public static string Lookup(int n) => "s" + n;

    public static string LookupString(int n) => "s" + n;
}
