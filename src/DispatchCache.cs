/*
 * Caches lookup results under an integer key, either as one shared target or as a map from a
 * method's declaring type to a target. Find returns null on a miss and counts hits; Add stores
 * results and, on every 501st call, triggers Purge. Purge samples a slice of entries, records
 * their hit counts, and at the next purge removes those whose counts did not change.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Reflection.Emit;

internal sealed class DelegateBinder
{
	private DynamicMethod method;
	private Type delegateType;
    /// <summary>
    /// The target becomes the bound first argument of the dynamic method.
    /// </summary>
    public Delegate CreateBoundDelegate(object target)
	{
		return method.CreateDelegate(delegateType, target);
	}
}

internal sealed class DispatchCache
{
	private int addCount;
	private Dictionary<int, CacheEntry> entries;
	private List<CacheEntry> survivors;

	public DispatchCache()
	{
		entries = new Dictionary<int, CacheEntry>();
	}

	public CachedTarget Find(int key, MethodBase method)
	{
		bool flag = default;
		CachedTarget fqGetter, fqContainer = null;
		bool flagContainer = default;
		CacheEntry oInfo;
		bool flagInfo = entries.TryGetValue(key, out oInfo);
		if (flagInfo)
		{
			// A shared Target is checked first, so once set it wins over any per-type entry under
			// the same key.
			flag = (oInfo.Target != null);
			if (flag)
			{
				fqGetter = oInfo.Target;
				oInfo.Hits++;
				return fqGetter;
			}
			else
			{
				flagContainer = oInfo.HasTypeMap;
				if (flagContainer)
				{
					flagContainer = oInfo.DeclaringTypeMap.TryGetValue(method.DeclaringType, out fqContainer);
					if (flagContainer)
					{
						fqGetter = fqContainer;
						oInfo.Hits++;
						return fqGetter;
					}
				}
			}
		}
		fqGetter = null;
		return fqGetter;
	}

	public void Add(int key, MethodBase method, CachedTarget target)
	{
		bool flag = default;
		CacheEntry oInfo;
		bool flag2 = default;

		flag = (++addCount > 500);
		if (flag)
		{
			addCount = 0;
			Purge();
		}
		flag2 = !entries.TryGetValue(key, out oInfo);
		if (flag2)
		{
			oInfo = new CacheEntry(key);
			entries.Add(key, oInfo);
		}
		bool isPerType = target.IsPerType;
		if (isPerType)
		{
			oInfo.HasTypeMap = true;
			flag2 = (oInfo.DeclaringTypeMap == null);
			if (flag2)
			{
				oInfo.DeclaringTypeMap = new Dictionary<Type, CachedTarget>();
			}
			// Dictionary.Add throws if the same declaring type is added twice under one key.
			oInfo.DeclaringTypeMap.Add(method.DeclaringType, target);
		}
		else
		{
			oInfo.Target = target;
		}
	}

	private void Purge()
	{
		int count = entries.Count;
		bool flag = survivors != null;
		if (flag)
		{
			foreach (CacheEntry current2 in survivors)
			{
				flag = (current2.Hits == current2.Stamp);
				if (flag)
				{
					entries.Remove(current2.Key);
				}
				else
				{
					current2.Stamp = 0L;
					current2.Age += 1L;
				}
			}
		}
		// Sample size is 20% of the entry count taken before removals, capped at 1000: 3000
		// entries give 600, 10000 give 1000.
		int num = Convert.ToInt32(count * 20.0 / 100.0);
		flag = num > 1000;
		if (flag)
		{
			num = 1000;
		}
		survivors = new List<CacheEntry>(num);
		foreach (CacheEntry current in entries.Values)
		{
			flag = (survivors.Count >= num);
			if (flag)
			{
				break;
			}
			// Entries that have survived more than three purges are never sampled again, so Purge
			// never removes them.
			flag = (current.Age > 3L);
			if (!flag)
			{
				flag = (current.Stamp == 0L);
				if (flag)
				{
					current.Stamp = current.Hits;
					survivors.Add(current);
				}
			}
		}
	}
	private sealed class CacheEntry
	{
		internal int Key;
		internal long Hits;
		internal long Stamp;
		internal long Age;
		internal CachedTarget Target;
		internal bool HasTypeMap;
		internal Dictionary<Type, CachedTarget> DeclaringTypeMap;
        public CacheEntry(int key)
		{
			Key = key;
		}
	}
}
