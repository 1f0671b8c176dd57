// Stand-in helper: reads the facts of the machine that the stand-ins describe from appSettings
// of the running program's config file.
namespace IXVEVO.Valvara
{
    using System;
    using System.Collections.Generic;
    using System.Configuration;
    using System.Globalization;
    using System.Linq;

    /// <summary>
    /// The machine's facts, from appSettings; a missing one reads as empty, false or zero.
    /// </summary>
    internal static class MachineSettings
    {
        /// <summary>
        /// Gives the text of <paramref name="key"/>, or an empty text.
        /// </summary>
        public static string Text(string key)
        {
            return ConfigurationManager.AppSettings[key] ?? string.Empty;
        }

        /// <summary>
        /// Gives whether <paramref name="key"/> is "true".
        /// </summary>
        public static bool Flag(string key)
        {
            return string.Equals(Text(key), "true", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Gives the number of <paramref name="key"/>, or 0.
        /// </summary>
        public static decimal Number(string key)
        {
            decimal value;
            return decimal.TryParse(Text(key), NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : 0m;
        }

        /// <summary>
        /// Gives the comma-separated items of <paramref name="key"/>.
        /// </summary>
        public static List<string> List(string key)
        {
            return Text(key).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(x => x.Trim()).ToList();
        }

        /// <summary>
        /// Gives the enum value named by <paramref name="key"/>, or the enum's first value.
        /// </summary>
        public static T Enum<T>(string key) where T : struct
        {
            T value;
            return System.Enum.TryParse(Text(key), out value) ? value : default(T);
        }
    }
}
