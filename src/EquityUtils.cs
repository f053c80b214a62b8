/*
 * Shared helpers for the SIP code: conversions between Unix seconds, date text and India Standard
 * Time; protobuf-net serialization to and from byte arrays; mapping of transaction codes to
 * display words; lot-size checks on quantities; and reading of error replies whose first byte is a
 * status code. Time helpers add seconds to an epoch of unspecified kind, which
 * TimeZoneInfo.ConvertTimeFromUtc reads as UTC. Most helpers catch exceptions and return a
 * fallback instead of throwing. ValidateQtyForLotSize and CheckForErrCode may also log or show a
 * message box through EquitySipPluginStores.
 */
using DevExpress.Xpf.Core;
using NorenPlugin;
using ProtoBuf;
using System;
using System.Linq;
using System.IO;
using System.Windows;


namespace EquitySipPlugin
{
    public static class EquityUtils
    {
        public static readonly DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Unspecified);
        /// <summary>
        /// Resolved by Windows zone id when the class is first used; if the id is missing, the
        /// lookup throws and the type initializer fails, so no member of this class can then be
        /// used.
        /// </summary>
        public static TimeZoneInfo INDIAN_ZONE = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
        public static TimeZoneInfo CURRENT_ZONE = TimeZoneInfo.FindSystemTimeZoneById(TimeZoneInfo.Local.Id);
        public static DateTime FromUnixTime(ulong unixTime)
        {
            return epoch.AddSeconds(unixTime);
        }

        /// <summary>
        /// Codes are compared exactly and case-sensitively: ("B","NSE") gives "BUY", ("P","NSE")
        /// gives empty text, and ("P","SLBM") gives "REPAY". A null exchange takes the BUY/SELL
        /// branch.
        /// </summary>
        public static Func<string, string, string> GetUITransType = (strLibTransType, strExch) =>
        {
            if (strExch != "SLBM")
            {
                if (strLibTransType == "B")
                    return "BUY";
                if (strLibTransType == "S")
                    return "SELL";
            }
            else
            {
                if (strLibTransType == "B")
                    return "BORROW";
                if (strLibTransType == "S")
                    return "LEND";
                if (strLibTransType == "P")
                    return "REPAY";
                if (strLibTransType == "C")
                    return "RECALL";
            }
            return string.Empty;
        };

        public static byte[] ProtoSerialize<T>(T record) where T : class
        {
            // A null return means either a null record or a failed serialization; callers cannot
            // tell the two apart.
            if (null == record)
                return null;

            try
            {
                using (var stream = new MemoryStream())
                {
                    Serializer.Serialize<T>(stream, record);
                    return stream.ToArray();
                }
                
            }
            catch (Exception)
            {
                return null;
            }
        }

        //no null check 
        public static T ProtoDeSerializer<T>(byte[] record)
        {
            try
            {
                // A null array makes the MemoryStream constructor throw, so null input also ends
                // in default(T) through the catch, as malformed data does.
                using (var stream = new MemoryStream(record))
                {
                    return Serializer.Deserialize<T>(stream);
                }
            }
            catch (Exception)
            {
                return default(T);
            }
        }

        public static long GetUnixTime(string strDateTime)
        {
            try
            {
                // Convert.ToDateTime parses with the current culture, and the cast to
                // DateTimeOffset treats the unspecified-kind result as local time before counting
                // seconds; unparseable text returns 0.
                return ((DateTimeOffset)Convert.ToDateTime(strDateTime)).ToUnixTimeSeconds();
            }
            catch (Exception)
            {
                return 0;
            }
        }

        public static DateTime FromUnixTime(long unixTime)
        {
            return epoch.AddSeconds(unixTime);
        }
        public static string GetTimeCurrentTimeZone(long lValue)
        {
            try
            {
                TimeZoneInfo localZone = TimeZoneInfo.FindSystemTimeZoneById(TimeZoneInfo.Local.Id);
                DateTime correctDate = TimeZoneInfo.ConvertTimeFromUtc(FromUnixTime(lValue), localZone);
                return correctDate.ToString();
            }
            catch
            {
                return string.Empty;
            }
        }

        public static string GetDateAndTimeFromUnixTime(long lValue, string strDef = "")
        {
            try
            {
                // Zero and negative values return strDef before any conversion. For example, a
                // value whose UTC time is 20:00 becomes 01:30 in IST, so the printed day is the
                // next calendar day.
                if (lValue <= 0)
                    return strDef;

                return TimeZoneInfo.ConvertTimeFromUtc(FromUnixTime(lValue), INDIAN_ZONE).ToString("dd-MM-yyyy");
            }
            catch (Exception )
            {
                return strDef;
            }
        }

        public static ulong GetConvertedTimeFromUTCToInd(DateTime StartDateSelected)
        {

            // The wall-clock time chosen in the local zone is reinterpreted as the same wall-clock
            // time in IST. With a local offset of +1 hour, 10:00 local is 09:00 UTC; adding (1 −
            // 5.5) hours gives 04:30 UTC, which is 10:00 IST.
            var localOffsetHours = TimeZoneInfo.Local.GetUtcOffset(StartDateSelected).TotalHours;
            return (ulong)((DateTimeOffset)StartDateSelected.ToUniversalTime().AddHours(localOffsetHours - 5.5)).ToUnixTimeSeconds();
        }

