// Stand-in for the string table behind PayloadLoader (002), which the parts do not ship.
// The strings stay hidden: each number comes back as a placeholder, "s" followed by the number.
public static class PayloadLoader
{
    public static string GetString(int n) => "s" + n;
}
