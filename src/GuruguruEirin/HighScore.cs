/*
 * Keeps the best score as a string shared by the whole game and stores it in isolated storage.
 * ReadHighScore must run first, and App's constructor calls it. It opens or creates the file and
 * takes its first line. On any failure it falls back to the default and switches WriteOutHighScore
 * to keeping the value in memory only. The score is held as text, which GameScreen parses with
 * thousands separators before comparing.
 */
using System.IO;
using System.IO.IsolatedStorage;

namespace GuruguruEirin
{
    /// <summary>
    /// é«˜å¾—ç‚¹ã‚’è¨˜éŒ²
    /// </summary>
    public class HighScore
    {
        #region æ°¸å¹´æœ€é«˜å¾—ç‚¹ã‚¯ãƒ©ã‚¹
        /// <summary>
        /// ãƒ‡ãƒ•ã‚©ãƒ«ãƒˆå€¤
        /// </summary>
        private const string DefaultValue = "60";

        /// <summary>
        /// ã‚ªãƒ³ãƒ©ã‚¤ãƒ³ã®å ´åˆã€ã‚¢ãƒ—ãƒªã¸ã®æ›¸ãè¾¼ã¿ã¯ç¦æ­¢ã•ã‚Œã¦ã„ã‚‹ã®ã§
        /// IsolatedStorageãƒ€ãƒ¡ã®å ´åˆã€ãƒ©ãƒ³ã‚¿ã‚¤ãƒ ä¸­ã¯ãƒ€ãƒŸãƒ¼ã‚’ä½¿ç”¨ã™ã‚‹ã€‚
        /// </summary>
        private static string dummy = DefaultValue;

        /// <summary>
        /// IsolatedStoragenè¨­å®šæ¸ˆ
        /// </summary>
        private static bool IsIsolatedStorageEnabled = false;

        /// <summary>
        /// IsolatedStorageç”¨ãƒ•ã‚¡ã‚¤ãƒ«å
        /// </summary>
        public static readonly string _fileName = "gurugurueirin_highscore.txt";
        #endregion
        #region é«˜å¾—ç‚¹ã®é–“å£ä¿¡
        /// <summary>
        /// æœ€é«˜å¾—ç‚¹
        /// </summary>
        public static string _highestScore;
        #endregion

        #region IsolatedStorageãƒ¡ã‚½ãƒƒãƒ‰
        /// <summary>
        /// ãƒ•ã‚¡ã‚¤ãƒ«ã‚’æ›¸ãå‡ºã™
        /// </summary>
        public static void WriteOutHighScore()
        {
            // This flag is only true after a successful ReadHighScore. FileMode.Create replaces
            // any earlier content, so the file holds just the latest record.
            if (IsIsolatedStorageEnabled)
            {
                using (IsolatedStorageFile appStorage = IsolatedStorageFile.GetUserStoreForApplication())
                {
                    using (IsolatedStorageFileStream file = new IsolatedStorageFileStream(_fileName, FileMode.Create, appStorage))
                    {
                        using (StreamWriter sw = new StreamWriter(file))
                        {
                            sw.WriteLine(_highestScore);
                        }
                    }
                }
            }
            else
            {
                dummy = _highestScore;
            }
        }
        /// <summary>
        /// ãƒ•ã‚¡ã‚¤ãƒ«ã‚’èª­ã¿è¾¼ã‚€
        /// </summary>
        public static string ReadHighScore()
        {
            try
            {
                // Set before trying, so reaching the end without an exception leaves storage
                // enabled; the catch turns it off again.
                IsIsolatedStorageEnabled = true;
                using (IsolatedStorageFile appStorage = IsolatedStorageFile.GetUserStoreForApplication())
                {
                    //æ—¢å­˜ã®ã‚»ãƒ¼ãƒ–ãƒ•ã‚¡ã‚¤ãƒ«ã‚’é–‹ã
                    using (IsolatedStorageFileStream file = new IsolatedStorageFileStream(_fileName, FileMode.OpenOrCreate, appStorage))
                    {
                        //ãƒ•ã‚¡ã‚¤ãƒ«ã‚·ã‚¹ãƒ†ãƒ ã®ãƒªãƒ¼ãƒ€ãƒ¼ã§æœ€é«˜å¾—ç‚¹ã‚’å–å¾—
                        using (StreamReader sr = new StreamReader(file))
                        {
                            string result = sr.ReadLine();
                            // A freshly created, empty file gives null from ReadLine.
                            if (result != null)
                            {
                                _highestScore = result;
                            }
                            else
                            {
                                // An empty file starts the record at DefaultValue, the same value
                                // used when storage fails.
                                _highestScore = DefaultValue;
                            }
                        }
                    }
                }
            }
            catch
            {
                // Any failure, whether opening storage or reading, leaves the game playable with
                // the default record.
                IsIsolatedStorageEnabled = false;
                _highestScore = DefaultValue;
            }
            return _highestScore;
        }
        #endregion
    }
}
