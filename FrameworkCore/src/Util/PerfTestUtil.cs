/*
 * Single lazily created console stopwatch: StartTimer and PauseTimer stamp the two ends, and
 * GetInverval returns the span between them.
 */
using System;

namespace Framework.Core.Util
{
	
	public class PerfTestUtil
	{
		//Singleton here;
		private static PerfTestUtil perfTestUtil = null;
		private PerfTestUtil()
		{
			
		}
		public static PerfTestUtil Instance
		{
			get{
				if (perfTestUtil == null)
					perfTestUtil = new PerfTestUtil();
				return perfTestUtil;
			}
		}

		DateTime startTime;
		DateTime endTime;
		bool isEnded = false;
		public void StartTimer()
		{
			isEnded = false;
			startTime = DateTime.Now;
			Console.Out.WriteLine("Start at:" + startTime);
		}

		public void PauseTimer()
		{	
			endTime = DateTime.Now;
			Console.Out.WriteLine("Complete at:" + DateTime.Now);
			isEnded = true;
		}

		public TimeSpan GetInverval(string caption)
		{
			// Until PauseTimer runs after a start, no interval exists and zero is returned.
			if (!isEnded)
				return TimeSpan.Zero;
			TimeSpan interval = endTime - startTime;
			Console.Out.WriteLine(interval + " seconds elapsed for " + caption);
			// Both ends get one timestamp, so a second call without a new pause returns zero.
			endTime = startTime = DateTime.Now;
			return interval;
		}
	}
}
