/*
 * Lets the claim list ask its view to hide the on-screen keyboard.
 */
using velvivex.core.Models;
using velvivex.core.Services;
using MvvmCross.Platform;
using velvivex.core.Enums;
using MvvmCross.Core.ViewModels;
using velvivex.core.Helpers;

namespace velvivex.core.ViewModels
{
    public interface IClaimListView
    {
        void HideKeyboard();
    }
}
