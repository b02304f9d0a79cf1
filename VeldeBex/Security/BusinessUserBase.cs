using System;
using System.Collections.Generic;
using System.Security.Principal;

namespace VeldeBex.Security
{
    /// <summary>
    /// The logged-in user: principal and identity at once. Login calls the derived class's
    /// DoLogin, which checks the credentials and returns the user's roles (or throws); on success
    /// the user becomes AppContext.User.
    /// </summary>
    [Serializable]
    public abstract class BusinessUserBase : IPrincipal, IIdentity
    {
        private string _name = string.Empty;
        private bool _isAuthenticated;
        private readonly List<string> _roles = new List<string>();

        public IIdentity Identity
        {
            get { return this; }
        }

        public string Name
        {
            get { return _name; }
            protected set { _name = value ?? string.Empty; }
        }

        public int? UserId { get; protected set; }

        public string AuthenticationType
        {
            get { return "VeldeBex"; }
        }

        public bool IsAuthenticated
        {
            get { return _isAuthenticated; }
        }

        public IList<string> Roles
        {
            get { return _roles.AsReadOnly(); }
        }

        public bool IsInRole(string role)
        {
            return _isAuthenticated && role != null && _roles.Contains(role);
        }

        public void Login(string userName, string password)
        {
            Login(userName, password, new Dictionary<string, string>());
        }

        /// <summary>
        /// Checks the credentials through DoLogin; a failure (exception) leaves the user logged
        /// out and AppContext.User unchanged.
        /// </summary>
        public void Login(string userName, string password, Dictionary<string, string> extendedLoginData)
        {
            _isAuthenticated = false;
            _roles.Clear();
            string[] roles = DoLogin(userName, password, extendedLoginData ?? new Dictionary<string, string>());
            _name = userName ?? string.Empty;
            if (roles != null)
                _roles.AddRange(roles);
            _isAuthenticated = true;
            AppContext.User = this;
        }

        /// <summary>
        /// Logs the user out; AppContext.User becomes an anonymous principal.
        /// </summary>
        public virtual void Logout()
        {
            _isAuthenticated = false;
            _roles.Clear();
            if (ReferenceEquals(AppContext.User, this))
                AppContext.User = new GenericPrincipal(new GenericIdentity(string.Empty), new string[0]);
        }

        /// <summary>
        /// Checks the credentials and returns the user's roles; throws when the login fails.
        /// </summary>
        protected abstract string[] DoLogin(string userName, string password, Dictionary<string, string> extendedLoginData);
    }
}
