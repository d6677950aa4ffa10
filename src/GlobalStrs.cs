/*
 * Holds shared static version values: two fixed constants and three settable values that start
 * empty until some caller assigns them.
 */
namespace TeklaForm
{
    public static class GlobalStrs
    {
        public const string PRODUCT_VERSION = "v1.5.4";
        public const int    FILE_VERSION    = 0x00010000;

        /// <summary>
        /// Reads and writes the private field below directly, with no validation.
        /// </summary>
        public static string TeklaVersion
        {
            get { return SUPPORT_TEKLA_VERSION; }
            set { SUPPORT_TEKLA_VERSION = value; }
        }

        private static string SUPPORT_TEKLA_VERSION = "";

        public static string    ReleaseDate     = string.Empty;
        public static string[]  VersionStrs     = new string[] { };
    }
}
