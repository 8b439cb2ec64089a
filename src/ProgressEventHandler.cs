/*
 * Defines the progress callback delegate and its argument, which carries a maximum and a current
 * value stored as given, with no range check.
 */
using System;

namespace me.jp
{
    /// <summary>データの読み込みやセーブしている時に経過を通知する</summary>
    /// <param name="sender">送信元</param>
    /// <param name="e">イベント引数</param>
    public delegate void ProgressEventHandler(object sender, ProgressEventArgs e);
    
    /// <summary>進み具合のイベント引数</summary>
    public class ProgressEventArgs : EventArgs
    {
        /// <summary>コンストラクタ</summary>
        /// <param name="max">最大値</param>
        /// <param name="current">現在値</param>
        public ProgressEventArgs(int max, int current) {
            Max = max;
            Current = current;
        }
        
        /// <summary>最大値</summary>
        public int Max;

        /// <summary>現在値</summary>
        public int Current;
    }
}
