using Framework.Core.Logger;

namespace MiroLio.Main.Common
{
	/// <summary>
	/// Summary description for MiroLioLogger.
	/// </summary>
	public class MiroLioLogger
	{
		public MiroLioLogger()
		{
		}

		/// <summary>
		/// 输出调试信息
		/// </summary>
		/// <param name="caller"></param>
		/// <param name="methodName"></param>
		public static void DebugMethod(object caller, string methodName)
		{
			// The caller must not be null, because its full type name is read for the message.
			LogManager.Instance.GetLogger().Debug(caller, " -- Invoke method : {0}.{1}", caller.GetType().FullName, methodName);
		}
	}
}
