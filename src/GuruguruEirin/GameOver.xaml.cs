/*
 * Game-over screen that shows the final score, hides one image after an all-clear, and shows a
 * high-score panel when flagged. A click anywhere, or on the title button, replaces it with a new
 * title screen through the parent PageSwitcher. The flags and Score must be set before the control
 * loads, since the Loaded handler reads them only once.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using GuruguruEirin.Model;
using System.Windows.Threading;
using System.Globalization;
using GameHelper;

namespace GuruguruEirin
{
    public partial class GameOver : UserControl
    {
        public bool IsAllClear;
        public bool IsNewHighScore;
        int score;
        /// <summary>
        /// Write-only: stores the value for the Loaded handler and shows it with separators, e.g.
        /// 1234567 as "1,234,567".
        /// </summary>
        public int Score
        {
            set {
                score = value;
                ScoreText.Text = String.Format("{0}", score.ToString("N0", CultureInfo.InvariantCulture));
            }
        }
        public GameOver(FrameworkElement parent)
        {
            InitializeComponent();
        }
        // ユーザーコントロールがクリックされたら
        private void UserControl_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // タイトルにもどす処理
            PageSwitcher switcher = Parent as PageSwitcher;
            // Parent must be a PageSwitcher; otherwise the as-cast yields null and Navigate
            // throws.
            Title title = new Title();
            switcher.Navigate(title);
        }
        // タイトルにもどるボタンがクリックされたら
        private void BtnToTitle_Click(object sender, RoutedEventArgs e)
        {
            // タイトルにもどす処理
            PageSwitcher switcher = Parent as PageSwitcher;
            Title title = new Title();
            switcher.Navigate(title);
        }
        // ロードしたら
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (IsAllClear)
            {
                GameOver01Image.Visibility = Visibility.Collapsed;
            }

            // ハイスコアだったら
            if (IsNewHighScore)
            {
                HighScoreControl.Visibility = System.Windows.Visibility.Visible;
                // Passed as plain digits, without the separators used in ScoreText.
                HighScoreControl.Score = score.ToString();
            }
        }
    }
}
