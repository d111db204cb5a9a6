namespace Nexus.Launcher.Views
{
	/// <summary>
	/// Interaktionslogik für ErrorPageControl.xaml
	/// </summary>
	public partial class ErrorPageControl
	{
		/// <summary>
		/// InitializeComponent loads ErrorPageControl.xaml; named elements exist only after it
		/// runs.
		/// </summary>
		public ErrorPageControl()
		{
			InitializeComponent();
		}
	}
}
