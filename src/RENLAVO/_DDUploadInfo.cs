/*
 * Builds query strings describing the app, device and locale and sends them as GET requests
 * through DDWWW, once at startup and again on resume. Both uploads share sLastTime: startup sets
 * it, and a resume upload goes out only when at least 300 seconds separate it from the last
 * upload. The query keys are the names of ParamName members, each value is URL-escaped, and the
 * responses are only logged.
 */
using System;
using System.Text;
using System.Globalization;
using UnityEngine;

namespace RENLAVO
{
    // 和其它人通信用的_DDUploadInfo
    class _DDUploadInfo
    {
        /// <summary>
        /// Endpoint for the startup report; the query built by GetUploadUrlParams is appended after
        /// "?".
        /// </summary>
        static string ad_ini_url = "https://ads.example/ad/adv2/adv2_android_ini.php";
        /// <summary>
        /// Endpoint for the resume report, used with GetResumeUrlParams.
        /// </summary>
        static public string php_resume_url = "https://ads.example/ad/php/resume.php";

        /// <summary>
        /// realtimeSinceStartup at the last startup or resume upload; 0 until one has been sent.
        /// </summary>
        static float sLastTime;

        static public string GetAdVerion()
        {
            // Sent as the adv value in both queries.
            return 2.ToString();
        }

        /// <summary>
        /// Member names are written directly as query keys, so renaming a member changes the key
        /// the server receives; the order of keys in a query comes from the builder methods, not
        /// from this enum.
        /// </summary>
        public enum ParamName
        {
            adv,      //广告版本
            appid,    //应用唯一标识符
            appname,  //应用名称
            appversion, //应用版本
            localtime,//客户机本地时间
            timezone, //客户机时区
            language, //客户机语言
            platform, //客户机操作系统名称
            unityversion, //unity版本
            screen, //客户机屏幕分辨率
            appnum,   //应用次数
            deviceid,   //设备id
            keepsecond,   //运行秒数
            cputype,      //CPU类型和核心
            gputype,      //GPU类型等信息
            cpumemorysize,//CPU内存大小
            gpumemorysize,//GPU内存大小
            deviceinfo,   //设备信息(型号等等)
            osname,       //操作系统名字
            shaderlevel,  //着色等级
            twocountry,    //通过地区信息得到的2位国家地区码
            twolanguage    //通过语言信息得到的2位语言码
        }

        public static void UploadStartupEvent()
        {
            string aUrl = ad_ini_url + "?" +
                          GetUploadUrlParams()
                 ;

            // The request is started and not awaited; its callback only logs the error and URL
            // when it completes.
            DDWWW.StartWWW(aUrl,
                (WWW www, object obj) =>
                {
                    DDLog.Log("UploadStartup() done, " + www.error + ", " + www.url);
                }, null);

            // Set when the request starts, not when it completes, so the resume throttle counts
            // from this moment.
            sLastTime = Time.realtimeSinceStartup;
        }

        public static void UploadResumeEvent()
        {
            //小于5分钟不发
            float aSecond = Time.realtimeSinceStartup - sLastTime;
            // Example: last upload at 100 s and now 250 s gives 150, so nothing is sent and
            // sLastTime stays at 100; at 450 s the gap is 350, so the resume goes out with
            // keepsecond 350.
            if (aSecond< 300 && aSecond > -300)
            {
                return;
            }

            string aUrl = php_resume_url + "?" +
                          GetResumeUrlParams(aSecond)
                 ;

            DDWWW.StartWWW(aUrl,
                (WWW www, object obj) =>
                {
                    DDLog.Log("UploadResume() done, " + www.error + ", " + www.url);
                }, null);


            // Adding the gap moves sLastTime to the current time, so the next gap is measured from
            // this upload.
            sLastTime += aSecond;

        }

        static public string GetAppID()
        {
            return Application.identifier;
        }

        static public string GetAppName()
        {
            return Application.productName;
        }

        /// <summary>
        /// Offset of local time from UTC in whole minutes, rounded so that, for example, 479.9998
        /// minutes becomes 480 rather than 479 and -300.0002 becomes -300.
        /// </summary>
        static public int GetLocalTimeZoneMinute()
        {
            var aL = DateTime.Now;
            var aU = DateTime.UtcNow;

            // Now and UtcNow are read one after the other, so their difference also carries the
            // few ticks between the two reads, which the rounding removes.
            return (int)Math.Round((aL - aU).TotalMinutes);  //修正问题
        }

        public static string GetLocalTime()
        {
            return DDDateTool.ToStringDateTime(DDDateTool.Now);
        }

        public static string GetLanguage()
        {
            // The name of Unity's SystemLanguage value, such as "English".
            return Application.systemLanguage.ToString();
        }

