// Stand-in for MvvmCross.Binding.BindingContext (IMvxBindingContextOwner, IMvxBindingContext, MvxBindingContext) of
// MvvmCross 9.0: a data context and the bindings made against it; setting the data context moves every binding
// over to the new source.
using System;
using System.Collections.Generic;

namespace MvvmCross.Binding.BindingContext
{
    public interface IMvxBindingContextOwner
    {
        IMvxBindingContext BindingContext { get; set; }
    }

    public interface IMvxBindingContext
    {
        object DataContext { get; set; }
        event EventHandler DataContextChanged;
        void RegisterBinding(object target, IMvxUpdateableBinding binding);
        void ClearAllBindings();
    }

    /// <summary>A binding whose source is the context's data context.</summary>
    public interface IMvxUpdateableBinding : IDisposable
    {
        object DataContext { set; }
    }

    public class MvxBindingContext : IMvxBindingContext
    {
        private readonly List<IMvxUpdateableBinding> mBindings = new List<IMvxUpdateableBinding>();
        private object mDataContext;

        public MvxBindingContext(object dataContext = null)
        {
            mDataContext = dataContext;
        }

        public event EventHandler DataContextChanged;

        public object DataContext
        {
            get => mDataContext;
            set
            {
                if (ReferenceEquals(mDataContext, value))
                    return;
                mDataContext = value;
                foreach (var binding in mBindings.ToArray())
                    binding.DataContext = value;
                DataContextChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public void RegisterBinding(object target, IMvxUpdateableBinding binding)
        {
            mBindings.Add(binding);
            binding.DataContext = mDataContext;
        }

        public void ClearAllBindings()
        {
            foreach (var binding in mBindings)
                binding.Dispose();
            mBindings.Clear();
        }
    }
}
