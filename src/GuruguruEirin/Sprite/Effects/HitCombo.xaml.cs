/*
 * Combo hit effect: records itself on the effect model, centres itself on the effect's position
 * once, and starts its storyboard on load.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace GuruguruEirin.Sprite.Effects
{
    public partial class HitCombo : UserControl
    {
        // MainWindowに新規作成されたエフェクトを張り付ける
        public HitCombo(GuruguruEirin.Model.Effect.Effect ef)
        {
            InitializeComponent();
            ef.usercontrol = this;

            // 座標修正
            drawPosY = -0.5 * this.Height;
            // Width and Height are markup values; e.g. 80×40 at (100, 100) places the control at
            // Left 60, Top 80.
            drawPosX = -0.5 * this.Width;

            this.SetValue(Canvas.LeftProperty, ef.position.X + drawPosX);
            this.SetValue(Canvas.TopProperty, ef.position.Y + drawPosY);
        }

        private void userControl_Loaded(object sender, RoutedEventArgs e)
        {
            Storyboard1.Begin();
        }

        private double drawPosY;
        private double drawPosX;
    }
}
