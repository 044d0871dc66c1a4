/*
 * Model of Eirin's rotation, starting at 3π/2. Each Update wraps the angle and raises Moved so the
 * sprite redraws.
 */
using System;
using GuruguruEirin.Def;

namespace GuruguruEirin.Model.Characters
{
    public class Eirin : BaseObject
    {
        public Eirin()
        {
            radian = 3.0 * Math.PI / 2.0;
        }

        public override void Remove()
        {
        }

        /// <summary>
        /// æ›´æ–°
        /// </summary>
        public override void Update()
        {
            if (radian > 2 * Math.PI)
            {
                radian -= 2 * Math.PI;
            }
            OnMoved(this);
        }

    }
}
