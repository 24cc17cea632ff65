using System.Security.Cryptography;
using System.Text;

namespace ObnoRel
{
    public static class Password
    {
        /// <summary>
        /// The form a password is sent and stored in: the MD5 digest of its UTF-8 bytes as 32
        /// upper-case hexadecimal digits.
        /// </summary>
        public static string GetPasswordHash(string password)
        {
            using (MD5 md5 = MD5.Create())
            {
                StringBuilder hash = new StringBuilder();
                foreach (byte b in md5.ComputeHash(Encoding.UTF8.GetBytes(password)))
                {
                    hash.Append(b.ToString("X2"));
                }
                return hash.ToString();
            }
        }
    }
}
