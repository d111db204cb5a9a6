/*
 * Starts the WPF launcher with the loaded settings page, or an error page holding the exception if
 * any setup step throws.
 */
using System;
using System.Windows;
using Nexus.Launcher.Models;
using Nexus.Launcher.ViewModels;
using Nexus.Launcher.Views;

namespace Nexus.Launcher
{
	public static class Program
	{
		/// <summary>
		/// WPF needs a single-threaded apartment on the UI thread.
		/// </summary>
		[STAThread]
		public static void Main()
		{
			var application = new Application();
			// Made before the try so the error page has a window to appear in.
			var window = new Window() { Title = "Nexus Launcher" };

			try
			{
				var services = new ServiceProvider();
				var settings = new GameSettings(new NexusRegistryStore());
				settings.Load();
				services.RegisterService(typeof(GameSettings), settings);

				var viewModel = new GameSettingsViewModel((GameSettings)services.GetService(typeof(GameSettings)));
				window.Content = new GameSettingsControl() { DataContext = viewModel };
			}
			catch (Exception ex)
			{
				window.Content = new ErrorPageControl() { DataContext = ex };
			}

			application.Run(window);
		}
	}
}
