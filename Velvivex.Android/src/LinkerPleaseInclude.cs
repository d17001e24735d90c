/*
 * Keeps Android widget members and MvvmCross types that are reached only through bindings or
 * reflection from being stripped by naming them in ordinary code. Each Include overload subscribes
 * to an event or reads and writes a property of its parameter, which gives the linker a static
 * reference to that member. What the handlers do matters only for the references they create. To
 * keep another bindable member, add an overload that touches it the same way.
 */
using Android.AccessibilityServices;
using Android.Animation;
using Android.App;
using Android.Appwidget;
using Android.Bluetooth;
using Android.Content;
using Android.Content.Res;
using Android.Database;
using Android.Gestures;
using Android.Graphics;
using Android.Hardware;
using Android.Hardware.Display;
using Android.Hardware.Fingerprints;
using Android.Hardware.Input;
using Android.Hardware.Lights;
using Android.Location;
using Android.Media;
using Android.Media.Audiofx;
using Android.Media.Browse;
using Android.Media.Projection;
using Android.Media.Session;
using Android.Media.TV;
using Android.Net;
using Android.OS;
using Android.Preferences;
using Android.Provider;
using Android.Renderscripts;
using Android.Runtime;
using Android.Service.QuickSettings;
using Android.Service.Wallpaper;
using Android.Speech.Tts;
using Android.Telecom;
using Android.Telephony;
using Android.Telephony.CDMA;
using Android.Telephony.Gsm;
using Android.Text;
using Android.Text.Format;
using Android.Text.Method;
using Android.Text.Style;
using Android.Text.Util;
using Android.Views;
using Android.Views.Animations;
using Android.Views.Accessibility;
using Android.Views.InputMethods;
using Android.Views.Textservice;
using Android.Widget;
using MvvmCross;
using MvvmCross.Base;
using MvvmCross.Binding;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Bindings;
using MvvmCross.Binding.Bindings.Target;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Binding.Combiners;
using MvvmCross.Binding.Parse.Binding;
using MvvmCross.Binding.Parse.PropertyPath;
using MvvmCross.Binding.Parse.PropertyPath.PropertyTokens;
using MvvmCross.Converters;
using MvvmCross.Core;
using MvvmCross.Exceptions;
using MvvmCross.IoC;
using MvvmCross.Navigation;
using MvvmCross.Navigation.EventArguments;
using MvvmCross.Plugin;
using MvvmCross.Presenters;
using MvvmCross.Presenters.Attributes;
using MvvmCross.Presenters.Hints;
using MvvmCross.ViewModels;
using MvvmCross.Views;
using System;
using System.Collections.Specialized;
using System.ComponentModel;

namespace Velvivex.Android
{
    // Infrastructure to help avoid linker issues when using MvvmCrossby itself
    // This class is never actually executed, but when Linker is enabled and MvvmCross
    // is only referenced in Xml or Android Axml binding views
    //
    // Please see https://github.com/MvvmCross/MvvmCross-Tutorials/blob/master/Sample%20-%20CrossUI/Cirrious.Jam/AndroidLinkerIssues.txt for full details
    public class LinkerPleaseInclude
    {
        public void Include(Button button)
        {
            // Keeps the Click event and the Text getter and setter.
            button.Click += (s, e) => button.Text = button.Text ?? "";
        }

        public void Include(CheckBox checkBox)
        {
            // Keeps CheckedChange and both sides of Checked; Switch and CompoundButton below
            // follow the same pattern.
            checkBox.CheckedChange += (sender, args) => checkBox.Checked = !checkBox.Checked;
        }

        public void Include(Switch @switch)
        {
            @switch.CheckedChange += (sender, args) => @switch.Checked = !@switch.Checked;
        }

        public void Include(View view)
        {
            // Keeps Click and ContentDescription at the View level, for any view type and not just
            // buttons.
            view.Click += (s, e) => view.ContentDescription = view.ContentDescription ?? "";
        }

