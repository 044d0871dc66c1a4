/*
 * Sends scores to a CGI script and reads a ranking list back from it, over one WebClient whose
 * POST replies all arrive at a single completion handler. PostScore and GetScore each post form
 * data, and replies to either call go through that handler, so either call can raise
 * RankingReceive. The handler parses the XML reply and requires exactly one result element reading
 * OK. It then turns every ranking element into a RankingData, with ranks counted from 1. Outcomes
 * reach callers through the RankingError and RankingReceive delegate fields, and the IsPosting
 * flag keeps GetScore from starting while a request is pending.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Windows;
using System.Windows.Browser;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Xml.Linq;
using System.Globalization;


using System.Xml.Serialization;

namespace GameHelper
{
    /// <summary>
    /// Carries the text given to OnError: "canceled", "no result", a result code other than OK, or
    /// an exception's ToString output.
    /// </summary>
    public class RankingErrorEventArgs : EventArgs
    {
        /// <summary>
        /// エラーが起こる原因
        /// </summary>
        public string Error;
    }

    public class RankingReceiveEventArgs : EventArgs
    {
        /// <summary>
        /// Rows in the document order of the ranking elements; the list can be empty.
        /// </summary>
        public List<RankingData> data;
    }

    /// <summary>
    /// One row of a ranking reply: the handler numbers Rank from 1, Score holds the score already
    /// formatted with thousands separators, and the other values are copied from attributes.
    /// </summary>
    public class RankingData
    {
        private int rank;
        public int Rank
        {
            set { rank = value; }
            get { return rank; }
        }
        private string score;
        public string Score
        {
            set { score = value; }
            get { return score; }
        }
        private string name;
        public string Name
        {
            set { name = value; }
            get { return name; }
        }
        public string date;
        public string host;
    }

    public class Result
    {
        /// <summary>
        /// Text content of one result element; "OK" is the only value treated as success.
        /// </summary>
        public string resultcode;
    }

    /// <summary>
    /// ランキング処理を行う
    /// </summary>
    public class Ranking
    {
        /// <summary>
        /// Read on each request, so changing CgiName affects only later calls.
        /// </summary>
        private string cginame ="ranking.cgi";
        /// <summary>
        /// ランキングを送るcgiのパス
        /// </summary>
        public string CgiName
        {
            set { cginame = value; }
            get { return cginame; }
        }

        /// <summary>
        /// Set when a request starts and cleared first thing in the completion handler, whatever
        /// the outcome.
        /// </summary>
        private bool IsPosting = false;

        // WebClientの宣言
        private WebClient client = new WebClient();

        /// <summary>
        /// WebClientのインスタンスを作り、イベントハンドラを生成する
        /// </summary>
        public Ranking()
        {
            // cginame is relative to the address the app was loaded from.
            client.BaseAddress = Application.Current.Host.Source.ToString();
            // 初回クエリーを呼び出すAsync呼び出しの登録。
            client.UploadStringCompleted
                += new UploadStringCompletedEventHandler(client_UploadStringCompleted);
        }

        /// <summary>
        /// Handlers for the two public delegate fields below; they are plain fields, so assigning
        /// one with = replaces every earlier subscriber.
        /// </summary>
        public delegate void RankingErrorHandler(object sender, RankingErrorEventArgs e);
        public delegate void RankingReceiveHandler(object sender, RankingReceiveEventArgs e);

        // イベント
        /// <summary>
        /// ランクがもらえないエラー
        /// </summary>
        public RankingErrorHandler RankingError;
        /// <summary>
        /// ランクがもらえた
        /// </summary>
        public RankingReceiveHandler RankingReceive;

        /// <summary>
        /// ランキングを送る関数
        /// </summary>
        /// <param name="name">プレイヤー名</param>
        /// <param name="score">スコア</param>
        public void PostScore(string name, string score)
        {
            // スコア名前送信cgiのPOSTデータ文字列を作る
            string getStr = string.Format("name={0}&score={1}&mode=regist&hoge=YOUR_RANKING_KEY", Uri.EscapeDataString(name), score);

            // cgi送信
            IsPosting = true;
            // Only the name is escaped; the score text is inserted unchanged. This path sets
            // IsPosting without checking it first, so the flag only keeps GetScore from starting
            // alongside a pending request.
            client.UploadStringAsync(new Uri(cginame, UriKind.Relative), "POST", getStr);
        }

        /// <summary>
        /// ランキングデータを取得する
        /// </summary>
        public void GetScore()
        {
            // WebClient takes one request at a time, so a second while one is pending is skipped.
            if (IsPosting)
            {
                return;
            }
            IsPosting = true;
            string getStr = string.Format("hoge=YOUR_RANKING_KEY");
            // The body holds only the key parameter, without name, score or mode, and the reply is
            // handled by client_UploadStringCompleted just like a post's.
            client.UploadStringAsync(new Uri(cginame, UriKind.Relative), "POST", getStr);
        }

        /// <summary>
        /// 通信をやめる
        /// </summary>
        public void Cancel()
        {
            // If a request is pending, the completion handler still runs with Cancelled set and
            // reports "canceled" through RankingError.
            client.CancelAsync();
        }

        /// <summary>
        /// WebClientのUploadStringAsyncの終了イベントに登録する処理。
        /// UploadStringAsync()メソッドの戻り値のpostedString.ResultにPOSTしたデータの
        /// レンダリング結果が入る。
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">UploadStringAsync()の戻り値</param>
        void client_UploadStringCompleted(object sender, UploadStringCompletedEventArgs e)
        {
            // Cleared before any return, so a failed, cancelled or malformed reply never leaves
            // GetScore blocked.
            IsPosting = false;

            //キャンセル時の処理
            if (e.Cancelled)
            {
                OnError("canceled");
                return;
            }

            //エラー時の処理
            if (e.Error != null)
            {
                // The full exception text, stack trace included, becomes the error string.
                OnError(e.Error.ToString());
                return;
            }
            // The ranking query below runs lazily, but ToList forces it inside this try, so a
            // parse failure, a missing score attribute or a score that is not an unsigned integer
            // still reaches the catch.
            try
            {
                // 受け取ったテキスト情報の整形。
                XDocument doc = XDocument.Parse(e.Result);
                // 結果の取得
                var query = from ranking_response in doc.Descendants("result")
                            select new Result
                            {
                                resultcode = ranking_response.Value
                            };

                List<Result> results = query.ToList();
                // まとめて検索
                int temprank = 1;
                // Success needs exactly one result element reading OK. A reply with two result
                // elements, the first OK, matches none of the earlier branches and ends in the
                // last else, which raises RankingReceive with an empty list.
                if (results.Count() == 1 && results[0].resultcode == "OK")
                {
                    // ranking要素のすべてからランキングデータを作る
                    var data = from bbs_response in doc.Descendants("ranking")
                               select new RankingData
                               {
                                   // temprank is captured by the query and incremented as each
                                   // element is projected, so ranks follow document order from 1.
                                   // A missing name, date or host becomes null. For the score,
                                   // uint.Parse then N0 in the invariant culture turns "1234567"
                                   // into "1,234,567", while a negative or non-numeric score
                                   // throws.
                                   Rank = temprank++,
                                   date = (string)bbs_response.Attribute("date"),
                                   Name = (string)bbs_response.Attribute("name"),
                                   Score = string.Format("{0}",uint.Parse((string)bbs_response.Attribute("score")).ToString("N0", CultureInfo.InvariantCulture)),
                                   host = (string)bbs_response.Attribute("host"),
                               };
                    OnReceive(data.ToList());
                }
                else if (results.Count() == 0)
                {
                    // Reached when the reply has no result element at all.
                    OnError("no result");
                }
                else if (results[0].resultcode != "OK")
                {
                    // The code itself becomes the error text; this also covers a first result that
                    // is not OK when several are present.
                    OnError(results[0].resultcode);
                }
                else
                {
                    OnReceive(new List<RankingData>());
                }
            }
            catch (System.Exception ex)
            {
                OnError(ex.ToString());
            }
        }

        /// <summary>
        /// Raises RankingError only when a handler is attached; with none, the error is dropped.
        /// </summary>
        protected void OnError(string error)
        {
            if (RankingError != null)
            {
                RankingError(this, new RankingErrorEventArgs() { Error = error });
            }
        }

        /// <summary>
        /// Like OnError, this does nothing when no handler is attached.
        /// </summary>
        protected void OnReceive(List<RankingData> rankingdata)
        {
            if (RankingReceive != null)
            {
                RankingReceive(this, new RankingReceiveEventArgs() { data = rankingdata });
            }
        }
    }
}
