using System.ComponentModel;
using System.Web.Caching;

namespace C1.Web.UI.Controls.C1Report
{
	/// <summary>
	/// How generated report documents are kept in the server cache.
	/// </summary>
	public class ReportCache
	{
		private bool _sliding = true;
		private int _expiration = 20;
		private CacheItemPriority _priority = CacheItemPriority.Normal;
		private bool _shareBetweenSessions = true;

		/// <summary>
		/// True: a document expires Expiration minutes after its last use; false: Expiration
		/// minutes after it was cached.
		/// </summary>
		[DefaultValue(true)]
		public bool Sliding
		{
			get { return _sliding; }
			set { _sliding = value; }
		}

		/// <summary>
		/// Minutes a cached document lives (see Sliding).
		/// </summary>
		[DefaultValue(20)]
		public int Expiration
		{
			get { return _expiration; }
			set { _expiration = value; }
		}

		[DefaultValue(CacheItemPriority.Normal)]
		public CacheItemPriority Priority
		{
			get { return _priority; }
			set { _priority = value; }
		}

		/// <summary>
		/// True: all sessions share one document per file and report; false: each session
		/// generates its own.
		/// </summary>
		[DefaultValue(true)]
		public bool ShareBetweenSessions
		{
			get { return _shareBetweenSessions; }
			set { _shareBetweenSessions = value; }
		}
	}
}
