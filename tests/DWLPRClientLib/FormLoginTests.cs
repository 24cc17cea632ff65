using System;
using DWLPRClient;
using ObnoRel;
using Tests.BrabeBex;
using Xunit;

namespace Tests.DWLPRClientLib
{
    public class FormLoginTests : IClassFixture<DataServerFixture>
    {
        private readonly DataServerFixture server;

        public FormLoginTests(DataServerFixture server)
        {
            this.server = server;
        }

        private bool AutoLogin(DataServerClient client, string password)
        {
            Configuration cfg = new Configuration();
            cfg.ServerHost = "127.0.0.1";
            cfg.ServerPort = server.Port;
            cfg.UserName = "operator";
            // The configuration holds the password hash, as LOGIN sends it.
            cfg.Password = Password.GetPasswordHash(password);
            cfg.RememberPassword = true;
            using (FormLogin form = new FormLogin(cfg, client))
            {
                return form.AutoLogin();
            }
        }

        [Fact]
        public void LogInWithAWrongPasswordIsRefused()
        {
            DataServerClient client = new DataServerClient();
            Assert.False(AutoLogin(client, "wrong"));
            // After a failed AutoLogin, requests throw. The same client object then logs in with
            // the right password.
            Assert.Throws<Exception>(() => client.GetAccessRecords(new AccessRecordFilter()));

            Assert.True(AutoLogin(client, DataServerFixture.OperatorPassword));
            Assert.NotNull(client.GetAccessRecords(new AccessRecordFilter()));
            client.Disconnect();
        }
    }
}
