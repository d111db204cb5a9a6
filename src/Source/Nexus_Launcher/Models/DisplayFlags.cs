/*
 * Graphics options as bit flags, one bit each from 1 to 65536, combined with |; for example
 * TrilinearFilter with FullscreenGlow is 65537, and 0 means none set.
 */
using System;

namespace Nexus.Launcher.Models
{
	[Flags]
	public enum DisplayFlags
	{
		TrilinearFilter = 1 << 0,
		AnisotropicFilter = 1 << 1,
		Reflections = 1 << 2,
		BumpAndSpecularMaps = 1 << 3,
		DynamicShadows = 1 << 4,
		RotatingCannons = 1 << 5,
		BackgroundStars = 1 << 6,
		BackgroundConstellations = 1 << 7,
		PlanetAtmospheres = 1 << 8,
		FogVolumes = 1 << 9,
		HighDetailedLensFlars = 1 << 10,
		HighQuality = 1 << 11,
		PlasmaStrips = 1 << 12,
		ShipCombustion = 1 << 13,
		ShipSurfaceDamage = 1 << 14,
		ParticleEffects = 1 << 15,
		FullscreenGlow = 1 << 16
	}
}
