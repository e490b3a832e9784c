/*
 * Grades how well two addresses match, one element at a time, and packs the grades into a byte
 * array. BuildResultBytes scores 15 element slots through CompareElement and forces the Match's
 * ignored columns to Clear. It then runs cross-matches, which re-grade pairs of weak slots by
 * comparing fields combined across elements, and finishes with house/flat and post-town
 * adjustments. Some matcher methods set flags during the loop that let a descriptor slot copy an
 * earlier slot's score, so the loop order matters. All state lives in fields, so an instance
 * serves one source/target pair.
 */
using SydaVan.Core.Matching;
using static SydaVan.Core.Matching.Fuzzy;
using System;
using System.Collections.Generic;
using System.Linq;

internal class AddressMatcher
{
    private MatchableAddress sourceAddress;
    private MatchableAddress targetAddress;
    private Match match;
    /// <summary>
    /// Per-element grades, indexed by casting a MatchElements value to int. BuildResultBytes fills
    /// this array and ApplyCrossMatch overwrites it in place, so it must be allocated before any
    /// cross-match runs.
    /// </summary>
    private MatchType[] results;
    /// <summary>
    /// Set by MatchBuildingNameAlias when the whole building names match at or below Blemished.
    /// When the loop reaches the building-name descriptor slot, it then copies slot 4 instead of
    /// comparing again.
    /// </summary>
    private bool buildingNameMatched = false;
    /// <summary>
    /// Set by MatchThroughfare when adding Extras gives a match at or below Blemished. The
    /// thoroughfare descriptor slot then copies slot 6.
    /// </summary>
    private bool throughfareMatched = false;

    public AddressMatcher(Match match, MatchableAddress sourceAddress, MatchableAddress targetAddress)
    {
        this.match = match;
        this.targetAddress = targetAddress;
        this.sourceAddress = sourceAddress;
    }

    internal byte[] BuildResultBytes()
    {
        // The array is rebuilt on each call, so grades from an earlier call never leak into this
        // one.
        results = new MatchType[15];
        for (var i = 0; i < 15; i++)
        {
            MatchElements me = (MatchElements)i;
            MatchType mt;
            if (me == MatchElements.BuildingNameDescriptor)
            {
                if (buildingNameMatched)
                {
                    // This copy depends on slot 4 having been filled earlier in this same loop.
                    // The flag is only set as a side effect of that earlier comparison.
                    mt = results[4];
                }
                else
                {
                    mt = CompareElement(me);
                }
            }
            else if (me == MatchElements.ThroughfareDescriptor)
            {
                if (throughfareMatched)
                {
                    mt = results[6];
                }
                else
                {
                    mt = CompareElement(me);
                }
            }
            else
            {
                mt = CompareElement(me);
            }
            results[i] = mt;
        }

        // Slots named here are forced to Clear before the cross-matches run. A later
        // ApplyCrossMatch can still overwrite a cleared slot if it appears in that call's element
        // list.
        if (match.ignoredColumns != null)
        {
            foreach (var column in match.ignoredColumns)
            {
                results[(int)column] = MatchType.Clear;
            }
        }

        // Each call reads its two grades from results at the moment it runs. A slot rewritten by
        // one call, such as slot 6 here, therefore feeds the grades seen by later calls that read
        // slot 6.
        ApplyCrossMatch(results[6], results[4], MatchType.Dangerous, MatchType.Blemished, MatchBuildingName, MatchElements.Throughfare, MatchElements.BuildingName, MatchElements.ThroughfareDescriptor, MatchElements.BuildingNameDescriptor);
        ApplyCrossMatch(results[0], results[4], MatchType.Dangerous, MatchType.Blemished, MatchCompoundAddress, MatchElements.Organisation, MatchElements.BuildingName, MatchElements.BuildingNameDescriptor);
        ApplyCrossMatch(results[6], results[10], MatchType.Dangerous, MatchType.Blemished, MatchThroughfareWhole, MatchElements.Throughfare, MatchElements.DependantLocality, MatchElements.ThroughfareDescriptor);
        ApplyCrossMatch(results[4], results[10], MatchType.Dangerous, MatchType.Blemished, MatchDependantLocality, MatchElements.BuildingName, MatchElements.DependantLocality);
        ApplyCrossMatch(results[6], results[8], MatchType.Dangerous, MatchType.Blemished, MatchQualifiedThroughfare, MatchElements.Throughfare, MatchElements.ThroughfareDescriptor, MatchElements.QualTfare, MatchElements.QualTfareDesc);
        ApplyCrossMatch(results[6], results[0], MatchType.Dangerous, MatchType.Blemished, MatchOrganisationWhole, MatchElements.Throughfare, MatchElements.Organisation, MatchElements.ThroughfareDescriptor);

        // A house graded NearAbsolute with a Dangerous flat has its flat promoted when either raw
        // building number starts with '%'. This runs before the flat/house cross-match below, so
        // that call sees the promoted grade.
        if (results[3] == MatchType.NearAbsolute && results[1] == MatchType.Dangerous)
        {
            if ((FirstCharacter.OrNul(sourceAddress.BuildingNumberRaw) == '%') || (FirstCharacter.OrNul(targetAddress.BuildingNumberRaw) == '%'))
            {
                results[1] = MatchType.NearAbsolute;
            }
        }

        ApplyCrossMatch(results[3], results[1], MatchType.Dangerous, MatchType.Blemished, MatchFlatAndBuildingNumber, MatchElements.House, MatchElements.Flat);

        // When the post-town grade is worse than Clear, post towns plus BottomExtras are compared.
        // Any result at or below Blemished is stored as Blemished, never as the better grade
        // itself.
        if (results[11] > MatchType.Clear)
        {
            var r = new List<MatchableAddress.Field>();
            var s = new List<MatchableAddress.Field>();
            r.AddNN(sourceAddress.PostTown);
            s.AddNN(targetAddress.PostTown);
            r.AddNN(sourceAddress.BottomExtras);
            s.AddNN(targetAddress.BottomExtras);
            var t = SydaVan.Core.Matching.Resources.ListMatch(r, s);
            if (t <= MatchType.Blemished)
            {
                results[11] = MatchType.Blemished;
            }
        }

        // Each grade becomes one byte holding the enum's integer value. The cast keeps only the
        // low 8 bits.
        var retBytes = new byte[results.Length];
        for (var i = 0; i < results.Length; i++)
        {
            retBytes[i] = (byte)((int)results[i]);
        }
        return retBytes;
    }

