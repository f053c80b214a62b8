/*
 * Checks SipStore and the open-SIP book view model: checking and unchecking all rows, the paused
 * and active flags of the selected row, how a SIP's state and instalments done become a row's
 * status and fields, switching scrip rows between quantity and amount on an update, and deleting a
 * SIP's rows.
 */
using System;
using System.Collections.Generic;
using OmsProtos;
using Xunit;

namespace EquitySipPlugin.Tests
{
    // SipStore's lists are static: every test that uses them stays in this class, so that none runs beside another.
    public class SipBookTests
    {
        /// <summary>
        /// xUnit makes a new class instance for each test, so SipItemsMap, reached through this
        /// instance, starts fresh, while the static SipItemsList does not.
        /// </summary>
        private readonly SipStore store = new SipStore();

        private static EquitySIPItems Row(string sipId, string status) => new EquitySIPItems { SIPId = sipId, TrdSym = "INFY-EQ", Status = status };

        /// <summary>
        /// Builds a SIP with only what the status logic reads: id, active, paused, instalments done
        /// and the planned count.
        /// </summary>
        private static SIPDetails Sip(ulong sipId, bool active, bool paused, int done, int endPeriod) => new SIPDetails
        {
            EndPeriod = endPeriod,
            _Internal = new SIPInternal { Sipid = sipId, Active = active, Paused = paused, Period = done }
        };

        [Fact]
        public void CheckAllChecksEveryOpenRowAndUncheckAllClearsThem()
        {
            SipStore.SipItemsList.Add(Row("1", "Active"));
            SipStore.SipItemsList.Add(Row("2", "Paused"));
            var book = new OpenEquityOrderViewModel();

            // Both rows are open, one Active and one Paused, and each gets checked.
            book.cmdCheckAll.Execute(null);
            Assert.All(SipStore.SipItemsList, row => Assert.True(row.CheckState));

            book.cmdUnCheckAll.Execute(null);
            Assert.All(SipStore.SipItemsList, row => Assert.False(row.CheckState));
        }

        [Fact]
        public void SelectingARowTellsWhetherItIsPausedOrActive()
        {
            var book = new OpenEquityOrderViewModel();

            book.SelectedItem = Row("1", "Paused");
            Assert.True(book.IsPaused);
            Assert.False(book.IsResumed);

            book.SelectedItem = Row("2", "Active");
            Assert.True(book.IsResumed);
            Assert.False(book.IsPaused);

            // A second paused row clears IsResumed again, so the flags follow each selection
            // instead of piling up.
            book.SelectedItem = Row("3", "Paused");
            Assert.False(book.IsResumed);
        }

        /// <summary>
        /// With 12 planned: active and not paused is Active, active and paused is Paused, inactive
        /// with 3 done is Cancelled, inactive with all 12 done is Expired.
        /// </summary>
        [Theory]
        [InlineData(true, false, 3, "Active")]
        [InlineData(true, true, 3, "Paused")]
        [InlineData(false, false, 3, "Cancelled")]
        [InlineData(false, false, 12, "Expired")]
        public void StatusFollowsTheSipStateAndTheInstalmentsLeft(bool active, bool paused, int done, string status)
        {
            var row = new EquitySIPItems();

            store.AddEquitySipItems(row, Sip(1, active, paused, done, 12));

            Assert.Equal(status, row.Status);
        }

        [Fact]
        public void ARowShowsItsIdInstalmentsLeftFrequencyAndIndianStartDate()
        {
            // 5 of 12 done leaves 7, which is what Period shows.
            var sip = Sip(42, true, false, 5, 12);
            // The enum cast here is SipFrequency, not the stub's SIPFrequency; its BIWEEKLY value
            // is shown as Fortnightly.
            sip.Frequency = (int)SipFrequency.BIWEEKLY;
            // Midnight at offset +5:30 in Unix seconds, so the row must show that same day in
            // day-month-year order.
            sip.StartDate = (ulong)new DateTimeOffset(2026, 12, 11, 0, 0, 0, TimeSpan.FromHours(5.5)).ToUnixTimeSeconds();
            var row = new EquitySIPItems();

            store.AddEquitySipItems(row, sip);

            Assert.Equal("42", row.SIPId);
            Assert.Equal(7, row.Period);
            Assert.Equal("Fortnightly", row.Frequency);
            Assert.Equal("11-12-2026", row.StartDate);
        }

        [Fact]
        public void AnUpdateOfAHeldSipSwitchesEachScripRowBetweenQtyAndAmount()
        {
            var byQty = new EquitySIPItems { Exchange = "NSE", Token = "1594", Qty = "5", IsQty = true, IsAmount = false };
            var byAmount = new EquitySIPItems { Exchange = "NSE", Token = "3045", Price = "1000", IsAmount = true };
            // SIP 7 is already held in the map, so the update changes its existing rows in place
            // instead of adding rows to the list.
            store.SipItemsMap["7"] = new List<EquitySIPItems> { byQty, byAmount };
            var sip = Sip(7, true, false, 1, 12);
            // Each entry flips its row's mode: the quantity row gets 250000 paisa, shown as 2500,
            // and the amount row gets a quantity of 3.
            sip.Scrips.Add(new SIPBasket { ExchSeg = "NSE", Token = "1594", PriceToFill = 250000 });
            sip.Scrips.Add(new SIPBasket { ExchSeg = "NSE", Token = "3045", QtyToFill = 3 });

            store.AddUpdateEquitySipItems(sip);

            Assert.True(byQty.IsAmount);
            Assert.False(byQty.IsQty);
            Assert.Equal("2500", byQty.Price);
            Assert.True(byAmount.IsQty);
            Assert.False(byAmount.IsAmount);
            Assert.Equal("3", byAmount.Qty);
            Assert.Empty(SipStore.SipItemsList);
        }

        [Fact]
        public void DeletingASipTakesAllItsRowsOutOfTheBookAndTheMap()
        {
            // SIP 1 has two rows, one carrying scrip data; row 3 is in the list but not in the
            // map.
            var first = new List<EquitySIPItems> { Row("1", "Active"), Row("1", "Active") };
            var second = new List<EquitySIPItems> { Row("2", "Active") };
            var other = Row("3", "Active");
            first[0].ScripData.Add(new EquityScripItems());
            store.SipItemsMap["1"] = first;
            store.SipItemsMap["2"] = second;
            first.ForEach(SipStore.SipItemsList.Add);
            second.ForEach(SipStore.SipItemsList.Add);
            SipStore.SipItemsList.Add(other);
            // GetEquitySipItems hands back the very list stored in the map.
            Assert.Same(first, store.GetEquitySipItems("1"));

            // Both calls take the SIP's rows out of the static list and its entry out of the map;
            // deleting SIP 1 also empties its rows' ScripData.
            store.DeleteSpecificSip("1");
            store.DeleteInvalidData("2");

            Assert.Equal(new[] { other }, SipStore.SipItemsList);
            Assert.Empty(first[0].ScripData);
            Assert.Null(store.GetEquitySipItems("1"));
            Assert.Null(store.GetEquitySipItems("2"));
        }
    }
}
