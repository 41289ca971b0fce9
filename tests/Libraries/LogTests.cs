/*
 * Checks that Log.write appends each line to a file in the given folder, named day_month_year_
 * followed by the given name, with later lines after earlier ones.
 */
using System;
using System.IO;
using raltaVik.CommonUtil;
using Xunit;

namespace Tests.Libraries
{
    public class LogTests
    {
        [Fact]
        public void WriteAppendsToTheDatedLogFile()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Log log = new Log(dir, "test.log");
            log.write("first");
            log.write("second");
            DateTime now = DateTime.Now;
            // Day and month are written as DateTime's plain int values, with no leading zero.
            string text = File.ReadAllText(Path.Combine(dir, now.Day + "_" + now.Month + "_" + now.Year + "_test.log"));
            Assert.Contains("first", text);
            Assert.True(text.IndexOf("second") > text.IndexOf("first"));
            Directory.Delete(dir, true);
        }
    }
}
