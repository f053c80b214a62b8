// Stand-in for the Noren terminal's plug-in SDK (assembly NorenPlugin): scrip and watch data, constants and converters.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;

namespace NorenPlugin
{
    public class ScripData
    {
        public string Exchange { get; set; }
        public string Token { get; set; }
        public string TradingSymbol { get; set; }
        public int LotSize { get; set; }
        public int PreciPoints { get; set; }
        public double TickSize { get; set; }
    }

    public class MwItem
    {
        public string Exchange { get; set; }
        public string Token { get; set; }
        public double LTP { get; set; }
    }

    public static class ApiConstants
    {
        public enum IconType { Information, Warning, Critical }
        public enum LogMsgType { Alert, Error }
        public enum MsgBoxButtons { Yes_No }

        public static string GetPluginDescription(Enum value)
        {
            var field = value.GetType().GetField(value.ToString());
            var description = field == null ? null : (DescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute));
            return description?.Description ?? value.ToString();
        }
    }

    // User levels as GetUserPrivilege() gives them: 1 admin, 2 broker, 3 and 4 dealers, 5 client.
    public static class UserPrivilege
    {
        public const int Client = 5;
    }

    public enum UserType { GUEST = 5 }

    public enum DataType { Double }

    public enum MsgDelimiter { DELIMITER_DB = 2 }

    public static class ExchangePref
    {
        // The exchanges whose quantities the user enters in lots, a preference of the terminal.
        public static HashSet<string> LotExchanges { get; } = new HashSet<string>();

        public static bool IsExchLoggedInLots(string exchange) => LotExchanges.Contains(exchange);
    }

    public static class UI
    {
        public const int sTkndet = 0;
    }

    public static class UFTActionsWrapper
    {
        // The trading symbol of an exchange's token; the plug-in asks only for that detail (UI.sTkndet).
        public static string ScripToToken(IUFTDb db, string exchange, int detail, int token)
        {
            return db.GetScrips(exchange).Find(s => s.Token == token.ToString())?.TradingSymbol ?? string.Empty;
        }
    }

    public static class GeneralConvertor
    {
        private static readonly TimeZoneInfo IndianZone = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");

        public static long GetLongValue(string value) => long.TryParse(value, out long result) ? result : 0;

        public static ulong GetULongValue(string value) => ulong.TryParse(value, out ulong result) ? result : 0;

        public static double GetDoubleValue(string value) => double.TryParse(value, out double result) ? result : 0;

        public static string GetDateAndTimeFromUnixTime(ulong unixTime, string defaultText)
        {
            if (unixTime == 0)
                return defaultText;
            return TimeZoneInfo.ConvertTimeFromUtc(DateTimeOffset.FromUnixTimeSeconds((long)unixTime).UtcDateTime, IndianZone).ToString();
        }

        public static string ConvertPaisaToRupees(long paisa) => ConvertPaisaToRupees(paisa, null).ToString(CultureInfo.CurrentCulture);

        public static double ConvertPaisaToRupees(long paisa, ScripData scrip) => Math.Round(paisa / 100.0, scrip?.PreciPoints > 0 ? scrip.PreciPoints : 2);

        public static long ConvertRupeesToPaisa(string rupees, ScripData scrip) => (long)Math.Round(GetDoubleValue(rupees) * 100);

        // An exchange's quantity as the user sees it: in lots where the user enters lots.
        public static Func<long, ScripData, long> GetDisplayQty = (qty, scrip) =>
            scrip != null && scrip.LotSize > 0 && ExchangePref.IsExchLoggedInLots(scrip.Exchange) ? qty / scrip.LotSize : qty;
    }
}
