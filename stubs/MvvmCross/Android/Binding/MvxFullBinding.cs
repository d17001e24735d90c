// Stand-in for MvvmCross.Binding.Bindings.MvxFullBinding of MvvmCross 9.0: joins one source path on the data
// context to one target on a view. Every object along the path that raises INotifyPropertyChanged is listened to,
// and the path is followed again whenever a step of it (or the data context) changes; the value passes the named
// converter (IMvxValueConverterRegistry) on its way to the view, and back on its way to the source when the view
// reports a change (two-way targets, unless the mode says otherwise).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using Android.Views;
using Microsoft.Extensions.Logging;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Converters;
using MvvmCross.Logging;

namespace MvvmCross.Binding
{
    public class MvxFullBinding : IMvxUpdateableBinding
    {
        private readonly MvxBindingDescription mDescription;
        private readonly MvxTargetBinding mTarget;
        private readonly IMvxValueConverter mConverter;
        private readonly string[] mPath;
        private readonly List<(INotifyPropertyChanged Source, PropertyChangedEventHandler Handler)> mHooks = new List<(INotifyPropertyChanged, PropertyChangedEventHandler)>();
        private object mDataContext;
        private bool mUpdatingTarget;

        public MvxFullBinding(View view, MvxBindingDescription description)
        {
            mDescription = description;
            mTarget = MvxTargetBinding.Create(view, description.TargetName);
            mPath = description.SourcePath.Length == 0 ? new string[0] : description.SourcePath.Split('.');
            if (description.ConverterName != null)
            {
                Mvx.IoCProvider.TryResolve(out IMvxValueConverterRegistry registry);
                // If no converter is registered under the name, the stub throws here. MvvmCross
                // instead logs an error and binds without a converter.
                mConverter = registry?.Find(description.ConverterName)
                    ?? throw new InvalidOperationException("No value converter named " + description.ConverterName);
            }
            var mode = description.Mode;
            if (mode == MvxBindingMode.TwoWay || mode == MvxBindingMode.OneWayToSource || (mode == MvxBindingMode.Default && mTarget.CanReportChanges))
                mTarget.ValueChanged += UpdateSource;
        }

        public object DataContext
        {
            set
            {
                mDataContext = value;
                Listen();
                UpdateTarget();
            }
        }

        // Listens to each object along the path for a change of the step read from it.
        private void Listen()
        {
            Unlisten();
            var current = mDataContext;
            for (int i = 0; i < mPath.Length && current != null; i++)
            {
                if (current is INotifyPropertyChanged notifying)
                {
                    var step = mPath[i];
                    PropertyChangedEventHandler handler = (s, e) =>
                    {
                        if (string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == step)
                            OnSourceChanged();
                    };
                    notifying.PropertyChanged += handler;
                    mHooks.Add((notifying, handler));
                }
                if (i < mPath.Length - 1)
                    current = Read(current, mPath[i], out _);
            }
        }

        private void Unlisten()
        {
            foreach (var (source, handler) in mHooks)
                source.PropertyChanged -= handler;
            mHooks.Clear();
        }

        private void OnSourceChanged()
        {
            Listen();
            if (mDescription.Mode != MvxBindingMode.OneTime)
                UpdateTarget();
        }

        private static object Read(object source, string name, out bool found)
        {
            var property = MvxTargetBinding.FindProperty(source.GetType(), name);
            found = property != null;
            return property?.GetValue(source);
        }

        // The value at the end of the path; false when a step is null or missing.
        private bool TryEvaluate(out object value)
        {
            value = mDataContext;
            foreach (var step in mPath)
            {
                if (value == null)
                    return false;
                value = Read(value, step, out var found);
                if (!found)
                    return false;
            }
            return mDataContext != null;
        }

        private void UpdateTarget()
        {
            if (mDescription.Mode == MvxBindingMode.OneWayToSource || (mDataContext == null && mDescription.FallbackValue == null))
                return;
            try
            {
                var value = TryEvaluate(out var v) ? v : mDescription.FallbackValue;
                if (mConverter != null)
                    value = mConverter.Convert(value, mTarget.TargetType, mDescription.ConverterParameter, CultureInfo.CurrentUICulture);
                mUpdatingTarget = true;
                mTarget.SetValue(value);
            }
            catch (Exception e)
            {
                MvxLogHost.Default?.LogWarning(e, "Binding {Target} {Source} could not update the view", mDescription.TargetName, mDescription.SourcePath);
            }
            finally
            {
                mUpdatingTarget = false;
            }
        }

        private void UpdateSource(object value)
        {
            if (mUpdatingTarget || mPath.Length == 0)
                return;
            var owner = mDataContext;
            for (int i = 0; i < mPath.Length - 1 && owner != null; i++)
                owner = Read(owner, mPath[i], out _);
            var property = owner == null ? null : MvxTargetBinding.FindProperty(owner.GetType(), mPath[^1]);
            if (property == null || !property.CanWrite)
                return;
            try
            {
                if (mConverter != null)
                    value = mConverter.ConvertBack(value, property.PropertyType, mDescription.ConverterParameter, CultureInfo.CurrentUICulture);
                property.SetValue(owner, MvxTargetBinding.ConvertTo(value, property.PropertyType));
            }
            catch (Exception e)
            {
                MvxLogHost.Default?.LogWarning(e, "Binding {Target} {Source} could not update the source", mDescription.TargetName, mDescription.SourcePath);
            }
        }

        public void Dispose()
        {
            Unlisten();
            mTarget.Dispose();
        }
    }
}
