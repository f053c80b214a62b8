// Stand-in for the Noren OMS server and the terminal's connection to it (INorenApi), for the example host: an in-memory
// OMS that keeps the SIPs registered through it and answers each request of the plug-in from what the plug-in sent and
// what it holds. A SIP's instalments fall on its start date and then every day, week, fortnight or month.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using NorenPlugin;
using OmsProtos;
using ProtoBuf;

namespace EquitySipHost
{
    public class InMemoryOms : INorenApi, IOrderApi, IReqApi
    {
        private const int OrderComplete = '2', ReportFill = '1', OrderRejected = '8';

        private readonly Dictionary<string, NorenApiResponse> handlers = new Dictionary<string, NorenApiResponse>();
        private readonly SortedDictionary<ulong, SIPDetails> sips = new SortedDictionary<ulong, SIPDetails>();
        private readonly ScripMaster scrips;
        private readonly string userId;
        private readonly string brokerId;
        private ulong lastSipId;

        public InMemoryOms(ScripMaster scrips, string userId, string brokerId)
        {
            this.scrips = scrips;
            this.userId = userId;
            this.brokerId = brokerId;
        }

        public string GetRequestEndPoint() => "oms";

        public string GetUserId() => userId;

        public string GetBrokerId() => brokerId;

        public void Noren_AddToLog(string message, string details = "") => Console.WriteLine(message + " " + details);

        public void NorenApi_RegisterRequest(string key, NorenApiResponse response, string endPoint) => handlers[key] = response;

        // Answers each message of the answer, then its end: "0", or the byte 2 for a SIP it does not hold.
        public void NorenApi_SendRequest(string description, string endPoint, string key, byte[] data, byte[] echoBack)
        {
            Noren_AddToLog(description);
            foreach (var sip in sips.Values)
                FollowSchedule(sip);
            var answer = Answer(key, data);
            foreach (var message in answer ?? Enumerable.Empty<IExtensible>())
                handlers[key].OnAnswer(Serialize(message), false, echoBack);
            handlers[key].OnAnswer(answer == null ? new[] { (byte)MsgDelimiter.DELIMITER_DB } : Encoding.ASCII.GetBytes("0"), true, echoBack);
        }

        private IEnumerable<IExtensible> Answer(string key, byte[] data)
        {
            switch (key)
            {
                case "esreg":
                    return Register(Decode<SIPDetails>(data));
                case "esmod":
                    return Modify(Decode<SIPDetails>(data));
                case "esdets":
                    return Find(Decode<SIPAck>(data).Sipids[0]);
                case "escn":
                    return Change(Decode<SIPAck>(data), sip => sip._Internal.Active = false);
                case "espau":
                    return Change(Decode<SIPAck>(data), sip => sip._Internal.Paused = true);
                case "esrme":
                    return Change(Decode<SIPAck>(data), sip => sip._Internal.Paused = false);
                case "eslst":
                    return new[] { new SIPAck { ReqStatus = "OK", Sipids = Whose(Decode<SIPAck>(data)).Select(s => s._Internal.Sipid).ToArray() } };
                case "eslstDt":
                case "eslstEx":
                    var listed = Whose(Decode<SIPAck>(data)).Where(s => s._Internal.Active == (key == "eslstDt"));
                    return new[] { new ByteFields { Keys = listed.Select(Serialize).ToList() } };
                case "ndbrGtSipHist":
                    return Find(Decode<ReportGet>(data).Sipid)?.SelectMany(Orders);
            }
            throw new ArgumentException("Unknown request: " + key);
        }

        private IEnumerable<IExtensible> Register(SIPDetails sip)
        {
            sip._Internal = new SIPInternal { Sipid = ++lastSipId, Period = 0, Active = true, Paused = false };
            sips[sip._Internal.Sipid] = sip;
            return Ack(sip._Internal.Sipid, null);
        }

        // The SIP's details are replaced; its schedule and state stay the OMS's own, its start date unless a new one is sent.
        private IEnumerable<IExtensible> Modify(SIPDetails sip)
        {
            var id = sip._Internal.Sipid;
            if (!sips.TryGetValue(id, out var held) || !held._Internal.Active)
                return Ack(id, "SIP is not active");
            if (!sip.ShouldSerializeStartDate())
                sip.StartDate = held.StartDate;
            sip._Internal = held._Internal;
            sips[id] = sip;
            return Ack(id, null);
        }

        private IEnumerable<IExtensible> Change(SIPAck request, Action<SIPDetails> change)
        {
            var id = request.Sipids[0];
            if (!sips.TryGetValue(id, out var sip) || !sip._Internal.Active)
                return Ack(id, "SIP is not active");
            change(sip);
            return Ack(id, null);
        }

