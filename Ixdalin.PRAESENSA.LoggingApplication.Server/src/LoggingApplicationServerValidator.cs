using System.IdentityModel.Selectors;
using System.IdentityModel.Tokens;

namespace Ixdalin.PRAESENSA.LoggingApplication.Server
{
    internal class LoggingApplicationServerValidator : UserNamePasswordValidator
    {
        /// <summary>
        /// Returning without throwing lets every user name and password pass.
        /// </summary>
        public override void Validate(string userName, string password)
        {
        }
    }
}
