using Xunit;

namespace Genea.Tests
{
    public class SmokeTests
    {
        [Fact]
        public void TestRunnerWorks()
        {
            Assert.True(true);
        }
    }
}
