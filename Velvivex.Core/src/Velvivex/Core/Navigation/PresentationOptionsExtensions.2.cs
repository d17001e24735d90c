/*
 * Rebuilds a PresentationData from a bundle's string dictionary, reversing
 * CreatePresentationBundle. Each key is read on its own, and a missing or unparsable entry leaves
 * the constructor default in place.
 */
using System;
using System.Collections.Generic;

namespace velvivex.core.Navigation {
	public static class PresentationOptionsExtensions {
		public static PresentationData PresentationOptions(this IDictionary<string, string> data) {
			var customData = new PresentationData ();

            int tempInt;

            if (data.ContainsKey("PresentationOption") && int.TryParse(data["PresentationOption"], out tempInt))
            {
                // The integer is cast without a range check, so "3" becomes (PresentationOption)3
                // even if no member has that value.
                customData.Option = (PresentationOption)tempInt;
            }

            bool tempBool;
			// bool.TryParse accepts the "True"/"False" text that CreatePresentationBundle writes,
			// and it ignores case.
			if (data.ContainsKey ("Animated") && bool.TryParse (data ["Animated"], out tempBool)) {
				customData.Animated = tempBool;
			}

			if (data.ContainsKey ("TabbarOption") && int.TryParse (data ["TabbarOption"], out tempInt)) {
				customData.TabbarOption = (PresentationTabSubOption)tempInt;
			}

			if (data.ContainsKey ("ParentViewModel")) {
                // When Type.GetType cannot resolve the name, it returns null and ParentViewModel
                // stays unset instead of an exception being thrown.
                var type = Type.GetType(data["ParentViewModel"]);
                if (type != null)
                {
                    customData.ParentViewModel = type;
                }
            }

			if (data.ContainsKey ("TabbarIndex") && int.TryParse (data ["TabbarIndex"], out tempInt)) {
				customData.TabbarIndex = tempInt;
			}

			return customData;
		}
	}
}
