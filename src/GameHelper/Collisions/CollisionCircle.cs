/*
 * A collision shape given by a radius; owner, link and check flag come from the base constructor.
 */
using System;
using System.Windows;
using GameHelper.Model;

namespace GameHelper.Collisions
{
    public class CollisionCircle : Collision
    {
        public double radius;
        
        public CollisionCircle(GameHelper.Model.Object owner)
            : base(owner)
        {

        }

    }
}
