/// <summary>
/// Computes a 32-bit FNV-1a hash over a string's UTF-16 chars, XORing then multiplying each with
/// wraparound; null yields 0.
/// </summary>
internal static class Fnv1aHasher
{
    internal static uint ComputeHash(string text)
    {
        if (text == null)
            return 0;

        unchecked
        {
            const uint p = 16777619;
            uint hash = 2166136261;

            for (int i = 0; i < text.Length; i++)
                hash = (hash ^ text[i]) * p;

            return hash;
        }
    }
}
