/*
 * Checks EquityUtils helpers: the name of a transaction code on each exchange, pulling an error
 * message out from between separators, the protobuf round trip of a SIP, and turning a start date
 * into Indian midnight in Unix seconds and back.
 */
using System;
using System.Text;
using OmsProtos;
using Xunit;

namespace EquitySipPlugin.Tests
{
    public class EquityUtilsTests
    {
        [Theory]
        [InlineData("B", "NSE", "BUY")]
        [InlineData("S", "BSE", "SELL")]
        [InlineData("P", "NSE", "")]
        [InlineData("B", "SLBM", "BORROW")]
        [InlineData("S", "SLBM", "LEND")]
        [InlineData("P", "SLBM", "REPAY")]
        [InlineData("C", "SLBM", "RECALL")]
        public void TransactionTypesAreNamedByExchange(string code, string exchange, string name)
        {
            Assert.Equal(name, EquityUtils.GetUITransType(code, exchange));
        }

        [Fact]
        public void AnErrorMessageIsTheTextBetweenItsSeparators()
        {
            Assert.Equal("Risk Manager is Down", EquityUtils.GetErrorMsg(Encoding.ASCII.GetBytes("7 [Risk Manager is Down] 12"), '[', ']'));
            // With no separator arguments the text between double quotes is taken; bytes holding
            // no separator give null.
            Assert.Equal("no SIP", EquityUtils.GetErrorMsg(Encoding.ASCII.GetBytes("2 \"no SIP\"")));
            Assert.Null(EquityUtils.GetErrorMsg(Encoding.ASCII.GetBytes("2")));
        }

        [Fact]
        public void ASipSurvivesTheProtobufRoundTripAndGarbageGivesNull()
        {
            var sip = new SIPDetails { SipName = "Gold", EndPeriod = 12, _Internal = new SIPInternal { Sipid = 9 } };
            sip.Scrips.Add(new SIPBasket { ExchSeg = "NSE", Token = "1594", QtyToFill = 4 });

            var copy = EquityUtils.ProtoDeSerializer<SIPDetails>(EquityUtils.ProtoSerialize(sip));

            Assert.Equal("Gold", copy.SipName);
            Assert.Equal(12, copy.EndPeriod);
            Assert.Equal(9UL, copy._Internal.Sipid);
            Assert.Equal(4, copy.Scrips[0].QtyToFill);
            // PriceToFill was never set, so after the round trip it is still marked unset instead
            // of coming back as a present 0.
            Assert.False(copy.Scrips[0].ShouldSerializePriceToFill());
            // Bytes that don't parse as a message give null rather than an exception.
            Assert.Null(EquityUtils.ProtoDeSerializer<SIPDetails>(new byte[] { 0xFF, 0xFF, 0xFF }));
        }

        [Fact]
        public void AStartDateIsSentAsIndianMidnightAndReadBackAsTheSameDate()
        {
            var unixTime = EquityUtils.GetConvertedTimeFromUTCToInd(new DateTime(2026, 12, 11));

            // 19800 seconds is five and a half hours, the Indian offset; adding it to the result
            // lands exactly on a day boundary (86400 seconds), so the value is midnight in India,
            // and reading it back gives the same day in day-month-year order.
            Assert.Equal(0UL, (unixTime + 19800) % 86400);
            Assert.Equal("11-12-2026", EquityUtils.GetDateAndTimeFromUnixTime((long)unixTime));
        }
    }
}
