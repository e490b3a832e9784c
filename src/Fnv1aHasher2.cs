/// <summary>
/// Computes a 32-bit FNV-1a hash over a string's UTF-16 chars; null hashes to 0.
/// </summary>
internal sealed class Fnv1aHasher2
{
	internal static uint ComputeHash(string a)
	{
		uint num = 0u;
		if (a != null)
		{
			num = 2166136261u;
			for (int num2 = 0; num2 < a.Length; num2++)
			{
				num = (a[num2] ^ num) * 16777619u;
			}
		}
		return num;
	}
}
