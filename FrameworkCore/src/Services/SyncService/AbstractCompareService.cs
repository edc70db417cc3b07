/*
 * Declares how two arrays or two texts are compared, with results read back as left and right
 * index regions. GetService hands out one shared DefaultCompareService. ValueRegion holds a From
 * and To pair that Equals compares field by field.
 */
using System.Collections;

namespace Framework.Core.Services.SyncService
{
	/// <summary>
	/// AbstractCompareService is a service that can compare the difference between two arrays
	/// </summary>
	public abstract class AbstractCompareService : AbstractService
	{
		/// <summary>
		/// Shared instance handed out by GetService, created on the first call.
		/// </summary>
		private static AbstractCompareService service = null;

		public abstract ArrayList Compare(object[] A, object[] B);

		public abstract ArrayList CompareText (string textA, string textB);

		public abstract ValueRegion[] GetLeftSideResult();

		public abstract ValueRegion[] GetRightSideResult();

		public static AbstractCompareService GetService()
		{
            // Always builds the default implementation; later calls return the same object, so its
            // result list is shared.
            if (service == null) service = new DefaultCompareService();

			return service;
		}

		protected AbstractCompareService()
        {
        }
	}

	/// <summary>
	/// Represent a region bettween tow integer
	/// </summary>
	public struct ValueRegion
	{
		public int From;
		public int To;

		public ValueRegion (int from, int to)
		{
			From = from;
			To   = to;
		}

		public override bool Equals(object obj)
		{
			if (!(obj is ValueRegion)) return false;

			ValueRegion other = (ValueRegion) obj;

            if (this.From != other.From) return false;
			if (this.To   != other.To  ) return false;

			return true;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode ();
		}
	}
}
