/*
 * A collision shape described by indexX, indexY, width and height, built only through the base
 * constructor that takes its owner.
 */
using System;
using System.Windows;
using GuruguruEirin.Model;

namespace GameHelper.Collisions
{
    public class CollisionRect : Collision
    {
        public double indexX;
        public double indexY;
        public double width;
        public double height;
        public CollisionRect(GameHelper.Model.Object owner)
            : base(owner)
        {
        }
    }
}
