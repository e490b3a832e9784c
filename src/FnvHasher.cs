/// <summary>
/// Computes 32-bit FNV-1a over UTF-16 chars, wrapping on overflow; null gives 0 and an empty string
/// gives 0x811c9dc5.
/// </summary>
internal sealed class FnvHasher
{
    internal static uint ComputeFnvHash(string str)
    {
        uint hash = 0;
        if (str == null)
        {
            return hash;
        }
        hash = 0x811c9dc5;
        for (int i = 0; i < str.Length; i++)
        {
            hash = (str[i] ^ hash) * 0x1000193;
        }
        return hash;
    }
}
