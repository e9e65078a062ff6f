using System;
using System.IO;

namespace Infragistics.WebUI.Util.Serialization
{
	public interface ISupportPresetSerialization
	{
		System.Xml.XmlDocument FilterDocument { get; }
	}

	public enum PresetType
	{
		CSS,
		Style,
		Bin,
	}

	// Filled by the preset work (issue 5).
	public class Serializer
	{
		public static void SavePreset( ISupportPresetSerialization target, string filePath, string name, string desc, PresetType presetType )
		{
			throw new NotImplementedException();
		}

		public static void SavePreset( ISupportPresetSerialization target, TextWriter writer, string name, string desc, PresetType presetType )
		{
			throw new NotImplementedException();
		}

		public static void SavePreset( ISupportPresetSerialization target, Stream stream, string name, string desc, PresetType presetType )
		{
			throw new NotImplementedException();
		}

		public static void LoadPreset( ISupportPresetSerialization target, string filePath, bool reset )
		{
			throw new NotImplementedException();
		}

		public static void LoadPreset( ISupportPresetSerialization target, Stream stream, bool reset )
		{
			throw new NotImplementedException();
		}

		public static void LoadPreset( ISupportPresetSerialization target, TextReader reader, bool reset )
		{
			throw new NotImplementedException();
		}
	}
}
