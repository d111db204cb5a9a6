/*
 * A view model that exposes one GameSettings object to the settings view as bindable properties.
 * On construction it lists the 32-bit display modes that Windows reports through
 * EnumDisplaySettings. Each boolean property maps to one bit of DisplayFlags, or to DisplayMode or
 * MeshQuality. A setter changes the settings only when the value differs, saves through
 * GameSettings at once, and then raises PropertyChanged. LoadSettings re-reads the stored settings
 * and raises PropertyChanged with an empty name so every binding refreshes.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Data;
using System.Windows.Input;
using Nexus.Launcher.Models;

namespace Nexus.Launcher.ViewModels
{
	public class GameSettingsViewModel : ViewModelBase
	{
		/// <summary>
		/// Special mode numbers defined by the Win32 EnumDisplaySettings API for the current mode
		/// and the registry mode, as distinct from the zero-based mode index used below.
		/// </summary>
		private const int ENUM_CURRENT_SETTINGS = -1;
		private const int ENUM_REGISTRY_SETTINGS = -2;

		/// <summary>
		/// Filled once in the constructor. ResolutionsView is WPF's default view over this
		/// collection, which is shared with any control bound directly to the collection.
		/// </summary>
		private ObservableCollection<Resolution> _resolutions = new ObservableCollection<Resolution>();

		private ICollectionView _resolutionsView;

		private GameSettings _settings;

		private RelayCommand _saveSettingsCommand;

		private RelayCommand _loadSettingsCommand;

		public ObservableCollection<Resolution> Resolutions
		{
			get
			{
				return _resolutions;
			}
		}

		public ICollectionView ResolutionsView
		{
			get
			{
				return _resolutionsView;
			}
		}

		private void EnumerateResolutions()
		{
			// dmSize must hold the marshaled size of the struct before the call, so Windows knows
			// which DEVMODE layout it is given.
			DEVMODE vDevMode = new DEVMODE();
			vDevMode.dmSize = (short)Marshal.SizeOf(typeof(DEVMODE));

			// Mode indices start at 0, and the call returns false past the last mode, which ends
			// the loop. Modes that differ only in refresh rate repeat the same width and height;
			// the Contains check keeps, for example, 1920x1080 at 60 and 144 Hz as one entry.
			int i = 0;
			while (EnumDisplaySettings(null, i, ref vDevMode))
			{
				// Only modes with 32 bits per pixel are offered.
				if (vDevMode.dmBitsPerPel == 32)
				{
					var resolution = new Resolution(vDevMode.dmPelsWidth, vDevMode.dmPelsHeight);
					if (!_resolutions.Contains(resolution))
					{
						_resolutions.Add(resolution);
					}
				}
				i++;
			}
		}

		/// <summary>
		/// No CharSet is given, so the ANSI entry point is bound, matching the Ansi layout of
		/// DEVMODE below. A null device name queries the current display device.
		/// </summary>
		[DllImport("user32.dll")]
		public static extern bool EnumDisplaySettings(
			string deviceName, int modeNum, ref DEVMODE devMode);

		public Resolution SelectedResolution
		{
			get
			{
				return _settings.Resolution;
			}
			set
			{
				// The new resolution is saved at once, before PropertyChanged is raised.
				if (value != _settings.Resolution)
				{
					_settings.Resolution = value;
					SaveSettings();
					OnPropertyChanged("SelectedResolution");
				}
			}
		}

		public GameSettingsViewModel(GameSettings settings)
		{
			_settings = settings;
			// The view is created before enumeration, so it receives each resolution as it is
			// added.
			_resolutionsView = CollectionViewSource.GetDefaultView(_resolutions);
			EnumerateResolutions();
		}

		public ICommand SaveSettingsCommand
		{
			get
			{
				if (_saveSettingsCommand == null)
				{
					// Created on first read and cached, so bindings always get the same instance.
					// There is no predicate, so the command is always executable.
					_saveSettingsCommand = new RelayCommand(x => SaveSettings());
				}

				return _saveSettingsCommand;
			}
		}

		public ICommand LoadSettingsCommand
		{
			get
			{
				if (_loadSettingsCommand == null)
				{
					_loadSettingsCommand = new RelayCommand(x => LoadSettings());
				}

				return _loadSettingsCommand;
			}
		}

		private void SaveSettings()
		{
			_settings.Save();
		}

		private void LoadSettings()
		{
			// An empty property name tells WPF bindings that every property may have changed,
			// which covers all values Load replaced.
			_settings.Load();
			OnPropertyChanged(String.Empty);
		}

		#region Display settings

		/// <summary>
		/// Managed mirror of the Win32 DEVMODE structure for display devices. The marshaler lays
		/// out fields in declaration order, so reordering or retyping a field moves the offsets
		/// where Windows writes dmBitsPerPel, dmPelsWidth and dmPelsHeight.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		public struct DEVMODE
		{
			private const int CCHDEVICENAME = 32;
			private const int CCHFORMNAME = 32;

			/// <summary>
			/// Fixed 32-character ANSI buffers stored inline in the struct, sized by CCHDEVICENAME
			/// and CCHFORMNAME.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = CCHDEVICENAME)]
			public string dmDeviceName;
			public Int16 dmSpecVersion;
			public Int16 dmDriverVersion;
			public Int16 dmSize;
			public Int16 dmDriverExtra;
			public Int32 dmFields;

			public Int32 dmPositionX;
			public Int32 dmPositionY;
			public Int16 dmDisplayOrientation;
			public Int32 dmDisplayFixedOutput;

			public Int16 dmColor;
			public Int16 dmDuplex;
			public Int16 dmYResolution;
			public Int16 dmTTOption;
			public Int16 dmCollate;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = CCHFORMNAME)]
			public string dmFormName;
			public Int16 dmLogPixels;
			public Int32 dmBitsPerPel;
			public Int32 dmPelsWidth;
			public Int32 dmPelsHeight;
			public Int32 dmDisplayFlags;
			public Int32 dmDisplayFrequency;
			public Int32 dmICMMethod;
			public Int32 dmICMIntent;
			public Int32 dmMediaType;
			public Int32 dmDitherType;
			public Int32 dmReserved1;
			public Int32 dmReserved2;
			public Int32 dmPanningWidth;
			public Int32 dmPanningHeight;
		};

		/// <summary>
		/// Only FullScreen reads as true. Setting false always selects Windowed, and setting true
		/// always selects FullScreen.
		/// </summary>
		public bool IsFullscreen
		{
			get
			{
				return _settings.DisplayMode == DisplayMode.FullScreen;
			}
			set
			{
				if (value != this.IsFullscreen)
				{
					_settings.DisplayMode = value ? DisplayMode.FullScreen : DisplayMode.Windowed;
					SaveSettings();
					OnPropertyChanged("IsFullscreen");
				}
			}
		}

		public bool TrilinearFilter
		{
			get
			{
				// Each flag property tests its own bit. The setter flips that bit with XOR only
				// after checking that the value differs, so XOR always moves the bit to the
				// requested state. For example, if the bit is set and false is requested, XOR
				// clears it; if it is already set and true is requested, nothing happens.
				return (_settings.DisplayFlags & DisplayFlags.TrilinearFilter) == DisplayFlags.TrilinearFilter;
			}
			set
			{
				if (value != TrilinearFilter)
				{
					_settings.DisplayFlags ^= DisplayFlags.TrilinearFilter;
					SaveSettings();
					OnPropertyChanged("TrilinearFilter");
				}
			}
		}

		/// <summary>
		/// All these flags share the one DisplayFlags value that NexusRegistryStore writes as a
		/// single DWORD.
		/// </summary>
		public bool AnisotropicFilter
		{
			get
			{
				return (_settings.DisplayFlags & DisplayFlags.AnisotropicFilter) == DisplayFlags.AnisotropicFilter;
			}
			set
			{
				if (value != AnisotropicFilter)
				{
					_settings.DisplayFlags ^= DisplayFlags.AnisotropicFilter;
					SaveSettings();
					OnPropertyChanged("AnisotropicFilter");
				}
			}
		}

		public bool Reflections
		{
			get
			{
				return (_settings.DisplayFlags & DisplayFlags.Reflections) == DisplayFlags.Reflections;
			}
			set
			{
				if (value != Reflections)
				{
					_settings.DisplayFlags ^= DisplayFlags.Reflections;
					SaveSettings();
					OnPropertyChanged("Reflections");
				}
			}
		}

		public bool BumpAndSpecularMaps
		{
			get
			{
				return (_settings.DisplayFlags & DisplayFlags.BumpAndSpecularMaps) == DisplayFlags.BumpAndSpecularMaps;
			}
			set
			{
				if (value != BumpAndSpecularMaps)
				{
					_settings.DisplayFlags ^= DisplayFlags.BumpAndSpecularMaps;
					SaveSettings();
					OnPropertyChanged("BumpAndSpecularMaps");
				}
			}
		}

		public bool DynamicShadows
		{
			get
			{
				return (_settings.DisplayFlags & DisplayFlags.DynamicShadows) == DisplayFlags.DynamicShadows;
			}
			set
			{
				if (value != DynamicShadows)
				{
					_settings.DisplayFlags ^= DisplayFlags.DynamicShadows;
					SaveSettings();
					OnPropertyChanged("DynamicShadows");
				}
			}
		}

		public bool HighModelDetail
		{
			get
			{
				// Only MeshQuality.High reads as true. Setting false from High always stores Low.
				return _settings.MeshQuality == MeshQuality.High;
			}
			set
			{
				if (value != HighModelDetail)
				{
					_settings.MeshQuality = (value ? MeshQuality.High : MeshQuality.Low);
					SaveSettings();
					OnPropertyChanged("HighModelDetail");
				}
			}
		}

		public bool RotatingCannons
		{
			get
			{
				return (_settings.DisplayFlags & DisplayFlags.RotatingCannons) == DisplayFlags.RotatingCannons;
			}
			set
			{
				if (value != RotatingCannons)
				{
					_settings.DisplayFlags ^= DisplayFlags.RotatingCannons;
					SaveSettings();
					OnPropertyChanged("RotatingCannons");
				}
			}
		}

		public bool BackgroundStars
		{
			get
			{
				return (_settings.DisplayFlags & DisplayFlags.BackgroundStars) == DisplayFlags.BackgroundStars;
			}
			set
			{
				if (value != BackgroundStars)
				{
					_settings.DisplayFlags ^= DisplayFlags.BackgroundStars;
					SaveSettings();
					OnPropertyChanged("BackgroundStars");
				}
			}
		}

		public bool BackgroundConstellations
		{
			get
			{
				return (_settings.DisplayFlags & DisplayFlags.BackgroundConstellations) == DisplayFlags.BackgroundConstellations;
			}
			set
			{
				if (value != BackgroundConstellations)
				{
					_settings.DisplayFlags ^= DisplayFlags.BackgroundConstellations;
					SaveSettings();
					OnPropertyChanged("BackgroundConstellations");
				}
			}
		}

		public bool PlanetAtmospheres
		{
			get
			{
				return (_settings.DisplayFlags & DisplayFlags.PlanetAtmospheres) == DisplayFlags.PlanetAtmospheres;
			}
			set
			{
				if (value != PlanetAtmospheres)
				{
					_settings.DisplayFlags ^= DisplayFlags.PlanetAtmospheres;
					SaveSettings();
					OnPropertyChanged("PlanetAtmospheres");
				}
			}
		}

		public bool FogVolumes
		{
			get
			{
				return (_settings.DisplayFlags & DisplayFlags.FogVolumes) == DisplayFlags.FogVolumes;
			}
			set
			{
				if (value != FogVolumes)
				{
					_settings.DisplayFlags ^= DisplayFlags.FogVolumes;
					SaveSettings();
					OnPropertyChanged("FogVolumes");
				}
			}
		}

		public bool HighDetailedLensFlars
		{
			get
			{
				return (_settings.DisplayFlags & DisplayFlags.HighDetailedLensFlars) == DisplayFlags.HighDetailedLensFlars;
			}
			set
			{
				if (value != HighDetailedLensFlars)
				{
					_settings.DisplayFlags ^= DisplayFlags.HighDetailedLensFlars;
					SaveSettings();
					OnPropertyChanged("HighDetailedLensFlars");
				}
			}
		}

		/// <summary>
		/// Same pattern as the other flags: the getter requires every bit of the flag value to be
		/// set.
		/// </summary>
		public bool HighQuality
		{
			get
			{
				return (_settings.DisplayFlags & DisplayFlags.HighQuality) == DisplayFlags.HighQuality;
			}
			set
			{
				if (value != HighQuality)
				{
					_settings.DisplayFlags ^= DisplayFlags.HighQuality;
					SaveSettings();
					OnPropertyChanged("HighQuality");
				}
			}
		}

		public bool PlasmaStrips
		{
			get
			{
				return (_settings.DisplayFlags & DisplayFlags.PlasmaStrips) == DisplayFlags.PlasmaStrips;
			}
			set
			{
				if (value != PlasmaStrips)
				{
					_settings.DisplayFlags ^= DisplayFlags.PlasmaStrips;
					SaveSettings();
					OnPropertyChanged("PlasmaStrips");
				}
			}
		}

		public bool ShipCombustion
		{
			get
			{
				return (_settings.DisplayFlags & DisplayFlags.ShipCombustion) == DisplayFlags.ShipCombustion;
			}
			set
			{
				if (value != ShipCombustion)
				{
					_settings.DisplayFlags ^= DisplayFlags.ShipCombustion;
					SaveSettings();
					OnPropertyChanged("ShipCombustion");
				}
			}
		}

		public bool ShipSurfaceDamage
		{
			get
			{
				return (_settings.DisplayFlags & DisplayFlags.ShipSurfaceDamage) == DisplayFlags.ShipSurfaceDamage;
			}
			set
			{
				if (value != ShipSurfaceDamage)
				{
					_settings.DisplayFlags ^= DisplayFlags.ShipSurfaceDamage;
					SaveSettings();
					OnPropertyChanged("ShipSurfaceDamage");
				}
			}
		}

		public bool ParticleEffects
		{
			get
			{
				return (_settings.DisplayFlags & DisplayFlags.ParticleEffects) == DisplayFlags.ParticleEffects;
			}
			set
			{
				if (value != ParticleEffects)
				{
					_settings.DisplayFlags ^= DisplayFlags.ParticleEffects;
					SaveSettings();
					OnPropertyChanged("ParticleEffects");
				}
			}
		}

		/// <summary>
		/// The last flag property; it follows the same order of test, XOR, save, then notify.
		/// </summary>
		public bool FullscreenGlow
		{
			get
			{
				return (_settings.DisplayFlags & DisplayFlags.FullscreenGlow) == DisplayFlags.FullscreenGlow;
			}
			set
			{
				if (value != FullscreenGlow)
				{
					_settings.DisplayFlags ^= DisplayFlags.FullscreenGlow;
					SaveSettings();
					OnPropertyChanged("FullscreenGlow");
				}
			}
		}
		#endregion

		#region Texture settings

		/// <summary>
		/// The enum is passed through unchanged instead of being split into booleans, with the same
		/// order of save, then notify.
		/// </summary>
		public TextureQuality TextureQuality
		{
			get
			{
				return _settings.TextureQuality;
			}
			set
			{
				if (value != TextureQuality)
				{
					_settings.TextureQuality = value;
					SaveSettings();
					OnPropertyChanged("TextureQuality");
				}
			}
		}
		#endregion
	}
}
