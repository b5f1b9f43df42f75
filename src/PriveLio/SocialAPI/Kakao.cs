namespace PriveLio.SocialAPI
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;

    public static class Kakao
    {
        public static bool IsAvailable()
        {
            // True when the device reports it can open the kakaolink: scheme.
            return NativeInterface.CanOpenURL("kakaolink:");
        }

        public static void SendURL(string URL, string message)
        {
            Dictionary<string, string> dict = new Dictionary<string, string>();
            dict["msg"] = message;
            dict["url"] = URL;
            dict["type"] = "link";

            OpenKakaoLinkWithParams(dict);
        }

        public static void SendAppLink(string URL, string message)
        {
            Dictionary<string, string> dict = new Dictionary<string, string>();

            dict["msg"] = message;
            dict["url"] = URL;
            dict["appname"] = Platform.Info.appName;
            // Two platform entries, one for iOS and one for Android, each with a device type and a
            // store install URL, are serialised as JSON into the single metainfo parameter.
            ArrayList metainfo = new ArrayList();

            Hashtable iosinfo = new Hashtable();
            iosinfo["os"] = "ios";
            iosinfo["devicetype"] = BMTool.IsTablet() ? "pad" : "phone";
            iosinfo["installurl"] = "https://itunes.apple.com/app/id" + Platform.Info.storeKey + "?mt=8";
            iosinfo["executeurl"] = "example://example";
            metainfo.Add(iosinfo);

            Hashtable andinfo = new Hashtable();
            andinfo["os"] = "android";
            andinfo["devicetype"] = BMTool.IsTablet() ? "pad" : "phone";
            andinfo["installurl"] = "market://details?id=" + NativeInterface.GetBundleIdentifier();
            andinfo["executeurl"] = "example://example";
            metainfo.Add(andinfo);

            Hashtable ht = new Hashtable();
            ht["metainfo"] = metainfo;

            dict["metainfo"] = MiniJSON.jsonEncode(ht);
            dict["type"] = "app";

            OpenKakaoLinkWithParams(dict);
        }

        static private void OpenKakaoLinkWithParams(Dictionary<string, string> dict)
        {
            // Overwrites any appid, appver or apiver entries that the caller supplied.
            dict["appid"] = NativeInterface.GetBundleIdentifier();
            dict["appver"] = NativeInterface.GetBundleVersion();
            dict["apiver"] = "2.0";

            string url = "kakaolink://sendurl?";

			foreach (KeyValuePair<string, string> kv in dict)
			{
				// Each value is URL-escaped and followed by &, so {msg: "hi"} gives msg=hi&. Key
				// order follows the dictionary's enumeration.
				url += string.Format("{0}={1}&", kv.Key, WWW.EscapeURL(kv.Value));
			}

            // Drops the trailing & that the loop leaves.
            url = url.TrimEnd(new char[] { '&' });

            Application.OpenURL(url);
        }
    }
}
