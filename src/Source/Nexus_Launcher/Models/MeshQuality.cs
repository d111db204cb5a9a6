/*
 * Mesh detail choice; Low is 0 and so the default.
 */
namespace Nexus.Launcher.Models
{
	public enum MeshQuality
	{
		Low,
		High
	}
}
