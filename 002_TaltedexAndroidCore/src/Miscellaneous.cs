/*
 * Collects extension helpers used across the app: dp-to-pixel conversion, nullable get and put for
 * Bundle and Intent values, typed fragment lookup, manifest permission checks, regex validation
 * and battery optimization status. It also holds accessors that cast ApplicationContext to
 * MainApplication to reach its handlers. Those accessors require the application to be a
 * MainApplication and return whatever OnCreate stored, which is null for optional handlers a build
 * does not provide. The nullable Bundle pairs encode null as an absent key: Put with null writes
 * nothing, so Get returns null only when the key is absent.
 */
using System;
using System.Linq;
using System.Text.Json;
using System.Collections.Generic;
using System.Text.RegularExpressions;

using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Runtime;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Graphics;
using Android.Database;
using Android.Systems;
using Android.Util;
using Android.Graphics.Drawables;

using AndroidX.Core.Content;
using AndroidX.Fragment.App;

using Java.IO;
using Java.Nio.Charset;

using Taltedex.Android.Core.Ads;
using Taltedex.Android.Core.Billing;
using Taltedex.Android.Core.Storage;
using Taltedex.Android.Core.Sideload;
using Taltedex.Android.Core.Marketing;

namespace Taltedex.Android.Core
{
    internal static class Miscellaneous
    {
        /// <summary>
        /// Scales by the display density; for example, 8 dp at density 2.0 gives 16 px.
        /// </summary>
        internal static float DpToPx(this Context context, float dp)
        {
            DisplayMetrics displayMetrics = context.Resources.DisplayMetrics;

            return TypedValue.ApplyDimension(ComplexUnitType.Dip, dp, displayMetrics);
        }
        internal static Drawable GetRippleForegroundDrawable(this Context context)
        {
            // Resolves the theme's selectable item background. If the theme does not define it,
            // the given color resource id is used as the fallback id.
            int[] attributes = { Resource.Attribute.selectableItemBackground };
            TypedArray styledAttributes = context.ObtainStyledAttributes(attributes);
            int drawableResource = styledAttributes.GetResourceId(0, Resource.Color.UnselectedViewBackground);

            return ContextCompat.GetDrawable(context, drawableResource);
        }
        /// <summary>
        /// A missing key maps to null, which keeps an unset value apart from a stored zero.
        /// </summary>
        internal static long? GetNullableLong(this Bundle bundle, String key)
        {
            if (bundle.ContainsKey(key))
            {
                return bundle.GetLong(key);
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// A null value writes nothing and leaves any existing entry for the key unchanged.
        /// </summary>
        internal static void PutNullableLong(this Bundle bundle, String key, long? value)
        {
            if (value != null)
            {
                bundle.PutLong(key, (long)value);
            }
        }
        /// <summary>
        /// Same rule as the Bundle setters: a null value adds no extra.
        /// </summary>
        internal static void PutNullableLongExtra(this Intent intent, String key, long? value)
        {
            if (value != null)
            {
                intent.PutExtra(key, (long)value);
            }
        }
        internal static int? GetNullableInt(this Bundle bundle, String key)
        {
            if (bundle.ContainsKey(key))
            {
                return bundle.GetInt(key);
            }
            else
            {
                return null;
            }
        }
        internal static void PutNullableInt(this Bundle bundle, String key, int? value)
        {
            if (value != null)
            {
                bundle.PutInt(key, (int)value);
            }
        }
        internal static bool? GetNullableBoolean(this Bundle bundle, String key)
        {
            if (bundle.ContainsKey(key))
            {
                return bundle.GetBoolean(key);
            }
            else
            {
                return null;
            }
        }
        internal static void PutNullableBoolean(this Bundle bundle, String key, bool? value)
        {
            if (value != null)
            {
                bundle.PutBoolean(key, (bool)value);
            }
        }
        internal delegate void GlobalLayout();
        /// <summary>
        /// The flag is captured by the lambda, so the callback runs on the first global layout
        /// only. The event handler stays attached, and later layouts simply skip the call.
        /// </summary>
        internal static void AddOnGlobalLayout(this View view, GlobalLayout onGlobalLayout)
        {
            bool executed = false;
            view.ViewTreeObserver.GlobalLayout += (s, e) =>
            {
                if (!executed)
                {
                    onGlobalLayout();
                }

                executed = true;
            };
        }
        internal static T GetFragment<T>(this FragmentManager fragmentManager, Bundle bundle, String key)
            where T : Fragment
        {
            return CastSafely<T>(fragmentManager.GetFragment(bundle, key));
        }
        internal static T FindFragmentByTag<T>(this FragmentManager fragmentManager, String tag)
            where T : Fragment
        {
            return CastSafely<T>(fragmentManager.FindFragmentByTag(tag));
        }
        internal static T FindFragmentById<T>(this FragmentManager fragmentManager, int id)
            where T : Fragment
        {
            return CastSafely<T>(fragmentManager.FindFragmentById(id));
        }
        /// <summary>
        /// Returns null both when no fragment exists and when it has another type, so callers
        /// cannot tell the two cases apart.
        /// </summary>
        private static T CastSafely<T>(Fragment fragment)
            where T : Fragment
        {
            if (fragment == null)
            {
                return null;
            }

            if (fragment is T)
            {
                return (T)fragment;
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// Throws InvalidCastException if the application class is not a MainApplication.
        /// </summary>
        internal static AdsHandlersManager GetAdsHandlersManager(this Context context)
        {
            return ((MainApplication)context.ApplicationContext).AdsHandlersManager;
        }
        internal static MarketingHandler GetMarketingHandler(this Context context)
        {
            return ((MainApplication)context.ApplicationContext).MarketingHandler;
        }
        internal static PurchaseHandler GetPlatformPurchaseHandler(this Context context)
        {
            return ((MainApplication)context.ApplicationContext).PurchaseHandler;
        }
        internal static PurchaseHandler GetDefaultPurchaseHandler(this Context context)
        {
            return ((MainApplication)context.ApplicationContext).DefaultPurchaseHandler;
        }
        /// <summary>
        /// Falls back to the default handler when the build has no platform billing, so callers
        /// always receive a handler.
        /// </summary>
        internal static PurchaseHandler GetPlatformPurchaseHandlerOrDefault(this Context context)
        {
            PurchaseHandler purchaseHandler = context.GetPlatformPurchaseHandler();
            if (purchaseHandler == null)
            {
                purchaseHandler = context.GetDefaultPurchaseHandler();
            }

            return purchaseHandler;
        }
        internal static SideloadHandler GetSideloadHandler(this Context context)
        {
            return ((MainApplication)context.ApplicationContext).SideloadHandler;
        }
        internal static bool DeclaresPermission(this Context context, String permission)
        {
            return context.DeclaresPermissions(permission).Length != 0;
        }
        /// <summary>
        /// Returns the given permissions that appear in the manifest's requested list, in argument
        /// order. No arguments give an empty array.
        /// </summary>
        internal static String[] DeclaresPermissions(this Context context, params String[] permissions)
        {
            String packageName = context.PackageName;
            PackageInfo packageInfo = context.PackageManager.GetPackageInfo(packageName, PackageInfoFlags.Permissions);

            IList<String> requestedPermissions = packageInfo.RequestedPermissions;
            List<String> declaredPermissions = new List<String>();
            foreach (String permission in permissions)
            {
                if (requestedPermissions.Contains(permission))
                {
                    declaredPermissions.Add(permission);
                }
            }

            return declaredPermissions.ToArray();
        }
        /// <summary>
        /// Matching against the empty string forces the pattern to be parsed, so syntax errors
        /// surface as exceptions. Any exception counts as invalid.
        /// </summary>
        internal static bool IsValidRegex(this String pattern)
        {
            try
            {
                Regex.IsMatch(String.Empty, pattern);
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// True when the system exempts this package from battery optimizations.
        /// </summary>
        internal static bool IsBatteryOptimizationsDisabled(this Context context)
        {
            PowerManager powerManager = PowerManager.FromContext(context);
            
            return powerManager.IsIgnoringBatteryOptimizations(context.PackageName);
        }
    }
}
