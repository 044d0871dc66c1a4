/*
 * Draws the Eirin model. The control subscribes to the model's Moved event and registers itself as
 * the model's usercontrol so GameScreen can remove it. On each move it rotates the image by the
 * model's angle and places the control so its center sits on the model's position.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using GuruguruEirin.Model.Characters;

namespace GuruguruEirin.Sprite.Characters
{
    public partial class Eirin : UserControl
    {
        /// <summary>
        /// ãƒ¢ãƒ‡ãƒ«ã®ãƒ”ã‚¯ã‚»ãƒ«Yåº§æ¨™ã‚’ã‚³ãƒ³ãƒˆãƒ­ãƒ¼ãƒ«åº§æ¨™ã«å¤‰æ›ã™ã‚‹ã¨ãã®ã‚ªãƒ•ã‚»ãƒƒãƒˆå€¤
        /// </summary>
        private double drawPosY;
        private double drawPosX;
        public Eirin(GuruguruEirin.Model.Characters.Eirin model)
        {
            InitializeComponent();
            model.Moved += new EventHandler(_model_moved);
            // These offsets are half the control's size, negated, so adding them to the model
            // position centers the control.
            drawPosY = -0.5 * this.Height;
            drawPosX = -0.5 * this.Width;
            model.usercontrol = this;
            SetProperty(model);
        }
        void _model_moved(object sender, EventArgs e)
        {
            SetProperty(sender as GuruguruEirin.Model.Characters.Eirin);
        }

        private void SetProperty(GuruguruEirin.Model.Characters.Eirin model)
        {
            RotateTransform rotate = new RotateTransform();
            // Converts radians to degrees for RotateTransform, which turns about the image center;
            // for example, π/2 becomes 90.
            rotate.Angle = 180 * model.radian / Math.PI;
            rotate.CenterX = this.Width / 2;
            rotate.CenterY = this.Height / 2;
            this.ImageEirin.RenderTransform = rotate;
            //ContorlPosã¸æ›¸ãè¾¼ã¿
            this.SetValue(Canvas.LeftProperty, model.position.X + drawPosX);
            this.SetValue(Canvas.TopProperty, model.position.Y + drawPosY);
        }
    }
}
