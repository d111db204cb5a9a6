/*
 * Thrown by ServiceProvider.GetService when no object is registered for the requested type.
 */
using System;

namespace Nexus.Launcher.Models
{
	public class ServiceNotFoundException: Exception
	{
		public ServiceNotFoundException(Type serviceType)
			: base("Service not found: " + serviceType)
		{ }
	}
}
