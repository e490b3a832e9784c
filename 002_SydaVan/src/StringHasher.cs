/// <summary>
/// Computes a 32-bit FNV-1a hash over each UTF-16 char of a string, returning 0 for null and the
/// offset basis for an empty string.
/// </summary>
internal sealed class StringHasher
{
    internal static uint ComputeFnv1aHash(string value)
    {
        uint hash = default;
        if (value == null)
        {
            return hash;
        }

        hash = 2166136261;

        for (int index = 0; index < value.Length; index++)
        {
            hash = (hash ^ value[index]) * 16777619;
        }

        return hash;
    }
}
