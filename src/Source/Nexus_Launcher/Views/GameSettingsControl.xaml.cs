/*
 * Code-behind for the game settings view; it only loads its XAML content.
 */
namespace Nexus.Launcher.Views
{
	// Interaktionslogik für GameSettingsControl.xaml
	public partial class GameSettingsControl
	{
		public GameSettingsControl()
		{
			this.InitializeComponent();
		}
	}
}
