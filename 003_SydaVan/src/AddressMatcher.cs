/*
 * Grades how closely an input address matches a reference address, one grade per address element,
 * and returns the grades as a byte array. BuildResults walks the values 0 to 14 cast to
 * MatchElements and sends each to MatchElement, which hands the work to helper classes that
 * receive this matcher. The two descriptor elements instead copy their parent element's grade when
 * an earlier matcher has set one of the two flag fields. Listed ignored columns are then cleared,
 * and a chain of ApplyFallbackMatch calls retries pairs of poorly graded elements with a combined
 * comparison. Throughout, a grade below Blemished counts as a match, and most combined matchers
 * never return anything better than Blemished.
 */
using SydaVan.Core.Burst.Address.Sentence;
using SydaVan.Core.Matching;
using SydaVan.Core.Matching.Fuzzy;
using System;
using System.Collections.Generic;
using System.Linq;
using UKMatch = SydaVan.Core.Burst.Address.UK_Culture.UK.Match;

/// <summary>
/// Compares one input/reference pair; the two flag fields are set during matching and never cleared
/// here, so they carry over if BuildResults is called again on the same instance.
/// </summary>
internal class AddressMatcher
{
    private MatchableAddress inputAddress;
    private MatchableAddress referenceAddress;
    /// <summary>
    /// Only its ignoredColumns list is read here; those elements are forced to Clear after grading.
    /// </summary>
    private Match match;
    /// <summary>
    /// Indexed by (int)MatchElements; filled in BuildResults and then overwritten in place by the
    /// fallback passes.
    /// </summary>
    private MatchType[] results;
    /// <summary>
    /// Set by MatchBuildingNameAliases when the whole building names match; BuildResults then gives
    /// BuildingNameDescriptor the BuildingName grade instead of grading it separately.
    /// </summary>
    private bool buildingNameWholeMatched = false;
    /// <summary>
    /// Set by MatchThroughfares when thoroughfares match only after extras are added; read by
    /// BuildResults for ThroughfareDescriptor.
    /// </summary>
    private bool throughfareMatched = false;

    public AddressMatcher(Match match, MatchableAddress input, MatchableAddress reference)
    {
        this.match = match;
        this.inputAddress = input;
        this.referenceAddress = reference;
    }

    internal byte[] BuildResults()
    {
        // A new array is made on each call, but the flag fields are not reset with it.
        this.results = new MatchType[15];
        for (int i = 0; i < 15; i++)
        {
            MatchElements mt = (MatchElements)i;
            MatchType e;
            switch (mt)
            {
                // Copying results[BuildingName] relies on BuildingName coming earlier in the loop
                // than its descriptor; otherwise the slot still holds its default value.
                case MatchElements.BuildingNameDescriptor:
                    e = this.buildingNameWholeMatched
                        ? this.results[(int)MatchElements.BuildingName]
                        : MatchElement(mt);

                    break;
                case MatchElements.ThroughfareDescriptor:
                    e = this.throughfareMatched
                        ? this.results[(int)MatchElements.Throughfare]
                        : MatchElement(mt);

                    break;

                default:
                    e = MatchElement(mt);
                    break;
            }

            this.results[i] = e;
        }

        // Clearing happens before the fallbacks, so a cleared grade is what the fallback threshold
        // checks see.
        if (this.match.ignoredColumns != null)
        {
            using (var enumerator = this.match.ignoredColumns.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    MatchElements me = enumerator.Current;
                    this.results[(int)me] = MatchType.Clear;
                }
            }
        }

