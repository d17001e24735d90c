/*
 * Carries how a view model should be presented and flattens that into a string bundle, which
 * PresentationOptions later parses back.
 */
using System;
using System.Collections.Generic;

namespace velvivex.core.Navigation {
	public class PresentationData {
		/// <summary>
		/// Without explicit values, Option is Default and Animated is true, while TabbarOption,
		/// TabbarIndex and ParentViewModel keep their zero or null defaults.
		/// </summary>
		public PresentationData() {
			Option = PresentationOption.Default;
			Animated = true;
		}

        public PresentationOption Option { get; set; }

        public bool Animated { get; set; }

        public PresentationTabSubOption TabbarOption { get; set; }

		public Type ParentViewModel { get; set; }

		public int TabbarIndex { get; set; }

		public MvvmCross.Core.ViewModels.IMvxBundle CreatePresentationBundle() {
			var data = new Dictionary<string, string> ();

			// needed if we decide to allowe nested custom options
			data.Add ("CUSTOM_PRESENTATION", "");

			// Enums are written as their integer values, so TabbarIndex 2 becomes "2", and
			// Animated is written as "True" or "False".
			data.Add ("PresentationOption", ((int)Option).ToString ());
			data.Add ("Animated", Animated.ToString ());
			data.Add ("TabbarOption", ((int)TabbarOption).ToString ());
			if (ParentViewModel != null) {
				// Type.ToString gives the namespace-qualified name without the assembly, and
				// Type.GetType must be able to resolve that name on the reading side.
				data.Add ("ParentViewModel", ParentViewModel.ToString());
			}
			data.Add ("TabbarIndex", TabbarIndex.ToString ());

			return new MvvmCross.Core.ViewModels.MvxBundle (data);
		}

	}
}
