using System;

namespace Genea.Tools.Requirements {
    /// <summary>
    /// Provides common OperatingSystems
    /// </summary>
    public static class OSVersions {
        /// <summary>
        /// Defines if given OS is the same.
        /// Note that ServicePack is not compared
        /// </summary>
        /// <param name="a">os to compare</param>
        /// <param name="b">os to compare</param>
        /// <returns>true if OperatingSystem is the (roughly) same; false otherwise</returns>
        public static bool RoughlyEquals(OperatingSystem a, OperatingSystem b) {

            // Platform is compared first because the two families reuse version numbers:
            // Win32Windows 4.x and Win32NT 4.0 share major 4, so Version alone would confuse them.
            if (a.Platform.Equals(b.Platform)) {

                if (a.Version.Major.Equals(b.Version.Major)) {

                    // Build and revision are ignored, so any 5.1 build matches WIN_XP; 6.0 matches
                    // both Vista and Server 2008.
                    if (a.Version.Minor.Equals(b.Version.Minor)) {
                        return true;
                    }
                }
            }
            return false;
        }

        public static OperatingSystem WIN_98 = new OperatingSystem(PlatformID.Win32Windows, new Version(4, 10));
        public static OperatingSystem WIN_ME = new OperatingSystem(PlatformID.Win32Windows, new Version(4, 90));
        public static OperatingSystem WIN_NT = new OperatingSystem(PlatformID.Win32NT, new Version(4, 0));
        public static OperatingSystem WIN_2000 = new OperatingSystem(PlatformID.Win32NT, new Version(5, 0));
        public static OperatingSystem WIN_XP = new OperatingSystem(PlatformID.Win32NT, new Version(5, 1));
        public static OperatingSystem WIN_SERVER_2003 = new OperatingSystem(PlatformID.Win32NT, new Version(5, 2));
        public static OperatingSystem WIN_VISTA_SERVER_2008 = new OperatingSystem(PlatformID.Win32NT, new Version(6, 0));

        /// <summary>
        /// Captured once at type initialization; reported values depend on the process manifest and
        /// compatibility settings.
        /// </summary>
        public static OperatingSystem CURRENT = Environment.OSVersion;
    }
}