        // Each call reads its two grades when it is made, so a later call sees grades rewritten by
        // earlier ones and the order of these calls matters. For example, if Throughfare and
        // BuildingName are both at or above Dangerous and MatchBuildingNames returns a grade below
        // Blemished, all four listed elements become Blemished.
        ApplyFallbackMatch(this.results[(int)MatchElements.Throughfare], this.results[(int)MatchElements.BuildingName], MatchType.Dangerous, MatchType.Blemished, () => MatchBuildingNames(), new MatchElements[] { MatchElements.Throughfare, MatchElements.BuildingName, MatchElements.ThroughfareDescriptor, MatchElements.BuildingNameDescriptor });
        ApplyFallbackMatch(this.results[(int)MatchElements.Organisation], this.results[(int)MatchElements.BuildingName], MatchType.Dangerous, MatchType.Blemished, () => MatchNames(), new MatchElements[] { MatchElements.Organisation, MatchElements.BuildingName, MatchElements.BuildingNameDescriptor });
        ApplyFallbackMatch(this.results[(int)MatchElements.Throughfare], this.results[(int)MatchElements.DependantLocality], MatchType.Dangerous, MatchType.Blemished, () => MatchDependantLocalities(), new MatchElements[] { MatchElements.Throughfare, MatchElements.DependantLocality, MatchElements.ThroughfareDescriptor });
        ApplyFallbackMatch(this.results[(int)MatchElements.BuildingName], this.results[(int)MatchElements.DependantLocality], MatchType.Dangerous, MatchType.Blemished, () => MatchLocalities(), new MatchElements[] { MatchElements.BuildingName, MatchElements.DependantLocality });
        ApplyFallbackMatch(this.results[(int)MatchElements.Throughfare], this.results[(int)MatchElements.QualTfare], MatchType.Dangerous, MatchType.Blemished, () => MatchQualifiedThroughfares(), new MatchElements[] { MatchElements.Throughfare, MatchElements.ThroughfareDescriptor, MatchElements.QualTfare, MatchElements.QualTfareDesc });
        ApplyFallbackMatch(this.results[(int)MatchElements.Throughfare], this.results[(int)MatchElements.Organisation], MatchType.Dangerous, MatchType.Blemished, () => MatchThroughfareOrganisations(), new MatchElements[] { MatchElements.Throughfare, MatchElements.Organisation, MatchElements.ThroughfareDescriptor });
        // Promotes Flat from Dangerous to NearAbsolute when House is NearAbsolute and
        // CharReader2.syg gives '%' for either side's raw building number; this runs before the
        // House/Flat fallback below, which then sees the promoted grade.
        bool flag = this.results[(int)MatchElements.House] == MatchType.NearAbsolute
            && this.results[(int)MatchElements.Flat] == MatchType.Dangerous
            && (CharReader2.syg(AddressFieldReader.vmh(this.inputAddress.BuildingNumberRaw)) == '%'
                || CharReader2.syg(AddressFieldReader.vmh(this.referenceAddress.BuildingNumberRaw)) == '%');
        if (flag)
        {
            this.results[(int)MatchElements.Flat] = MatchType.NearAbsolute;
        }
        ApplyFallbackMatch(this.results[(int)MatchElements.House], this.results[(int)MatchElements.Flat], MatchType.Dangerous, MatchType.Blemished, () => MatchFlats(), new MatchElements[] { MatchElements.House, MatchElements.Flat });
        // A poorly graded post town is retried with each side's BottomExtras joined to its post
        // town; a match only lifts PostTown to Blemished, not to the better grade vvj returned.
        if (this.results[(int)MatchElements.PostTown] >= MatchType.Dangerous)
        {
            List<MatchableAddress.Field> list = SingletonHolder090.vub();
            List<MatchableAddress.Field> list2 = SingletonHolder090.vub();
            SingletonHolder106.vvh(list, this.inputAddress.PostTown);
            SingletonHolder106.vvh(list2, this.referenceAddress.PostTown);
            SingletonHolder100.vuv(list, this.inputAddress.BottomExtras);
            SingletonHolder100.vuv(list2, this.referenceAddress.BottomExtras);
            MatchType item = SingletonHolder107.vvj(list, list2);
            if (item < MatchType.Blemished)
            {
                this.results[(int)MatchElements.PostTown] = MatchType.Blemished;
            }
        }

