/*
 * Maps each service type to one registered instance. RegisterService rejects null arguments,
 * objects not assignable to the type, and a second registration for the same type. GetService
 * returns the registered object or throws ServiceNotFoundException instead of returning null.
 * Lookup uses the exact type as the key, so an object registered under an interface is found only
 * through that interface.
 */
using System;
using System.Collections.Generic;

namespace Nexus.Launcher.Models
{
	/// <summary>
	/// Rudimentary service provider.
	/// </summary>
	public class ServiceProvider: IServiceProvider
	{
		public object GetService(Type serviceType)
		{
			if (serviceType == null)
			{
				throw new ArgumentNullException("serviceType");
			}

			object service = null;
			if (_services.TryGetValue(serviceType, out service))
			{
				return service;
			}
			else
			{
				throw new ServiceNotFoundException(serviceType);
			}
		}

		public void RegisterService(Type serviceType, object service)
		{
			if (serviceType == null)
			{
				throw new ArgumentNullException("serviceType");
			}
			if (service == null)
			{
				throw new ArgumentNullException("service");
			}
			if (!serviceType.IsAssignableFrom(service.GetType()))
			{
				throw new ArgumentException("service object is not compatible to specified service type");
			}
			if (_services.ContainsKey(serviceType))
			{
				throw new ArgumentException("a service of that type is already registered");
			}

			_services[serviceType] = service;
		}

		private Dictionary<Type, object> _services = new Dictionary<Type, object>();
	}
}
