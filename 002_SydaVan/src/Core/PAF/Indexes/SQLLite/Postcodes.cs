/*
 * Answers postcode lookups by routing them to three sub-indexes built on one engine and settings
 * object: one queried by outward code alone, one by outward plus inward code, and one that also
 * matches building number, name or sub-building. The constructor creates all three, and settings
 * reach them together through ChangeSettings. The Get overloads pick a sub-index by which
 * arguments are given: an empty inward code falls back to the outward-only lookup. CreatePostcode
 * builds each sub-index from the same source with the same options.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using SydaVan.Core.Address.V1.Redux;
using SydaVan.Core.Indexes;
using SydaVan.Core.Indexes.Sets;
using SydaVan.Core.Indexes.SQLLite;

namespace SydaVan.Core.PAF.Indexes.SQLLite
{
    [SuppressMessage("ReSharper", "SuggestVarOrType_DeconstructionDeclarations")]
    public sealed class Postcodes : IPAFIndex
    {
        private PostcodeMain _PCM;
        private PostcodeOI _PCOI;
        private PostcodeO _PCO;
        private Engine _Engine;

        /// <summary>
        /// With a null engine the three sub-indexes are still constructed, but settings are not
        /// applied and _Engine stays null.
        /// </summary>
        public Postcodes(Engine engine,IPAFSettings settings,bool obfuscate=false)
        {
            _PCM=new PostcodeMain(engine,settings,obfuscate);
            _PCOI=new PostcodeOI(engine,settings,obfuscate);
            _PCO=new PostcodeO(engine,settings,obfuscate);
            if(engine != null)
            {
                _Engine=engine;
                ChangeSettings(settings);
            }
        }

        /// <summary>
        /// Settings go to each sub-index first, then PAFSetSettings.TotalSets counts the loaded
        /// data sets; a count of zero selects the failure message instead of the OK one.
        /// </summary>
        public void ChangeSettings(IPAFSettings settings)
        {
            _PCO.ChangeSettings(settings);
            _PCOI.ChangeSettings(settings);
            _PCM.ChangeSettings(settings);

            int sets = PAFSetSettings.TotalSets(settings);
            string sStatus = $"PAF Indexes OK: [{sets}] data sets loaded";
            if((sets > 0))
            {
                sStatus=(sStatus);
            }
            else
            {
                sStatus=($"PAF Indexes Failed: No <Data Sets> were loaded");
            }
        }

        /// <summary>
        /// A null or empty outward code returns null without querying any index.
        /// </summary>
        public IStructuredSet Get(string OutCode)
        {
            IStructuredSet ret;
            if(string.IsNullOrEmpty(OutCode))
            {
                ret=null;
            }
            else
            {
                ret=_PCO.Address(OutCode);
            }
            return ret;
        }

        /// <summary>
        /// An empty inward code falls back to Get(OutCode), so ("AB1", "") behaves like ("AB1") and
        /// ("", "") returns null.
        /// </summary>
        public IStructuredSet Get(string OutCode,string InCode)
        {
            IStructuredSet ret;
            if(string.IsNullOrEmpty(InCode))
            {
                ret=Get(OutCode);
            }
            else
            {
                ret=_PCOI.Address(OutCode,InCode);
            }
            return ret;
        }

        /// <summary>
        /// Unlike Get, no empty-argument check happens here; both codes go straight to the
        /// outward-plus-inward index.
        /// </summary>
        public bool Contains(string OutCode,string InCode)
        {
            return _PCOI.Contains(OutCode,InCode);
        }

        public IStructuredSet GetB(string Building,string OutCode,string InCode)
        {
            return _PCM.BAddress(Building,OutCode,InCode,false);
        }

        #region IPAFIndex Members


        public IStructuredSet Get(string OutCode,string Incode,string BuildingNumber,string BuildingName)
        {
            // A null sub-building name is passed explicitly, so matching uses only building number
            // and name.
            return _PCM.Address(OutCode,Incode,BuildingNumber,BuildingName,null);
        }


        public IStructuredSet Get(string OutCode,string BuildingNumber,string BuildingName)
        {
            // No inward code is given, so the match is made within the whole outward district.
            return _PCM.Address(OutCode,null,BuildingNumber,BuildingName);
        }


        public IStructuredSet GetO(string OutCode,string BuildingNumber,string BuildingName,string SubBuildingName)
        {
            return _PCM.Address(OutCode,null,BuildingNumber,BuildingName,SubBuildingName);
        }


        public IStructuredSet Get(string OutCode,string Incode,string BuildingNumber,string BuildingName,string SubBuildingName)
        {
            return _PCM.Address(OutCode,Incode,BuildingNumber,BuildingName,SubBuildingName);
        }

        #endregion

        public void CreatePostcode(
            string sourceSQLFile,
            string SQLPassword,
            bool CompactDB,
            IndexBase.RecordNotificationHandler eventHandler,
            bool lite = false,
            bool incAlias = false,
            string filter = null)
        {
            // All three sub-indexes read the same source file with identical options and share one
            // notification handler, built in the order main, outward, outward-plus-inward.
            _PCM.Create(sourceSQLFile,SQLPassword,CompactDB,eventHandler,lite,incAlias,filter);
            _PCO.Create(sourceSQLFile,SQLPassword,CompactDB,eventHandler,lite,incAlias,filter);
            _PCOI.Create(sourceSQLFile,SQLPassword,CompactDB,eventHandler,lite,incAlias,filter);
        }
    }
}
