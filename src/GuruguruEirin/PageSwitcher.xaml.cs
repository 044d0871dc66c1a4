/*
 * Root control that holds one screen at a time as its content, starting with the title screen;
 * Navigate swaps in the next one.
 */
using System.Windows.Controls;

namespace GuruguruEirin
{
    public partial class PageSwitcher : UserControl
    {
        public PageSwitcher()
        {
            InitializeComponent();

            // Show the title screen first

            if (Content == null)
            {
                // Runs only when the markup set no content.
                Content = new Title();
            }
        }

        public void Navigate(UserControl next)
        {
            this.Content = next;
        }
    }
}
