/// <summary>
/// Computes a 32-bit FNV-1a hash over the string's UTF-16 chars; null yields 0.
/// </summary>
internal sealed class StringHasher2
{
	internal static uint Fnv1aHash32(string line)
	{
		if (line == null)
		{
			return 0u;
		}
		uint text = 2166136261u;
		var num = 0;
		while (line != null && num < line.Length)
		{
			text = (line[num] ^ text) * 16777619u;
			num++;
		}
		return text;
	}
}
