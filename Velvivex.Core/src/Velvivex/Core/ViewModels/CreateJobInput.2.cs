/*
 * Holds a job's Id and an IsEditable flag as two settable properties with no logic of their own.
 * An unset IsEditable is false and an unset Id is null.
 */
using Flurl;
using Flurl.Http;
using Newtonsoft.Json;
using Plugin.Connectivity;

using MvvmCross.Platform;
using MvvmCross.Core.Navigation;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;

using velvivex.core.Helpers;
using velvivex.core.Models;
using velvivex.core.Services;
using velvivex.core.Responses;
using velvivex.core.Exceptions;
using velvivex.core.Constants;
using velvivex.core.Enums;
using velvivex.core.Contents;
using velvivex.core.Messengers;
using velvivex.core.Validators;

namespace velvivex.core.ViewModels
{
    public class CreateJobInput
    {
        public string Id { get; set; }
        public bool IsEditable { get; set; }
    }
}