        public void Include(TextView text)
        {
            // Keeps AfterTextChanged plus the Text and Hint getters and setters.
            text.AfterTextChanged += (sender, args) => text.Text = text.Text ?? "";
            text.Hint = text.Hint ?? "";
        }

        public void Include(CheckedTextView text)
        {
            // References the same members as the TextView overload, through the CheckedTextView
            // type.
            text.AfterTextChanged += (sender, args) => text.Text = text.Text ?? "";
            text.Hint = text.Hint ?? "";
        }

        public void Include(CompoundButton cb)
        {
            cb.CheckedChange += (sender, args) => cb.Checked = !cb.Checked;
        }

        public void Include(SeekBar sb)
        {
            // Keeps ProgressChanged and the Progress getter and setter.
            sb.ProgressChanged += (sender, args) => sb.Progress = sb.Progress + 1;
        }

        public void Include(RadioGroup radioGroup)
        {
            // Keeps CheckedChange, the Check method and the CheckedId event argument.
            radioGroup.CheckedChange += (sender, args) => radioGroup.Check(args.CheckedId);
        }

        public void Include(RadioButton radioButton)
        {
            // Reads the IsChecked event argument instead of toggling, so that argument's getter is
            // kept as well.
            radioButton.CheckedChange += (sender, args) => radioButton.Checked = args.IsChecked;
        }

        public void Include(RatingBar ratingBar)
        {
            // Keeps RatingBarChange and both sides of Rating.
            ratingBar.RatingBarChange += (sender, args) => ratingBar.Rating = 0 + ratingBar.Rating;
        }

        public void Include(Activity act)
        {
            // Keeps the activity's Title getter and setter.
            act.Title = act.Title ?? "";
        }

        public void Include(INotifyCollectionChanged changed)
        {
            changed.CollectionChanged +=
                (s, e) =>
                {
                    // Reads every property of the event arguments so none of them is stripped; the
                    // resulting string is thrown away.
                    _ = $"{e.Action}{e.NewItems}{e.NewStartingIndex}{e.OldItems}{e.OldStartingIndex}";
                };
        }

        public void Include(System.Windows.Input.ICommand command)
        {
            // Keeps CanExecuteChanged, CanExecute and Execute, the three members of ICommand.
            command.CanExecuteChanged += (s, e) =>
            {
                if (command.CanExecute(null))
                    command.Execute(null);
            };
        }

        public void Include(MvxPropertyInjector injector)
        {
            // Constructing the injector keeps its parameterless constructor; assigning to the
            // parameter has no effect outside the method.
            injector = new MvxPropertyInjector();
        }

        public void Include(INotifyPropertyChanged changed)
        {
            changed.PropertyChanged += (sender, e) =>
            {
                // Reading PropertyName keeps its getter.
                var test = e.PropertyName;
            };
        }

        public void Include(MvxTaskBasedBindingContext context)
        {
            context.Dispose();
            // Keeps Dispose and the binding context's parameterless constructor.
            new MvxTaskBasedBindingContext().Dispose();
        }

        public void Include(MvxNavigationService service, IMvxViewModelLoader viewModelLoader, IMvxViewDispatcher viewDispatcher, IMvxIoCProvider iocProvider)
        {
            // Keeps the three-argument constructor of MvxNavigationService.
            service = new MvxNavigationService(viewModelLoader, viewDispatcher, iocProvider);
        }

        public void Include(ConsoleColor color)
        {
            // Keeps the Console write methods and the ForegroundColor getter and setter.
            Console.Write("");
            Console.WriteLine("");
            color = Console.ForegroundColor;
            Console.ForegroundColor = ConsoleColor.Red;
            Console.ForegroundColor = ConsoleColor.Yellow;
            Console.ForegroundColor = ConsoleColor.Magenta;
            Console.ForegroundColor = ConsoleColor.White;
            Console.ForegroundColor = ConsoleColor.Gray;
            Console.ForegroundColor = ConsoleColor.DarkGray;
        }
    }
}
