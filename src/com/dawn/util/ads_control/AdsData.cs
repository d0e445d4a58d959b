/*
 * Turns four integer ad-source counts into shares of their total and picks one source at random in
 * proportion to those shares. The constructor sets the total before computing each share, because
 * getAdsFrequency divides by it. getAdsID then lays the shares end to end from 0 to 1 and returns
 * the band that a Unity random draw falls in.
 */
using UnityEngine;

namespace com.dawn.util.ads_control
{
    public class AdsData
    {
        private float adsCompanyWeight;
        private float adsPartner_1_Weight;
        private float adsPartner_2_Weight;
        private float adsPartner_3_Weight;
        private float totalFrequency;

        // Partner 1 is Appflood; AdsManager sends every other value to Adunion.
        public enum ADS_TYPE { COMPANY, PARTNER_1, PARTNER_2, PARTNER_3, NOT_SELECTED, Appflood = PARTNER_1 }

        public AdsData(int ads_company, int ads_partner_1, int ads_partner_2, int ads_partner_3)
        {
            // Must be set before the getAdsFrequency calls below. For example, counts 2,1,1,0 give
            // a total of 4 and shares of 0.5, 0.25, 0.25 and 0.
            totalFrequency = ads_company + ads_partner_1 + ads_partner_2 + ads_partner_3;

            adsCompanyWeight = getAdsFrequency(ads_company);
            adsPartner_1_Weight = getAdsFrequency(ads_partner_1);
            adsPartner_2_Weight = getAdsFrequency(ads_partner_2);
            adsPartner_3_Weight = getAdsFrequency(ads_partner_3);
        }

        public AdsData.ADS_TYPE getAdsID()
        {
            // These are cumulative band ends: with shares of 0.5, 0.25, 0.25 and 0 they are 0.5,
            // 0.75, 1 and 1, so a draw of 0.6 returns PARTNER_1.
            float _companyEnd = adsCompanyWeight;
            float _partner1End = adsCompanyWeight + adsPartner_1_Weight;
            float _partner2End = adsCompanyWeight + adsPartner_1_Weight + adsPartner_2_Weight;
            float _partner3End = adsCompanyWeight + adsPartner_1_Weight + adsPartner_2_Weight + adsPartner_3_Weight;

            float _currentRandomValue = UnityEngine.Random.Range(0f, 1f);

            // Range(0f,1f) can return 1, so the last band is closed at _partner3End to still catch it.
            if (_currentRandomValue >= 0f && _currentRandomValue < _companyEnd)
            {
                return ADS_TYPE.COMPANY;
            }
            else if (_currentRandomValue >= _companyEnd && _currentRandomValue < _partner1End)
            {
                return ADS_TYPE.PARTNER_1;
            }
            else if (_currentRandomValue >= _partner1End && _currentRandomValue < _partner2End)
            {
                return ADS_TYPE.PARTNER_2;
            }
            else if (_currentRandomValue >= _partner2End && _currentRandomValue <= _partner3End)
            {
                return ADS_TYPE.PARTNER_3;
            }
            else
            {
                // This is reached when the draw lies above every end, for example when all counts
                // are zero and every end is 0.
                return ADS_TYPE.COMPANY;
            }
        }

        private float getAdsFrequency(float adsFrequency)
        {
            // A zero total gives every share a value of 0 rather than dividing by zero.
            if (totalFrequency != 0f)
            {
                return adsFrequency / totalFrequency;
            }
            return 0f;
        }
    }
}
