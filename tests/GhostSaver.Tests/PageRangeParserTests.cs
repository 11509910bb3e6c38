/*
 * Checks that PageRangeParser turns "5,1-3,2" into sorted, distinct pages 1,2,3,5. It also checks
 * that empty text, a non-number, a two-dash range and a descending range each throw
 * InvalidOperationException.
 */
using System;
using extObjects;
using Xunit;

namespace GhostSaver.Tests
{
    public class PageRangeParserTests
    {
        [Fact]
        public void ParsePageNumbers_SortsAndDropsRepeats()
        {
            Assert.Equal(new[] { 1, 2, 3, 5 }, new PageRangeParser().parsePageNumbers("5,1-3,2"));
        }

        [Fact]
        public void ParsePageNumbers_RejectsWrongInput()
        {
            PageRangeParser pgRangeParser = new PageRangeParser();
            foreach (string input in new[] { "", "x", "1-2-3", "3-1" })
            {
                Assert.Throws<InvalidOperationException>(() => pgRangeParser.parsePageNumbers(input));
            }
        }
    }
}
