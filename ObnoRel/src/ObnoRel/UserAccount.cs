namespace ObnoRel
{
    /// <summary>
    /// A data server user; UserPassword holds Password.GetPasswordHash of the password.
    /// </summary>
    public class UserAccount
    {
        public UserAccount()
        {
        }

        public UserAccount(string userName, string userPassword, UserPermissions permissions)
        {
            UserName = userName;
            UserPassword = userPassword;
            Permissions = permissions;
        }

        public string UserName { get; set; }
        public string UserPassword { get; set; }
        public UserPermissions Permissions { get; set; }
    }
}
