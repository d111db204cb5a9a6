/*
 * Checks that the service provider returns the exact registered instance, throws
 * ServiceNotFoundException for unregistered types, and refuses null, type-incompatible and
 * repeated registrations.
 */
using System;
using Nexus.Launcher.Models;
using Xunit;

namespace Nexus.Launcher.Tests
{
	public class ServiceProviderTests
	{
		[Fact]
		public void RegisteredServiceIsGivenBackAndUnknownTypeThrows()
		{
			var services = new ServiceProvider();
			var service = new object();
			services.RegisterService(typeof(object), service);

			Assert.Same(service, services.GetService(typeof(object)));
			Assert.Throws<ServiceNotFoundException>(() => services.GetService(typeof(string)));
		}

		[Fact]
		public void NullIncompatibleAndSecondRegistrationsAreRefused()
		{
			var services = new ServiceProvider();
			services.RegisterService(typeof(IComparable), "first");

			Assert.Throws<ArgumentNullException>(() => services.RegisterService(typeof(string), null));
			// An int is not a string, and a second IComparable entry must fail while the first
			// stays in place.
			Assert.Throws<ArgumentException>(() => services.RegisterService(typeof(string), 42));
			Assert.Throws<ArgumentException>(() => services.RegisterService(typeof(IComparable), "second"));
			Assert.Equal("first", services.GetService(typeof(IComparable)));
		}
	}
}
