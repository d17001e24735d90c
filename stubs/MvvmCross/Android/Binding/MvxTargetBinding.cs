// Stand-in for the MvvmCross 9.0 Android target bindings: how a value reaches a view and how the view reports
// the user's change back. "Visible" / "Hidden" set the view's visibility from a truthy value; any other name is
// the view's own property (the most derived one, so a `new` ItemsSource/ItemClick wins), two-way when the view
// has an event `<Name>Changed` or `<Name>Change` (TextView.Text, CompoundButton.Checked, MvxSpinner.SelectedItem
// ...), or else the view's event of that name (Click, LongClick...), which runs the bound ICommand when its
// CanExecute allows.
using System;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows.Input;
using Android.Views;
using MvvmCross.Binding.Attributes;
using MvvmCross.Platforms.Android.Converters;

namespace MvvmCross.Binding
{
    public abstract class MvxTargetBinding : IDisposable
    {
        public event Action<object> ValueChanged;

        public virtual Type TargetType => typeof(object);
        public virtual bool CanReportChanges => false;

        public abstract void SetValue(object value);

        protected void RaiseValueChanged(object value) => ValueChanged?.Invoke(value);

        public virtual void Dispose()
        {
        }

        public static MvxTargetBinding Create(View view, string name)
        {
            if (name == "Visible" || name == "Hidden")
                return new VisibleBinding(view, name == "Hidden");
            var property = FindProperty(view.GetType(), name);
            if (property != null && property.CanWrite)
                return new PropertyBinding(view, property);
            var eventInfo = view.GetType().GetEvent(name);
            if (eventInfo != null)
                return new EventCommandBinding(view, eventInfo);
            // A name that matches neither a property nor an event throws here. MvvmCross instead
            // logs a warning and binds the view to a target that does nothing.
            throw new InvalidOperationException($"{view.GetType().Name} has no bindable property or event '{name}'");
        }

        // The property declared nearest to the runtime type (a `new` member hides the base one).
        public static PropertyInfo FindProperty(Type type, string name)
        {
            for (var t = type; t != null; t = t.BaseType)
            {
                var property = t.GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (property != null && property.GetIndexParameters().Length == 0)
                    return property;
            }
            return null;
        }

        public static object ConvertTo(object value, Type type)
        {
            if (type == typeof(object) || (value != null && type.IsInstanceOfType(value)))
                return value;
            var underlying = Nullable.GetUnderlyingType(type);
            if (value == null || (value is string empty && empty.Length == 0 && type != typeof(string)))
                return type.IsValueType && underlying == null ? Activator.CreateInstance(type) : null;
            if (type == typeof(string))
                return value.ToString();
            underlying ??= type;
            if (underlying.IsEnum)
                return value is string s ? Enum.Parse(underlying, s) : Enum.ToObject(underlying, value);
            return System.Convert.ChangeType(value, underlying, CultureInfo.InvariantCulture);
        }

        private sealed class VisibleBinding : MvxTargetBinding
        {
            private readonly View mView;
            private readonly bool mHidden;

            public VisibleBinding(View view, bool hidden)
            {
                mView = view;
                mHidden = hidden;
            }

            public override Type TargetType => typeof(bool);

            public override void SetValue(object value) =>
                mView.Visibility = MvxVisibilityValueConverter.IsTruthy(value) != mHidden ? ViewStates.Visible : ViewStates.Gone;
        }

        private sealed class PropertyBinding : MvxTargetBinding
        {
            private readonly View mView;
            private readonly PropertyInfo mProperty;
            private readonly EventInfo mChanged;
            private readonly Delegate mHandler;

            public PropertyBinding(View view, PropertyInfo property)
            {
                mView = view;
                mProperty = property;
                mChanged = view.GetType().GetEvent(property.Name + "Changed") ?? view.GetType().GetEvent(property.Name + "Change");
                if (mChanged != null)
                {
                    mHandler = EventCommandBinding.Handler(mChanged, () => RaiseValueChanged(mProperty.GetValue(mView)));
                    mChanged.AddEventHandler(view, mHandler);
                }
            }

            public override Type TargetType => mProperty.PropertyType;
            public override bool CanReportChanges => mChanged != null;

            public override void SetValue(object value) => mProperty.SetValue(mView, ConvertTo(value, mProperty.PropertyType));

            public override void Dispose()
            {
                mChanged?.RemoveEventHandler(mView, mHandler);
                if (mProperty.GetCustomAttribute<MvxSetToNullAfterBindingAttribute>() != null)
                    mProperty.SetValue(mView, null);
            }
        }

        private sealed class EventCommandBinding : MvxTargetBinding
        {
            private readonly View mView;
            private readonly EventInfo mEvent;
            private readonly Delegate mHandler;
            private ICommand mCommand;

            public EventCommandBinding(View view, EventInfo eventInfo)
            {
                mView = view;
                mEvent = eventInfo;
                mHandler = Handler(eventInfo, Fire);
                eventInfo.AddEventHandler(view, mHandler);
            }

            public override Type TargetType => typeof(ICommand);

            public override void SetValue(object value) => mCommand = value as ICommand;

            /// <summary>
            /// The bound command only decides whether the event runs it. The stub never changes the
            /// view's Enabled state, whereas MvvmCross's Click binding enables or disables the view
            /// from CanExecute and follows CanExecuteChanged.
            /// </summary>
            private void Fire()
            {
                if (mCommand != null && mCommand.CanExecute(null))
                    mCommand.Execute(null);
            }

            public override void Dispose() => mEvent.RemoveEventHandler(mView, mHandler);

            // A delegate of the event's own handler type that calls `action`.
            public static Delegate Handler(EventInfo eventInfo, Action action)
            {
                var parameters = eventInfo.EventHandlerType.GetMethod("Invoke").GetParameters()
                    .Select(p => Expression.Parameter(p.ParameterType, p.Name)).ToArray();
                var body = Expression.Invoke(Expression.Constant(action));
                return Expression.Lambda(eventInfo.EventHandlerType, body, parameters).Compile();
            }
        }
    }
}