        static public string GetPlatform()
        {
            // A fixed string, not read from the device.
            return "android";
        }

        static public string GetUnityVersion()
        {
            return Application.unityVersion;
        }

        static public string GetAppVersion()
        {
            return Application.version;
        }

        static public string GetScreenCurrentResolution()
        {
            return Screen.currentResolution.ToString();
        }

        static public string GetDeviceID()
        {
            return SystemInfo.deviceUniqueIdentifier;
        }

        static public string GetCpuType()
        {
            // Format "processor type * core count".
            return SystemInfo.processorType + " * " + SystemInfo.processorCount;
        }

        static public string GetCpuSpeedInfo()
        {
            return SystemInfo.processorFrequency.ToString();
        }

        static public string GetGpuType()
        {
            // Format "name * vendor *  * device type", with an empty field between the last two
            // separators.
            return SystemInfo.graphicsDeviceName + " * " + SystemInfo.graphicsDeviceVendor
            + " *  * " + SystemInfo.graphicsDeviceType;
        }

        static public string GetGpuMemorySize()
        {
            // Unity reports this size and systemMemorySize in megabytes.
            return SystemInfo.graphicsMemorySize.ToString();
        }

        static public string GetCpuMemorySize()
        {
            return SystemInfo.systemMemorySize.ToString();
        }

        static public string GetDeviceInfo()
        {
            // Format "model * device type * device name".
            return SystemInfo.deviceModel + " * " + SystemInfo.deviceType + " * "
            + SystemInfo.deviceName;
        }

        static public string GetOSName()
        {
            return SystemInfo.operatingSystem;
        }

        static public string GetShaderLevel()
        {
            return SystemInfo.graphicsShaderLevel.ToString();
        }

        /// <summary>
        /// Any exception or empty result gives "n/a", so the field is never blank;
        /// GetTwoLetterLanguage follows the same rule.
        /// </summary>
        static public string GetTwoLetterCountry()
        {
            try
            {
                string aRet = System.Globalization.RegionInfo.CurrentRegion.TwoLetterISORegionName;
                if (string.IsNullOrEmpty(aRet))
                {
                    return "n/a";
                }
                else
                {
                    return aRet;
                }
            }
            catch (Exception)
            {
                return "n/a";
            }
        }

        static public string GetTwoLetterLanguage()
        {
            try
            {
                string aRet = System.Globalization.CultureInfo.CurrentCulture.TwoLetterISOLanguageName;
                if (string.IsNullOrEmpty(aRet))
                {
                    return "n/a";
                }
                else
                {
                    return aRet;
                }
            }
            catch (Exception)
            {
                return "n/a";
            }
        }



        /// <summary>
        /// Each pair is appended as key=escaped value followed by '&amp;', giving for example
        /// "adv=2&amp;appid=...&amp;twolanguage=en".
        /// </summary>
        public static string GetUploadUrlParams()
        {


            StringBuilder aBuilder = new StringBuilder();

            // Remove is evaluated after every Append in the chain, so aBuilder.Length already
            // counts the whole string and the call drops only the final '&'.
            string aStr = aBuilder
                .Append(ParamName.adv).Append('=').Append(WWW.EscapeURL(GetAdVerion())).Append("&")
                .Append(ParamName.appid).Append('=').Append(WWW.EscapeURL(GetAppID())).Append("&")
                .Append(ParamName.appname).Append('=').Append(WWW.EscapeURL(GetAppName())).Append("&")
                .Append(ParamName.appversion).Append('=').Append(WWW.EscapeURL(GetAppVersion())).Append("&")
                .Append(ParamName.localtime).Append('=').Append(WWW.EscapeURL(GetLocalTime())).Append("&")
                .Append(ParamName.timezone).Append('=').Append(WWW.EscapeURL(GetLocalTimeZoneMinute().ToString())).Append("&")
                .Append(ParamName.language).Append('=').Append(WWW.EscapeURL(GetLanguage())).Append("&")
                .Append(ParamName.platform).Append('=').Append(WWW.EscapeURL(GetPlatform())).Append("&")
                .Append(ParamName.unityversion).Append('=').Append(WWW.EscapeURL(GetUnityVersion())).Append("&")
                .Append(ParamName.screen).Append('=').Append(WWW.EscapeURL(GetScreenCurrentResolution())).Append("&")
                .Append(ParamName.appnum).Append('=').Append(WWW.EscapeURL(DDIap.sInstance.pGlobalAppNum.ToString())).Append("&")
                .Append(ParamName.deviceid).Append('=').Append(WWW.EscapeURL(GetDeviceID())).Append("&")
                .Append(ParamName.cputype).Append('=').Append(WWW.EscapeURL(GetCpuType())).Append("&")
                .Append(ParamName.gputype).Append('=').Append(WWW.EscapeURL(GetGpuType())).Append("&")
                .Append(ParamName.cpumemorysize).Append('=').Append(WWW.EscapeURL(GetCpuMemorySize())).Append("&")
                .Append(ParamName.gpumemorysize).Append('=').Append(WWW.EscapeURL(GetGpuMemorySize())).Append("&")
                .Append(ParamName.deviceinfo).Append('=').Append(WWW.EscapeURL(GetDeviceInfo())).Append("&")
                .Append(ParamName.osname).Append('=').Append(WWW.EscapeURL(GetOSName())).Append("&")
                .Append(ParamName.shaderlevel).Append('=').Append(WWW.EscapeURL(GetShaderLevel())).Append("&")
                .Append(ParamName.twocountry).Append('=').Append(WWW.EscapeURL(GetTwoLetterCountry())).Append("&")
                .Append(ParamName.twolanguage).Append('=').Append(WWW.EscapeURL(GetTwoLetterLanguage())).Append("&")
                .Remove(aBuilder.Length - 1, 1)
                .ToString();

            return aStr;

        }

