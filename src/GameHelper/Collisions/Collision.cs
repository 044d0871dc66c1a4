/*
 * Base for collision shapes: each records the object it belongs to, a position, a link to a
 * following shape, and whether it is to be checked, which starts true.
 */
using System;
using System.Windows;
using GameHelper.Model;

namespace GameHelper.Collisions
{
    public abstract class Collision
    {
        public bool IsToCheck;
        public Point position;
        public Collision next;
        public GameHelper.Model.Object Owner;

        public Collision(GameHelper.Model.Object obj)
        {
            Owner = obj;
            next = null;
            IsToCheck = true;
            
        }
    }
}