    /// <summary>
    /// Re-grades elements using a combined comparison, but only when both input grades are at or
    /// above the threshold. If crossMatch returns at or below Blemished, every listed element slot
    /// is set to the replacement. The delegate is invoked only after the threshold test passes, so
    /// expensive combined matches are skipped when either element is already good enough.
    /// </summary>
    private void ApplyCrossMatch(MatchType first, MatchType second, MatchType threshold, MatchType replacement, Func<MatchType> crossMatch, params MatchElements[] elements)
    {
        if (first < threshold || second < threshold)
        {
            return;
        }
        var h = crossMatch();
        if (h <= MatchType.Blemished)
        {
            foreach (var element in elements)
            {
                results[(int)element] = replacement;
            }
        }
    }

    /// <summary>
    /// Dispatches one element to its comparison. An element not listed here yields Error rather
    /// than throwing.
    /// </summary>
    private MatchType CompareElement(MatchElements element)
    {
        switch (element)
        {
            case MatchElements.Organisation:
                return MatchOrganisationLists(null, null);
            case MatchElements.Flat:
                return MatchFlat();
            case MatchElements.Block:
                return MatchBlock();
            case MatchElements.House:
                return MatchHouse();
            case MatchElements.BuildingName:
                return MatchBuildingNameAlias();
            case MatchElements.BuildingNameDescriptor:
                return MatchBuildingNameDesc();
            case MatchElements.Throughfare:
                return MatchThroughfare();
            case MatchElements.ThroughfareDescriptor:
                return MatchThroughfareDescriptor();
            case MatchElements.QualTfare:
                return Fuzzy.FuzzyMatch(sourceAddress.QThroughfare, targetAddress.QThroughfare, false);
            case MatchElements.QualTfareDesc:
                return Fuzzy.FuzzyMatch(sourceAddress.QThroughfareDescriptor, targetAddress.QThroughfareDescriptor, false);
            case MatchElements.DependantLocality:
                return SydaVan.Core.Matching.Resources.ListMatch(sourceAddress.DependantLocality, targetAddress.DependantLocality);
            case MatchElements.PostTown:
                return MatchPostTownAndLocality();
            case MatchElements.Outcode:
                return MatchStrings(sourceAddress.Outcode, targetAddress.Outcode);
            case MatchElements.Incode:
                return MatchStrings(sourceAddress.Incode, targetAddress.Incode);
            case MatchElements.POBox:
                return Fuzzy.FuzzyMatch(sourceAddress.POBox, targetAddress.POBox, false);
            default:
                return MatchType.Error;
        }
    }

