namespace Framework.Core.Properties
{
	using System;
	using Framework.Core.Logger;
	/// <summary>
	/// PropoerPty Exception.
	/// </summary>
	public class PropertyException:Exception
	{
				
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="message">exception message</param>
		public PropertyException(string message):base(message)
		{
			// Every property exception is logged when it is constructed, even if it is later
			// caught.
			LogManager.Instance.GetLogger().Error(this,this);
		}
				
	}
	
}
