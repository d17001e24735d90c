/*
 * Holds an identifier string and an editability flag as settable properties, with no logic of its
 * own.
 */
using System.Net.Http;
using System.Runtime.CompilerServices;
using Android.Widget;
using Velvivex.Core.Helpers;
using Velvivex.Core.Models;
using Flurl.Http;
using MvvmCross.ViewModels;
using Newtonsoft.Json;
namespace Velvivex.Core.ViewModels
{
    public class CreateJobInput
    {
        public string Id { get; set; }
        /// <summary>
        /// Reads false until assigned.
        /// </summary>
        public bool IsEditable { get; set; }      
    }
}
