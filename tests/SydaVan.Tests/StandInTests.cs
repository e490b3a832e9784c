using SydaVan.LL.UpdateHelper;
using Xunit;

namespace SydaVan.Tests
{
    public class BuildTests
    {
        [Fact]
        public void ProxyArgsKeepsTheServer()
        {
            Assert.Equal("127.0.0.1:3128", new ProxyArgs("127.0.0.1:3128", null, null, null).Server);
        }
    }
}
