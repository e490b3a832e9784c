using SydaVan.Core.Burst.Name;
using SydaVan.Core.Burst.Resources;

/// <summary>
/// Each method looks a word up in one dictionary and records the match under that dictionary's
/// type; the lookup's int result is returned unchanged.
/// </summary>
internal static class NameWordLookups {
	internal static int LookupConjunction(Word word) {
		// Starts from the default item, which is what gets recorded if the lookup leaves it unset.
		DictionaryDBItem dictionaryItem = default(DictionaryDBItem);
		// The key is resolved once for the lookup and again for the write; both must yield the
		// same key for the match to be recorded against it.
		int result = DictionaryLookup2.Lookup(WordKeyResolver.Resolve(word), word, SearchCriteriaFactory.Create(), ref dictionaryItem);
		// The result is written even when nothing matched, so the outcome of every attempt is
		// recorded.
		DictionaryWriter.Write(WordKeyResolver.Resolve(word), word, DictionaryType.And, dictionaryItem, result);
		return result;
	}
	internal static int LookupTitle(Word word) {
		DictionaryDBItem dictionaryItem = default(DictionaryDBItem);
		// Title lookup, unlike affix and contentious, takes its context from the shared provider
		// rather than a new one.
		int result = ExtendedDictionaryLookup.Lookup(WordKeyResolver.Resolve(word), word, CriteriaFactory.Create(), ref dictionaryItem, ContextProvider.GetContext());
		DictionaryWriter.Write(WordKeyResolver.Resolve(word), word, DictionaryType.Title, dictionaryItem, result);
		return result;
	}
	internal static int LookupAffix(Word word) {
		DictionaryDBItem dictionaryItem = default(DictionaryDBItem);
		int result = ExtendedDictionaryLookup.Lookup(WordKeyResolver.Resolve(word), word, SydaVan.Core.Burst.Name.Resources.Affix, ref dictionaryItem, ContextFactory.Create());
		DictionaryWriter.Write(WordKeyResolver.Resolve(word), word, DictionaryType.Affix, dictionaryItem, result);
		return result;
	}
	internal static int LookupPreposition(Word word) {
		DictionaryDBItem dictionaryItem = default(DictionaryDBItem);
		int result = DictionaryLookup2.Lookup(WordKeyResolver.Resolve(word), word, ResourceFactory.Create(), ref dictionaryItem);
		DictionaryWriter.Write(WordKeyResolver.Resolve(word), word, DictionaryType.Preposition, dictionaryItem, result);
		return result;
	}
	internal static int LookupForename(Word word) {
		DictionaryDBItem dictionaryItem = default(DictionaryDBItem);
		// Forename matching takes no pre-processing step and passes false, unlike the other
		// lookups, and records through its own writer.
		int result = MatchLookup.Lookup(WordKeyResolver.Resolve(word), word, MatchProcessFactory.Create(), ref dictionaryItem, null, new SydaVan.Core.Burst.Base.Sentence.GetMatchPreProcess(SydaVan.Core.Burst.Base.Functions.DoNothing), false);
		ForenameLookup.Write(WordKeyResolver.Resolve(word), word, DictionaryType.Forename, dictionaryItem, result, false);
		return result;
	}
	internal static int LookupSurname(Word word) {
		DictionaryDBItem dictionaryItem = default(DictionaryDBItem);
		int result = DictionaryLookup2.Lookup(WordKeyResolver.Resolve(word), word, ResourceQueryFactory.Create(), ref dictionaryItem);
		DictionaryWriter.Write(WordKeyResolver.Resolve(word), word, DictionaryType.Surname, dictionaryItem, result);
		return result;
	}
	internal static int LookupTerritory(Word word) {
		DictionaryDBItem dictionaryItem = default(DictionaryDBItem);
		int result = DictionaryLookup2.Lookup(WordKeyResolver.Resolve(word), word, TerritoryCriteriaFactory.Create(), ref dictionaryItem);
		DictionaryWriter.Write(WordKeyResolver.Resolve(word), word, DictionaryType.Territory, dictionaryItem, result);
		return result;
	}
	internal static int LookupContentious(Word word) {
		DictionaryDBItem dictionaryItem = default(DictionaryDBItem);
		int result = ExtendedDictionaryLookup.Lookup(WordKeyResolver.Resolve(word), word, ContentiousCriteriaFactory.Create(), ref dictionaryItem, ContextFactory.Create());
		DictionaryWriter.Write(WordKeyResolver.Resolve(word), word, DictionaryType.Contentious, dictionaryItem, result);
		return result;
	}
}
