/*
 * Title screen that shows the stored high score. The start button replaces it with a new game
 * screen through the parent PageSwitcher, and the high-score button calls GetHighScore on its
 * high-score control.
 */
using System.Windows;
using System.Windows.Controls;

namespace GuruguruEirin
{
    public partial class Title : UserControl
    {
        public Title()
        {
            InitializeComponent();

            // ハイスコアを反映
            TextBlockHighScore.Text = HighScore._highestScore;
        }

        // スタートボタンを押したら
        private void StartButton_Click(object sender, RoutedEventArgs e)
        {
            BeToGame();
        }

        // ゲームシーンへ
        void BeToGame()
        {
            // Parent must be the PageSwitcher; the game screen also receives it.
            PageSwitcher switcher = Parent as PageSwitcher;
            GameScreen game = new GameScreen(switcher);
            switcher.Navigate(game);
        }

        // ハイスコアボタンを押したら
        private void HighScoreButton_Click(object sender, RoutedEventArgs e)
        {
            HighScoreControl.GetHighScore();
        }
    }
}
