/*
 * Builds watermark text from the current time, the cached device coordinates, a street address
 * looked up from them, and the stored user's full name. Coordinates come from the ICacheService
 * resolved through Mvx, and the name comes from the JSON saved under AppConstants.KUserData.
 * GetWaterMark returns all of it in one line. The other two methods split it into a
 * time-and-coordinates part and an address-and-name part.
 */
using velvivex.core.Models;
using velvivex.core.Services;
using MvvmCross.Platform;
using Newtonsoft.Json;
using Plugin.Settings;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace velvivex.core.Helpers
{
    public static class WatermarkHelper
    {
        public static string GetWaterMarkLine1()
        {
            // Longitude is printed before latitude, and a null cached coordinate formats as an
            // empty string.
            return String.Format("{0} # Long: {1} Lat: {2}", DateHelper.ToDateTimeString(DateTime.Now), Mvx.Resolve<ICacheService>().LocationLng, Mvx.Resolve<ICacheService>().LocationLat);
        }

        public async static Task<string> GetWaterMarkLine2()
        {
            var data = JsonConvert.DeserializeObject<UserInfo>(CrossSettings.Current.GetValueOrDefault(AppConstants.KUserData, ""));
            var userFullName = "";
            if (data != null)
            {
                userFullName = data.UserFullName;
            }
            // Null coordinates become 0 here, so the address lookup still runs, using 0, when no
            // position is cached; an empty result becomes --.
            var address = await LocationHelper.GetStreetByLatLng(Mvx.Resolve<ICacheService>().LocationLat.GetValueOrDefault(), Mvx.Resolve<ICacheService>().LocationLng.GetValueOrDefault());
            if (String.IsNullOrEmpty(userFullName))
                userFullName = "--";
            if (String.IsNullOrEmpty(address))
                address = "--";
            return String.Format("{0} # {1}", address, userFullName);
        }

        public async static Task<string> GetWaterMark()
        {
            var data = JsonConvert.DeserializeObject<UserInfo>(CrossSettings.Current.GetValueOrDefault(AppConstants.KUserData, ""));
            var userFullName = "";
            if (data != null)
            { 
                userFullName = data.UserFullName;
            }
            var address = await LocationHelper.GetStreetByLatLng(Mvx.Resolve<ICacheService>().LocationLat.GetValueOrDefault(), Mvx.Resolve<ICacheService>().LocationLng.GetValueOrDefault());
            if (String.IsNullOrEmpty(userFullName))
                userFullName = "--";
            if (String.IsNullOrEmpty(address))
                address = "--";
            // Coordinates are read from the cache again here, so they can differ from those passed
            // to the address lookup if the cache changed during the await.
            return String.Format("{0} # Long: {1} Lat: {2} # {3} # {4}", DateHelper.ToDateTimeString(DateTime.Now), Mvx.Resolve<ICacheService>().LocationLng, Mvx.Resolve<ICacheService>().LocationLat, address, userFullName);
        }
    }
}
