/*
 * Gathers the parts of one address into lists and single values of Field so that a matcher can
 * compare them part by part. An instance is filled from one of four sources: a burst with a UK
 * culture, a UKCountry, an IFullAddress record, or explicit strings for the postcode, building,
 * flat, block, organisation and PO box. Allocate rebuilds the lists and copies in the source
 * parts, reading FullAddress when it is set and UK otherwise, so one of these must be present
 * before it runs. ResolveLocality then scans the dependant localities for a postcode and keeps the
 * first one found in matchOutcode and matchIncode.
 */
namespace SydaVan.Core.Matching
{
    using SydaVan.Core.Burst.Address;
    using SydaVan.Core.Burst.Address.UK_Culture.UK;
    using SydaVan.Core.PAF.Indexes;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;

    public class MatchableAddress
    {
        /// <summary>
        /// With a FullAddress source this holds two entries, the parsed organisation followed by
        /// the record's organisation name.
        /// </summary>
        public List<Field> Organisation;
        public Field Department;
        public List<Field> Flat;
        /// <summary>
        /// Holds the row form of the sub-building name, while Flat holds the name alone.
        /// </summary>
        public List<Field> FlatWhole;
        public List<Field> Block;
        public Field BuildingNumber;
        public Field BuildingNumberRaw;
        public Field BuildingName;
        public Field BuildingNameDesc;
        public Field BuildingNameWhole;
        /// <summary>
        /// In the UK path these three lists each get three entries in the same order (dependent
        /// thoroughfare, street furniture, street), so one index refers to the same level in all
        /// three. In the FullAddress path, ThroughfareWhole gets exactly two entries, while the
        /// other two lists get as many entries as the thoroughfare collections supply.
        /// </summary>
        public List<Field> ThroughfareWhole;
        public List<Field> Throughfare;
        public List<Field> ThroughfareDescriptor;
        public Field QThroughfare;
        public Field QThroughfareDescriptor;
        public Field QThroughfareWhole;
        public List<Field> DependantLocality;
        public List<Field> DependantLocality2;
        public List<Field> PostTown;
        public String Outcode;
        public String Incode;
        public String POBox;
        public Field Extras;
        public Field BottomExtras;
        public SydaVan.Core.Burst.Address.Burst Burst;
        public UKCountry UK;
        public IFullAddress FullAddress;
        /// <summary>
        /// Both stay null until ResolveLocality finds a postcode. A non-null matchOutcode makes any
        /// later ResolveLocality call return at once.
        /// </summary>
        internal string matchOutcode = null;
        internal string matchIncode = null;


        /// <summary>
        /// UK is set only for a UK culture. For any other culture, Allocate is skipped and every
        /// list stays null.
        /// </summary>
        public MatchableAddress(SydaVan.Core.Burst.Address.Burst burst, bool holdAllocation = false)
        {
            Burst = burst;
            if (burst.Culture.Country == Country.Countrys.UK)
                UK = (UKCountry)burst.Culture;

            // Passing holdAllocation as true defers the copying, and Allocate must then be called
            // before any list is read.
            if (!holdAllocation && UK != null)
                Allocate(null);
        }

        public MatchableAddress(UKCountry UKburst, bool holdAllocation = false)
        {
            UK = UKburst;

            if (!holdAllocation)
                Allocate(null);
        }

        public MatchableAddress(IFullAddress fullAddress, bool holdAllocation = false)
        {
            FullAddress = fullAddress;

            if (!holdAllocation)
                Allocate(null);
        }

        /// <summary>
        /// Each string becomes a Field through the implicit conversion. A null argument therefore
        /// becomes a null entry, so Flat or Block can hold one null item instead of being empty.
        /// </summary>
        public MatchableAddress(
            String outcode,
            String incode,
            String buildingNumber,
            String buildingName,
            String subBuildingName,
            String block,
            String organisation,
            String poBox)
        {
            CreateLists();
            Organisation.Add(organisation);
            BuildingNumber = buildingNumber;
            BuildingName = buildingName;
            BuildingNameWhole = buildingName;
            Flat.Add(subBuildingName);
            Block.Add(block);
            Outcode = outcode;
            Incode = incode;
            POBox = poBox;
        }

