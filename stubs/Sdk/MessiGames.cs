// Stand-in for the vendor achievements SDK: no network; it keeps what it is told and logs it.
using System;
using System.Collections.Generic;

namespace MessiGamesSDK
{
    public static class MessiGames
    {
        public static string GameId { get; private set; }
        public static string ApiURL;
        public static string FacebookId { get; set { field = value; Console.WriteLine("[achievements SDK] facebook id \"" + value + "\""); } }
        public static string PromoCode { get; set { field = value; Console.WriteLine("[achievements SDK] promo code \"" + value + "\""); } }
        /// <summary>Every achievement reported, in order.</summary>
        public static readonly List<KeyValuePair<string, float>> Reported = new List<KeyValuePair<string, float>>();

        public static void Init(string gameId)
        {
            GameId = gameId;
            Console.WriteLine("[achievements SDK] init " + gameId);
        }

        public static void ReportAchievement(string achCode, float data)
        {
            Reported.Add(new KeyValuePair<string, float>(achCode, data));
            Console.WriteLine("[achievements SDK] report " + achCode + " = " + data);
        }
    }
}
