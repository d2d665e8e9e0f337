/*
 * Tracks, per document, which pages have been requested but not yet cached and which generation of
 * each page is already cached. Each document's instance lives in the cache under a key from
 * KeyMaker and is created on first use. Every public method locks on the type, so one lock
 * serializes access for all documents. A page leaves the request list when AddingCachedPage
 * records it.
 */
using System;
using System.Web;
using System.Collections.Generic;

namespace C1.Web.UI.Controls.C1Report.ReportService
{
    internal class PageRequestQueue
    {
        /// <summary>
        /// Not locked itself; every caller here holds the type lock, which keeps two threads from
        /// creating and adding separate queues for one document.
        /// </summary>
        private static PageRequestQueue GetQueue(HttpContext context, string documentKey)
        {
            string pageRequestsQueueKey = KeyMaker.PageRequestsQueueKey(documentKey);

            PageRequestQueue queue = CacheHandler.GetPageRequestQueue(pageRequestsQueueKey, context);
            if (queue == null)
            {
                queue = new PageRequestQueue();
                CacheHandler.Add(pageRequestsQueueKey, queue, context);
            }

            return queue;
        }

        public static void Push(HttpContext context, string documentKey, int pageIndex)
        {
            lock (typeof(PageRequestQueue))
            {
                PageRequestQueue queue = GetQueue(context, documentKey);
                // A page already cached under any generation is not requested again, and duplicate
                // requests are skipped.
                if (!queue._requests.Contains(pageIndex)
                    && !queue._cached.ContainsKey(pageIndex))
                {
                    queue._requests.Add(pageIndex);
                }
            }
        }

        public static int[] GetQueuedPages(HttpContext context, string documentKey)
        {
            int[] res;

            lock (typeof(PageRequestQueue))
            {
                PageRequestQueue queue = GetQueue(context, documentKey);
                // Returns a copy, so callers can use it after the lock is released.
                res = queue._requests.ToArray();
            }

            return res;
        }

        public static bool IsPageCached(HttpContext context, string documentKey, int pageIndex, int generation)
        {
            bool res;

            lock (typeof(PageRequestQueue))
            {
                PageRequestQueue queue = GetQueue(context, documentKey);
                // True only when the stored generation equals the one asked for.
                res = queue._cached.ContainsKey(pageIndex) && queue._cached[pageIndex] == generation;
            }

            return res;
        }

        public static bool AddingCachedPage(HttpContext context, string documentKey, int pageIndex, int generation)
        {
            bool res;

            lock (typeof(PageRequestQueue))
            {
                PageRequestQueue queue = GetQueue(context, documentKey);
                // Returns false when that generation is already recorded, so the caller can skip
                // adding it again. Otherwise it drops any pending request, records the generation
                // and returns true: with page 2 cached at 1, generation 1 gives false, while
                // generation 2 gives true and overwrites it.
                if (queue._cached.ContainsKey(pageIndex) && queue._cached[pageIndex] == generation)
                {
                    res = false;
                }
                else
                {
                    queue._requests.Remove(pageIndex);
                    queue._cached[pageIndex] = generation;
                    res = true;
                }
            }

            return res;
        }

        private List<int> _requests = new List<int>();
        /// <summary>
        /// Maps a page index to the generation cached for it.
        /// </summary>
        private Dictionary<int, int> _cached = new Dictionary<int,int>();
    }
}
