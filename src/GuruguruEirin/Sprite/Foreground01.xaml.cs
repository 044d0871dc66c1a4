/*
 * View for the foreground model, anchored at its bottom centre: the offsets put the model position
 * at the middle of the control's lower edge. For example, a 200×100 control for a model at (300,
 * 400) gets Left 200 and Top 300. SetProperty places it once, at construction.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using GuruguruEirin.Model;

namespace GuruguruEirin.Sprite
{
    public partial class Foreground01 : UserControl
    {
        public Foreground01(GuruguruEirin.Model.Foreground01 model)
        {
            InitializeComponent();
            // 初期化が完了したら動いたときのイベントを繋げる
            model.Moved += new EventHandler(_model_moved);

            // 座標修正
            drawPosY = -this.Height;
            drawPosX = -0.5 * this.Width;

            this.SetProperty(model);
        }

        void _model_moved(object sender, EventArgs e)
        {
        }

        void SetProperty(GuruguruEirin.Model.Foreground01 model)
        {
            // ポジションを移動
            this.SetValue(Canvas.LeftProperty, model.position.X + drawPosX);
            this.SetValue(Canvas.TopProperty, model.position.Y + drawPosY);

        }
        private double drawPosY;
        private double drawPosX;
    }
}
