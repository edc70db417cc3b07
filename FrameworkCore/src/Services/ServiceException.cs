/*
 * Exceptions for the framework's services. Each message names the service, and building one logs
 * it through the LogManager logger.
 */
namespace Framework.Core.Services
{
	using System;
	using Framework.Core.Logger;
	using Framework.Core.Services.Resources;

	public class ServiceException:SystemException
	{
		/// <summary>
		/// The message is a prefix naming the service, a line break, then the given text.
		/// </summary>
		public ServiceException(string serviceName,string message):base("The service \""+serviceName+"\" encounted an error,\r\n"+ message)
		{
			LogManager.Instance.GetLogger().Error(this,this);
		}
		

	}

	[Serializable()]
	public class ImageFileNotFoundException:ServiceException  
	{
		/// <summary>
		/// The service named is ResourceService; this constructor logs again after the base one, so
		/// the error is logged twice.
		/// </summary>
		public ImageFileNotFoundException(string resource):base( typeof(ResourceService).FullName ,"Image file not found : "+resource)
		{
			LogManager.Instance.GetLogger().Error(this,this);
		}
	}	
	public class ResourceNotFoundException:ServiceException
	{
		public ResourceNotFoundException(string resource):base( typeof(ResourceService).FullName ,"Resource not found : "+resource)
		{}

	}
	
	public sealed class StringResourceNotFoundException:ResourceNotFoundException
	{
		public StringResourceNotFoundException(string resource) : base(resource) {}

	}

	public sealed class ResourcesNotFoundException:ResourceNotFoundException
	{
		public ResourcesNotFoundException() : base("Resouces"){}

	}

	public sealed class ServiceIntialFailedException:ServiceException
	{
		/// <summary>
		/// The service name shows up in both the prefix and the given text.
		/// </summary>
		public ServiceIntialFailedException(string serviceName):base(serviceName,"The service \""+serviceName+"\" initialization failed!")
		{}

	}


}
