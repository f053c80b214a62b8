using System.Linq;
using Xunit;

namespace EquitySipPlugin.Tests
{
    // SipStore's lists are static: every test that uses them stays in this class, so that none runs beside another.
    public class SipBookTests
    {
        private readonly SipStore store = new SipStore();

        private static EquitySIPItems Row(string sipId, string status) => new EquitySIPItems { SIPId = sipId, TrdSym = "INFY-EQ", Status = status };

        [Fact]
        public void CheckAllChecksEveryOpenRowAndUncheckAllClearsThem()
        {
            SipStore.SipItemsList.Add(Row("1", "Active"));
            SipStore.SipItemsList.Add(Row("2", "Paused"));
            var book = new OpenEquityOrderViewModel();

            book.cmdCheckAll.Execute(null);
            Assert.All(SipStore.SipItemsList, row => Assert.True(row.CheckState));

            book.cmdUnCheckAll.Execute(null);
            Assert.All(SipStore.SipItemsList, row => Assert.False(row.CheckState));
        }
    }
}