    /// <summary>
    /// With a null, both lists come from the two addresses' Organisation fields and any b passed in
    /// is ignored. A list match at or below Clear is returned as is. Otherwise a compound match
    /// using the organisation alias delegate is also tried, and Fuzzy.Best combines the two
    /// results.
    /// </summary>
    public MatchType MatchOrganisationLists(List<MatchableAddress.Field> a = null, List<MatchableAddress.Field> b = null)
    {
        MatchType retMT;
        if (a == null)
        {
            a = sourceAddress.Organisation;
            b = targetAddress.Organisation;
        }
        retMT = SydaVan.Core.Matching.Resources.ListMatch(a, b);
        if (retMT <= MatchType.Clear)
        {
            return retMT;
        }
        var aliasMT = SydaVan.Core.Matching.Resources.CompoundListMatch(a, b, new SydaVan.Core.Burst.Address.Sentence.MatchDelegate(SydaVan.Core.Burst.Address.UK_Culture.UK.Match.OrgAlias), true);
        return Fuzzy.Best(retMT, aliasMT);
    }

    /// <summary>
    /// Organisation and whole building name are gathered on each side. The target side also gets
    /// its Department, so the two lists are not built symmetrically.
    /// </summary>
    public MatchType MatchCompoundAddress()
    {
        var a = new List<MatchableAddress.Field>();
        var b = new List<MatchableAddress.Field>();
        a.AddNN(sourceAddress.Organisation);
        b.AddNN(targetAddress.Organisation);
        a.AddNN(sourceAddress.BuildingNameWhole);
        b.AddNN(targetAddress.BuildingNameWhole);
        b.AddNN(targetAddress.Department);
        return MatchOrganisationLists(a, b);
    }

    /// <summary>
    /// Only flat entries whose first character is '#' take part. When neither side has any, the
    /// result is Fail without comparing. Otherwise each side's building number is appended and the
    /// lists are compared.
    /// </summary>
    public MatchType MatchFlatAndBuildingNumber()
    {
        var a = sourceAddress.FlatWhole.Where(f => FirstCharacter.OrNul(f) == '#').ToList();
        var b = targetAddress.FlatWhole.Where(f => FirstCharacter.OrNul(f) == '#').ToList();
        if (a.Count == 0 && b.Count == 0)
        {
            return MatchType.Fail;
        }
        a.AddNN(sourceAddress.BuildingNumber);
        b.AddNN(targetAddress.BuildingNumber);
        return SydaVan.Core.Matching.Resources.ListMatch(a, b);
    }

    /// <summary>
    /// The whole thoroughfare is compared first, and a result at or below Blemished returns early.
    /// Otherwise Extras are appended to both sides and Fuzzy.Best combines both grades.
    /// </summary>
    public MatchType MatchThroughfare()
    {
        var a = new List<MatchableAddress.Field>();
        a.AddNN(sourceAddress.ThroughfareWhole);
        var b = new List<MatchableAddress.Field>();
        b.AddNN(targetAddress.ThroughfareWhole);
        var retMT = SydaVan.Core.Matching.Resources.ListMatch(a, b);
        if (retMT <= MatchType.Blemished)
        {
            return retMT;
        }
        a.AddNN(sourceAddress.Extras);
        b.AddNN(targetAddress.Extras);
        var extrasMT = SydaVan.Core.Matching.Resources.ListMatch(a, b);
        // A match once extras are added is remembered, so ThroughfareDescriptor later copies the
        // thoroughfare score.
        if (extrasMT <= MatchType.Blemished)
        {
            throughfareMatched = true;
        }
        return Fuzzy.Best(retMT, extrasMT);
    }

