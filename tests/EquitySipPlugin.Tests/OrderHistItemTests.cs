/*
 * Checks the sign OrderHistItem gives each transaction type and that its static update time,
 * shared by all items, only moves forward.
 */
using Xunit;

namespace EquitySipPlugin.Tests
{
    public class OrderHistItemTests
    {
        [Fact]
        public void TheBuySideIsOneAndTheOtherSideMinusOne()
        {
            var order = new OrderHistItem();

            // BUY, BORROW and RECALL give 1; SELL, LEND and REPAY give -1.
            order.TransactionType = "SELL";
            Assert.Equal(-1, order.TransTypeCode);
            order.TransactionType = "BUY";
            Assert.Equal(1, order.TransTypeCode);
            order.TransactionType = "LEND";
            Assert.Equal(-1, order.TransTypeCode);
            order.TransactionType = "BORROW";
            Assert.Equal(1, order.TransTypeCode);
            order.TransactionType = "REPAY";
            Assert.Equal(-1, order.TransTypeCode);
            order.TransactionType = "RECALL";
            Assert.Equal(1, order.TransTypeCode);
        }

        [Fact]
        public void TheUpdateTimeKeepsTheLatest()
        {
            // uUpdTime is static, so it is reset first to keep earlier tests from leaking into
            // this one.
            OrderHistItem.uUpdTime = 0;

            // A zero time leaves it at 0.
            OrderHistItem.RegUpdateTime(0, 9000);
            Assert.Equal(0UL, OrderHistItem.uUpdTime);

            OrderHistItem.RegUpdateTime(1765400000, 5000);
            var latest = OrderHistItem.uUpdTime;
            // An older time (1765300000) registered after a newer one (1765400000) doesn't replace
            // it.
            OrderHistItem.RegUpdateTime(1765300000, 0);

            Assert.NotEqual(0UL, latest);
            Assert.Equal(latest, OrderHistItem.uUpdTime);
        }
    }
}
