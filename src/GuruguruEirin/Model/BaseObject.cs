/*
 * Common base for game models: adds motion values, a link to the control drawing the object, and a
 * Moved callback that the default Update raises so that views can redraw from the model.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using GameHelper.Model;

namespace GuruguruEirin.Model
{
    public abstract class BaseObject : GameHelper.Model.Object
    {
        public EventHandler Moved;
        public Point velocity;
        public double speed;
        public double radian;
        public UserControl usercontrol;

        /// <summary>
        /// You need to call this in Update
        /// </summary>
        /// <param name="sender"></param>
        protected void OnMoved(object sender)
        {
            // With no subscriber, nothing is raised.
            if (Moved != null)
            {
                Moved(sender, new EventArgs());
            }
        }

        public abstract void Remove();

        public virtual void Update()
        {
            OnMoved(this);
        }

    }
}
