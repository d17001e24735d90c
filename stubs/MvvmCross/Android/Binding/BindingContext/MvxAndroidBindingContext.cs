// Stand-in for MvvmCross.Platforms.Android.Binding.BindingContext (IMvxAndroidBindingContext,
// MvxAndroidBindingContext, MvxBindingContextOwnerExtensions) of MvvmCross 9.0: inflates a layout through the
// stand-in LayoutInflater with a Factory2 hook that makes each view and binds its `local:MvxBind` declarations
// to this context's data context.
using System;
using Android.Content;
using Android.Util;
using Android.Views;
using AndroidX.Fragment.App;
using MvvmCross.Binding;
using MvvmCross.Binding.BindingContext;

namespace MvvmCross.Platforms.Android.Binding.BindingContext
{
    public interface IMvxAndroidBindingContext : IMvxBindingContext
    {
        View BindingInflate(int resourceId, ViewGroup viewGroup, bool attachToRoot);
    }

    public class MvxAndroidBindingContext : MvxBindingContext, IMvxAndroidBindingContext
    {
        private readonly object mOwner;

        public MvxAndroidBindingContext(Context droidContext, object owner, object dataContext = null) : base(dataContext)
        {
            Context = droidContext;
            mOwner = owner;
        }

        /// <summary>The context layouts are inflated in: the one given, else the owning fragment's activity.</summary>
        public Context Context { get; set; }

        private Context InflationContext => Context ?? (mOwner as Fragment)?.Activity ?? mOwner as Context;

        public View BindingInflate(int resourceId, ViewGroup viewGroup, bool attachToRoot)
        {
            var context = InflationContext;
            var inflater = LayoutInflater.FromContext(context).CloneInContext(context);
            inflater.Factory2 = new BindingFactory(this, inflater);
            return inflater.Inflate(resourceId, viewGroup, attachToRoot);
        }

        private sealed class BindingFactory : Java.Lang.Object, LayoutInflater.IFactory2
        {
            private readonly MvxAndroidBindingContext mBindingContext;
            private readonly LayoutInflater mInflater;

            public BindingFactory(MvxAndroidBindingContext bindingContext, LayoutInflater inflater)
            {
                mBindingContext = bindingContext;
                mInflater = inflater;
            }

            public View OnCreateView(View parent, string name, Context context, IAttributeSet attrs)
            {
                var view = mInflater.CreateView(name, null, attrs);
                // Only MvxBind is read, while MvvmCross also binds MvxLang attributes.
                foreach (var description in MvxBindingDescription.Parse(attrs.GetAttributeValue(null, "MvxBind")))
                    mBindingContext.RegisterBinding(view, new MvxFullBinding(view, description));
                return view;
            }
        }
    }

    public static class MvxBindingContextOwnerExtensions
    {
        public static View BindingInflate(this IMvxBindingContextOwner owner, int resourceId, ViewGroup viewGroup)
            => ((IMvxAndroidBindingContext)owner.BindingContext).BindingInflate(resourceId, viewGroup, viewGroup != null);
    }
}
