/*
 * Tests the string helpers used to parse tool output. The tests pin down the edge cases: a missing
 * marker, missing text or empty input gives an empty string, and a count longer than the string
 * also gives an empty string.
 */
using Wp7EasyBackup.Helpers;
using Xunit;

namespace Wp7EasyBackup.Tests
{
    public class BasicStringExtensionsTests
    {
        [Fact]
        public void ExtractTakesTheProgressNumberOfAToolLine()
        {
            // Text between ": " and "%", so "42" becomes 42.
            Assert.Equal(42, "Progress: 42%".Extract(": ", "%").ToInt());
        }

        [Fact]
        public void ExtractGivesAnEmptyStringWithoutEitherMarkerOrText()
        {
            Assert.Equal(string.Empty, "Progress 42%".Extract(": ", "%"));
            Assert.Equal(string.Empty, "Progress: 42".Extract(": ", "%"));
            // Both markers are present but nothing lies between them, which also counts as empty.
            Assert.Equal(string.Empty, "Progress: %".Extract(": ", "%"));
            Assert.Equal(string.Empty, string.Empty.Extract(": ", "%"));
        }

        [Fact]
        public void ExtractFromRightTakesWhatFollowsTheRightmostMarker()
        {
            Assert.Equal("c", "a/b/c".ExtractFromRight("/"));
            // A trailing marker leaves nothing to its right.
            Assert.Equal(string.Empty, "abc/".ExtractFromRight("/"));
            Assert.Equal(string.Empty, "abc".ExtractFromRight("/"));
        }

        [Fact]
        public void LeftAndRightTakeCharactersFromTheirEndOrNothingWhenTooLong()
        {
            Assert.Equal("ab", "abcd".Left(2));
            Assert.Equal("cd", "abcd".Right(2));
            // A count of 5 on four characters gives an empty string, not the whole string.
            Assert.Equal(string.Empty, "abcd".Left(5));
            Assert.Equal(string.Empty, "abcd".Right(5));
        }

        [Fact]
        public void ToStringListSkipsEmptyItemsAndEndsWithTheSeparator()
        {
            // The empty item and the null item are dropped, and a separator follows every kept
            // item, including the last.
            Assert.Equal("a,b,", new[] { "a", "", null, "b" }.ToStringList(","));
        }
    }
}
