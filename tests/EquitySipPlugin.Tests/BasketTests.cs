/*
 * Checks that deleting the selected scrip from a SIP basket being built takes it out of both the
 * line list and the key map and recomputes the totals, with the SIP renamed between filling the
 * basket and the delete.
 */
using Xunit;

namespace EquitySipPlugin.Tests
{
    public class BasketTests
    {
        [Fact]
        public void DeletingTheSelectedLineTakesItOutOfTheBasketAndTheTotalsFollowEvenAfterTheSipIsRenamed()
        {
            var basket = new CreateEquitySipViewModel { SIPName = "Monthly" };
            var infy = new EquitySIPItems { Exchange = "NSE", Token = "1594", Price = "5000" };
            var sbin = new EquitySIPItems { Exchange = "NSE", Token = "3045", Qty = "10", IsQty = true, IsAmount = false };
            basket.SipScripItemsList.Add(infy);
            basket.SipScripItemsList.Add(sbin);
            // Map keys join exchange and token with a bar.
            basket.EquityScripMap.Add("NSE|1594", infy);
            basket.EquityScripMap.Add("NSE|3045", sbin);
            // Totals are set by hand to match the two lines: 5000 from the amount line, 10 from
            // the quantity line, two contracts.
            basket.TotalAmount = 5000;
            basket.TotalQty = 10;
            basket.NoOfContract = 2;

            basket.SIPName = "Monthly Gold";
            basket.SelectedItem = sbin;
            basket.DeleteSelectedScrip();

            Assert.Equal(new[] { infy }, basket.SipScripItemsList);
            Assert.False(basket.EquityScripMap.ContainsKey("NSE|3045"));
            // sbin was bought by quantity, so removing it keeps the amount at 5000, takes the
            // quantity from 10 to 0 and the count from 2 to 1.
            Assert.Equal(5000, basket.TotalAmount);
            Assert.Equal(0, basket.TotalQty);
            Assert.Equal(1, basket.NoOfContract);
        }
    }
}
