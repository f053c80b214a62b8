// Stand-in for the Noren OMS protobuf messages (OmsProtos) that carry equity SIPs, as protobuf-net contracts with the
// fields the plug-in reads and writes. An optional field's ShouldSerializeX() says whether it was set.
using System.Collections.Generic;
using ProtoBuf;

namespace OmsProtos
{
    public enum SIPFrequency
    {
        Daily = 1,
        Weekly = 2,
        Fortnightly = 3,
        Monthly = 4
    }

    [ProtoContract]
    public class SIPDetails : Extensible
    {
        [ProtoMember(1)] public string SipName { get; set; }
        public bool ShouldSerializeSipName() => SipName != null;
        [ProtoMember(2)] public string AcctId { get; set; }
        public bool ShouldSerializeAcctId() => AcctId != null;
        [ProtoMember(3)] public string UserId { get; set; }
        public bool ShouldSerializeUserId() => UserId != null;
        [ProtoMember(4)] public string BrokerId { get; set; }
        public bool ShouldSerializeBrokerId() => BrokerId != null;

        private ulong? regDate;
        [ProtoMember(5)] public ulong RegDate { get => regDate ?? 0; set => regDate = value; }
        public bool ShouldSerializeRegDate() => regDate != null;

        private ulong? startDate;
        [ProtoMember(6)] public ulong StartDate { get => startDate ?? 0; set => startDate = value; }
        public bool ShouldSerializeStartDate() => startDate != null;

        private int? frequency;
        [ProtoMember(7)] public int Frequency { get => frequency ?? 0; set => frequency = value; }
        public bool ShouldSerializeFrequency() => frequency != null;

        private int? endPeriod;
        [ProtoMember(8)] public int EndPeriod { get => endPeriod ?? 0; set => endPeriod = value; }
        public bool ShouldSerializeEndPeriod() => endPeriod != null;

        [ProtoMember(9)] public List<SIPBasket> Scrips { get; } = new List<SIPBasket>();
        [ProtoMember(10)] public SIPInternal _Internal { get; set; }
    }

    // What the OMS keeps of a SIP: its id, its schedule and its state.
    [ProtoContract]
    public class SIPInternal : Extensible
    {
        private ulong? sipid;
        [ProtoMember(1)] public ulong Sipid { get => sipid ?? 0; set => sipid = value; }
        public bool ShouldSerializeSipid() => sipid != null;

        private ulong? dueDate;
        [ProtoMember(2)] public ulong DueDate { get => dueDate ?? 0; set => dueDate = value; }
        public bool ShouldSerializeDueDate() => dueDate != null;

        private ulong? execDate;
        [ProtoMember(3)] public ulong ExecDate { get => execDate ?? 0; set => execDate = value; }
        public bool ShouldSerializeExecDate() => execDate != null;

        private ulong? prevExecDate;
        [ProtoMember(4)] public ulong PrevExecDate { get => prevExecDate ?? 0; set => prevExecDate = value; }
        public bool ShouldSerializePrevExecDate() => prevExecDate != null;

        // Instalments done.
        private int? period;
        [ProtoMember(5)] public int Period { get => period ?? 0; set => period = value; }
        public bool ShouldSerializePeriod() => period != null;

        private bool? active;
        [ProtoMember(6)] public bool Active { get => active ?? false; set => active = value; }
        public bool ShouldSerializeActive() => active != null;

        private bool? paused;
        [ProtoMember(7)] public bool Paused { get => paused ?? false; set => paused = value; }
        public bool ShouldSerializePaused() => paused != null;
    }

    // One scrip of a SIP's basket, bought by quantity or by amount (in paisa).
    [ProtoContract]
    public class SIPBasket : Extensible
    {
        [ProtoMember(1)] public string ExchSeg { get; set; }
        [ProtoMember(2)] public string Token { get; set; }
        [ProtoMember(3)] public string TradingSymbol { get; set; }
        [ProtoMember(4)] public string Product { get; set; }

        private long? qtyToFill;
        [ProtoMember(5)] public long QtyToFill { get => qtyToFill ?? 0; set => qtyToFill = value; }
        public bool ShouldSerializeQtyToFill() => qtyToFill != null;

        private long? priceToFill;
        [ProtoMember(6)] public long PriceToFill { get => priceToFill ?? 0; set => priceToFill = value; }
        public bool ShouldSerializePriceToFill() => priceToFill != null;
    }

    // A request naming SIPs or whose SIPs to list, and the OMS's acknowledgement.
    [ProtoContract]
    public class SIPAck : Extensible
    {
        [ProtoMember(1)] public ulong[] Sipids { get; set; }
        [ProtoMember(2)] public string ReqStatus { get; set; }
        [ProtoMember(3)] public string RejReason { get; set; }
        [ProtoMember(4)] public string AcctId { get; set; }
        [ProtoMember(5)] public string UserId { get; set; }
        [ProtoMember(6)] public string BrokerId { get; set; }
        [ProtoMember(7)] public string SrcUserId { get; set; }
        [ProtoMember(8)] public string SrcBrokerId { get; set; }
        [ProtoMember(9)] public ulong NorenTimeStamp { get; set; }
        [ProtoMember(10)] public ulong NorenNsecs { get; set; }
    }

    [ProtoContract]
    public class ReportGet : Extensible
    {
        [ProtoMember(1)] public ulong Sipid { get; set; }
    }

    // A list answer: each key is a serialized message.
    [ProtoContract]
    public class ByteFields : Extensible
    {
        [ProtoMember(1)] public List<byte[]> Keys { get; set; } = new List<byte[]>();
    }
}
