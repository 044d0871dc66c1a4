/*
 * Describes a line segment of a given length, centered on its owner's position and turned by
 * Radian. GetEdgePoints turns this into the two endpoints that CollisionHelper uses for circle
 * tests.
 */
using System;
using System.Windows;
using GameHelper.Model;

namespace GameHelper.Collisions
{
    public class CollisionSegment : Collision
    {
        public double length;
        public double width;
        public double Radian;

        public CollisionSegment(Model.Object owner) : base(owner) { }

        /// <summary>
        /// å§‹ç‚¹ã¨çµ‚ç‚¹è·å¾—
        /// </summary>
        /// <param name="begin"></param>
        /// <param name="end"></param>
        public void GetEdgePoints(out Point begin, out Point end)
        {
            Point positionOffset = new Point(0, 0);
            if (Owner != null) { positionOffset = Owner.position; }
            begin = new Point(0, 0);
            end = new Point(0, 0);
            double cos = Math.Cos(Radian);
            double sin = Math.Sin(Radian);
            // The endpoints lie half the length either way along the direction (cos, sin). For
            // example, length 10 at Radian 0 with the owner at (100,50) gives (105,50) and
            // (95,50). Without an owner the segment is centered on the origin.
            double half = length / 2;
            begin.X = positionOffset.X + cos * half;
            begin.Y = positionOffset.Y + sin * half;
            end.X = positionOffset.X - cos * half;
            end.Y = positionOffset.Y - sin * half;
        }
    }
}
