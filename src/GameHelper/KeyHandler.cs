/*
 * Keeps the set of keys held on one element: KeyDown adds the key and KeyUp removes it.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;

namespace GameHelper
{
    /// <summary>
    /// Keeps which keys are down on an element.
    /// </summary>
    public class KeyHandler
    {
        /// <summary>
        /// A set, so a repeated KeyDown for a held key adds no second entry, and a KeyUp for a key
        /// not in the set does nothing.
        /// </summary>
        private HashSet<Key> keysDown = new HashSet<Key>();

        public KeyHandler(FrameworkElement parent)
        {
            parent.KeyDown += new KeyEventHandler(parent_KeyDown);
            parent.KeyUp += new KeyEventHandler(parent_KeyUp);
        }

        void parent_KeyDown(object sender, KeyEventArgs e)
        {
            keysDown.Add(e.Key);
        }

        void parent_KeyUp(object sender, KeyEventArgs e)
        {
            keysDown.Remove(e.Key);
        }
    }
}
