/*
 * Panel for posting a score to the online ranking and viewing the ranking list. Callers set Score;
 * then either the user submits a name through the Ranking object, or GetHighScore requests the
 * list. Ranking reports back through its error and receive events. The error handler re-enables
 * submission, and the receive handler fills the grid and shows the result panel.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using GameHelper;


namespace GuruguruEirin
{
    public partial class FormPostingHighScore : UserControl
    {
        private string score;
        /// <summary>
        /// Write-only: the text is kept for posting and also shown in the score text block.
        /// </summary>
        public string Score
        {
            set
            {
                score = value;
                TextBlockScore.Text = value;
            }
        }

        private Ranking ranking = new Ranking();

        public FormPostingHighScore()
        {
            InitializeComponent();
            ranking.RankingError += new Ranking.RankingErrorHandler(error);
            ranking.RankingReceive += new Ranking.RankingReceiveHandler(receive);
            this.Result.Visibility = System.Windows.Visibility.Collapsed;
        }

        private void BtnSubmit_Click(object sender, RoutedEventArgs e)
        {
            if (TextName.Text == "")
            {
                MessageBox.Show("Input your name.");
                return;
            }
            // Submit stays disabled after posting, so the same score is not sent again while
            // waiting. Only the error handler turns it back on.
            ranking.PostScore(TextName.Text, score);
            this.BtnSubmit.IsEnabled = false;
        }

        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Any pending ranking request is dropped before the whole panel is hidden.
            ranking.Cancel();
            this.PostingCanvas.Visibility = System.Windows.Visibility.Collapsed;
            this.Result.Visibility = System.Windows.Visibility.Collapsed;
            this.Visibility = System.Windows.Visibility.Collapsed;
        }

        /// <summary>
        /// è¡¨ç¤ºã™ã‚‹ã¨ãã®
        /// </summary>
        public void GetHighScore()
        {
            this.PostingCanvas.Visibility = System.Windows.Visibility.Collapsed;
            this.Result.Visibility = System.Windows.Visibility.Visible;
            // The result panel is shown before the reply arrives; receive fills the grid later.
            ranking.GetScore();
            this.Visibility = System.Windows.Visibility.Visible;
        }

        #region Rankingã‹ã‚‰ã®ã‚¤ãƒ™ãƒ³ãƒˆé€šçŸ¥
        //ã‚¨ãƒ©ãƒ¼åŠã³é€šè³‡ã‚¨ãƒ©ãƒ¼æ™‚ã®é€šçŸ¥
        private void error(object sender, RankingErrorEventArgs e)
        {
            MessageBox.Show(e.Error);
            this.BtnSubmit.IsEnabled = true;
        }

        //ãƒã‚¤ã‚¹ã‚³ã‚¢å–å¾—æ™‚ã®ã‚¤ãƒ™ãƒ³ãƒˆé€šçŸ¥
        private void receive(object sender, RankingReceiveEventArgs e)
        {
            DataGridRanking.ItemsSource = e.data;
            this.PostingCanvas.Visibility = System.Windows.Visibility.Collapsed;
            this.Result.Visibility = System.Windows.Visibility.Visible;
        }
        #endregion

        private void ButtonClose_Click(object sender, RoutedEventArgs e)
        {
            this.PostingCanvas.Visibility = System.Windows.Visibility.Collapsed;
            this.Result.Visibility = System.Windows.Visibility.Collapsed;
            this.Visibility = System.Windows.Visibility.Collapsed;
        }
    }
}
