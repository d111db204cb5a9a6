/*
 * Texture detail levels valued 0 to 2; Low is the default.
 */
namespace Nexus.Launcher.Models
{
	public enum TextureQuality
	{
		Low,
		Medium,
		High
	}
}