        /// <summary>
        /// Same keys and order as GetUploadUrlParams, plus keepsecond after deviceid, which carries
        /// the seconds since the previous upload as measured in UploadResumeEvent.
        /// </summary>
        public static string GetResumeUrlParams(float aKeeepSeconds)
        {

            StringBuilder aBuilder = new StringBuilder();

            // aKeeepSeconds.ToString() follows the current culture, so the decimal separator
            // depends on the device locale before escaping.
            string aStr = aBuilder
                .Append(ParamName.adv).Append('=').Append(WWW.EscapeURL(GetAdVerion())).Append("&")
                .Append(ParamName.appid).Append('=').Append(WWW.EscapeURL(GetAppID())).Append("&")
                .Append(ParamName.appname).Append('=').Append(WWW.EscapeURL(GetAppName())).Append("&")
                .Append(ParamName.appversion).Append('=').Append(WWW.EscapeURL(GetAppVersion())).Append("&")
                .Append(ParamName.localtime).Append('=').Append(WWW.EscapeURL(GetLocalTime())).Append("&")
                .Append(ParamName.timezone).Append('=').Append(WWW.EscapeURL(GetLocalTimeZoneMinute().ToString())).Append("&")
                .Append(ParamName.language).Append('=').Append(WWW.EscapeURL(GetLanguage())).Append("&")
                .Append(ParamName.platform).Append('=').Append(WWW.EscapeURL(GetPlatform())).Append("&")
                .Append(ParamName.unityversion).Append('=').Append(WWW.EscapeURL(GetUnityVersion())).Append("&")
                .Append(ParamName.screen).Append('=').Append(WWW.EscapeURL(GetScreenCurrentResolution())).Append("&")
                .Append(ParamName.appnum).Append('=').Append(WWW.EscapeURL(DDIap.sInstance.pGlobalAppNum.ToString())).Append("&")
                .Append(ParamName.deviceid).Append('=').Append(WWW.EscapeURL(GetDeviceID())).Append("&")
                .Append(ParamName.keepsecond).Append('=').Append(WWW.EscapeURL(aKeeepSeconds.ToString())).Append("&")
                .Append(ParamName.cputype).Append('=').Append(WWW.EscapeURL(GetCpuType())).Append("&")
                .Append(ParamName.gputype).Append('=').Append(WWW.EscapeURL(GetGpuType())).Append("&")
                .Append(ParamName.cpumemorysize).Append('=').Append(WWW.EscapeURL(GetCpuMemorySize())).Append("&")
                .Append(ParamName.gpumemorysize).Append('=').Append(WWW.EscapeURL(GetGpuMemorySize())).Append("&")
                .Append(ParamName.deviceinfo).Append('=').Append(WWW.EscapeURL(GetDeviceInfo())).Append("&")
                .Append(ParamName.osname).Append('=').Append(WWW.EscapeURL(GetOSName())).Append("&")
                .Append(ParamName.shaderlevel).Append('=').Append(WWW.EscapeURL(GetShaderLevel())).Append("&")
                .Append(ParamName.twocountry).Append('=').Append(WWW.EscapeURL(GetTwoLetterCountry())).Append("&")
                .Append(ParamName.twolanguage).Append('=').Append(WWW.EscapeURL(GetTwoLetterLanguage())).Append("&")
                .Remove(aBuilder.Length - 1, 1)
                .ToString();

            return aStr;

        }






    }



}