        private static IExtensible[] Ack(ulong sipId, string rejection) =>
            new[] { new SIPAck { Sipids = new[] { sipId }, ReqStatus = rejection == null ? "OK" : "NOT_OK", RejReason = rejection } };

        private SIPDetails[] Find(ulong sipId) => sips.TryGetValue(sipId, out var sip) ? new[] { sip } : null;

        private IEnumerable<SIPDetails> Whose(SIPAck request) => sips.Values.Where(s =>
            (string.IsNullOrEmpty(request.AcctId) || s.AcctId == request.AcctId) &&
            (string.IsNullOrEmpty(request.UserId) || s.UserId == request.UserId) &&
            (string.IsNullOrEmpty(request.BrokerId) || s.BrokerId == request.BrokerId));

        // Counts the instalments due by now; a SIP whose last instalment is done expires. A paused or closed SIP waits.
        private static void FollowSchedule(SIPDetails sip)
        {
            var state = sip._Internal;
            if (!state.Active || state.Paused)
                return;
            var now = (ulong)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            var done = 0;
            while (done < sip.EndPeriod && Instalment(sip, done) <= now)
                done++;
            state.Period = done;
            if (done > 0)
                state.ExecDate = Instalment(sip, done - 1);
            if (done > 1)
                state.PrevExecDate = Instalment(sip, done - 2);
            if (done < sip.EndPeriod)
                state.DueDate = Instalment(sip, done);
            else
                state.Active = false;
        }

        // The date of instalment n (from 0), counted in Indian time from the start date.
        private static ulong Instalment(SIPDetails sip, int n)
        {
            var start = DateTimeOffset.FromUnixTimeSeconds((long)sip.StartDate).ToOffset(TimeSpan.FromHours(5.5));
            switch ((SIPFrequency)sip.Frequency)
            {
                case SIPFrequency.Weekly:
                    start = start.AddDays(7 * n);
                    break;
                case SIPFrequency.Fortnightly:
                    start = start.AddDays(14 * n);
                    break;
                case SIPFrequency.Monthly:
                    start = start.AddMonths(n);
                    break;
                default:
                    start = start.AddDays(n);
                    break;
            }
            return (ulong)start.ToUnixTimeSeconds();
        }

        // A market buy order per scrip for each instalment done, filled at the LTP; by amount, the quantity the amount buys.
        private IEnumerable<IExtensible> Orders(SIPDetails sip)
        {
            for (var n = 0; n < sip._Internal.Period; n++)
            {
                for (var i = 0; i < sip.Scrips.Count; i++)
                {
                    var scrip = sip.Scrips[i];
                    var ltp = scrips.GetLtp(scrip.ExchSeg + "|" + scrip.Token);
                    var qty = scrip.ShouldSerializeQtyToFill() ? scrip.QtyToFill : ltp > 0 ? (long)(scrip.PriceToFill / (ltp * 100)) : 0;
                    var order = new SafBroadcastParams
                    {
                        NorenOrdNum = (sip._Internal.Sipid * 1000 + (ulong)n) * 100 + (ulong)i,
                        NorenTimeStamp = Instalment(sip, n),
                        TradingSymbol = scrip.TradingSymbol,
                        ExchSeg = scrip.ExchSeg,
                        Token = scrip.Token,
                        Product = scrip.Product,
                        PriceType = "MKT",
                        TransType = "B",
                        AcctId = sip.AcctId,
                        UserId = sip.UserId,
                        BrokerId = sip.BrokerId,
                        OrdSrc = "SIP",
                        QtyToFill = qty,
                        PriceToFill = (long)Math.Round(ltp * 100),
                        OrdStatus = qty > 0 ? OrderComplete : OrderRejected,
                        ReportType = qty > 0 ? ReportFill : OrderRejected,
                        OrdRemarks = $"SIP {sip._Internal.Sipid} instalment {n + 1}"
                    };
                    if (qty > 0)
                    {
                        order.FillQty = order.TotalFillQty = qty;
                        order.FillPrice = order.FillAvgPrice = order.PriceToFill;
                    }
                    else
                        order.RejReason = "The amount buys no share at the last traded price";
                    yield return order;
                }
            }
        }

        private static T Decode<T>(byte[] data) => Serializer.Deserialize<T>(new MemoryStream(data));

        private static byte[] Serialize(object message)
        {
            var stream = new MemoryStream();
            Serializer.NonGeneric.Serialize(stream, message);
            return stream.ToArray();
        }
    }
}
