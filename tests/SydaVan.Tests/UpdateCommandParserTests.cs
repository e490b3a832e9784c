using SydaVan.LL.UpdateHelper;
using Xunit;

namespace SydaVan.Tests
{
    public class UpdateCommandParserTests
    {
        [Fact]
        public void RunStyleFollowsTheCommandLine()
        {
            // With no arguments Parse picks Proxy and leaves the proxy null.
            Assert.Equal(RunStyle.Proxy, UpdateCommandParser.Parse(new string[0], out var proxy, out var logDir));
            Assert.Null(proxy);

            // The log-folder switch (number 118609 in the parser) after the auto-update switch.
            var args = new[] { UpdateCommandParser.AUTOUPDATE, "/" + PayloadLoader.GetString(118609) + "/tmp/logs/" };
            Assert.Equal(RunStyle.LogDirProxy, UpdateCommandParser.Parse(args, out proxy, out logDir));
            // The log folder is the text after the switch, trailing separator kept.
            Assert.Equal("/tmp/logs/", logDir);
        }
    }
}
