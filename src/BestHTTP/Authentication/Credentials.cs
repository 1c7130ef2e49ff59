using System;

namespace BestHTTP.Authentication
{
    /// <summary>
    /// Represents a decoded Authorization/Proxy-Authorization header's value.
    /// </summary>
    public sealed class Credentials
    {
        /// <summary>
        /// Type of the authentication.
        /// </summary>
        public AuthenticationTypes Type { get; private set; }

        /// <summary>
        /// UserName that's used when the Authorization header is constructed.
        /// </summary>
        public string UserName { get; private set; }

        /// <summary>
        /// Password that's used when the Authorization header is constructed.
        /// </summary>
        public string Password { get; private set; }

        /// <summary>
        /// The two-argument form leaves Type as Unknown.
        /// </summary>
        public Credentials(string userName, string password)
            :this(AuthenticationTypes.Unknown, userName, password)
        { }

        /// <summary>
        /// The values are stored exactly as given, with no null or empty checks.
        /// </summary>
        public Credentials(AuthenticationTypes type, string userName, string password)
        {
            this.Type = type;
            this.UserName = userName;
            this.Password = password;
        }
    }
}