    /// <summary>
    /// Each side starts from its Throughfare and adds its whole building name only when that
    /// Throughfare is empty. The count test runs the comparison only if some side's list grew past
    /// its Throughfare count. For example, with an empty source thoroughfare, one building name and
    /// a one-entry target thoroughfare, the source building name is compared with the target
    /// thoroughfare. With no growth the result stays Fail. Any result at or below Blemished is
    /// reported as exactly Blemished.
    /// </summary>
    public MatchType MatchBuildingName()
    {
        var retMT = MatchType.Fail;
        var a = new List<MatchableAddress.Field>();
        a.AddNN(sourceAddress.Throughfare);
        var b = new List<MatchableAddress.Field>();
        b.AddNN(targetAddress.Throughfare);
        if (sourceAddress.Throughfare.Count == 0)
        {
            a.AddNN(sourceAddress.BuildingNameWhole);
        }
        if (targetAddress.Throughfare.Count == 0)
        {
            b.AddNN(targetAddress.BuildingNameWhole);
        }
        if (a.Count > sourceAddress.Throughfare.Count || b.Count > targetAddress.Throughfare.Count)
        {
            retMT = SydaVan.Core.Matching.Resources.ListMatch(a, b);
        }
        if (retMT <= MatchType.Blemished)
        {
            return MatchType.Blemished;
        }
        return retMT;
    }

    /// <summary>
    /// Building name and dependant localities are compared as one list per side. A match at or
    /// below Blemished is capped at Blemished.
    /// </summary>
    public MatchType MatchDependantLocality()
    {
        var a = new List<MatchableAddress.Field>();
        var b = new List<MatchableAddress.Field>();
        a.AddNN(sourceAddress.BuildingNameWhole);
        b.AddNN(targetAddress.BuildingNameWhole);
        a.AddNN(sourceAddress.DependantLocality);
        b.AddNN(targetAddress.DependantLocality);
        // Both locality lists are appended to each side, after that side's building name.
        a.AddNN(sourceAddress.DependantLocality2);
        b.AddNN(targetAddress.DependantLocality2);
        var retMT = SydaVan.Core.Matching.Resources.ListMatch(a, b);
        if (retMT <= MatchType.Blemished)
        {
            return MatchType.Blemished;
        }
        return retMT;
    }

    /// <summary>
    /// Thoroughfare plus dependant locality are compared only when some side gained locality
    /// entries beyond its Throughfare count. Otherwise the result is Fail.
    /// </summary>
    public MatchType MatchThroughfareWhole()
    {
        var retMT = MatchType.Fail;
        var a = new List<MatchableAddress.Field>();
        var b = new List<MatchableAddress.Field>();
        a.AddNN(sourceAddress.Throughfare);
        b.AddNN(targetAddress.Throughfare);
        a.AddNN(sourceAddress.DependantLocality);
        b.AddNN(targetAddress.DependantLocality);
        if (a.Count > sourceAddress.Throughfare.Count || b.Count > targetAddress.Throughfare.Count)
        {
            retMT = SydaVan.Core.Matching.Resources.ListMatch(a, b);
        }
        if (retMT <= MatchType.Blemished)
        {
            return MatchType.Blemished;
        }
        return retMT;
    }

    public MatchType MatchOrganisationWhole()
    {
        var a = new List<MatchableAddress.Field>();
        var b = new List<MatchableAddress.Field>();
        a.AddNN(sourceAddress.Organisation);
        b.AddNN(targetAddress.Organisation);
        a.AddNN(sourceAddress.ThroughfareWhole);
        b.AddNN(targetAddress.ThroughfareWhole);
        return MatchOrganisationLists(a, b);
    }

