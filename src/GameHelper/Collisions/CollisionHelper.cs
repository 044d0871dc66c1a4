/*
 * Decides whether two collision shapes overlap. Each shape's own position is combined with its
 * owner's position when an owner is set. IsHit is the entry point: it picks a circle–circle,
 * rectangle–rectangle or circle–segment test by runtime type, then follows the next links of both
 * shapes, so a chain of shapes acts as one compound shape. Any other pair of types counts as no
 * hit for that pair, and the search carries on along the chains.
 */
using System;
using System.Windows;

namespace GameHelper.Collisions
{
    public class CollisionHelper
    {
        /// <summary>
        /// è¡çªã®åˆ¤å®š
        /// </summary>
        /// <param name="a">åˆ¤å®šã™ã‚‹ãƒ¢ãƒ‡ãƒ«</param>
        /// <param name="b">åˆ¤å®šã™ã‚‹ãƒ¢ãƒ‡ãƒ«</param>
        /// <returns></returns>
        public static bool IsHit(Collision a, Collision b)
        {
            bool hitFlag = false;
            if (a == null || b == null)
            {
                return false;
            }
            // A node whose IsToCheck is false returns false at once, before its own next link or
            // the other shape's next link is followed.
            if (!a.IsToCheck || !b.IsToCheck)
            {
                return false;
            }
            if (a is CollisionCircle && b is CollisionCircle)
            {
                hitFlag = IsHitCircles((CollisionCircle)a, (CollisionCircle)b);
            }
            else if (a is CollisionRect && b is CollisionRect)
            {
                hitFlag = IsHitRect((CollisionRect)a, (CollisionRect)b);
            }
            else if (a is CollisionCircle && b is CollisionSegment)
            {
                hitFlag = IsHitSegmentCircle(a as CollisionCircle, b as CollisionSegment);
            }
            else if (b is CollisionCircle && a is CollisionSegment)
            {
                hitFlag = IsHitSegmentCircle(b as CollisionCircle, a as CollisionSegment);
            }
            // The search first walks b's chain with a held, then tries a.next against b. Each
            // recursive call repeats this, so every node of one chain meets every node of the
            // other, some pairs more than once. The search stops at the first hit.
            if (b.next != null && !hitFlag)
            {
                hitFlag = IsHit(a, b.next);
            }
            if (!hitFlag && a.next != null)
            {
                hitFlag = IsHit(a.next, b);
            }
            return hitFlag;
        }

