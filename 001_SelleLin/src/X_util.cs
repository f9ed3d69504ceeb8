using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Channels;
using System.Threading.Tasks;

namespace SelleLin
{
    /// <summary>
    /// Extension helpers for queues, safe indexing and number text.
    /// </summary>
    public static class X_util
    {
        #region ########-queues-########
        /// <summary>
        /// Waits up to timeOut_ms for an item and returns it without taking it from the queue.
        /// Item1 is false when none came; Item2 is then a blank value, never null for a struct.
        /// </summary>
        public static async Task<(bool, T)> X_TryPeek<T>(this ChannelReader<T> reader, int timeOut_ms = 10)
        {
            if (reader.TryPeek(out T item)) { return (true, item); }
            using CancellationTokenSource cts = new CancellationTokenSource(timeOut_ms);
            try
            {
                while (await reader.WaitToReadAsync(cts.Token))
                {
                    if (reader.TryPeek(out item)) { return (true, item); }
                }
            }
            catch (OperationCanceledException) { }
            return (false, default!);
        }

        /// <summary>
        /// Takes one line from the queue, waiting up to timeOut_ms; "" on timeout.
        /// </summary>
        public static async Task<string> X_dqTimed(Channel<string> q, int timeOut_ms)
        {
            if (q.Reader.TryRead(out string? line)) { return line; }
            using CancellationTokenSource cts = new CancellationTokenSource(timeOut_ms);
            try
            {
                while (await q.Reader.WaitToReadAsync(cts.Token))
                {
                    if (q.Reader.TryRead(out line)) { return line; }
                }
            }
            catch (OperationCanceledException) { }
            return "";
        }
        #endregion

        #region ########-safe index-########
        public static T X_Index<T>(T[] a, int i, T def)
        {
            if (a == null || i < 0 || i >= a.Length) { return def; }
            return a[i];
        }
        public static T X_SafeGet<T>(List<T> l, int i, T def)
        {
            if (l == null || i < 0 || i >= l.Count) { return def; }
            return l[i];
        }
        #endregion

        #region ########-text-########
        /// <summary>
        /// Number text of about len characters, as Util.dblToFixedLen writes it.
        /// </summary>
        public static string X_toStr(this double v, int len)
        {
            return Util.dblToFixedLen(v, len, true, false);
        }
        #endregion
    }
}
