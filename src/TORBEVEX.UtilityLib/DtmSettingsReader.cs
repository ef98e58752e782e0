using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace TORBEVEX.UtilityLib
{
    /// <summary>
    /// Reads the DTM settings file: a plain INI file with [Section] headers, key=value lines and ';' comments.
    /// Section and key names are matched without regard to case.
    /// </summary>
    public class DtmSettingsReader
    {
        private const string IdentitySection = "DeviceIdentity";
        private readonly Dictionary<string, Dictionary<string, string>> _sections =
            new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);
        private readonly string _folder;

        public DtmSettingsReader(string dtmConfigFilePath)
        {
            _folder = Path.GetDirectoryName(Path.GetFullPath(dtmConfigFilePath));
            Dictionary<string, string> section = null;
            foreach (string rawLine in File.ReadAllLines(dtmConfigFilePath))
            {
                string line = rawLine.Trim();
                int separator = line.IndexOf('=');
                if (line.Length == 0 || line.StartsWith(";", StringComparison.Ordinal))
                {
                    continue;
                }

                if (line.StartsWith("[", StringComparison.Ordinal) && line.EndsWith("]", StringComparison.Ordinal))
                {
                    string name = line.Substring(1, line.Length - 2).Trim();
                    if (!_sections.TryGetValue(name, out section))
                    {
                        section = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                        _sections.Add(name, section);
                    }
                }
                else if (section != null && separator > 0)
                {
                    section[line.Substring(0, separator).Trim()] = line.Substring(separator + 1).Trim();
                }
            }
        }

        /// <summary>
        /// The value of the key, or an empty string when the section or the key is missing.
        /// </summary>
        public string GetProperty(string section, string key)
        {
            return _sections.TryGetValue(section, out var values) && values.TryGetValue(key, out var value) ? value : string.Empty;
        }

        /// <summary>
        /// The debug output folder ([LogSettings] LogOutputFolder, relative to the settings file's folder), created when missing.
        /// </summary>
        public string GetLogOutputFolder()
        {
            string folder = Path.GetFullPath(Path.Combine(_folder, GetProperty("LogSettings", "LogOutputFolder")));
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>
        /// The module's CIP identity from the [DeviceIdentity] section.
        /// </summary>
        public DeviceIdentInfo GetDeviceIdentityInfo()
        {
            return new DeviceIdentInfo
            {
                VendorId = ushort.Parse(GetProperty(IdentitySection, "VendorId"), CultureInfo.InvariantCulture),
                DeviceType = ushort.Parse(GetProperty(IdentitySection, "DeviceType"), CultureInfo.InvariantCulture),
                ProductCode = ushort.Parse(GetProperty(IdentitySection, "ProductCode"), CultureInfo.InvariantCulture),
                ProductName = GetProperty(IdentitySection, "ProductName"),
                MajorRevision = byte.Parse(GetProperty(IdentitySection, "MajorRevision"), CultureInfo.InvariantCulture),
                MinorRevision = byte.Parse(GetProperty(IdentitySection, "MinorRevision"), CultureInfo.InvariantCulture),
                SerialNumber = uint.Parse(GetProperty(IdentitySection, "SerialNumber"), CultureInfo.InvariantCulture)
            };
        }
    }
}
