/*
 * Runs one round of the game through a per-frame loop driven by the rendering event. The loop
 * moves through the Start, Gaming and GameOver states, timing each one in frames with substatus.
 * During play the mouse must sweep through four rectangles around Eirin in a fixed order; each
 * rectangle crossed advances a checkpoint, a full round of four scores a point, and a countdown
 * timer ends the game. Models are updated here and raise events their sprites use to redraw;
 * effects queue themselves for removal, which the loop carries out after updating. At game over
 * the score is compared with the stored high score, and control passes to a GameOver page through
 * the parent PageSwitcher.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.IO;
using GameHelper.Collisions;
using GuruguruEirin.Model;
using GuruguruEirin.Model.Characters;

namespace GuruguruEirin
{
    public partial class GameScreen : UserControl
    {
        /// <summary>
        /// Remaining time in hundredths of a second; 6000 is shown as 1:00.00.
        /// </summary>
        private int time = 60 * 100;

        //åˆ†
        //ç§’
        private System.Random random = new Random();

        //å€‹ã€€
        private int numofballs = 3;
        private int Stage = 1;

        //ã‚°ãƒ­ãƒ¼ãƒãƒ«å¤‰æ•°
        public bool Clicked;
        public int score;
        private int Bonus;
        /// <summary>
        /// Index 0..3 into cols of the rectangle the mouse must cross next.
        /// </summary>
        private int CheckPointIndex;
        public Reisen Reisen;
        public Eirin Eirin;
        public static GameHelper.KeyHandler keyHandler;
        public enum SETYPE
        {
            /// <summary>
            /// æ±ãã‚“
            /// </summary>
            Ei,
            Rin
        }
        private CollisionRect[] cols;
        private Stream SoundEi;
        private Stream SoundRin;
        /// <summary>
        /// Subtracted from time in turn, one entry per frame. Six frames remove 10 hundredths, so
        /// 60 frames remove 100, which is one second at the 60 fps cap set in App.
        /// </summary>
        private static int[] timeCount = { 1, 2, 1, 2, 2, 2 };
        #region å‰å¾Œä¸¡æ–¹ç”¨
        private ulong frame;
        /// <summary>
        /// Set by the constructor so models such as Effect can reach the most recently created
        /// screen through Instance.
        /// </summary>
        private static GameScreen instance;
        public System.Windows.Point ClickPoint;
        public bool LastClicked;
        private System.Windows.Point LastMousePosition = new System.Windows.Point(0, 0);
        private System.Windows.Point CurrentMousePosition = new System.Windows.Point(0, 0);
        public List<Model.ForeGround> InstancesForeground = new List<ForeGround>();
        public List<BaseObject> InstancesBackGround = new List<BaseObject>();
        public List<Model.Effect.Effect> InstancesEffect = new List<Model.Effect.Effect>();
        /// <summary>
        /// Effects waiting to be detached. They are collected here because removing from
        /// InstancesEffect while Update enumerates it would throw.
        /// </summary>
        public List<Model.Effect.Effect> InstancesEffect2Del = new List<Model.Effect.Effect>();
        #endregion
        #region ã‚²ãƒ¼ãƒ çŠ¶æ…‹
        private enum Status
        {
            Start,
            Gaming,
            GameOver
        }
        private Status status;
        /// <summary>
        /// Frames spent in the current status; ToBeStart, ToBeGaming and ToBeGameOver reset it to
        /// 0.
        /// </summary>
        private int substatus;
        #endregion
        public static GameScreen Instance
        {
            get { return instance; }
        }
        public GameScreen(System.Windows.FrameworkElement parent)
        {
            InitializeComponent();
            keyHandler = new GameHelper.KeyHandler(parent);
            // Subscribing here starts the loop. StartStage only sets the Start state, and the
            // characters are created on the first frame.
            System.Windows.Media.CompositionTarget.Rendering += new EventHandler(CompositionTarget_Rendering);
            instance = this;
            StartStage();
        }

        /// <summary>
        /// ãƒœãƒ¼ãƒ«ã®åˆæœŸåŒ–
        /// </summary>
        private void InitializeBall()
        {
            Reisen = new Reisen();
            Reisen.position.X = 0;
            Reisen.position.Y = 0;
            GuruguruEirin.Sprite.Characters.Reisen reisenSprite = new GuruguruEirin.Sprite.Characters.Reisen(Reisen);
            AddCharacter(reisenSprite);

            Eirin = new Eirin();
            Eirin.position = new Point(240, 240);
            GuruguruEirin.Sprite.Characters.Eirin eirinSprite = new GuruguruEirin.Sprite.Characters.Eirin(Eirin);
            AddCharacter(eirinSprite);
            StartStoryBoard.Begin();
            // These are four arms of a cross placed relative to Eirin: top (x −30..30, y
            // −230..−30), right (x 30..230, y −30..30), bottom (x −30..30, y 30..230) and left (x
            // −230..−30, y −30..30). Their index order is the order the mouse must cross them,
            // clockwise on screen.
            cols = new CollisionRect[] {
                new CollisionRect(Eirin) { width=60,height=200,indexX = -30,indexY=-230},
                new CollisionRect(Eirin) { width=200,height=60,indexX=+30,indexY=-30},
                new CollisionRect(Eirin) { width=60,height=200,indexX=-30,indexY=30},
                new CollisionRect(Eirin) { width=200,height=60,indexX=-230,indexY=-30}
            };
        }

        /// <summary>
        /// ãƒœãƒ¼ãƒ«ã®å¾Œå§‹æœ«
        /// </summary>
        private void UnInitializeBall()
        {
            if (Eirin != null) { RemoveCharacter(Eirin.usercontrol); Eirin = null; }
            if (Reisen != null) { RemoveCharacter(Reisen.usercontrol); Reisen = null; }
        }

        private void StartStage()
        {
            ToBeStart();
        }

        private void ToBeStart()
        {
            substatus = 0;
            status = Status.Start;
        }

        private void ToBeGaming()
        {
            substatus = 0;
            status = Status.Gaming;
        }

        private void ToBeGameOver()
        {
            substatus = 0;
            status = Status.GameOver;
        }

        private void CompositionTarget_Rendering(object sender, EventArgs e)
        {
            GameLoop();
        }

        private void Update()
        {
            // The mouse's movement since the last frame becomes a bounding box with no owner,
            // tested against the current checkpoint. A fast swipe can therefore hit a rectangle
            // even if no sampled position lies inside it. For example, moving from (250,20) to
            // (230,60) gives a box at (230,20) sized 20×40.
            var hit = GameHelper.Collisions.CollisionHelper.IsHit(cols[CheckPointIndex],
                new CollisionRect(null)
                {
                    indexX = LastMousePosition.X < CurrentMousePosition.X ? LastMousePosition.X : CurrentMousePosition.X,
                    indexY = LastMousePosition.Y < CurrentMousePosition.Y ? LastMousePosition.Y : CurrentMousePosition.Y,
                    width = Math.Abs(LastMousePosition.X - CurrentMousePosition.X),
                    height = Math.Abs(LastMousePosition.Y - CurrentMousePosition.Y)
                });
            if (hit)
            {
                // Wrapping back to 0 means all four arms were crossed in order, which scores one
                // point. The Ei sound plays on reaching the right arm, and the Rin sound on
                // reaching the left arm.
                CheckPointIndex = (CheckPointIndex + 1) % 4;
                if (CheckPointIndex == 0)
                {
                    score++;
                }
                if (CheckPointIndex == 1)
                {
                    Play(SETYPE.Ei);
                }
                else if (CheckPointIndex == 3)
                {
                    Play(SETYPE.Rin);
                }
            }
            // Stored after the test, so the next frame's box starts where this one ended.
            LastMousePosition = CurrentMousePosition;

            if (Reisen != null)
            {
                // Reisen reads the checkpoint as its own substatus.
                Reisen.substatus = CheckPointIndex;
                Reisen.Update();
            }

            if (Eirin != null)
            {
                // Atan2 of the vector from the mouse to Eirin lies in (−π, π]; adding 3π/2 and
                // Eirin.Update's wrap keeps the angle in (0, 2π]. With the mouse straight above,
                // this gives π/2 + 3π/2 = 2π (upright). With the mouse to the right, it gives π +
                // 3π/2 − 2π = π/2, a quarter turn.
                Eirin.radian = Math.Atan2(Eirin.position.Y - CurrentMousePosition.Y, Eirin.position.X - CurrentMousePosition.X) + 3.0 * Math.PI / 2.0;
                Eirin.Update();
            }

            foreach (var _temp in InstancesEffect)
            {
                _temp.Update();
            }
            // A click counts for one frame only: both flags are cleared after the frame that saw
            // it.
            if (Clicked)
            {
                Clicked = false;
                LastClicked = false;
            }
            // frame % 6 walks the timeCount pattern. From 6000 the pattern reaches exactly 0 after
            // 3600 frames.
            time -= timeCount[frame % 6];
            frame++;
        }

        private void Check()
        {
            if (time <= 0)
            {
                ToBeGameOver();
            }
        }

        /// <summary>
        /// ã‚²ãƒ¼ãƒ ãƒ«ãƒ¼ãƒ—
        /// </summary>
        private void GameLoop()
        {
            // Update runs before Check, so the frame that brings time to zero is still played.
            // RemoveObjects runs last, so effects that queued themselves during Update are
            // detached in the same frame.
            if (status == Status.Gaming)
            {
                //Update
                Update();

                //Check
                Check();

                //Effectã®æ¶ˆå»åˆ¤å®š
                RemoveObjects();
            }
            else if (status == Status.GameOver)
            {
                // Game over waits 60 frames before leaving the screen.
                substatus++;
                if (substatus == 60)
                {
                    // Removing a fresh delegate works because delegates compare equal by target
                    // and method. Unhooking stops this screen's loop from running after
                    // navigation.
                    System.Windows.Media.CompositionTarget.Rendering -= new EventHandler(CompositionTarget_Rendering);
                    //GameScreenãŒå§”è­²
                    GuruguruEirin.PageSwitcher pageswitcher = this.Parent as PageSwitcher;
                    GameOver gameover = new GameOver(pageswitcher);
                    gameover.Score = score;
                    uint result_score = (uint)score;
                    // The stored high score is written with invariant thousands separators, so it
                    // is parsed with AllowThousands in the invariant culture; a stored value that is
                    // not a number makes Parse throw here.
                    uint highest_score = uint.Parse(GuruguruEirin.HighScore._highestScore
                        , System.Globalization.NumberStyles.AllowThousands, System.Globalization.CultureInfo.InvariantCulture);
                    // Only a strictly larger score replaces the record. It is stored in the same
                    // thousands-separated form it is parsed from; for example, 1234 becomes
                    // "1,234".
                    if (result_score > highest_score)
                    {
                        GuruguruEirin.HighScore._highestScore =
                            string.Format("{0}"
                , score.ToString("N0", System.Globalization.CultureInfo.InvariantCulture));
                        GuruguruEirin.HighScore.WriteOutHighScore();
                        gameover.IsNewHighScore = true;
                    }
                    // A score of 500 or more marks the game as fully cleared, independently of the
                    // high score.
                    if (score >= 500)
                    {
                        gameover.IsAllClear = true;
                    }
                    pageswitcher.Navigate(gameover);
                }
            }
            else if (status == Status.Start)
            {
                // The first Start frame creates the characters; play begins 60 frames later.
                if (substatus == 0)
                {
                    InitializeBall();
                }

                substatus++;
                if (substatus == 60) { ToBeGaming(); }
            }
            ScoreText.Text = string.Format("{0}", score.ToString("N0", System.Globalization.CultureInfo.InvariantCulture));
            // Example: time 6543 shows 1:05.43. That is 6543/60/100 = 1 minute, (6543/100) % 60 =
            // 5 seconds and 6543 % 100 = 43 hundredths.
            TimeText.Text = string.Format("{0}:{1:00}.{2:00}", time / 60 / 100, (time / 100) % 60, time % 100);
        }

        public void AddBackground(System.Windows.Controls.UserControl usercontrol)
        {
            this.BackgroundCanvas.Children.Add(usercontrol);
        }

        public void RemoveBackground(UserControl usercontrol)
        {
            this.BackgroundCanvas.Children.Remove(usercontrol);
        }

        public void AddForeground(System.Windows.Controls.UserControl usercontrol)
        {
            this.ForegroundCanvas.Children.Add(usercontrol);
        }

        public void AddCharacter(System.Windows.Controls.UserControl usercontrol)
        {
            this.CharactersCanvas.Children.Add(usercontrol);
        }
        public void RemoveCharacter(System.Windows.Controls.UserControl usercontrol)
        {
            this.CharactersCanvas.Children.Remove(usercontrol);
        }
        public void AddEffect(System.Windows.Controls.UserControl usercontrol)
        {
            this.EffectCanvas.Children.Add(usercontrol);
        }
        public void RemoveEffect(System.Windows.Controls.UserControl usercontrol)
        {
            this.EffectCanvas.Children.Remove(usercontrol);
        }
        private void UserControl_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ClickPoint = e.GetPosition(this);
            LastClicked = Clicked;
            Clicked = true;
        }
        /// <summary>
        /// ã‚²ãƒ¼ãƒ ã‚ªãƒ–ã‚¸ã‚§ã‚¯ãƒˆã®æ¶ˆå»
        /// </summary>
        private void RemoveObjects()
        {
            foreach (var _deleting in InstancesEffect2Del)
            {
                Instance.RemoveEffect(_deleting.usercontrol);
                InstancesEffect.Remove(_deleting);
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            System.Reflection.Assembly asm = this.GetType().Assembly;
            // The streams stay open for the screen's lifetime; Play copies from them for each
            // sound.
            SoundEi = asm.GetManifestResourceStream("GuruguruEirin.SE.ei.mp3");
            SoundRin = asm.GetManifestResourceStream("GuruguruEirin.SE.rin.mp3");
        }

        public void Play(SETYPE type)
        {
            Stream se = null;
            switch (type)
            {
                case SETYPE.Ei:
                    se = SoundEi;
                    break;
                case SETYPE.Rin:
                    se = SoundRin;
                    break;
            }
            // Each sound gets its own MediaElement and its own copy of the sound read from the
            // start, so sounds can repeat and overlap; it is taken out of the tree when playback
            // ends.
            MemoryStream copy = new MemoryStream();
            se.Position = 0;
            se.CopyTo(copy);
            copy.Position = 0;
            MediaElement mediaElement = new MediaElement();
            mediaElement.Volume = 0.3;
            mediaElement.SetSource(copy);
            mediaElement.MediaEnded += new RoutedEventHandler(me_MediaEnded);
            LayoutRoot.Children.Add(mediaElement);
            mediaElement.MediaFailed += new EventHandler<ExceptionRoutedEventArgs>(me_MediaFailed);
            mediaElement.Play();

        }

        void me_MediaFailed(object sender, ExceptionRoutedEventArgs e)
        {
        }

        void me_MediaEnded(object sender, RoutedEventArgs e)
        {
            // Each MediaElement removes itself once playback ends, so finished sounds do not pile
            // up in LayoutRoot.
            MediaElement me = sender as MediaElement;
            LayoutRoot.Children.Remove(me);
        }

        private void UserControl_MouseMove(object sender, MouseEventArgs e)
        {
            // The last point in the stylus collection becomes the current position. Only the
            // stored position changes here; the loop reads it on its next frame.
            var collection = e.StylusDevice.GetStylusPoints(this);
            var point = collection[collection.Count - 1];
            CurrentMousePosition.X = point.X;
            CurrentMousePosition.Y = point.Y;
        }
    }
}
