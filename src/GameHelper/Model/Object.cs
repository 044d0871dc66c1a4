using System;
using System.Windows;
using GameHelper.Collisions;

namespace GameHelper.Model
{
    /// <summary>
    /// ゲームに使われるオブジェクトを表すクラス
    /// </summary>
    public class Object
    {
        /// <summary>
        /// オブジェクトの座標
        /// </summary>
        public Point position;

        /// <summary>
        /// 当たり判定
        /// </summary>
        public Collision collision;
    }
}