        /// <summary>
        /// CreateLists runs first, so a second call replaces the earlier contents instead of
        /// appending to them.
        /// </summary>
        public void Allocate(object o)
        {
            CreateLists();

            // FullAddress takes precedence, and UK is read only when no FullAddress was given.
            if (FullAddress == null)
            {
                Organisation.Add(UK.Organisation);
                Flat.Add(UK.Subsidiary_Building_Name);
                FlatWhole.Add(UK.Subsidiary_Building_Name_Row);
                Block.Add(UK.Building_Block);

                Department = UK.Department;
                BuildingNumber = UK.Building_Number;

                BuildingNumberRaw = UK.Text(UKCountry.UKElement.House, UK.language, false, -1, true);
                BuildingName = UK.Building_Name;

                BuildingNameDesc = UK.Building_Name_Descriptor;
                BuildingNameWhole = UK.Building_Name_Row;

                // These three groups are added in a fixed order, which keeps the thoroughfare,
                // descriptor and row lists aligned by index.
                Throughfare.Add(UK.Dependent_Thoroughfare_Name);
                ThroughfareDescriptor.Add(UK.Dependent_Thoroughfare_Descriptor);
                ThroughfareWhole.Add(UK.Dependent_Thoroughfare_Row);

                Throughfare.Add(UK.Street_Furniture_Name);
                ThroughfareDescriptor.Add(UK.Street_Furniture_Descriptor);
                ThroughfareWhole.Add(UK.Street_Furniture_Row);

                Throughfare.Add(UK.Street_Name);
                ThroughfareDescriptor.Add(UK.Street_Descriptor);
                ThroughfareWhole.Add(UK.Street_Row);

                QThroughfare = UK.Thoroughfare_Name;
                QThroughfareDescriptor = UK.Thoroughfare_Descriptor;

                QThroughfareWhole = UK.Built_Up_Area_Sub_Division_Name;
                // In this path the dependent locality comes before the double dependent one, and
                // that order decides which one ResolveLocality tries first.
                DependantLocality.Add(UK.Dependent_Locality);
                DependantLocality.Add(UK.Double_Dependent_Locality);
                PostTown.Add(UK.Post_Town);

                Outcode = UK.Postcode_Outcode;
                Incode = UK.Postcode_Incode;
                Extras = UK.Normal_Extras;
                BottomExtras = UK.Extras;
            }
            else
            {
                Organisation.Add(FullAddress.organisation);
                Organisation.Add(FullAddress.Record.Organisation_Name);
                Department = FullAddress.department;
                Flat.Add(FullAddress.Record.Sub_Building_Name);
                FlatWhole.Add(FullAddress.Record.Sub_Building_Name_Row);
                Block.Add(FullAddress.Record.Building_Block);
                BuildingNumber = FullAddress.Record.Building_Number;
                BuildingNumberRaw = FullAddress.Record.Building_Number_Raw;
                BuildingName = FullAddress.Record.Building_Name;
                BuildingNameDesc = FullAddress.Record.Building_Name_Descriptor;
                BuildingNameWhole = FullAddress.Record.Building_Name_Row;

                Throughfare.Add(FullAddress.Record.Dependent_Thoroughfare_Name);
                ThroughfareDescriptor.Add(FullAddress.Record.Dependent_Thoroughfare_Descriptor);
                ThroughfareWhole.Add(FullAddress.Record.Dependent_Thoroughfare_Row);

                Throughfare.AddRange(FullAddress.thoroughfares);
                ThroughfareDescriptor.AddRange(FullAddress.thoroughfareDescriptors);
                ThroughfareWhole.Add(FullAddress.Record.Thoroughfare_Row);

                QThroughfare = FullAddress.Record.Thoroughfare_Name;
                QThroughfareDescriptor = FullAddress.Record.Thoroughfare_Descriptor;
                QThroughfareWhole = FullAddress.Record.Built_Up_Area_Sub_Division_Name;

                // Here the double dependent locality comes first and is added only when it is
                // non-empty. The dependant locality is added in every case.
                if (!string.IsNullOrEmpty(FullAddress.doubleDependantLocality))
                    DependantLocality.Add(FullAddress.doubleDependantLocality);
                DependantLocality.Add(FullAddress.dependantLocality);

                // The post town is followed by the other localities and then by the counties, so
                // county names are also candidates in this list.
                PostTown.Add(FullAddress.locality);
                PostTown.AddRange(FullAddress.localities);
                PostTown.AddRange(FullAddress.counties);

                Outcode = FullAddress.outcode;
                Incode = FullAddress.incode;
                Extras = FullAddress.Record.Normal_Extras;
                BottomExtras = FullAddress.Record.Extras;
            }
        }

        /// <summary>
        /// DependantLocality2 is not created here and keeps whatever value it had before.
        /// </summary>
        private void CreateLists()
        {
            Organisation        = new List<Field>();
            Flat                = new List<Field>();
            FlatWhole           = new List<Field>();
            Block               = new List<Field>();
            Throughfare         = new List<Field>();
            ThroughfareDescriptor = new List<Field>();
            ThroughfareWhole    = new List<Field>();
            DependantLocality   = new List<Field>();
            PostTown            = new List<Field>();
        }

        /// <summary>
        /// The lists must already exist, because DependantLocality.Count is read first. Entries are
        /// tried in list order, and the first one for which Nugget reports a match sets both codes.
        /// The remainder that Nugget returns is discarded.
        /// </summary>
        internal void ResolveLocality()
        {
            string outcode = null, incode = null, remainder = null;

            if (DependantLocality.Count == 0 || matchOutcode != null)
                return;

            foreach (Field f in DependantLocality)
            {
                if (f == null)
                    continue;

                // ToString turns a Field holding a null value into "", so Nugget never receives
                // null from this point.
                string val = f.ToString();

                bool found = EireUKDependentLocality.Nugget(val, ref outcode, ref incode, ref remainder);

                if (found)
                {
                    matchOutcode = outcode;
                    matchIncode = incode;
                    break;
                }
            }
        }

        /// <summary>
        /// Wraps one address part together with a Matched flag, which starts false.
        /// </summary>
        public class Field
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string fieldValue;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            bool matched;

            public string Value
            {
                get { return fieldValue; }
                set { fieldValue = value; }
            }

            public bool Matched
            {
                get { return matched; }
                set { matched = value; }
            }

            public Field(string f)
            {
                Value = f;
                Matched = false;
            }

            /// <summary>
            /// A null string maps to a null Field rather than to a Field holding null, which is why
            /// the lists can contain null entries.
            /// </summary>
            public static implicit operator Field(string s)
            { return s == null ? null : new Field(s); }

            /// <summary>
            /// A null Field converts to a null string, whereas ToString on a Field holding a null
            /// value gives "".
            /// </summary>
            public static implicit operator string(Field t)
            { return t == null ? null : t.Value; }

            public override string ToString()
            {
                return Value == null ? "" : Value;
            }
        }
    }

}
