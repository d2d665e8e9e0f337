/*
 * Checks FindTextInstances on short strings: forward search skips overlaps and honours case,
 * whole-word mode rejects matches inside words, and backward search walks down from a start index.
 * The fifth argument caps the hits, and the sixth, seventh and eighth switch direction, case and
 * whole words, as the expected results show.
 */
using C1.Web.UI.Controls.C1Report.ReportService;
using Xunit;

namespace Tests.C1Report
{
    public class TextSearchUtilTests
    {
        [Fact]
        public void ForwardSearchSkipsOverlapsAndHonoursCase()
        {
            // Case-insensitive "ab" matches at 0, 4 and 7; a cap of 2 keeps only 0 and 4.
            Assert.Equal(new[] { 0, 4 }, TextSearchUtil.FindTextInstances("ab", "abaxAB ab", 0, int.MaxValue, 2, true, false, false));
            Assert.Equal(new[] { 0, 7 }, TextSearchUtil.FindTextInstances("ab", "abaxAB ab", 0, int.MaxValue, 10, true, true, false));
            // After a match at 0 the search resumes past it, so the overlapping "aa" at 1 is not
            // found.
            Assert.Equal(new[] { 0 }, TextSearchUtil.FindTextInstances("aa", "aaa", 0, int.MaxValue, 10, true, true, false));
        }

        [Fact]
        public void WholeWordRejectsMatchesInsideWords()
        {
            // The "cat" at 3 sits inside "concat" and is rejected; the one at 9 follows a space.
            Assert.Equal(new[] { 9 }, TextSearchUtil.FindTextInstances("cat", "concat., cat", 0, int.MaxValue, 10, true, true, true));
        }

        [Fact]
        public void BackwardSearchGoesDownFromStart()
        {
            Assert.Equal(new[] { 6, 3, 0 }, TextSearchUtil.FindTextInstances("x", "x..x..x", 6, int.MaxValue, 10, false, true, false));
            // Starting at 5 with a fourth argument of 3, the scan reaches the x at 3 but not the
            // one at 0.
            Assert.Equal(new[] { 3 }, TextSearchUtil.FindTextInstances("x", "x..x..x", 5, 3, 10, false, true, false));
        }
    }
}