    /// <summary>
    /// Whole thoroughfare and whole qualified thoroughfare are combined per side. The growth test
    /// measures against the plain Throughfare count, not ThroughfareWhole.
    /// </summary>
    public MatchType MatchQualifiedThroughfare()
    {
        var retMT = MatchType.Fail;
        var a = new List<MatchableAddress.Field>();
        a.AddNN(sourceAddress.ThroughfareWhole);
        var b = new List<MatchableAddress.Field>();
        b.AddNN(targetAddress.ThroughfareWhole);
        a.AddNN(sourceAddress.QThroughfareWhole);
        b.AddNN(targetAddress.QThroughfareWhole);
        if (a.Count > sourceAddress.Throughfare.Count || b.Count > targetAddress.Throughfare.Count)
        {
            retMT = SydaVan.Core.Matching.Resources.ListMatch(a, b);
        }
        if (retMT <= MatchType.Blemished)
        {
            return MatchType.Blemished;
        }
        return retMT;
    }

    /// <summary>
    /// Three stages run in turn, each returning as soon as a grade reaches Blemished or better: the
    /// descriptor lists, then Best with the whole thoroughfares, then descriptors extended with
    /// SearchValue. SearchValue is appended only after ParseDependantLocalities runs on both shared
    /// address objects. Anything that parse changes is visible to elements compared later in the
    /// loop.
    /// </summary>
    public MatchType MatchThroughfareDescriptor()
    {
        var retMT = SydaVan.Core.Matching.Resources.ListMatch(sourceAddress.ThroughfareDescriptor, targetAddress.ThroughfareDescriptor);
        if (retMT <= MatchType.Blemished)
        {
            return retMT;
        }
        retMT = Fuzzy.Best(retMT, SydaVan.Core.Matching.Resources.ListMatch(sourceAddress.ThroughfareWhole, targetAddress.ThroughfareWhole));
        if (retMT <= MatchType.Blemished)
        {
            return retMT;
        }
        var a = new List<MatchableAddress.Field>();
        a.AddNN(sourceAddress.ThroughfareDescriptor);
        var b = new List<MatchableAddress.Field>();
        b.AddNN(targetAddress.ThroughfareDescriptor);
        if (sourceAddress.ThroughfareDescriptor.Count > 0 || targetAddress.ThroughfareDescriptor.Count > 0)
        {
            sourceAddress.ParseDependantLocalities();
            targetAddress.ParseDependantLocalities();
            a.AddNN(sourceAddress.SearchValue);
            b.AddNN(targetAddress.SearchValue);
        }
        if (a.Count > sourceAddress.Throughfare.Count || b.Count > targetAddress.Throughfare.Count)
        {
            retMT = Fuzzy.Best(retMT, SydaVan.Core.Matching.Resources.ListMatch(a, b));
        }
        if (retMT <= MatchType.Blemished)
        {
            return MatchType.Blemished;
        }
        return retMT;
    }

    /// <summary>
    /// This mirrors MatchBuildingName on descriptors: each side uses its ThroughfareDescriptor,
    /// falling back to BuildingNameDesc when that is empty. The result is capped at Blemished.
    /// </summary>
    public MatchType MatchBuildingNameDescriptor()
    {
        var retMT = MatchType.Fail;
        var a = new List<MatchableAddress.Field>();
        a.AddNN(sourceAddress.ThroughfareDescriptor);
        var b = new List<MatchableAddress.Field>();
        b.AddNN(targetAddress.ThroughfareDescriptor);
        if (sourceAddress.ThroughfareDescriptor.Count == 0)
        {
            a.AddNN(sourceAddress.BuildingNameDesc);
        }
        if (targetAddress.ThroughfareDescriptor.Count == 0)
        {
            b.AddNN(targetAddress.BuildingNameDesc);
        }
        if (a.Count > sourceAddress.Throughfare.Count || b.Count > targetAddress.Throughfare.Count)
        {
            retMT = SydaVan.Core.Matching.Resources.ListMatch(a, b);
        }
        if (retMT <= MatchType.Blemished)
        {
            return MatchType.Blemished;
        }
        return retMT;
    }

