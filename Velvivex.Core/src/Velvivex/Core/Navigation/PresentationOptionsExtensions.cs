/*
 * Rebuilds PresentationData from the string entries written by CreatePresentationBundle, starting
 * from its defaults and replacing each value only when its key is present and its text parses.
 */
using System;
using System.Collections.Generic;
using Velvivex.Core.ViewModels;

namespace Velvivex.Core.Navigation
{
    public static class PresentationOptionsExtensions
    {
        public static PresentationData PresentationOptions(this IDictionary<string, string> data)
        {
            var options = new PresentationData();

            if (data.ContainsKey("PresentationOption") && int.TryParse(data["PresentationOption"], out int presentationOption))
            {
                // The cast does not check that the number names a defined enum member; any parsed
                // integer is kept.
                options.Option = (PresentationOption)presentationOption;
            }

            // Example: "True" gives true, while a missing key or the text "yes" leaves the default
            // of true.
            if (data.ContainsKey("Animated") && bool.TryParse(data["Animated"], out var animated))
            {
                options.Animated = animated;
            }

            if (data.ContainsKey("TabbarOption") && int.TryParse(data["TabbarOption"], out int tabbarOption))
            {
                options.TabbarOption = (PresentationTabSubOption)tabbarOption;
            }

            if (data.ContainsKey("ParentViewModel"))
            {
                // Type.GetType returns null when it cannot find a type by this name, and then
                // ParentViewModel stays null.
                var vmType = Type.GetType(data["ParentViewModel"]);
                if (vmType != null)
                {
                    options.ParentViewModel = vmType;
                }
            }

            if (data.ContainsKey("TabbarIndex") && int.TryParse(data["TabbarIndex"], out var tabbarIndex))
            {
                options.TabbarIndex = tabbarIndex;
            }

            return options;
        }
    }
}
