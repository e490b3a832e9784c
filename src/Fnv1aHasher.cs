/// <summary>
/// Computes the 32-bit FNV-1a hash over a string's chars, returning 0 for null.
/// </summary>
internal sealed class Fnv1aHasher
{
  internal static uint Hash(string text)
  {
    if (text == null)
      return 0;

    uint hash = 2166136261;
    int index = 0;
    while (index < text.Length)
    {
      hash = (text[index] ^ hash) * 16777619;
      index = index + 1;
    }
    return hash;
  } //end Hash
}
