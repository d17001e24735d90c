/*
 * Tells the Android runtime how to find managed types for Java classes in the
 * ja/dralazo/photoeditor and ja/dralazo/photoeditor/shape packages. RegisterPackages hands
 * TypeManager both package names, each with a matching lookup function, and each lookup builds its
 * name table on first use and resolves a class through Lookup.
 */
using Android.Runtime;

namespace Java.Interop {

	class __TypeRegistrations {

		public static void RegisterPackages ()
		{
			// The two arrays pair up by position: the first package name goes with the first
			// lookup.
			TypeManager.RegisterPackages (
					new string[]{"ja/dralazo/photoeditor", "ja/dralazo/photoeditor/shape"},
					new System.Converter<string, System.Type>[]{lookup_ja_dralazo_photoeditor_package, lookup_ja_dralazo_photoeditor_shape_package});
		}

		/// <summary>
		/// Silences the trimming warning for Type.GetType receiving a name known only at run time;
		/// the listed types must be kept by other means.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.UnconditionalSuppressMessageAttribute ("Trimming", "IL2057")]
		static global::System.Type Lookup (string[] mappings, string javaType)
		{
			// Searches entries written as "javaName:managedName"; with no match, null is returned
			// in place of a type.
			string typeName = TypeManager.LookupTypeMapping (mappings, javaType);
			return typeName != null ? global::System.Type.GetType (typeName) : null;
		}

		static string[] package_ja_dralazo_photoeditor_mappings;

		static global::System.Type lookup_ja_dralazo_photoeditor_package (string klass)
		{
			// The table is built once, on the first lookup in this package.
			if (package_ja_dralazo_photoeditor_mappings == null) {
				package_ja_dralazo_photoeditor_mappings = [
						"ja/dralazo/photoeditor/PhotoEditor$Builder:JA.Dralazo.Photoeditor.IPhotoEditor/Builder",
						"ja/dralazo/photoeditor/PhotoEditor$DefaultImpls:JA.Dralazo.Photoeditor.IPhotoEditor/DefaultImpls",
						"ja/dralazo/photoeditor/SaveFileResult$Failure:JA.Dralazo.Photoeditor.ISaveFileResult/Failure",
						"ja/dralazo/photoeditor/SaveFileResult$Success:JA.Dralazo.Photoeditor.ISaveFileResult/Success"
				];
			}
			return Lookup (package_ja_dralazo_photoeditor_mappings, klass);
		}

		static string[] package_ja_dralazo_photoeditor_shape_mappings;

		static global::System.Type lookup_ja_dralazo_photoeditor_shape_package (string klass)
		{
			// Same lazy build for the shape package, whose entries map the nested ShapeType
			// classes.
			if (package_ja_dralazo_photoeditor_shape_mappings == null) {
				package_ja_dralazo_photoeditor_shape_mappings = [
						"ja/dralazo/photoeditor/shape/ShapeType$Arrow:JA.Dralazo.Photoeditor.Shape.IShapeType/Arrow",
						"ja/dralazo/photoeditor/shape/ShapeType$Brush:JA.Dralazo.Photoeditor.Shape.IShapeType/Brush",
						"ja/dralazo/photoeditor/shape/ShapeType$Line:JA.Dralazo.Photoeditor.Shape.IShapeType/Line",
						"ja/dralazo/photoeditor/shape/ShapeType$Oval:JA.Dralazo.Photoeditor.Shape.IShapeType/Oval",
						"ja/dralazo/photoeditor/shape/ShapeType$Rectangle:JA.Dralazo.Photoeditor.Shape.IShapeType/Rectangle"
				];
			}
			return Lookup (package_ja_dralazo_photoeditor_shape_mappings, klass);
		}
	}
}
