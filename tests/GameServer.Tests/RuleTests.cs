/*
 * Tests, without a server, how PlayerKey packs a server id and a player id into one long, and how
 * Constant.LoadCSV parses a GBK table of item lists, single items and times.
 */
using System.IO;
using System.Text;
using Game;
using Pokemon;
using Xunit;

namespace GameServer.Tests
{
    /// <summary>Rules that the jobs rest on, run without the server.</summary>
    public class RuleTests
    {
        [Fact]
        public void PlayerKeyPacksServerHighAndPlayerLowAndKeepsRobots()
        {
            Assert.Equal((3L << 32) | 7, (long)new PlayerKey(3, 7));
            // A negative player id such as -5 must survive the round trip through long without its
            // sign bits reaching the server half.
            var robot = new PlayerKey((long)new PlayerKey(3, -5));
            Assert.Equal(3, robot.sid);
            Assert.Equal(-5, robot.pid);
        }

        [Fact]
        public void ConstantsTableReadsItemListsItemsAndTimes()
        {
            // .NET Core cannot use the GBK encoding until the code-pages provider is registered.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            var file = Path.GetTempFileName();
            File.WriteAllText(file, "ConstName,ConstValue\ninitItems,12001;5|12101;3\ncharaItem,12211;2\nDailyResetTime,06:00:00\n", Encoding.GetEncoding("GBK"));
            var constant = Constant.LoadCSV(file, new[] { '|', ',', ';' }, '|');
            Assert.Equal(2, constant.initItems.Length);
            Assert.Equal(12101, constant.initItems[1].type);
            Assert.Equal(3, constant.initItems[1].count);
            Assert.Equal(2, constant.charaItem.count);
            Assert.Equal(6, constant.DailyResetTime.Hours);
        }
    }
}