    /// <summary>
    /// The comparison tries the whole building name, then the bare building name, then the name
    /// plus Extras along with an alias compound match. Only a success on the whole name sets
    /// buildingNameMatched. The extras grade is raised to Blemished when it is better than that, so
    /// an Extras-assisted match never reports better than Blemished. Fuzzy.Best combines the
    /// bare-name, extras and alias grades.
    /// </summary>
    public MatchType MatchBuildingNameAlias()
    {
        var retMT = Fuzzy.FuzzyMatch(sourceAddress.BuildingNameWhole, targetAddress.BuildingNameWhole, false);
        if (retMT <= MatchType.Blemished)
        {
            buildingNameMatched = true;
            return retMT;
        }
        retMT = Fuzzy.FuzzyMatch(sourceAddress.BuildingName, targetAddress.BuildingName, false);
        if (retMT <= MatchType.Blemished)
        {
            return retMT;
        }
        var a = new List<MatchableAddress.Field>();
        a.AddNN(sourceAddress.BuildingName);
        var b = new List<MatchableAddress.Field>();
        b.AddNN(targetAddress.BuildingName);
        a.AddNN(sourceAddress.Extras);
        b.AddNN(targetAddress.Extras);
        var extrasMT = SydaVan.Core.Matching.Resources.ListMatch(a, b);
        if (extrasMT < MatchType.Blemished)
        {
            extrasMT = MatchType.Blemished;
        }
        var aliasMT = SydaVan.Core.Matching.Resources.CompoundListMatch(a, b, new SydaVan.Core.Burst.Address.Sentence.MatchDelegate(SydaVan.Core.Burst.Address.UK_Culture.UK.Match.BuildingAlias), true);
        retMT = Fuzzy.Best(retMT, extrasMT, aliasMT);
        return retMT;
    }

    public MatchType MatchBuildingNameDesc()
    {
        return Fuzzy.FuzzyMatch(sourceAddress.BuildingNameDesc, targetAddress.BuildingNameDesc, false);
    }

    /// <summary>
    /// Post towns are compared first. If that is not good enough and either side has dependant
    /// localities, copies of the post-town lists get the localities appended, leaving the
    /// addresses' own lists unchanged. a and b are always assigned together, so the null check is
    /// effectively one condition.
    /// </summary>
    public MatchType MatchPostTownAndLocality()
    {
        var retMT = SydaVan.Core.Matching.Resources.ListMatch(sourceAddress.PostTown, targetAddress.PostTown);
        if (retMT <= MatchType.Blemished)
        {
            return retMT;
        }
        List<MatchableAddress.Field> a = null;
        List<MatchableAddress.Field> b = null;
        if (sourceAddress.DependantLocality.Count > 0 || targetAddress.DependantLocality.Count > 0)
        {
            a = new List<MatchableAddress.Field>(sourceAddress.PostTown);
            b = new List<MatchableAddress.Field>(targetAddress.PostTown);
            a.AddNN(sourceAddress.DependantLocality);
            b.AddNN(targetAddress.DependantLocality);
        }
        if (a != null && b != null)
        {
            retMT = SydaVan.Core.Matching.Resources.ListMatch(a, b);
        }
        if (retMT <= MatchType.Blemished)
        {
            return MatchType.Blemished;
        }
        return retMT;
    }

    public MatchType MatchFlat() => SydaVan.Core.Matching.Resources.ListMatch(sourceAddress.Flat, targetAddress.Flat);

    public MatchType MatchBlock() => SydaVan.Core.Matching.Resources.ListMatch(sourceAddress.Block, targetAddress.Block);

    public MatchType MatchHouse() => MatchStrings(sourceAddress.BuildingNumber, targetAddress.BuildingNumber);

    /// <summary>
    /// The grade depends only on emptiness and case-insensitive equality. Both empty gives Clear,
    /// exactly one empty gives Dangerous, and equal gives Absolute. Equal after turning the digit
    /// zero into the letter O gives NearAbsolute: "10" against "1O" becomes "1O" on both sides.
    /// Anything else is Fail.
    /// </summary>
    public MatchType MatchStrings(string a, string b)
    {
        if (string.IsNullOrEmpty(a) && string.IsNullOrEmpty(b))
        {
            return MatchType.Clear;
        }
        if (string.IsNullOrEmpty(a) || string.IsNullOrEmpty(b))
        {
            return MatchType.Dangerous;
        }
        if (string.Equals(a, b, StringComparison.OrdinalIgnoreCase))
        {
            return MatchType.Absolute;
        }
        string c = a.Replace('0', 'O');
        string d = b.Replace('0', 'O');
        if (string.Equals(c, d, StringComparison.OrdinalIgnoreCase))
        {
            return MatchType.NearAbsolute;
        }
        return MatchType.Fail;
    }
}
