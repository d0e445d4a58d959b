/*
 * Bundles a success flag, an error description and an AdsData into one object that can be returned
 * as a single result.
 */
namespace com.dawn.util.ads_control
{
    public class ResponseData
    {
        public bool isSuccess;
        public string errorDescription;
        public AdsData adsData;

        public ResponseData(bool isSuccess, string error, AdsData adsData)
        {
            this.isSuccess = isSuccess;
            this.errorDescription = error;
            this.adsData = adsData;
        }
    }
}
