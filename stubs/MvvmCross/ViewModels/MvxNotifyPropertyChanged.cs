// Stand-in for MvvmCross.ViewModels.MvxNotifyPropertyChanged of MvvmCross 9.0: raises
// PropertyChanged on the main thread.
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using MvvmCross.Base;

namespace MvvmCross.ViewModels
{
    public abstract class MvxNotifyPropertyChanged : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// These RaisePropertyChanged overloads return void in this stub, unlike MvvmCross, where
        /// they return a Task.
        /// </summary>
        public void RaisePropertyChanged([CallerMemberName] string propertyName = "")
        {
            RaisePropertyChanged(new PropertyChangedEventArgs(propertyName));
        }

        public void RaisePropertyChanged<T>(Expression<Func<T>> property)
        {
            var body = property.Body is UnaryExpression unary ? unary.Operand : property.Body;
            RaisePropertyChanged(((MemberExpression)body).Member.Name);
        }

        public void RaisePropertyChanged(PropertyChangedEventArgs changedArgs)
        {
            var dispatcher = MvxInlineMainThreadDispatcher.Current;
            if (dispatcher.IsOnMainThread)
                PropertyChanged?.Invoke(this, changedArgs);
            else
                dispatcher.ExecuteOnMainThreadAsync(() => PropertyChanged?.Invoke(this, changedArgs));
        }
    }
}
