using System.Security.Cryptography;
using System.Text;

namespace Ixdalin.Omneo.Cryptography
{
    /// <summary>
    /// Key helpers of the OMNEO security settings.
    /// </summary>
    public static class CryptoUtilities
    {
        private static readonly byte[] s_pskSalt = Encoding.ASCII.GetBytes("OMNEO-PSK");
        private const int PskIterations = 1000;

        /// <summary>
        /// Derives the pre-shared key of a passphrase (PBKDF2 with HMAC-SHA1), so that every party that
        /// knows the passphrase gets the same key of the given length.
        /// </summary>
        public static byte[] DerivePskFromPassword(string password, int length)
        {
            using (Rfc2898DeriveBytes derive = new Rfc2898DeriveBytes(Encoding.UTF8.GetBytes(password), s_pskSalt, PskIterations))
            {
                return derive.GetBytes(length);
            }
        }
    }
}
