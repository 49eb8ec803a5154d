// Stand-in for Microsoft.Identity.Client (MSAL). Its callers only sign in against Microsoft's
// identity service, which cannot be had here, so this is a plain sign-in stand-in: an interactive
// sign-in asks for the account's address in a small window and hands out a token for it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Microsoft.Identity.Client
{
    public enum AzureCloudInstance { AzurePublic }

    public interface IAccount
    {
        string Username { get; }
    }

    public class AuthenticationResult
    {
        internal AuthenticationResult(IAccount account)
        {
            Account = account;
            AccessToken = "stand-in-token:" + account.Username;
        }

        public string AccessToken { get; }
        public IAccount Account { get; }
    }

    public class MsalUiRequiredException : Exception
    {
        public MsalUiRequiredException(string message) : base(message)
        {
        }
    }

    public interface IPublicClientApplication
    {
        Task<IEnumerable<IAccount>> GetAccountsAsync();
        AcquireTokenInteractiveParameterBuilder AcquireTokenInteractive(IEnumerable<string> scopes);
        AcquireTokenSilentParameterBuilder AcquireTokenSilent(IEnumerable<string> scopes, IAccount account);
    }

    public class AcquireTokenInteractiveParameterBuilder
    {
        private readonly PublicClientApplication application;

        internal AcquireTokenInteractiveParameterBuilder(PublicClientApplication application)
        {
            this.application = application;
        }

        public Task<AuthenticationResult> ExecuteAsync()
        {
            return Task.FromResult(application.SignIn());
        }
    }

    public class AcquireTokenSilentParameterBuilder
    {
        private readonly IAccount account;

        internal AcquireTokenSilentParameterBuilder(IAccount account)
        {
            this.account = account;
        }

        public AcquireTokenSilentParameterBuilder WithForceRefresh(bool forceRefresh)
        {
            // The flag is ignored, and ExecuteAsync returns a token for the same account either
            // way. In MSAL, true skips the token cache and fetches a new token from the identity
            // service.
            return this;
        }

        /// <summary>A token for a signed-in account; without one the user must sign in first.</summary>
        public Task<AuthenticationResult> ExecuteAsync()
        {
            if (account == null)
                throw new MsalUiRequiredException("No account is signed in.");
            return Task.FromResult(new AuthenticationResult(account));
        }
    }

    public class PublicClientApplicationBuilder
    {
        private PublicClientApplicationBuilder()
        {
        }

        public static PublicClientApplicationBuilder Create(string clientId)
        {
            // The client id is ignored, as are the redirect URI and authority passed to the
            // builder's next calls. MSAL sends these in its requests to the identity service.
            return new PublicClientApplicationBuilder();
        }

        public PublicClientApplicationBuilder WithRedirectUri(string redirectUri)
        {
            return this;
        }

        public PublicClientApplicationBuilder WithAuthority(AzureCloudInstance cloudInstance, string tenant, bool validateAuthority)
        {
            return this;
        }

        public IPublicClientApplication Build()
        {
            return new PublicClientApplication();
        }
    }

    internal class PublicClientApplication : IPublicClientApplication
    {
        private class Account : IAccount
        {
            public string Username { get; set; }
        }

        private readonly List<IAccount> accounts = new List<IAccount>();

        internal AuthenticationResult SignIn()
        {
            // Once an account has signed in, a later interactive call returns it without opening
            // the window. MSAL shows its sign-in prompt on every interactive call.
            IAccount account = accounts.FirstOrDefault();
            if (account == null)
            {
                string address = AskForTheAccount();
                if (string.IsNullOrEmpty(address))
                    throw new OperationCanceledException("The sign-in was cancelled.");
                account = new Account { Username = address };
                accounts.Add(account);
            }
            return new AuthenticationResult(account);
        }

        private static string AskForTheAccount()
        {
            using (Form window = new Form { Text = "Sign in", ClientSize = new System.Drawing.Size(320, 60), FormBorderStyle = FormBorderStyle.FixedDialog })
            {
                TextBox address = new TextBox { Dock = DockStyle.Top };
                Button next = new Button { Text = "Sign in", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
                window.Controls.Add(next);
                window.Controls.Add(address);
                window.AcceptButton = next;
                return window.ShowDialog() == DialogResult.OK ? address.Text.Trim() : null;
            }
        }

        public Task<IEnumerable<IAccount>> GetAccountsAsync()
        {
            return Task.FromResult<IEnumerable<IAccount>>(accounts.ToList());
        }

        public AcquireTokenInteractiveParameterBuilder AcquireTokenInteractive(IEnumerable<string> scopes)
        {
            return new AcquireTokenInteractiveParameterBuilder(this);
        }

        public AcquireTokenSilentParameterBuilder AcquireTokenSilent(IEnumerable<string> scopes, IAccount account)
        {
            return new AcquireTokenSilentParameterBuilder(account);
        }
    }
}
