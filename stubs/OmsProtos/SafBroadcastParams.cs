// Stand-in for the Noren OMS protobuf messages (OmsProtos): an order report, as a protobuf-net contract with the fields
// the plug-in's order history reads. An optional field's ShouldSerializeX() says whether it was set.
using ProtoBuf;

namespace OmsProtos
{
    [ProtoContract]
    public class SafBroadcastParams : Extensible
    {
        [ProtoMember(1)] public ulong NorenOrdNum { get; set; }
        [ProtoMember(2)] public uint NorenKidId { get; set; }
        [ProtoMember(3)] public ulong NorenTimeStamp { get; set; }
        [ProtoMember(4)] public ulong NorenNsecs { get; set; }
        [ProtoMember(5)] public string TradingSymbol { get; set; }
        [ProtoMember(6)] public string SpreadTradingSymbol { get; set; }
        [ProtoMember(7)] public string ExchSeg { get; set; }
        [ProtoMember(8)] public string Token { get; set; }
        [ProtoMember(9)] public string Product { get; set; }
        [ProtoMember(10)] public string PriceType { get; set; }
        [ProtoMember(11)] public string CustFirm { get; set; }
        [ProtoMember(12)] public string ParticId { get; set; }
        [ProtoMember(13)] public string OrdDuration { get; set; }
        [ProtoMember(14)] public string AcctId { get; set; }
        [ProtoMember(15)] public string UserId { get; set; }
        [ProtoMember(16)] public string BrokerId { get; set; }
        [ProtoMember(17)] public string Region { get; set; }
        [ProtoMember(18)] public string PanNum { get; set; }
        [ProtoMember(19)] public string OrdSrc { get; set; }
        [ProtoMember(20)] public string TransType { get; set; }
        [ProtoMember(21)] public int OrdStatus { get; set; }
        [ProtoMember(22)] public int ReportType { get; set; }
        [ProtoMember(23)] public long QtyToFill { get; set; }
        [ProtoMember(24)] public long PriceToFill { get; set; }

        [ProtoMember(30)] public string RejReason { get; set; }
        public bool ShouldSerializeRejReason() => RejReason != null;
        [ProtoMember(31)] public string FixRemarks { get; set; }
        public bool ShouldSerializeFixRemarks() => FixRemarks != null;
        [ProtoMember(32)] public string SpreadToken { get; set; }
        public bool ShouldSerializeSpreadToken() => SpreadToken != null;
        [ProtoMember(33)] public string ExchSegAcctId { get; set; }
        public bool ShouldSerializeExchSegAcctId() => ExchSegAcctId != null;
        [ProtoMember(34)] public string FillTime { get; set; }
        public bool ShouldSerializeFillTime() => FillTime != null;
        [ProtoMember(35)] public string ExchOrdNum { get; set; }
        public bool ShouldSerializeExchOrdNum() => ExchOrdNum != null;
        [ProtoMember(36)] public string ExchUserId { get; set; }
        public bool ShouldSerializeExchUserId() => ExchUserId != null;
        [ProtoMember(37)] public string OrdRemarks { get; set; }
        public bool ShouldSerializeOrdRemarks() => OrdRemarks != null;
        [ProtoMember(38)] public string InteropExchSeg { get; set; }
        public bool ShouldSerializeInteropExchSeg() => InteropExchSeg != null;
        [ProtoMember(39)] public string RejBy { get; set; }
        public bool ShouldSerializeRejBy() => RejBy != null;
        [ProtoMember(40)] public string SrcUserId { get; set; }
        public bool ShouldSerializeSrcUserId() => SrcUserId != null;
        [ProtoMember(41)] public string ClOrdId { get; set; }
        public bool ShouldSerializeClOrdId() => ClOrdId != null;
        [ProtoMember(42)] public string OrgClOrdId { get; set; }
        public bool ShouldSerializeOrgClOrdId() => OrgClOrdId != null;
        [ProtoMember(43)] public string AlgoId { get; set; }
        public bool ShouldSerializeAlgoId() => AlgoId != null;
        [ProtoMember(44)] public string AlgoCategory { get; set; }
        public bool ShouldSerializeAlgoCategory() => AlgoCategory != null;
        [ProtoMember(45)] public string AlgoName { get; set; }
        public bool ShouldSerializeAlgoName() => AlgoName != null;
        [ProtoMember(46)] public string UiDevCode { get; set; }
        public bool ShouldSerializeUiDevCode() => UiDevCode != null;

