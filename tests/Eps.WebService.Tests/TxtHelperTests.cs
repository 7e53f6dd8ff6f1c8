using System;
using System.IO;
using Xunit;

namespace Eps.WebService.Tests
{
    public class TxtHelperTests
    {
        [Fact]
        public void WriteTxt_AppendsATimedLineToTheDailyFileUnderLogPath()
        {
            var dir = Path.Combine(Path.GetTempPath(), "eps-txt-" + Guid.NewGuid().ToString("N"));
            TxtHelper.path = dir;
            TxtHelper.WriteTxt("SapService", "hello");
            var name = "SapService" + DateTime.Today.ToString("yyyy-MM-dd") + ".txt";
            var file = Path.Combine(dir, name);
            if (!File.Exists(file)) file = dir + "\\" + name;
            Assert.Contains("hello", File.ReadAllText(file));
        }
    }
}
