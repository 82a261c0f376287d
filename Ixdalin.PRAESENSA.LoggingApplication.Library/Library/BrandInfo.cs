namespace Ixdalin.PRAESENSA.LoggingApplication.Library
{
    /// <summary>
    /// Names of the brand under which the logging application is installed.
    /// </summary>
    public class BrandInfo
    {
        private static BrandInfo singleton;

        private BrandInfo()
        {
        }

        public static BrandInfo getInstance()
        {
            if (singleton == null)
            {
                singleton = new BrandInfo();
            }

            return singleton;
        }

        /// <summary>
        /// Short company name, used as the company folder name.
        /// </summary>
        public string CompanyShort
        {
            get { return "Ixdalin"; }
        }
    }
}
