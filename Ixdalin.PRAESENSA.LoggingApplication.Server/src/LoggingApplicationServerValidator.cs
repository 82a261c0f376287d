/*
 * Checks a user name and password against the network controller account kept in the logging
 * database's security settings, and throws SecurityTokenException when they do not match.
 */
using System.IdentityModel.Selectors;
using System.IdentityModel.Tokens;

namespace Ixdalin.PRAESENSA.LoggingApplication.Server
{
    internal class LoggingApplicationServerValidator : UserNamePasswordValidator
    {
        public override void Validate(string userName, string password)
        {
            // Accepts the credentials that LogOn accepts: the network controller's user name and password.
            SecurityAccess security = LoggingApplicationDatabase.getInstance().getSecurity();
            // The password is hashed before the comparison, so only the stored hash is needed, and
            // string Equals here compares case-sensitively.
            if (!userName.Equals(security.GetUserName(UserType.NetworkController)) ||
                !security.HashPassword(UserType.NetworkController, password).Equals(security.GetPasswordHash(UserType.NetworkController)))
            {
                throw new SecurityTokenException("Unknown user name or incorrect password");
            }
        }
    }
}
