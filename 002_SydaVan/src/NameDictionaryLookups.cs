/*
 * Each static method looks up one word in one dictionary. A lookup call returns an int result and
 * fills a DictionaryDBItem through a ref argument. The word, its DictionaryType, that item and the
 * result then go to a second call, and the same int is returned. And, Preposition, Surname and
 * Territory use vly followed by vma. Title, Affix and Contentious use vme, which takes an extra
 * fifth argument, followed by vma. Only Forename uses vmo followed by vmq.
 */
using SydaVan.Core.Burst.Base;
using SydaVan.Core.Burst.Name;
using SydaVan.Core.Burst.Resources;

internal static class NameDictionaryLookups
{
    internal static int LookupAnd(Word pTestWord)
    {
        // The item must be assigned before it is passed by ref, and it stays null unless the
        // lookup assigns it.
        DictionaryDBItem item = null;
        int result = InstanceHolder548.vly(InstanceHolder546.vlu(pTestWord), pTestWord, InstanceHolder547.vlw(), ref item);
        InstanceHolder549.vma(InstanceHolder546.vlu(pTestWord), pTestWord, DictionaryType.And, item, result);
        return result;
    }

    internal static int LookupTitle(Word pTestWord)
    {
        DictionaryDBItem item = null;
        int result = InstanceHolder551.vme(InstanceHolder546.vlu(pTestWord), pTestWord, InstanceHolder550.vmc(), ref item, InstanceHolder478.vgo());
        InstanceHolder549.vma(InstanceHolder546.vlu(pTestWord), pTestWord, DictionaryType.Title, item, result);
        return result;
    }

    internal static int LookupAffix(Word pTestWord)
    {
        DictionaryDBItem item = null;
        // Affix and Contentious pass the same vmi value as the fifth argument, where Title passes
        // vgo.
        int result = InstanceHolder551.vme(InstanceHolder546.vlu(pTestWord), pTestWord, InstanceHolder552.vmg(), ref item, InstanceHolder553.vmi());
        InstanceHolder549.vma(InstanceHolder546.vlu(pTestWord), pTestWord, DictionaryType.Affix, item, result);
        return result;
    }

    internal static int LookupPreposition(Word pTestWord)
    {
        DictionaryDBItem item = null;
        int result = InstanceHolder548.vly(InstanceHolder546.vlu(pTestWord), pTestWord, InstanceHolder554.vmk(), ref item);
        InstanceHolder549.vma(InstanceHolder546.vlu(pTestWord), pTestWord, DictionaryType.Preposition, item, result);
        return result;
    }

    internal static int LookupForename(Word pTestWord)
    {
        DictionaryDBItem item = null;
        // Forename passes null in the fifth slot, a GetMatchPreProcess delegate bound to
        // Functions.DoNothing, and false.
        int result = InstanceHolder556.vmo(InstanceHolder546.vlu(pTestWord), pTestWord, InstanceHolder555.vmm(), ref item, null, new Sentence.GetMatchPreProcess(Functions.DoNothing), false);
        // The forename follow-up is vmq, which takes an extra false after the result.
        InstanceHolder557.vmq(InstanceHolder546.vlu(pTestWord), pTestWord, DictionaryType.Forename, item, result, false);
        return result;
    }

    internal static int LookupSurname(Word pTestWord)
    {
        DictionaryDBItem item = null;
        int result = InstanceHolder548.vly(InstanceHolder546.vlu(pTestWord), pTestWord, InstanceHolder558.vms(), ref item);
        InstanceHolder549.vma(InstanceHolder546.vlu(pTestWord), pTestWord, DictionaryType.Surname, item, result);
        return result;
    }

    internal static int LookupTerritory(Word pTestWord)
    {
        DictionaryDBItem item = null;
        int result = InstanceHolder548.vly(InstanceHolder546.vlu(pTestWord), pTestWord, InstanceHolder559.vmu(), ref item);
        InstanceHolder549.vma(InstanceHolder546.vlu(pTestWord), pTestWord, DictionaryType.Territory, item, result);
        return result;
    }

    internal static int LookupContentious(Word pTestWord)
    {
        DictionaryDBItem item = null;
        int result = InstanceHolder551.vme(InstanceHolder546.vlu(pTestWord), pTestWord, InstanceHolder560.vmw(), ref item, InstanceHolder553.vmi());
        InstanceHolder549.vma(InstanceHolder546.vlu(pTestWord), pTestWord, DictionaryType.Contentious, item, result);
        return result;
    }
}
