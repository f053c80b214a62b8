// Stand-in for the Noren terminal's scrip database (IUFTDb), for the example host: the scrip master and last traded
// prices read from scrips.csv beside it (exchange, token, symbol, lot, tick, precision, LTP).
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using NorenPlugin;

namespace EquitySipHost
{
    public class ScripMaster : IUFTDb
    {
        private readonly Dictionary<string, List<ScripData>> scripsByExchange = new Dictionary<string, List<ScripData>>();
        private readonly Dictionary<string, double> ltps = new Dictionary<string, double>();

        public ScripMaster(string csvPath)
        {
            foreach (var fields in File.ReadLines(csvPath).Skip(1).Select(line => line.Split(',')))
            {
                if (!scripsByExchange.TryGetValue(fields[0], out var scrips))
                    scripsByExchange[fields[0]] = scrips = new List<ScripData>();
                scrips.Add(new ScripData
                {
                    Exchange = fields[0],
                    Token = fields[1],
                    TradingSymbol = fields[2],
                    LotSize = int.Parse(fields[3]),
                    TickSize = double.Parse(fields[4], CultureInfo.InvariantCulture),
                    PreciPoints = int.Parse(fields[5])
                });
                ltps[fields[0] + "|" + fields[1]] = double.Parse(fields[6], CultureInfo.InvariantCulture);
            }
        }

        public List<ScripData> GetScrips(string exchange) =>
            scripsByExchange.TryGetValue(exchange, out var scrips) ? scrips : new List<ScripData>();

        public ScripData GetScrip(string exchange, string token) => GetScrips(exchange).Find(s => s.Token == token);

        // The last traded price of "exchange|token", 0 for a scrip it does not hold.
        public double GetLtp(string scripKey) => ltps.TryGetValue(scripKey, out var ltp) ? ltp : 0;
    }
}
