/*
 * Each lookup runs in two steps on the word's base sentence: GetMatch searches one name resource
 * and fills a local dictionary item by ref, then that item and the int result are recorded on the
 * word. Title, affix and contentious lookups pass a punctuation set to GetMatch, while
 * conjunction, preposition, forename, surname and territory lookups pass null. Only the forename
 * lookup differs in shape, using a longer GetMatch overload and a different recording call.
 */
using SydaVan.Core.Burst.Name;
using SydaVan.Core.Burst.Resources;

/// <summary>
/// Each method looks a word up in one dictionary and records the match under that dictionary's
/// type; the lookup's int result is returned unchanged. The sentence is read through the base
/// Word, whose Sentence returns it as it is (Name.Word's Sentence would cast it to a Name.Sentence).
/// </summary>
internal static class NameWordLookups {
	internal static int LookupConjunction(Word word) {
		// The item starts as the default value, and GetMatch fills it by ref; whatever it holds
		// afterwards, default or not, goes to the recording step together with the result.
		DictionaryDBItem dictionaryItem = default(DictionaryDBItem);
		// No punctuation set is passed, and DoNothing is given as the pre-process step.
		int result = ((SydaVan.Core.Burst.Base.Word)word).Sentence.GetMatch(word, SydaVan.Core.Burst.Name.Resources.And, ref dictionaryItem, null, SydaVan.Core.Burst.Base.Functions.DoNothing);
		((SydaVan.Core.Burst.Base.Word)word).Sentence.ApplyDictionaryEntry(word, DictionaryType.And, dictionaryItem, result);
		return result;
	}
	internal static int LookupTitle(Word word) {
		DictionaryDBItem dictionaryItem = default(DictionaryDBItem);
		// Title matching passes RemovePunctuations where the conjunction lookup passes null.
		int result = ((SydaVan.Core.Burst.Base.Word)word).Sentence.GetMatch(word, SydaVan.Core.Burst.Name.Resources.Title, ref dictionaryItem, SydaVan.Core.Burst.Name.Resources.RemovePunctuations, SydaVan.Core.Burst.Base.Functions.DoNothing);
		((SydaVan.Core.Burst.Base.Word)word).Sentence.ApplyDictionaryEntry(word, DictionaryType.Title, dictionaryItem, result);
		return result;
	}
	internal static int LookupAffix(Word word) {
		DictionaryDBItem dictionaryItem = default(DictionaryDBItem);
		// Affix matching passes Punctuations rather than RemovePunctuations.
		int result = ((SydaVan.Core.Burst.Base.Word)word).Sentence.GetMatch(word, SydaVan.Core.Burst.Name.Resources.Affix, ref dictionaryItem, SydaVan.Core.Burst.Name.Resources.Punctuations, SydaVan.Core.Burst.Base.Functions.DoNothing);
		((SydaVan.Core.Burst.Base.Word)word).Sentence.ApplyDictionaryEntry(word, DictionaryType.Affix, dictionaryItem, result);
		return result;
	}
	internal static int LookupPreposition(Word word) {
		DictionaryDBItem dictionaryItem = default(DictionaryDBItem);
		int result = ((SydaVan.Core.Burst.Base.Word)word).Sentence.GetMatch(word, SydaVan.Core.Burst.Name.Resources.Preposition, ref dictionaryItem, null, SydaVan.Core.Burst.Base.Functions.DoNothing);
		((SydaVan.Core.Burst.Base.Word)word).Sentence.ApplyDictionaryEntry(word, DictionaryType.Preposition, dictionaryItem, result);
		return result;
	}
	internal static int LookupForename(Word word) {
		DictionaryDBItem dictionaryItem = default(DictionaryDBItem);
		// This overload takes two more arguments, 0 and false, after the pre-process delegate,
		// which is wrapped explicitly as a GetMatchPreProcess.
		int result = ((SydaVan.Core.Burst.Base.Word)word).Sentence.GetMatch(word, SydaVan.Core.Burst.Name.Resources.Forename, ref dictionaryItem, null, new SydaVan.Core.Burst.Base.Sentence.GetMatchPreProcess(SydaVan.Core.Burst.Base.Functions.DoNothing), 0, false);
		((SydaVan.Core.Burst.Base.Word)word).Sentence.MarkDictionaryMatches(word, DictionaryType.Forename, dictionaryItem, result, false);
		return result;
	}
	internal static int LookupSurname(Word word) {
		DictionaryDBItem dictionaryItem = default(DictionaryDBItem);
		int result = ((SydaVan.Core.Burst.Base.Word)word).Sentence.GetMatch(word, SydaVan.Core.Burst.Name.Resources.Surname, ref dictionaryItem, null, SydaVan.Core.Burst.Base.Functions.DoNothing);
		((SydaVan.Core.Burst.Base.Word)word).Sentence.ApplyDictionaryEntry(word, DictionaryType.Surname, dictionaryItem, result);
		return result;
	}
	internal static int LookupTerritory(Word word) {
		DictionaryDBItem dictionaryItem = default(DictionaryDBItem);
		// Territory matching takes the same null-punctuation path as conjunctions, prepositions
		// and surnames.
		int result = ((SydaVan.Core.Burst.Base.Word)word).Sentence.GetMatch(word, SydaVan.Core.Burst.Name.Resources.Terrirory, ref dictionaryItem, null, SydaVan.Core.Burst.Base.Functions.DoNothing);
		((SydaVan.Core.Burst.Base.Word)word).Sentence.ApplyDictionaryEntry(word, DictionaryType.Territory, dictionaryItem, result);
		return result;
	}
	internal static int LookupContentious(Word word) {
		DictionaryDBItem dictionaryItem = default(DictionaryDBItem);
		// Contentious words are matched with the Punctuations set, as affixes are.
		int result = ((SydaVan.Core.Burst.Base.Word)word).Sentence.GetMatch(word, SydaVan.Core.Burst.Name.Resources.Contentious, ref dictionaryItem, SydaVan.Core.Burst.Name.Resources.Punctuations, SydaVan.Core.Burst.Base.Functions.DoNothing);
		((SydaVan.Core.Burst.Base.Word)word).Sentence.ApplyDictionaryEntry(word, DictionaryType.Contentious, dictionaryItem, result);
		return result;
	}
}
