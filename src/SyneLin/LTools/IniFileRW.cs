/*
 * Reads and writes INI values through the Windows profile-string API: IniFileRW binds the calls to
 * one file path, and INISerializer layers typed reads and writes on top of it, storing every value
 * as text.
 */
using System.Runtime.InteropServices;
using System.Text;
using System.Runtime.Remoting;
using System.Globalization;

namespace SyneLin.LTools
{
	internal class IniFileRW
	{
		internal string path;

		[DllImport("kernel32.dll")]
		private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);

		[DllImport("kernel32.dll")]
		private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);

		internal IniFileRW(string path)
		{
			this.path = path;
		}

		internal void WritePrivateProfileString(string section, string key, string value)
		{
			// Passing a null value deletes the key, as the Windows call does.
			IniFileRW.WritePrivateProfileString(section, key, value, this.path);
		}

		internal string GetPrivateProfileString(string section, string key)
		{
			// Values longer than the 255-character buffer come back truncated; a missing key or
			// section returns the empty default.
			StringBuilder stringBuilder = new StringBuilder(255);
			IniFileRW.GetPrivateProfileString(section, key, "", stringBuilder, 255, this.path);
			return stringBuilder.ToString();
		}
	}
	internal class INISerializer : IDataSerializer
	{
		private readonly IniFileRW iniFile;

		public INISerializer(string path)
		{
			this.iniFile = new IniFileRW(path);
		}

		public void WriteString(string category, string key, string value)
		{
			this.iniFile.WritePrivateProfileString(category, key, value);
		}

		public void WriteInt(string category, string key, int value)
		{
			string val = value.ToString();
			this.iniFile.WritePrivateProfileString(category, key, val);
		}

		public void WriteDouble(string category, string key, double value)
		{
			// Int and bool go through the current culture, while doubles use the invariant culture
			// with "G" so the file reads the same under any locale.
			string val = value.ToString("G", CultureInfo.InvariantCulture);
			this.iniFile.WritePrivateProfileString(category, key, val);
		}

		public void WriteBool(string category, string key, bool value)
		{
			string val = value.ToString();
			this.iniFile.WritePrivateProfileString(category, key, val);
		}

		public string ReadString(string category, string key)
		{
			return this.iniFile.GetPrivateProfileString(category, key);
		}

		public int ReadInt(string category, string key)
		{
			string s = this.iniFile.GetPrivateProfileString(category, key);
			int result = 0;
			// TryParse leaves 0 on failure, so a missing or non-numeric entry reads as 0 rather
			// than throwing; ReadDouble and ReadBool likewise fall back to 0.0 and false.
			int.TryParse(s, out result);
			return result;
		}

		public double ReadDouble(string category, string key)
		{
			string s = this.iniFile.GetPrivateProfileString(category, key);
			double result = 0.0;
			double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out result);
			return result;
		}

		public bool ReadBool(string category, string key)
		{
			string s = this.iniFile.GetPrivateProfileString(category, key);
			bool result = false;
			// bool.TryParse ignores case, so the "True" or "False" written by WriteBool reads
			// back.
			bool.TryParse(s, out result);
			return result;
		}
	}
}
