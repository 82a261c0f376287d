using System;
using System.Security.Cryptography;
using OleDbSqlite;

namespace Ixdalin.PRAESENSA.LoggingApplication.Server
{
    /// <summary>
    /// Access to the stored security credentials.
    /// </summary>
    class SecurityAccess : DataAccess
    {
        /// All columns in the security table
        private ColumnInformation[] columns = new ColumnInformation[]
            {
                new ColumnInformation("User Name", OleDbType.VarWChar, 32, false, true),
                new ColumnInformation("Password" , OleDbType.VarWChar, 128, false, true),	        
                new ColumnInformation("ID", OleDbType.Integer, 4, true, false)
            };

        public enum SecurityColumns
        {
            UserName,
            Password
        }

        /// <summary>
        /// Create a new security instance
        /// </summary>
        /// <param name="dataSource">The data source</param>
        public SecurityAccess(string dataSource)
        {
            tableName = "Security";

            try
            {
                Initialize(dataSource, columns);
            }
            catch (Exception exception)
            {
                ServerApplication.getInstance().Log(string.Format("Failed to initialize the security. {0} (dataSource: {1})", exception,dataSource));
            }
        }

        /// <summary>
        /// Hash a given password
        /// </summary>
        /// <param name="userType"> user type</param>
        /// <param name="password">password</param>
        /// <returns>hashed password</returns>
        public string HashPassword(UserType userType, string password)
        {
            string hashedPassword;
            byte[] message = new byte[password.Length];
            char[] chars = password.ToCharArray();
            for (int index = 0; index < chars.Length; index++)
            {
                message[index] = (byte)chars[index];
            }
            // Create a new hashed message
            SHA1CryptoServiceProvider sha1 = new SHA1CryptoServiceProvider();
            byte[] encodedMessage = sha1.ComputeHash(message);
            hashedPassword = "";
            for (int index = 0; index < encodedMessage.Length; index++)
            {
                hashedPassword += ((char)encodedMessage[index]).ToString();
            }
            return hashedPassword;
        }

        /// <summary>
        /// Update the stored user name and password for a user
        /// </summary>
        /// <param name="userType">users type</param>
        /// <param name="userName">users name</param>
        /// <param name="password">users password</param>
        /// <returns>true if the user name or password is changed</returns>
        public bool UpdateUserNamePassword(UserType userType, string userName, string password)
        {
            bool changed = false;
            try
            {
                // Read the current security credentials
                object[] current = dataSet.Tables[tableName].Rows[(int)userType].ItemArray;
                string currentUserName = (string) current[(int)SecurityColumns.UserName];
                string currentPassword = (string) current[(int)SecurityColumns.Password];
                
                // Create new security credentials
                string newUserName = userName;
                string newPassword = GetPasswordToStore(userType, password) ;

                // check for a change in credentials
                if (!currentUserName.Equals(newUserName) || !currentPassword.Equals(newPassword))
                {
                    // we have a change
                    current[(int)SecurityColumns.UserName] = newUserName;
                    current[(int)SecurityColumns.Password] = newPassword;

                    // update the fields
                    dataSet.Tables[tableName].Rows[(int)userType].ItemArray = current;
                    UpdateData();
                    changed = true;
                }
            }
            catch (Exception exception)
            {
                ServerApplication.getInstance().Log(exception.ToString());
            }
            return changed;
        }

        /// <summary>
        /// Returns the stored user name for the given type
        /// </summary>
        /// <param name="userType">the user type</param>
        /// <returns></returns>
        public string GetUserName(UserType userType)
        {
            // Read user name from teh database table
            try
            {
                return (string)dataSet.Tables[tableName].Rows[(int)userType].ItemArray[(int)SecurityColumns.UserName];
            }
            catch (Exception)
            {
                // Return an empty string on exception
                return string.Empty;
            }
        }

        /// <summary>
        /// Returns the stored password for the given user type
        /// </summary>
        /// <param name="userType">the user type</param>
        /// <returns></returns>
        public string GetPasswordHash(UserType userType)
        {

            try
            {
                string passwordHash;
                // Password stored for Server is stored as hash
                if (userType == UserType.LoggingServer)
                {
                    passwordHash = (string)dataSet.Tables[tableName].Rows[(int)userType].ItemArray[(int)SecurityColumns.Password];
                }
                else
                {
                    string hashedPassword = GetPassword(userType);
                    passwordHash = HashPassword(userType, hashedPassword);
                }
                return passwordHash;
            }
            catch (Exception)
            {
                // Return an empty string on exception
                return string.Empty;
            }
        }

        public string GetPassword(UserType userType)
        {
            try
            {
                string password = string.Empty;
                if (userType == UserType.NetworkController)
                {
                    // Password is the encoding of the stored values
                    string storedPassword = (string)dataSet.Tables[tableName].Rows[(int)userType].ItemArray[(int)SecurityColumns.Password];

                    // Decode the stored password
                    byte[] messageLong = new byte[storedPassword.Length];
                    byte[] message = new byte[messageLong.Length / 2];

                    // Create a byte array from the encoded value
                    char[] passwordArray = storedPassword.ToCharArray();
                    for (int index = 0; index < passwordArray.Length; index++)
                    {
                        messageLong[index] = (byte)passwordArray[index];
                    }

                    // Decode the given message
                    for (int index = 0; index < messageLong.Length; index++)
                    {
                        if (index % 2 == 0)
                        {
                            message[index / 2] = (byte)((messageLong[index] + index / 2) / 2);
                        }
                    }

                    // Convert the decoded value to a string
                    password = "";
                    for (int index = 0; index < message.Length; index++)
                    {
                        password += ((char)message[index]).ToString();
                    }
                }

                return password;
            }
            catch (Exception)
            {
                // Return an empty string on exception
                return string.Empty;
            }
        }

        /// <summary>
        /// The combination of user type and their password stored as a byte array of type char
        /// </summary>
        /// <param name="userType">User Type</param>
        /// <param name="password">Password</param>
        /// <returns>An array of bytes converted from password string</returns>
        private string GetPasswordToStore(UserType userType, string password)
        {
            string hashedPassword;
            
            byte[] message = new byte[password.Length];
            char[] chars = password.ToCharArray();
            for (int index = 0; index < chars.Length; index++)
            {
                message[index] = (byte)chars[index];
            }

            if (userType == UserType.LoggingServer)
            {
                // passwords are stored in hash format
                hashedPassword = HashPassword(userType, password);

                // Create a new hashed message
                SHA1CryptoServiceProvider sha1 = new SHA1CryptoServiceProvider();
                byte[] encodedMessage = sha1.ComputeHash(message);
                hashedPassword = "";
                for (int index = 0; index < encodedMessage.Length; index++)
                {
                    hashedPassword += ((char)encodedMessage[index]).ToString();
                }
            }
            else
            {
                // Users other that the Logging Server the will be decoded
                // store the password with an insertion followed by a reverse hash
                // Create an encoded message
                byte[] encodedMessage = new byte[message.Length * 2];
                Random randomMessage = new Random();
                for (int index = 0; index < message.Length; index++)
                {
                    encodedMessage[index * 2] = (byte)(2 * message[index] - index);
                    encodedMessage[index * 2 + 1] = (byte)randomMessage.Next(0, 255);
                }


                hashedPassword = "";
                for (int index = 0; index < encodedMessage.Length; index++)
                {
                    hashedPassword += ((char)encodedMessage[index]).ToString();
                }
            }
            return hashedPassword;
        }
    }
}
