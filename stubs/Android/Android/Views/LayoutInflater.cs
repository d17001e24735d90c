// Stand-in for Android.Views.LayoutInflater of .NET for Android: builds views from the app's layout XML
// (Resources/layout/<name>.xml next to the app). Each element's view is asked of Factory2 first (the hook a
// binding layer uses: create with CreateView, then read the element's attributes), else CreateView makes it.
// <include layout=...>, <merge> and <fragment android:name=...> are handled here.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Content;
using Android.Runtime;
using Android.Stubs;
using Android.Util;
using AndroidX.Fragment.App;

namespace Android.Views
{
    public class LayoutInflater : Java.Lang.Object
    {
        static readonly ConcurrentDictionary<string, Type> types = new ConcurrentDictionary<string, Type>();

        LayoutInflater(Context context)
        {
            Context = context;
        }

        public Context Context { get; }
        /// <summary>
        /// Can be set more than once here, where Android throws IllegalStateException once a
        /// factory is already set.
        /// </summary>
        public IFactory2 Factory2 { get; set; }

        /// <summary>
        /// Each call makes a new inflater with no Factory2. Android returns the context's shared
        /// inflater, so here a Factory2 set on one result is not seen by the next.
        /// </summary>
        public static LayoutInflater FromContext(Context context) => new LayoutInflater(context);

        public LayoutInflater CloneInContext(Context newContext) => new LayoutInflater(newContext) { Factory2 = Factory2 };

        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            var path = AppResources.File(resource) ?? throw new InflateException("Layout resource not found: " + (AppResources.Name(resource) ?? "#0x" + resource.ToString("x")));
            var element = XDocument.Load(path).Root;
            // Android throws InflateException for <merge> unless a root is given and attachToRoot
            // is true; this takes no such check.
            if (element.Name.LocalName == "merge")
            {
                Children(element, root);
                return root;
            }
            var view = CreateFromElement(root, element);
            if (root != null)
            {
                view.LayoutParameters = root.GenerateLayoutParams(new XmlAttributeSet(element));
                if (attachToRoot)
                    root.AddView(view);
            }
            Children(element, view as ViewGroup);
            return attachToRoot && root != null ? root : view;
        }

        void Children(XElement element, ViewGroup parent)
        {
            foreach (var child in element.Elements())
            {
                var attrs = new XmlAttributeSet(child);
                switch (child.Name.LocalName)
                {
                    case "include":
                        var included = Inflate(AppResources.Id(attrs.GetAttributeValue(null, "layout")), parent, false);
                        if (attrs.GetAttributeValue(View.AndroidNs, "id") is string id)
                            included.Id = AppResources.Id(id);
                        if (included != parent)
                            parent.AddView(included);
                        break;
                    case "fragment":
                        parent.AddView(FragmentManager.Inflate(Context, attrs));
                        break;
                    default:
                        var view = CreateFromElement(parent, child);
                        parent.AddView(view, parent.GenerateLayoutParams(attrs));
                        Children(child, view as ViewGroup);
                        break;
                }
            }
        }

        View CreateFromElement(View parent, XElement element)
        {
            var attrs = new XmlAttributeSet(element);
            var name = element.Name.LocalName == "view" ? attrs.GetAttributeValue(null, "class") : element.Name.LocalName;
            return Factory2?.OnCreateView(parent, name, Context, attrs) ?? CreateView(name, null, attrs);
        }

        // The view class named in a layout: a framework short name (TextView, LinearLayout...), a C# full name,
        // a Java-style name (lower-case package, or a [Register]ed Java name), or a Java-side class registered
        // with the Java VM stand-in; made through its (Context, IAttributeSet) constructor.
        public View CreateView(string name, string prefix, IAttributeSet attrs)
        {
            if (!types.TryGetValue((prefix ?? "") + name, out var type) && (type = FindType((prefix ?? "") + name)) != null)
                types[(prefix ?? "") + name] = type;
            if (type == null)
                throw new InflateException("Binary XML: Error inflating class " + name);
            return (View)Activator.CreateInstance(type, Context, attrs);
        }

        static Type FindType(string name)
        {
            if (!name.Contains('.'))
                return typeof(View).Assembly.GetType("Android.Widget." + name) ?? typeof(View).Assembly.GetType("Android.Views." + name);
            var java = Jni.JavaType(name.Replace('.', '/'));
            if (java != null)
                return java;
            var all = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => { try { return a.GetTypes(); } catch { return Type.EmptyTypes; } })
                .Where(t => typeof(View).IsAssignableFrom(t)).ToList();
            return all.FirstOrDefault(t => t.FullName == name)
                ?? all.FirstOrDefault(t => t.GetCustomAttribute<RegisterAttribute>(false)?.Name.Replace('/', '.') == name)
                ?? all.FirstOrDefault(t => string.Equals(t.FullName, name, StringComparison.OrdinalIgnoreCase));
        }

        public interface IFactory2 : IJavaObject
        {
            View OnCreateView(View parent, string name, Context context, IAttributeSet attrs);
        }

        sealed class XmlAttributeSet : Java.Lang.Object, IAttributeSet
        {
            readonly XAttribute[] attributes;

            public XmlAttributeSet(XElement element)
            {
                attributes = element.Attributes().Where(a => !a.IsNamespaceDeclaration).ToArray();
            }

            public string GetAttributeValue(string namespaceURI, string name) =>
                attributes.FirstOrDefault(a => a.Name.LocalName == name && (namespaceURI == null || a.Name.NamespaceName == namespaceURI))?.Value;

            public int GetAttributeResourceValue(string namespaceURI, string attribute, int defaultValue)
            {
                var value = GetAttributeValue(namespaceURI, attribute);
                var id = value == null ? 0 : AppResources.Id(value);
                return id == 0 ? defaultValue : id;
            }
        }
    }

    public class InflateException : Exception
    {
        public InflateException(string message) : base(message)
        {
        }
    }
}
