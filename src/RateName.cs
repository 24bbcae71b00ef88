/*
 * Builds the rate names a POS till can offer, reading only from SdlCache. LoadAll gets permitted
 * rate IDs from SdhRateNames.GetRateNameIDs, called with the normal rate and the POS app type. It
 * keeps the cached rate names whose IDs appear in that list and copies each into a plain RateName
 * through mapToClass. An empty cache returns an empty list without that call being made.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SdlUtils;

namespace StandalonePOS
{
    public class RateName
    {
        public int RateNameID { get; set; }
        public string Name { get; set; }
    }


    public class Rates : ISync
    {
        public static List<RateName> LoadAll()
        {
            List<RateName> rates = new List<RateName>();

            //Only neet to load if cache has data
            if (SdlCache.RateNames.Count > 0)
            {
                List<int> productRates = SdlUtils.SdhRateNames.GetRateNameIDs(-1, -1, SdlUtils.Enums.RateConsts.RC_NORMAL, false, false, SdlUtils.Enums.ShAppTypes.SA_POS);

                if (productRates != null)
                {
                    // The normal rate itself is removed even when listed; a null ID list leaves
                    // rates empty, so the venue default below applies.
                    rates = SdlCache.RateNames.Where(R => productRates.Contains(R.RateNameID) && R.RateNameID != (int)SdlUtils.Enums.RateConsts.RC_NORMAL).Select(R => mapToClass(R)).ToList();
                }



                // If no till rate matched, fall back to the venue's default rate when the cache
                // holds it.
                if (rates.Count <= 0)
                {
                    SdhRateName rate = SdlCache.RateNames.Find(R => SdlCache.ActiveVenue.DefaultRateNameID == R.RateNameID);
                    if (rate != null)
                        rates.Add(mapToClass(rate));
                }
            }

            return rates;
        }

        /// <summary>
        /// Sync is a stub that always reports false.
        /// </summary>
        public bool Sync()
        {
            return false;
        }

        private static RateName mapToClass(SdhRateName pRateName)
        {

            RateName rname = new RateName() { RateNameID = pRateName.RateNameID, Name = pRateName.Name };
            return rname;
        }
    }
}
