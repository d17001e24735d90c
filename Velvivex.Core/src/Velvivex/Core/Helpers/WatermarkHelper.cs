using System;
using System.Threading.Tasks;
using Velvivex.Core.Models;
using Velvivex.Core.Services;
using MvvmCross;
using Newtonsoft.Json;

namespace Velvivex.Core.Helpers
{
	public static class WatermarkHelper
    {
		public static string GetWaterMarkLine1()
		{
            // A null cached coordinate prints as nothing, which leaves an empty slot after "Long:"
            // or "Lat:".
            return $"{DateHelper.ToDateTimeString(DateTime.Now)} # Long: {Mvx.IoCProvider.Resolve<ICacheService>().LocationLng} Lat: {Mvx.IoCProvider.Resolve<ICacheService>().LocationLat}";
        }

		public static async Task<string> GetWaterMarkLine2()
        {
            // With no stored user, the default "" is passed in; a null result leaves the name
            // empty, and it becomes "--" below.
            var userInfo = JsonConvert.DeserializeObject<UserInfo>(Settings.Get(AppConstants.KUserData, "")); ;
            string technicianName = "";
            if (userInfo != null)
            {
                technicianName = userInfo.UserFullName;
            }

            // Null coordinates are sent to the street lookup as 0.
            var streetName = await LocationHelper.GetStreetByLatLng(Mvx.IoCProvider.Resolve<ICacheService>().LocationLat ?? 0, Mvx.IoCProvider.Resolve<ICacheService>().LocationLng ?? 0);
            if (string.IsNullOrEmpty(technicianName))
            {
                technicianName = AppConstants.EmptyString;
            }
            if (string.IsNullOrEmpty(streetName))
            {
                streetName = AppConstants.EmptyString;
            }

            // With no user and no street found, the result is "-- # --".
            return $"{streetName} # {technicianName}";
        }

        public static async Task<string> GetWaterMark()
        {
            var userInfo = JsonConvert.DeserializeObject<UserInfo>(Settings.Get(AppConstants.KUserData, "")); ;
            string technicianName = "";
            if (userInfo != null)
            {
                technicianName = userInfo.UserFullName;
            }

            var streetName = await LocationHelper.GetStreetByLatLng(Mvx.IoCProvider.Resolve<ICacheService>().LocationLat ?? 0, Mvx.IoCProvider.Resolve<ICacheService>().LocationLng ?? 0);
            if (string.IsNullOrEmpty(technicianName))
            {
                technicianName = AppConstants.EmptyString;
            }
            if (string.IsNullOrEmpty(streetName))
            {
                streetName = AppConstants.EmptyString;
            }
            // The time and coordinates in this string are read after the street lookup has
            // finished.
            return $"{DateHelper.ToDateTimeString(DateTime.Now)} # Long: {Mvx.IoCProvider.Resolve<ICacheService>().LocationLng} Lat: {Mvx.IoCProvider.Resolve<ICacheService>().LocationLat} # {streetName} # {technicianName}";
        }
    }
}
