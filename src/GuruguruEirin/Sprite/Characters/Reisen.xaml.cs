/*
 * View for the Reisen model. It subscribes to the model's Moved callback, stores itself as the
 * model's control, and on creation and on each move shows one of three arm images chosen by
 * substatus, then places itself on a Canvas at the model's position. Both draw offsets are zero,
 * so the model position is the control's top-left corner.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using GuruguruEirin.Model;

namespace GuruguruEirin.Sprite.Characters
{
    public partial class Reisen : UserControl
    {
        // MainWindowに新規作成されたキャラクターを張り付ける
        public Reisen(GuruguruEirin.Model.Characters.Reisen model)
        {
            InitializeComponent();
            
            // 初期化が完了したら動いたときのイベントを繋げる
            model.Moved += new EventHandler(_model_moved);

            // 座標修正
            drawPosY = 0;
            drawPosX = 0;

            // 同一オブジェクトの記憶
            model.usercontrol = this;

            // Draws the initial state right away, because Moved fires only when Update runs.
            SetProperty(model);
        }

        void _model_moved(object sender, EventArgs e)
        {
            // OnMoved passes the model itself as sender, so this cast holds for the subscription
            // made in the constructor.
            SetProperty((GuruguruEirin.Model.Characters.Reisen)sender);
        }

        void SetProperty(GuruguruEirin.Model.Characters.Reisen model)
        {
            // 見た目
            switch (model.substatus)
            {
                // NORMAL and OPEN_WAIT both show ImageArm2, OPEN_RIGHT shows ImageArm1 and
                // OPEN_LEFT shows ImageArm3. A substatus matching no case leaves the images as
                // they were.
                case (int)Status.NORMAL:
                    ImageArm1.Visibility = System.Windows.Visibility.Collapsed;
                    ImageArm2.Visibility = System.Windows.Visibility.Visible;
                    ImageArm3.Visibility = System.Windows.Visibility.Collapsed;
                    break;

                case (int)Status.OPEN_RIGHT:
                    ImageArm1.Visibility = System.Windows.Visibility.Visible;
                    ImageArm2.Visibility = System.Windows.Visibility.Collapsed;
                    ImageArm3.Visibility = System.Windows.Visibility.Collapsed;
                    break;

                case (int)Status.OPEN_WAIT:
                    ImageArm1.Visibility = System.Windows.Visibility.Collapsed;
                    ImageArm2.Visibility = System.Windows.Visibility.Visible;
                    ImageArm3.Visibility = System.Windows.Visibility.Collapsed;
                    break;

                case (int)Status.OPEN_LEFT:
                    ImageArm1.Visibility = System.Windows.Visibility.Collapsed;
                    ImageArm2.Visibility = System.Windows.Visibility.Collapsed;
                    ImageArm3.Visibility = System.Windows.Visibility.Visible;
                    break;

            }

            // ポジションを移動
            this.SetValue(Canvas.LeftProperty, model.position.X + drawPosX);
            // Left and Top take effect only when the parent is a Canvas.
            this.SetValue(Canvas.TopProperty, model.position.Y + drawPosY);
        }

        private double drawPosY;
        private double drawPosX;
    }
}
