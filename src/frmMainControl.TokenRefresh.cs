/*
 * Rebuilds the shared EWS client with a force-refreshed OAuth token for the first cached account,
 * then reloads mailbox info for emailID's address; app and url must be set beforehand.
 */
using System.Net;
using System.Windows.Forms;
using Aspose.Email.Clients;
using Aspose.Email.Clients.Exchange;
using Aspose.Email.Clients.Exchange.WebService;

using System.Linq;
using Microsoft.Identity.Client;

namespace QuadeRio
{
    public partial class frmMainControl : System.Windows.Forms.Form
    {
        NetworkCredential xCred;
        IPublicClientApplication app;
        ExchangeMailboxInfo mailbox;
        private TextBox password;
        private TextBox emailID;
        private string url;


        private void refreshToken()
        {
            try
            {
                try
                {

                    // Disposal errors are swallowed, so a client that is already closed still lets
                    // the refresh go on.
                    Client.Dispose();
                }
                catch { }
                string[] scopes = new[] { StrScopeToAccessUSAADParties };
                // Blocks on the async call; only the first cached account is used below.
                var accounts =  app.GetAccountsAsync().Result;
                // WithForceRefresh bypasses the cached token; with no cached account this throws,
                // and the outer catch hands the failure on, so no caller goes on with the disposed
                // client.
                var result = app.AcquireTokenSilent(scopes, accounts.FirstOrDefault()).WithForceRefresh(true).ExecuteAsync().Result;
                string token = result.AccessToken;
                xCred = new OAuthNetworkCredential(token);
                
                if (xCred != null)
                {
                    Client = EWSClient.GetEWSClient(url, xCred);
                }
                else
                {
                    Client = EWSClient.GetEWSClient(url, emailID.Text, password.Text);
                }
                
                // Folder paths given to this client are split on slashes.
                Client.UseSlashAsFolderSeparator = true;
                // Doubles as a connection check: a failure here propagates out just like a token
                // failure.
                mailbox = Client.GetMailboxInfo(emailID.Text);
            }
            catch { throw; }
        }
    }
}
