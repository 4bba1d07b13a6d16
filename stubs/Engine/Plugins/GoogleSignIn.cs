// Stand-in for the Google Sign-In plug-in (namespace Google). SignIn answers at once with the local test
// identity in GoogleSignInTestIdentity (a setting the tests may change), or cancels when its
// switch says so. No network, no Google account.
using System.Threading;
using System.Threading.Tasks;

namespace Google
{
    // the identity the stand-in signs in with, and the switch that makes sign-in cancel
    public static class GoogleSignInTestIdentity
    {
        public static string UserId = "test-user-1";
        public static string Email = "test@example.com";
        public static string IdToken = "test-id-token-1";
        // true: SignIn's task ends canceled (the user closed the dialog)
        public static bool Cancel = false;
    }

    // named by the game's FutureAPIImpl; no status is read
    public enum GoogleSignInStatusCode
    {
    }

    public class GoogleSignInConfiguration
    {
        public string WebClientId;
        public bool RequestEmail;
        public bool RequestIdToken;
    }

    public class GoogleSignInUser
    {
        public string UserId { get; internal set; }
        public string Email { get; internal set; }
        public string IdToken { get; internal set; }
    }

    public class GoogleSignIn
    {
        static GoogleSignIn theInstance;

        public static GoogleSignInConfiguration Configuration { get; set; }

        public static GoogleSignIn DefaultInstance
        {
            get { return theInstance ?? (theInstance = new GoogleSignIn()); }
        }

        public Task<GoogleSignInUser> SignIn()
        {
            if (GoogleSignInTestIdentity.Cancel)
                return Task.FromCanceled<GoogleSignInUser>(new CancellationToken(true));
            var user = new GoogleSignInUser
            {
                UserId = GoogleSignInTestIdentity.UserId,
                Email = Configuration == null || Configuration.RequestEmail ? GoogleSignInTestIdentity.Email : null,
                IdToken = Configuration == null || Configuration.RequestIdToken ? GoogleSignInTestIdentity.IdToken : null,
            };
            return Task.FromResult(user);
        }

        public void SignOut() { }
    }
}
