/*
 * Device queries and tolerant Hashtable readers for the SDK wrapper. The device calls reach the
 * current Android activity through Unity's JNI bridge, and GetMac uses GetSDKLevel to choose
 * between the WifiManager route and .NET's network interface list. The SafeParse extensions read
 * decoded JSON tables and fall back to the caller's default when a key is missing or its text does
 * not parse; ZenvaLorController reads login and result fields with them.
 */
namespace ZenvaLorSDK
{
    using UnityEngine;
    using System;
    using System.Collections;
    using System.Security.Cryptography;
    using UnityEngine.Networking;
    using System.Text;
    using System.Net.NetworkInformation;

    public static class Util
    {
        static int GetSDKLevel()
        {
            // Reads the static int field SDK_INT of android.os.Build.VERSION directly through JNI,
            // so it only works on an Android player.
            var buildClass = AndroidJNI.FindClass("android/os/Build$VERSION");
            var fieldID = AndroidJNI.GetStaticFieldID(buildClass, "SDK_INT", "I");
            int sdkLevel = AndroidJNI.GetStaticIntField(buildClass, fieldID);
/*
            Android Version    SDK Version
1.0 1
1.1 2
1.5 3 (Cupcake)
1.6 4 (Donut)
2.0 5 (Eclair)
2.0.1 6 (Eclair)
2.1 7 (Eclair)
2.2 8 (Froyo)
2.3 9 (Gingerbread)
2.3.3 10 (Gingerbread)
3.0 11 (Honeycomb)
3.1 12 (Honeycomb)
3.2 13 (Honeycomb)
4.0 14 (Ice Cream Sandwich)
4.0.3 15 (Ice Cream Sandwich)
4.1 16 (Jelly Bean)
4.2 17 (Jelly Bean)
4.3 18 (Jelly Bean)
4.4 19 (Kitkat)
5.0 21 (Lollipop)
5.1 22 (Lollipop)
6.0 23 (Marshmallow)
7.0 24 (Nougat)
7.1 25 (Nougat)
8.0 26 (Oreo)
8.1 27
            */
            return sdkLevel;
        }

        public static eResaonCode GetResultCode(string msg)
        {
            return eResaonCode.NONE;
        }

        public static string GetMessage(string msg)
        {
            return string.Empty;
        }

        public static string GetUUID()
        {
            return Guid.NewGuid().ToString();
        }

        /// <summary>
        /// 기기의 맥 어드레스
        /// </summary>
        /// <returns></returns>
        public static string GetMac()
        {
            // On Android API 23 or lower, the address comes from WifiManager through JNI. Every
            // other platform or level takes the .NET branch below.
            if (Application.platform == RuntimePlatform.Android && GetSDKLevel() <=23) // UnityPlayer에서 Mac을 못땀
            {
                // https://stackoverflow.com/questions/31329886/how-can-android-get-the-mac-address-in-unity
                try
                {
                    using (var ajcUnity = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                    {
                        using (var ajoActivity = ajcUnity.GetStatic<AndroidJavaObject>("currentActivity"))
                        {
                            // WIFI_SERVICE is read as a static field of the activity object, then
                            // passed to getSystemService to get the WifiManager.
                            var ajoWifiManager = ajoActivity.Call<AndroidJavaObject>("getSystemService", ajoActivity.GetStatic<string>("WIFI_SERVICE"));
                            var ajoMacAddress = ajoWifiManager.Call<AndroidJavaObject>("getConnectionInfo").Call<string>("getMacAddress");

                            // A null or empty address falls through to the empty return below, as
                            // does any Java exception caught here.
                            if (!string.IsNullOrEmpty(ajoMacAddress)) // Not an Android system? WiFi off in Settings?
                            {
                                return ajoMacAddress;
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    return string.Empty;
                }
                return string.Empty; // WiFi off? Or "Android.permission.ACCESS_WIFI_STATE"?
            }
            else
            {
            // Only the first interface the runtime lists is used. PhysicalAddress.ToString() gives
            // hex digits with no separators.
            NetworkInterface nic = NetworkInterface.GetAllNetworkInterfaces()[0];
            return nic.GetPhysicalAddress().ToString();
        }
    }

        /// <summary>
        /// A missing or null key returns defaultValue. Any other value is turned into text with
        /// ToString().
        /// </summary>
        public static string SafeParseString(this Hashtable table, string key, string defaultValue = "", bool clearEmoji = false)
        {
            if (table[key] != null)
            {
                if (clearEmoji == true)
                {
                    System.Text.StringBuilder s = new System.Text.StringBuilder();
                    char[] charList = table[key].ToString().ToCharArray();
                    foreach (char c in charList)
                    {
                        uint cKey = c;
                        // Characters from 0xD800 to 0xDFFF are UTF-16 surrogate halves, so every
                        // character outside the Basic Multilingual Plane is dropped: "Hi😀" becomes
                        // "Hi".
                        if (cKey >= Convert.ToInt32("d800", 16) && cKey <= Convert.ToInt32("dfff", 16))
                        {
                            s.Append(string.Empty);
                        }
                        else
                        {
                            // For a non-surrogate char, ConvertFromUtf32 yields that same single
                            // character, so all other text is kept unchanged.
                            s.Append(char.ConvertFromUtf32((int)cKey));
                        }
                    }
                    return s.ToString();
                }
                else
                {
                    return table[key].ToString();
                }
            }
            return defaultValue;
        }

        public static long SafeParseLong(this Hashtable table, string key, long defaultValue = 0)
        {
            long result;
            // A value that does not parse returns the default. For example, "12a" or "3.5" gives 0
            // with the default left in place.
            if (table[key] != null && long.TryParse(table[key].ToString(), out result))
            {
                return result;
            }
            return defaultValue;
        }

        public static float SafeParseFloat(this Hashtable table, string key, float defaultValue = 0.0f)
        {
            float result;
            // float.TryParse uses the current culture here, so "1.5" can fail or parse differently
            // where the comma is the decimal mark.
            if (table[key] != null && float.TryParse(table[key].ToString(), out result))
            {
                return result;
            }
            return defaultValue;
        }

        public static int SafeParseInt(this Hashtable table, string key, int defaultValue = 0)
        {
            int result;
            if (table[key] != null && int.TryParse(table[key].ToString(), out result))
            {
                return result;
            }
            return defaultValue;
        }

        /// <summary>
        /// IMEI
        /// </summary>
        /// <param name="oldBehavior"></param>
        /// <returns></returns>
        public static string GetIMEI(bool oldBehavior = false)
        {
            string imsi = string.Empty;
            using (AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject current = unity.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    using (AndroidJavaClass context = new AndroidJavaClass("android.content.Context"))
                    {
                        AndroidJavaObject tm = current.Call<AndroidJavaObject>(
                            "getSystemService"
                            , context.GetStatic<string>("TELEPHONY_SERVICE"));
                        try {
                            // Any Java exception from getDeviceId is swallowed, which leaves imsi
                            // empty.
                            imsi = tm.Call<string>("getDeviceId");
                        }
                        catch(Exception)
                        {
                        }
                    }
                }
            }
            Debug.Log("#GetImei - " + imsi);
            // A null from the Java call is turned into an empty string, so callers never get null.
            return ((imsi == null) ? string.Empty : imsi);
        }
    }
}
