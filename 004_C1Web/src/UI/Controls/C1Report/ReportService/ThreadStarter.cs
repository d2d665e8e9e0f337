/*
 * Runs work on a background thread and records any exception it throws under a document key,
 * together with the captured HttpContext. Request code can then read the error back, as
 * ServiceCache does by key through ThreadedErrors.PopErrors.
 */
using System;
using System.Threading;
using System.Web;

namespace C1.Web.UI.Controls.C1Report.ReportService
{
	static class ThreadStarter
	{
		/// <summary>
		/// Carries the request context explicitly, because HttpContext.Current is not set on a
		/// newly started thread.
		/// </summary>
		public class Params
		{
			public HttpContext Context;
			public ParameterizedThreadStart Start;
			public object Param;
			public string DocumentKey;

			public Params(HttpContext context, ParameterizedThreadStart start, object param, string documentKey)
			{
				Context = context;
				Start = start;
				Param = param;
				DocumentKey = documentKey;
			}
		}

		public static void Start(object o)
		{
			try
			{
				Params p = o as Params;

				try
				{
					p.Start(p.Param);
				}
				catch (Exception e)
				{
					ThreadedErrors.PushError(p.Context, p.DocumentKey, e.Message);
				}
			}
			catch (Exception e)
			{
				// Reached when o is not a Params (the inner catch also dereferences p) or when
				// recording the error itself throws.
				ServiceCache.LogError(
					string.Format("ThreadStarter  aborted: {0}", e.Message));
			}
		}
	}
}