        private ulong? exchTimeStamp;
        [ProtoMember(50)] public ulong ExchTimeStamp { get => exchTimeStamp ?? 0; set => exchTimeStamp = value; }
        public bool ShouldSerializeExchTimeStamp() => exchTimeStamp != null;
        private ulong? norenOrgTimeStamp;
        [ProtoMember(51)] public ulong NorenOrgTimeStamp { get => norenOrgTimeStamp ?? 0; set => norenOrgTimeStamp = value; }
        public bool ShouldSerializeNorenOrgTimeStamp() => norenOrgTimeStamp != null;
        private ulong? exchNsecs;
        [ProtoMember(52)] public ulong ExchNsecs { get => exchNsecs ?? 0; set => exchNsecs = value; }
        public bool ShouldSerializeExchNsecs() => exchNsecs != null;
        private int? guiStatus;
        [ProtoMember(53)] public int GuiStatus { get => guiStatus ?? 0; set => guiStatus = value; }
        public bool ShouldSerializeGuiStatus() => guiStatus != null;
        private long? discQty;
        [ProtoMember(54)] public long DiscQty { get => discQty ?? 0; set => discQty = value; }
        public bool ShouldSerializeDiscQty() => discQty != null;
        private long? fillQty;
        [ProtoMember(55)] public long FillQty { get => fillQty ?? 0; set => fillQty = value; }
        public bool ShouldSerializeFillQty() => fillQty != null;
        private long? cancelledQty;
        [ProtoMember(56)] public long CancelledQty { get => cancelledQty ?? 0; set => cancelledQty = value; }
        public bool ShouldSerializeCancelledQty() => cancelledQty != null;
        private long? totalFillQty;
        [ProtoMember(57)] public long TotalFillQty { get => totalFillQty ?? 0; set => totalFillQty = value; }
        public bool ShouldSerializeTotalFillQty() => totalFillQty != null;
        private double? mktProtection;
        [ProtoMember(58)] public double MktProtection { get => mktProtection ?? 0; set => mktProtection = value; }
        public bool ShouldSerializeMktProtection() => mktProtection != null;
        private long? triggerPrice;
        [ProtoMember(59)] public long TriggerPrice { get => triggerPrice ?? 0; set => triggerPrice = value; }
        public bool ShouldSerializeTriggerPrice() => triggerPrice != null;
        private long? blPrice;
        [ProtoMember(60)] public long BlPrice { get => blPrice ?? 0; set => blPrice = value; }
        public bool ShouldSerializeBlPrice() => blPrice != null;
        private long? bpPrice;
        [ProtoMember(61)] public long BpPrice { get => bpPrice ?? 0; set => bpPrice = value; }
        public bool ShouldSerializeBpPrice() => bpPrice != null;
        private long? trailingPrice;
        [ProtoMember(62)] public long TrailingPrice { get => trailingPrice ?? 0; set => trailingPrice = value; }
        public bool ShouldSerializeTrailingPrice() => trailingPrice != null;
        private long? fillAvgPrice;
        [ProtoMember(63)] public long FillAvgPrice { get => fillAvgPrice ?? 0; set => fillAvgPrice = value; }
        public bool ShouldSerializeFillAvgPrice() => fillAvgPrice != null;
        private long? fillPrice;
        [ProtoMember(64)] public long FillPrice { get => fillPrice ?? 0; set => fillPrice = value; }
        public bool ShouldSerializeFillPrice() => fillPrice != null;
        private ulong? snoNorenOrdNum;
        [ProtoMember(65)] public ulong SnoNorenOrdNum { get => snoNorenOrdNum ?? 0; set => snoNorenOrdNum = value; }
        public bool ShouldSerializeSnoNorenOrdNum() => snoNorenOrdNum != null;
        private int? snoOrdType;
        [ProtoMember(66)] public int SnoOrdType { get => snoOrdType ?? 0; set => snoOrdType = value; }
        public bool ShouldSerializeSnoOrdType() => snoOrdType != null;
        private bool? amo;
        [ProtoMember(67)] public bool Amo { get => amo ?? false; set => amo = value; }
        public bool ShouldSerializeAmo() => amo != null;
        private bool? minRedemFlag;
        [ProtoMember(68)] public bool MinRedemFlag { get => minRedemFlag ?? false; set => minRedemFlag = value; }
        public bool ShouldSerializeMinRedemFlag() => minRedemFlag != null;
        private ulong? exchUserInfo;
        [ProtoMember(69)] public ulong ExchUserInfo { get => exchUserInfo ?? 0; set => exchUserInfo = value; }
        public bool ShouldSerializeExchUserInfo() => exchUserInfo != null;
        private ulong? basketOrderId;
        [ProtoMember(70)] public ulong BasketOrderId { get => basketOrderId ?? 0; set => basketOrderId = value; }
        public bool ShouldSerializeBasketOrderId() => basketOrderId != null;
        private ulong? lineOrderId;
        [ProtoMember(71)] public ulong LineOrderId { get => lineOrderId ?? 0; set => lineOrderId = value; }
        public bool ShouldSerializeLineOrderId() => lineOrderId != null;
        private ulong? subLineOrderId;
        [ProtoMember(72)] public ulong SubLineOrderId { get => subLineOrderId ?? 0; set => subLineOrderId = value; }
        public bool ShouldSerializeSubLineOrderId() => subLineOrderId != null;
        private ulong? auNum;
        [ProtoMember(73)] public ulong AuNum { get => auNum ?? 0; set => auNum = value; }
        public bool ShouldSerializeAuNum() => auNum != null;
        private ulong? locId;
        [ProtoMember(74)] public ulong LocId { get => locId ?? 0; set => locId = value; }
        public bool ShouldSerializeLocId() => locId != null;
        private uint? noOfInstalments;
        [ProtoMember(75)] public uint NoOfInstalments { get => noOfInstalments ?? 0; set => noOfInstalments = value; }
        public bool ShouldSerializeNoOfInstalments() => noOfInstalments != null;
        private bool? blockDeal;
        [ProtoMember(76)] public bool BlockDeal { get => blockDeal ?? false; set => blockDeal = value; }
        public bool ShouldSerializeBlockDeal() => blockDeal != null;
    }
}