        // Each grade is narrowed to its underlying value as a byte, in element order.
        byte[] array = new byte[this.results.Length];
        for (int i = 0; i < array.Length; i++)
        {
            array[i] = (byte)this.results[i];
        }
        return array;
    }
    /// <summary>
    /// Runs matcher only when both grades are at or above threshold; if it returns a grade below
    /// Blemished, every listed element is set to fallback, not to the matcher's own grade. If
    /// either grade is already better than threshold, nothing is called and nothing changes.
    /// </summary>
    private void ApplyFallbackMatch(MatchType first, MatchType second, MatchType threshold, MatchType fallback, Func<MatchType> matcher, params MatchElements[] elements)
    {
        bool flag = first >= threshold && second >= threshold;
        if (flag)
        {
            MatchType m = matcher();
            bool flag2 = m < MatchType.Blemished;
            if (flag2)
            {
                foreach (MatchElements element in elements)
                {
                    this.results[(int)element] = fallback;
                }
            }
        }
    }
    /// <summary>
    /// Picks the grading routine for one element; most routines get the whole matcher, while the
    /// qualified thoroughfare, dependant locality, outcode, incode and PO box cases pass the two
    /// sides' fields directly.
    /// </summary>
    private MatchType MatchElement(MatchElements ind)
    {
        switch (ind)
        {
            case MatchElements.Organisation:
                return SingletonHolder109.vvn(this, null, null);

            case MatchElements.Flat:
                return SingletonHolder110.vvp(this);

            case MatchElements.Block:
                return SingletonHolder111.vvr(this);

            case MatchElements.House:
                return SingletonHolder112.vvt(this);

            case MatchElements.BuildingName:
                return SingletonHolder113.vvv(this);

            case MatchElements.BuildingNameDescriptor:
                return SingletonHolder114.vvx(this);

            case MatchElements.Throughfare:
                return SingletonHolder115.vvz(this);

            case MatchElements.ThroughfareDescriptor:
                return SingletonHolder116.vwb(this);

            case MatchElements.QualTfare:
                return SingletonHolder117.vwd(this.inputAddress.QThroughfare, this.referenceAddress.QThroughfare, false);

            case MatchElements.QualTfareDesc:
                return SingletonHolder117.vwd(this.inputAddress.QThroughfareDescriptor, this.referenceAddress.QThroughfareDescriptor, false);

            case MatchElements.DependantLocality:
                return SingletonHolder107.vvj(this.inputAddress.DependantLocality, this.referenceAddress.DependantLocality);

            case MatchElements.PostTown:
                return SingletonHolder118.vwf(this);

            case MatchElements.Outcode:
                return SingletonHolder119.vwh(this, this.inputAddress.Outcode, this.referenceAddress.Outcode);

            case MatchElements.Incode:
                return SingletonHolder119.vwh(this, this.inputAddress.Incode, this.referenceAddress.Incode);

            case MatchElements.POBox:
                return SingletonHolder001.vnf(this.inputAddress.POBox, this.referenceAddress.POBox, false);
        }
        // Reached only for a value with no case above.
        MatchType matchType = MatchType.Error;
        return matchType;
    }
    /// <summary>
    /// With no input list both sides fall back to their Organisation lists, and any reference list
    /// passed is then ignored. A grade of Blemished or better is returned as is; otherwise an alias
    /// comparison using UKMatch.OrgAlias is tried and vwl combines the two grades.
    /// </summary>
    public MatchType MatchFieldLists(List<MatchableAddress.Field> input = null, List<MatchableAddress.Field> reference = null)
    {
        bool flag = input == null;
        if (flag)
        {
            input = this.inputAddress.Organisation;
            reference = this.referenceAddress.Organisation;
        }
        MatchType matchType = SingletonHolder107.vvj(input, reference);
        // This check uses <=, so a plain Blemished grade also skips the alias step, unlike the
        // strict < Blemished checks elsewhere.
        if (matchType <= MatchType.Blemished)
        {
            return matchType;
        }
        MatchType aliasType = SingletonHolder120.vwj(input, reference, new MatchDelegate(UKMatch.OrgAlias), true);
        return SingletonHolder121.vwl(matchType, aliasType);
    }
    /// <summary>
    /// Compares organisation plus whole building name on each side, so a name recorded as an
    /// organisation on one side and a building on the other can still line up.
    /// </summary>
    public MatchType MatchNames()
    {
        List<MatchableAddress.Field> input = SingletonHolder090.vub();
        List<MatchableAddress.Field> reference = SingletonHolder090.vub();
        SingletonHolder106.vvh(input, this.inputAddress.Organisation);
        SingletonHolder106.vvh(reference, this.referenceAddress.Organisation);
        SingletonHolder100.vuv(input, this.inputAddress.BuildingNameWhole);
        SingletonHolder100.vuv(reference, this.referenceAddress.BuildingNameWhole);
        // Department is added only to the reference side's list.
        SingletonHolder100.vuv(reference, this.referenceAddress.Department);
        MatchType matchType = SingletonHolder109.vvn(this, input, reference);
        return matchType;
    }
    /// <summary>
    /// Keeps only whole-flat fields for which CharReader2.syg gives '#'. If neither side has any,
    /// the result is Fail without comparing; if just one side has some, the comparison still runs
    /// after the building numbers are appended.
    /// </summary>
    public MatchType MatchFlats()
    {
        List<MatchableAddress.Field> list = this.inputAddress.FlatWhole.Where((MatchableAddress.Field a) => CharReader2.syg(AddressFieldReader.vmh(a)) == '#').ToList();
        List<MatchableAddress.Field> list2 = this.referenceAddress.FlatWhole.Where((MatchableAddress.Field a) => CharReader2.syg(AddressFieldReader.vmh(a)) == '#').ToList();
        bool flag = ListCounter.vlz(list) == 0 && ListCounter.vlz(list2) == 0;
        if (flag)
        {
            return MatchType.Fail;
        }
        SingletonHolder100.vuv(list, this.inputAddress.BuildingNumber);
        SingletonHolder100.vuv(list2, this.referenceAddress.BuildingNumber);
        return SingletonHolder107.vvj(list, list2);
    }
    /// <summary>
    /// Compares whole thoroughfares first and returns at once on a match; otherwise retries with
    /// extras appended.
    /// </summary>
    public MatchType MatchThroughfares()
    {
        List<MatchableAddress.Field> list = SingletonHolder090.vub();
        SingletonHolder106.vvh(list, this.inputAddress.ThroughfareWhole);
        List<MatchableAddress.Field> list2 = SingletonHolder090.vub();
        SingletonHolder106.vvh(list2, this.referenceAddress.ThroughfareWhole);
        MatchType matchType = SingletonHolder107.vvj(list, list2);
        bool flag = matchType < MatchType.Blemished;
        if (flag)
        {
            return matchType;
        }
        SingletonHolder100.vuv(list, this.inputAddress.Extras);
        SingletonHolder100.vuv(list2, this.referenceAddress.Extras);
        MatchType extrasType = SingletonHolder107.vvj(list, list2);
        // When the thoroughfares match once extras are added, throughfareMatched is set so the
        // descriptor takes the thoroughfare grade.
        bool flag2 = extrasType < MatchType.Blemished;
        if (flag2)
        {
            this.throughfareMatched = true;
            return extrasType;
        }
        // Neither attempt matched, so vwl merges the plain and with-extras grades.
        matchType = SingletonHolder121.vwl(matchType, extrasType);
        return matchType;
    }
    /// <summary>
    /// Starts from each side's thoroughfare, adding the whole building name only on a side with no
    /// thoroughfare, so a building name can stand in for a missing street.
    /// </summary>
    public MatchType MatchBuildingNames()
    {
        MatchType item = MatchType.Fail;
        List<MatchableAddress.Field> list = SingletonHolder090.vub();
        SingletonHolder106.vvh(list, this.inputAddress.Throughfare);
        List<MatchableAddress.Field> list2 = SingletonHolder090.vub();
        SingletonHolder106.vvh(list2, this.referenceAddress.Throughfare);
        bool flag = ListCounter.vlz(this.inputAddress.Throughfare) == 0;
        if (flag)
        {
            SingletonHolder100.vuv(list, this.inputAddress.BuildingNameWhole);
        }
        bool flag2 = ListCounter.vlz(this.referenceAddress.Throughfare) == 0;
        if (flag2)
        {
            SingletonHolder100.vuv(list2, this.referenceAddress.BuildingNameWhole);
        }
        // The comparison runs only if at least one list grew beyond its thoroughfare count,
        // meaning a building name was added; otherwise the result stays Fail.
        bool flag3 = ListCounter.vlz(list) > ListCounter.vlz(this.inputAddress.Throughfare) || ListCounter.vlz(list2) > ListCounter.vlz(this.referenceAddress.Throughfare);
        if (flag3)
        {
            item = SingletonHolder107.vvj(list, list2);
        }
        // Caps the best outcome at Blemished: an Absolute from vvj returns Blemished, while Fail
        // stays Fail.
        return item < MatchType.Blemished ? MatchType.Blemished : item;
    }
    /// <summary>
    /// Compares building name plus both dependant localities per side, with no size check, so it
    /// always runs vvj.
    /// </summary>
    public MatchType MatchLocalities()
    {
        MatchType item = MatchType.Fail;
        List<MatchableAddress.Field> list = SingletonHolder090.vub();
        List<MatchableAddress.Field> list2 = SingletonHolder090.vub();
        SingletonHolder100.vuv(list, this.inputAddress.BuildingNameWhole);
        SingletonHolder100.vuv(list2, this.referenceAddress.BuildingNameWhole);
        // Both dependant localities are added to each list, after that side's building name.
        SingletonHolder106.vvh(list, this.inputAddress.DependantLocality);
        SingletonHolder106.vvh(list2, this.referenceAddress.DependantLocality);
        SingletonHolder106.vvh(list, this.inputAddress.DependantLocality2);
        SingletonHolder106.vvh(list2, this.referenceAddress.DependantLocality2);
        // vvj is run on both lists unconditionally; the result is capped at Blemished as in the
        // other combined matchers.
        item = SingletonHolder107.vvj(list, list2);
        return item < MatchType.Blemished ? MatchType.Blemished : item;
    }
    /// <summary>
    /// Joins thoroughfare and first dependant locality per side, catching a locality recorded as a
    /// street on one side.
    /// </summary>
    public MatchType MatchDependantLocalities()
    {
        MatchType item = MatchType.Fail;
        List<MatchableAddress.Field> list = SingletonHolder090.vub();
        List<MatchableAddress.Field> list2 = SingletonHolder090.vub();
        SingletonHolder106.vvh(list, this.inputAddress.Throughfare);
        SingletonHolder106.vvh(list2, this.referenceAddress.Throughfare);
        SingletonHolder106.vvh(list, this.inputAddress.DependantLocality);
        SingletonHolder106.vvh(list2, this.referenceAddress.DependantLocality);
        // Skips the comparison, leaving Fail, unless a dependant locality added something to at
        // least one list.
        bool flag = ListCounter.vlz(list) > ListCounter.vlz(this.inputAddress.Throughfare) || ListCounter.vlz(list2) > ListCounter.vlz(this.referenceAddress.Throughfare);
        if (flag)
        {
            item = SingletonHolder107.vvj(list, list2);
        }
        return item < MatchType.Blemished ? MatchType.Blemished : item;
    }
    /// <summary>
    /// Joins organisation and whole thoroughfare and grades them with the same vvn routine the
    /// Organisation element uses; unlike its siblings, the result is not capped at Blemished.
    /// </summary>
    public MatchType MatchThroughfareOrganisations()
    {
        List<MatchableAddress.Field> list = SingletonHolder090.vub();
        List<MatchableAddress.Field> list2 = SingletonHolder090.vub();
        SingletonHolder106.vvh(list, this.inputAddress.Organisation);
        SingletonHolder106.vvh(list2, this.referenceAddress.Organisation);
        SingletonHolder106.vvh(list, this.inputAddress.ThroughfareWhole);
        SingletonHolder106.vvh(list2, this.referenceAddress.ThroughfareWhole);
        MatchType item = SingletonHolder109.vvn(this, list, list2);
        return item;
    }
    /// <summary>
    /// Joins whole thoroughfare and whole qualified thoroughfare per side.
    /// </summary>
    public MatchType MatchQualifiedThroughfares()
    {
        MatchType matchType = MatchType.Fail;
        List<MatchableAddress.Field> list = SingletonHolder090.vub();
        SingletonHolder106.vvh(list, this.inputAddress.ThroughfareWhole);
        List<MatchableAddress.Field> list2 = SingletonHolder090.vub();
        SingletonHolder106.vvh(list2, this.referenceAddress.ThroughfareWhole);
        SingletonHolder100.vuv(list, this.inputAddress.QThroughfareWhole);
        SingletonHolder100.vuv(list2, this.referenceAddress.QThroughfareWhole);
        // The growth check measures against the Throughfare list, not ThroughfareWhole, so it
        // depends on how those two lists relate in length.
        bool flag = ListCounter.vlz(list) > ListCounter.vlz(this.inputAddress.Throughfare) || ListCounter.vlz(list2) > ListCounter.vlz(this.referenceAddress.Throughfare);
        if (flag)
        {
            matchType = SingletonHolder107.vvj(list, list2);
        }
        return matchType < MatchType.Blemished ? MatchType.Blemished : matchType;
    }
    /// <summary>
    /// Tries three steps in turn, returning on the first match: descriptors alone, then merged with
    /// a whole-thoroughfare comparison, then descriptors with each side's SearchValue.
    /// </summary>
    public MatchType MatchThroughfareDescriptors()
    {
        MatchType item = SingletonHolder107.vvj(this.inputAddress.ThroughfareDescriptor, this.referenceAddress.ThroughfareDescriptor);
        bool flag = item < MatchType.Blemished;
        if (flag)
        {
            return item;
        }
        // vwl merges the descriptor grade with the whole-thoroughfare grade before testing again.
        item = SingletonHolder121.vwl(item, SingletonHolder107.vvj(this.inputAddress.ThroughfareWhole, this.referenceAddress.ThroughfareWhole));
        bool flag2 = item < MatchType.Blemished;
        if (flag2)
        {
            return item;
        }
        List<MatchableAddress.Field> list = SingletonHolder090.vub();
        SingletonHolder106.vvh(list, this.inputAddress.ThroughfareDescriptor);
        List<MatchableAddress.Field> list2 = SingletonHolder090.vub();
        SingletonHolder106.vvh(list2, this.referenceAddress.ThroughfareDescriptor);
        // vwv is called on each address before its SearchValue is read, and only when at least one
        // side has a descriptor.
        bool flag3 = ListCounter.vlz(this.inputAddress.ThroughfareDescriptor) > 0 || ListCounter.vlz(this.referenceAddress.ThroughfareDescriptor) > 0;
        if (flag3)
        {
            SingletonHolder126.vwv(this.inputAddress);
            SingletonHolder126.vwv(this.referenceAddress);
            SingletonHolder036.vpx(list, this.inputAddress.SearchValue);
            SingletonHolder036.vpx(list2, this.referenceAddress.SearchValue);
        }
        // The SearchValue comparison is merged in only if some list grew past its thoroughfare
        // count.
        bool flag4 = ListCounter.vlz(list) > ListCounter.vlz(this.inputAddress.Throughfare) || ListCounter.vlz(list2) > ListCounter.vlz(this.referenceAddress.Throughfare);
        if (flag4)
        {
            item = SingletonHolder121.vwl(item, SingletonHolder107.vvj(list, list2));
        }
        return item < MatchType.Blemished ? MatchType.Blemished : item;
    }
    /// <summary>
    /// Mirrors MatchBuildingNames for descriptors: a side without a thoroughfare descriptor uses
    /// its building name descriptor instead, and the growth check is against the Throughfare
    /// counts.
    /// </summary>
    public MatchType MatchBuildingNameDescriptors()
    {
        MatchType item = MatchType.Fail;
        List<MatchableAddress.Field> list = SingletonHolder090.vub();
        SingletonHolder106.vvh(list, this.inputAddress.ThroughfareDescriptor);
        List<MatchableAddress.Field> list2 = SingletonHolder090.vub();
        SingletonHolder106.vvh(list2, this.referenceAddress.ThroughfareDescriptor);
        bool flag = ListCounter.vlz(this.inputAddress.ThroughfareDescriptor) == 0;
        if (flag)
        {
            SingletonHolder100.vuv(list, this.inputAddress.BuildingNameDesc);
        }
        bool flag2 = ListCounter.vlz(this.referenceAddress.ThroughfareDescriptor) == 0;
        if (flag2)
        {
            SingletonHolder100.vuv(list2, this.referenceAddress.BuildingNameDesc);
        }
        bool flag3 = ListCounter.vlz(list) > ListCounter.vlz(this.inputAddress.Throughfare) || ListCounter.vlz(list2) > ListCounter.vlz(this.referenceAddress.Throughfare);
        if (flag3)
        {
            item = SingletonHolder107.vvj(list, list2);
        }
        return item < MatchType.Blemished ? MatchType.Blemished : item;
    }
    /// <summary>
    /// Tries whole building names, then building names, then building names with extras plus an
    /// alias check, returning at the first grade below Blemished.
    /// </summary>
    public MatchType MatchBuildingNameAliases()
    {
        MatchType item = SingletonHolder117.vwd(this.inputAddress.BuildingNameWhole, this.referenceAddress.BuildingNameWhole, false);
        bool flag = item < MatchType.Blemished;
        if (flag)
        {
            // Recording this lets BuildResults reuse the BuildingName grade for its descriptor.
            this.buildingNameWholeMatched = true;
            return item;
        }
        item = SingletonHolder117.vwd(this.inputAddress.BuildingName, this.referenceAddress.BuildingName, false);
        bool flag2 = item < MatchType.Blemished;
        if (flag2)
        {
            return item;
        }
        List<MatchableAddress.Field> list = SingletonHolder090.vub();
        SingletonHolder100.vuv(list, this.inputAddress.BuildingName);
        List<MatchableAddress.Field> list2 = SingletonHolder090.vub();
        SingletonHolder100.vuv(list2, this.referenceAddress.BuildingName);
        SingletonHolder100.vuv(list, this.inputAddress.Extras);
        SingletonHolder100.vuv(list2, this.referenceAddress.Extras);
        MatchType extrasType = SingletonHolder107.vvj(list, list2);
        // Grades whose numeric value is under 2 are raised to Blemished before the three grades
        // are merged.
        bool flag3 = (int)extrasType < 2;
        if (flag3)
        {
            extrasType = MatchType.Blemished;
        }
        MatchType aliasType = SingletonHolder120.vwj(list, list2, new MatchDelegate(UKMatch.BuildingAlias), true);
        // vwx merges the building name grade, the extras grade and the alias grade into one
        // result.
        item = SingletonHolder127.vwx(item, extrasType, aliasType);
        return item;
    }
    /// <summary>
    /// Direct comparison of building name descriptors with no fallback or cap.
    /// </summary>
    public MatchType MatchBuildingNameDescs()
    {
        MatchType item = SingletonHolder117.vwd(this.inputAddress.BuildingNameDesc, this.referenceAddress.BuildingNameDesc, false);
        return item;
    }
    /// <summary>
    /// Compares post towns directly; on a miss, and only if either side has a dependant locality,
    /// retries with each side's vwz result joined with its dependant locality.
    /// </summary>
    public MatchType MatchPostTowns()
    {
        MatchType item = SingletonHolder107.vvj(this.inputAddress.PostTown, this.referenceAddress.PostTown);
        bool flag = item < MatchType.Blemished;
        if (flag)
        {
            return item;
        }
        List<MatchableAddress.Field> list = null;
        List<MatchableAddress.Field> list2 = null;
        // With no dependant locality on either side, the lists stay null and the original post
        // town grade is only capped.
        bool flag2 = ListCounter.vlz(this.inputAddress.DependantLocality) > 0 || ListCounter.vlz(this.referenceAddress.DependantLocality) > 0;
        if (flag2)
        {
            list = SingletonHolder128.vwz(this.inputAddress.PostTown);
            list2 = SingletonHolder128.vwz(this.referenceAddress.PostTown);
            SingletonHolder106.vvh(list, this.inputAddress.DependantLocality);
            SingletonHolder106.vvh(list2, this.referenceAddress.DependantLocality);
        }
        bool flag3 = list != null && list2 != null;
        if (flag3)
        {
            item = SingletonHolder107.vvj(list, list2);
        }
        // The capped result can never be better than Blemished on this path.
        return item < MatchType.Blemished ? MatchType.Blemished : item;
    }
    /// <summary>
    /// Grades two strings. If StringChecks.qno holds for both, the result is Blemished; for only
    /// one, Dangerous; an equal pair gives Absolute; otherwise digit zero is replaced by letter O
    /// on both sides and compared again.
    /// </summary>
    public MatchType MatchStrings(string a, string b)
    {
        bool flag = StringChecks.qno(a) && StringChecks.qno(b);
        if (flag)
        {
            return MatchType.Blemished;
        }
        bool flag2 = StringChecks.qno(a) || StringChecks.qno(b);
        if (flag2)
        {
            return MatchType.Dangerous;
        }
        bool flag3 = StringComparer2.rby(a, b);
        if (flag3)
        {
            return MatchType.Absolute;
        }
        // For example, "10A" and "1OA" differ, but both become "1OA" here, so the pair gets
        // NearAbsolute rather than Fail.
        string text = CharReplacer.tpo(a, '0', 'O');
        string text2 = CharReplacer.tpo(b, '0', 'O');
        bool flag4 = StringComparer2.rby(text, text2);
        if (flag4)
        {
            return MatchType.NearAbsolute;
        }
        return MatchType.Fail;
    }
}
