/*
 * Foreground base whose abstract Update hides, rather than overrides, BaseObject.Update.
 */
using System.Windows;

namespace GuruguruEirin.Model
{
    public abstract class ForeGround : BaseObject
    {
        public abstract void Update();
    }
}