        public static bool ValidateQtyForLotSize(long lQty, NorenPlugin.ScripData scripData, string strAbt, Window Win = null, bool ShowErr = false, bool AddLog = false)
        {
            // A zero quantity or missing scrip data fails silently, with no message or log even
            // when ShowErr or AddLog is set.
            if (lQty == 0)
                return false;

            if (scripData == null)
                return false;

            if (scripData.LotSize == 0)
            {
                return true;
            }

            if (ExchangePref.IsExchLoggedInLots(scripData.Exchange))
                return true;

            if (lQty % scripData.LotSize != 0)
            {
                if (ShowErr || AddLog)
                {
                    // Example: strAbt "Qty", lQty 120 and LotSize 50 leave a remainder of 20 and
                    // produce "Qty: 120 should be multiple of LotSize: 50".
                    var strErr = strAbt + ": " + lQty.ToString() + " should be multiple of LotSize: " + scripData.LotSize.ToString();

                    if (ShowErr)
                        EquitySipPluginStores.uftactions.ShowMessageBox(Win, "SIP", strErr, NorenPlugin.ApiConstants.IconType.Critical);
                    if (AddLog)
                        EquitySipPluginStores.NorenApi.Noren_AddToLog(strErr, "");
                }
                return false;
            }

            return true;

        }


        public static DateTime? GetDateAndTimeFromLongV(ulong lValue, string strDef = "")
        {
            try
            {
                if (lValue <= 0)
                    return null;

                return TimeZoneInfo.ConvertTimeFromUtc(FromUnixTime(lValue), INDIAN_ZONE);
            }
            catch (Exception )
            {
                EquitySipPluginStores.NorenApi.Noren_AddToLog("Invalid Timestamp received", "");
                return null;
            }
        }

        public static string GetErrorMsg(byte[] Payload, char LSeperator = '\"', char RSeperator = '\"')
        {
            try
            {
                char[] chrEmsg = new char[512];
                // Finds the first LSeperator, copies each following byte as one char until
                // RSeperator, and returns that text; with no left separator the loop ends and null
                // is returned. Example: the bytes of 2[Bad qty] with '[' and ']' give "Bad qty".
                for (int i = 0; i < Payload.Length; i++)
                {
                    if (Payload[i] == LSeperator)
                    {
                        var j = 0;
                        // A missing right separator, or more than 512 bytes between the
                        // separators, runs past an array end; the catch reports it as a debug
                        // message and null is returned.
                        while (Payload[++i] != RSeperator)
                        {
                            chrEmsg[j] = (char)Payload[i];
                            j++;
                        }
                        return new string(chrEmsg, 0, j);
                    }
                }
            }
            catch (Exception exception)
            {
                EquitySipPluginStores.uftactions.NPlugShow_DebugMessage(exception);
            }
            return null;

        }
        public static bool CheckForErrCode(byte[] Payload)
        {
            var strErr = string.Empty;
            // A null or empty payload, or a first byte of space or '0', counts as success and
            // returns true with no message.
            if (Payload == null || Payload.Length == 0)
                return true;

            var ErrorReceived = (char)Payload[0];
            if (ErrorReceived == ' ' || ErrorReceived == '0')
            {
                return true;
            }


            // A bracketed message in the payload takes precedence over the code table below:
            // "1[Timeout]" shows "Timeout", while "1" alone shows "Process Down".
            strErr = GetErrorMsg(Payload, '[', ']');

            if (string.IsNullOrEmpty(strErr) || string.IsNullOrWhiteSpace(strErr))
            {
                switch (ErrorReceived)
                {
                    case '1':
                        strErr = ("Process Down");
                        break;
                    case '2':
                        strErr = ("Invalid Input");
                        break;
                    case '3':
                        strErr = ("Proto Serialize error");
                        break;
                    case '4':
                        strErr = ("Misc error");
                        break;
                  
                    case '6':
                        strErr = ("Price not found");
                        break;
                    case '7':
                        strErr = ("Risk Manager is Down");
                        break;
                    case '8':
                        strErr = ("RED is under Reconcilation");
                        break;
                    // Codes without an entry, such as '5' or '9', with no bracketed text fall
                    // through to the "No Data" branch below.
                    default:
                        break;

                }


            }

            if (!string.IsNullOrEmpty(strErr))
            {
                
                EquitySipPluginStores.uftactions.AddLog(strErr, string.Empty, ApiConstants.LogMsgType.Error);
                EquitySipPluginStores.uftactions.ShowMessageBox(null, "Error", strErr, ApiConstants.IconType.Critical);
            }
            else
            {
                strErr = ("No Data");
                EquitySipPluginStores.uftactions.AddLog(strErr, string.Empty, ApiConstants.LogMsgType.Error);
                EquitySipPluginStores.uftactions.ShowMessageBox(null, "Error", strErr, ApiConstants.IconType.Critical);
            }
            return false;
        }
    }
}