        /// <summary>
        /// ä¸¸å½“ãŸã‚Šåˆ¤å®š
        /// </summary>
        /// <returns></returns>
        public static bool IsHitCircles(CollisionCircle a, CollisionCircle b)
        {
            Point positionOffsetA = new Point(0, 0);
            if (a.Owner != null) { positionOffsetA = a.Owner.position; }
            Point positionOffsetB = new Point(0, 0);
            if (b.Owner != null) { positionOffsetB = b.Owner.position; }
            //ãƒšã‚¤ãƒ³ãƒ†ã‚£ãƒ³ã‚°ãƒ¡ã‚½ãƒƒãƒ‰å¼•æ•°é™¤å¤–ç”¨ã®ä»£å…¥
            double radius_r = a.radius + b.radius;
            //è¨ˆç®—ã®ç°¡ç•¥åŒ–ã®ãŸã‚Xåº§æ¨™Yåº§æ¨™å·®åˆ†ã‚’æ±‚ã‚ã‚‹
            double delta_x = (a.position.X + positionOffsetA.X) - (b.position.X + positionOffsetB.X);
            double delta_y = (a.position.Y + positionOffsetA.Y) - (b.position.Y + positionOffsetB.Y);
            //æ˜ç¤ºçš„ãªç­‰å·æ¼”ç®—ã«ã‚ˆã‚‹æ€§èƒ½ä½ä¸‹ã®å›é¿
            if (delta_x > radius_r || delta_y > radius_r) { return false; }
            if (delta_x * delta_x + delta_y * delta_y <= radius_r * radius_r)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// è¡çªåˆ¤å®š-å››è§’ 
        /// </summary>
        /// <param name="a">åˆ¤å®šå¯¾è±¡a</param>
        /// <param name="b">åˆ¤å®šå¯¾è±¡b</param>
        /// <returns></returns>
        public static bool IsHitRect(CollisionRect a, CollisionRect b)
        {
            Point positionOffsetA = new Point(0, 0);
            if (a.Owner != null) { positionOffsetA = a.Owner.position; }
            Point positionOffsetB = new Point(0, 0);
            if (b.Owner != null) { positionOffsetB = b.Owner.position; }
            //Aã®å››è§’ å„è¾º
            double ax1 = positionOffsetA.X + a.position.X;
            double bx1 = positionOffsetB.X + b.position.X;
            double ay1 = positionOffsetA.Y + a.position.Y;
            double by1 = positionOffsetB.Y + b.position.Y;
            //Aã®è¾ºåº§æ¨™
            double ax2 = ax1 + a.indexX;
            double bx2 = bx1 + b.indexX;
            double ay2 = ay1 + a.indexY;
            double by2 = by1 + b.indexY;
            //Aã®è¾ºåº§æ¨™ + ã‚µã‚¤ã‚º
            double axf = ax1 + a.indexX + a.width;
            double bxf = bx1 + b.indexX + b.width;
            double ayf = ay1 + a.indexY + a.height;
            double byf = by1 + b.indexY + b.height;
            // Each box spans from owner + position + index offset to that point plus width and
            // height. The comparisons are strict, so boxes that only share an edge do not hit. For
            // example, a spanning x 0..10 and b spanning 10..20 gives axf = 10 > bx2 = 10, which
            // is false.
            if (ax2 < bxf && axf > bx2 && ay2 < byf && ayf > by2)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// ä¸¸ <-> ç·š è¡çªåˆ¤å®š
        /// </summary>
        /// <param name="cir"></param>
        /// <param name="seg"></param>
        /// <returns></returns>
        public static bool IsHitSegmentCircle(CollisionCircle cir, CollisionSegment seg)
        {
            Point positionOffsetA = new Point(0, 0);
            if (cir.Owner != null) { positionOffsetA = cir.Owner.position; }
            double pos_x_cir = positionOffsetA.X + cir.position.X;
            double pos_y_cir = positionOffsetA.Y + cir.position.Y;
            double lineLength;
            Point p1, p2;
            seg.GetEdgePoints(out p1, out p2);
            double delta_x = p2.X - p1.X;
            double delta_y = p2.Y - p1.Y;

            double delta_pc_x = p1.X - pos_x_cir;
            double delta_pc_y = p1.Y - pos_y_cir;

            double line_length_scaler = delta_x * delta_x + delta_y * delta_y;
            // A zero-length segment would divide by zero below, so the distance from the circle
            // center to p1 is used instead.
            if (line_length_scaler == 0.0)
            {
                lineLength = Math.Sqrt((delta_pc_x) * (delta_pc_x) + (delta_pc_y) * (delta_pc_y));
            }
            else
            {
                // t is the circle center projected onto the segment, as a fraction of its length;
                // the negated denominator turns p1 − center into center − p1. Clamping t to 0..1
                // keeps the nearest point on the segment rather than the infinite line. Example:
                // p1 (0,0), p2 (10,0), center (5,3) gives t = −50 / −100 = 0.5, nearest point
                // (5,0), distance 3.
                double t = (delta_x * delta_pc_x + delta_y * delta_pc_y) / (-line_length_scaler);
                if (t < 0.0) { t = 0.0; }
                if (t > 1.0) { t = 1.0; }
                double near_px = t * delta_x + p1.X;
                double near_py = t * delta_y + p1.Y;
                lineLength = Math.Sqrt((near_px - pos_x_cir) * (near_px - pos_x_cir) + (near_py - pos_y_cir) * (near_py - pos_y_cir));
            }
            // The segment's width is added in full to the radius. With radius 1 and width 2, the
            // example above (distance 3) counts as a hit.
            if (lineLength <= cir.radius + seg.width)
            {
                return true;
            }
            return false;
        }
    }
}
