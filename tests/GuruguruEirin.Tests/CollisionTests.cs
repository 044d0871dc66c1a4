/*
 * Checks CollisionHelper.IsHit on circles, rectangles and segments built by three factories that
 * set the shape fields directly. Circles and boxes get a null owner, so their coordinates stand on
 * their own; owned shapes are offset by the owner's position. The tests cover exact touching
 * thresholds, chains linked through next, the IsToCheck flag, a null argument, and circle–box and
 * box–segment pairs, which report no hit even where they overlap.
 */
using System;
using System.Windows;
using GameHelper.Collisions;
using Xunit;

namespace GuruguruEirin.Tests
{
    public class CollisionTests
    {
        private static CollisionCircle Circle(double x, double y, double radius)
        {
            return new CollisionCircle(null) { position = new Point(x, y), radius = radius };
        }

        private static CollisionRect Box(double x, double y, double width, double height)
        {
            return new CollisionRect(null) { indexX = x, indexY = y, width = width, height = height };
        }

        // A segment of the given length centred on its owner's position.
        private static CollisionSegment Segment(double x, double y, double length, double radian, double width = 0)
        {
            var owner = new GameHelper.Model.Object { position = new Point(x, y) };
            return new CollisionSegment(owner) { length = length, Radian = radian, width = width };
        }

        [Fact]
        public void IsHitChecksEachPairOfShapes()
        {
            // The centres are 8 apart, which is less than the radii sum of 10.
            Assert.True(CollisionHelper.IsHit(Circle(0, 0, 5), Circle(8, 0, 5)));
            Assert.True(CollisionHelper.IsHit(Box(0, 0, 10, 10), Box(5, 5, 10, 10)));
            // The segment runs from (-5, 0) to (5, 0), so the circle's centre is 3 from it, inside
            // radius 4; the next line swaps the argument order for the same result.
            Assert.True(CollisionHelper.IsHit(Circle(0, 3, 4), Segment(0, 0, 10, 0)));
            Assert.True(CollisionHelper.IsHit(Segment(0, 0, 10, 0), Circle(0, 3, 4)));
            // Only the chained circle's next shape meets the first circle, so the hit comes from
            // walking the chain.
            var chained = Circle(100, 100, 1);
            chained.next = Circle(0, 0, 1);
            Assert.True(CollisionHelper.IsHit(Circle(0, 0, 1), chained));
            var disabled = Circle(0, 0, 5);
            disabled.IsToCheck = false;
            Assert.False(CollisionHelper.IsHit(disabled, Circle(0, 0, 5)));
            Assert.False(CollisionHelper.IsHit(null, Circle(0, 0, 5)));
        }

        [Fact]
        public void CirclesHitUpToTouchingWithOwnerOffsets()
        {
            // A distance of exactly 10 equals the radii sum and still hits; 10.1 misses.
            Assert.True(CollisionHelper.IsHit(Circle(0, 0, 5), Circle(10, 0, 5)));
            Assert.False(CollisionHelper.IsHit(Circle(0, 0, 5), Circle(10.1, 0, 5)));
            // Within the radii on each axis but not together.
            Assert.False(CollisionHelper.IsHit(Circle(0, 0, 5), Circle(-8, -8, 5)));
            // The owned circle's position is left unset, so its centre comes out at the owner's
            // (100, 0): the circle at 95 with radius 1 reaches it (5 ≤ 6), and the one at the
            // origin does not.
            var owned = new CollisionCircle(new GameHelper.Model.Object { position = new Point(100, 0) }) { radius = 5 };
            Assert.False(CollisionHelper.IsHit(Circle(0, 0, 5), owned));
            Assert.True(CollisionHelper.IsHit(Circle(95, 0, 1), owned));
        }

        [Fact]
        public void BoxesTouchingOnlyAtEdgesDoNotHit()
        {
            // The boxes share only the line x = 10 (then y = 10), and that is not a hit;
            // overlapping by 0.5 on each axis is.
            Assert.False(CollisionHelper.IsHit(Box(0, 0, 10, 10), Box(10, 0, 10, 10)));
            Assert.False(CollisionHelper.IsHit(Box(0, 0, 10, 10), Box(0, 10, 10, 10)));
            Assert.True(CollisionHelper.IsHit(Box(0, 0, 10, 10), Box(9.5, 9.5, 10, 10)));
            // A box of no size inside another still hits.
            Assert.True(CollisionHelper.IsHit(Box(0, 0, 10, 10), Box(5, 5, 0, 0)));
            // The offsets are added to the owner's (240, 240), so the box spans x 210–270 and y
            // 10–210: y = 100 is inside, and y = 220 is below it.
            var owned = new CollisionRect(new GameHelper.Model.Object { position = new Point(240, 240) }) { indexX = -30, indexY = -230, width = 60, height = 200 };
            Assert.True(CollisionHelper.IsHit(owned, Box(240, 100, 0, 0)));
            Assert.False(CollisionHelper.IsHit(owned, Box(240, 220, 0, 0)));
        }

        [Fact]
        public void SegmentsMeasureToTheirNearestPoint()
        {
            // Beyond the end the distance is to the end point, not to the line.
            Assert.False(CollisionHelper.IsHit(Circle(8, 0, 2), Segment(0, 0, 10, 0)));
            // The end point (5, 0) is 3 from x = 8 but exactly 2 from x = 7, which equals the
            // radius.
            Assert.True(CollisionHelper.IsHit(Circle(7, 0, 2), Segment(0, 0, 10, 0)));
            // At π/2 the segment turns upright over y −5..5, so its end touches (0, 5).
            Assert.True(CollisionHelper.IsHit(Circle(0, 5, 2), Segment(0, 0, 10, Math.PI / 2)));
            // The width counts as extra radius.
            Assert.False(CollisionHelper.IsHit(Circle(0, 3, 2), Segment(0, 0, 10, 0)));
            Assert.True(CollisionHelper.IsHit(Circle(0, 3, 2), Segment(0, 0, 10, 0, 1)));
            // A segment of no length is a point.
            Assert.True(CollisionHelper.IsHit(Circle(0, 2, 2), Segment(0, 0, 0, 0)));
            // At 2.1 the distance to the point exceeds the radius of 2.
            Assert.False(CollisionHelper.IsHit(Circle(0, 2.1, 2), Segment(0, 0, 0, 0)));
        }

        [Fact]
        public void ChainsAreWalkedOnBothSidesAndOtherPairsMiss()
        {
            // The heads are far apart, and only the two tails, at (50, 50) and (50, 51), lie
            // within the radii sum of 2.
            var a = Circle(0, 0, 1);
            a.next = Circle(50, 50, 1);
            var b = Circle(100, 100, 1);
            b.next = Circle(50, 51, 1);
            Assert.True(CollisionHelper.IsHit(a, b));
            // Turning off b's tail removes the only meeting pair.
            b.next.IsToCheck = false;
            Assert.False(CollisionHelper.IsHit(a, b));
            Assert.False(CollisionHelper.IsHit(Circle(0, 0, 5), Box(0, 0, 10, 10)));
            Assert.False(CollisionHelper.IsHit(Box(-5, -5, 10, 10), Segment(0, 0, 10, 0)));
        }
    }
}
