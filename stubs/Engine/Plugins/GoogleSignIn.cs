// Stand-in for the Google Sign-In plug-in (namespace Google). SignIn answers at once with the local test
// identity in GoogleSignInTestIdentity (a setting the start and the tests may change), or cancels or fails
// when its switches say so. No network, no Google account.
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Google
{
    // the identity the stand-in signs in with, and the switches that make sign-in cancel or fail
    public static class GoogleSignInTestIdentity
    {
        public static string UserId = "test-user-1";
        public static string Email = "test@example.com";
        public static string IdToken = "test-id-token-1";
        public static string DisplayName = "Test User";
        // true: SignIn's task ends canceled (the user closed the dialog)
        public static bool Cancel = false;
        // true: SignIn's task ends faulted with a SignInException (Status = Error)
        public static bool Fail = false;
    }

    public enum GoogleSignInStatusCode
    {
        SuccessCached = -1,
        Success = 0,
        ApiNotConnected = 1,
        InvalidAccount = 5,
        NetworkError = 7,
        InternalError = 8,
        DeveloperError = 10,
        Error = 13,
        Interrupted = 14,
        Timeout = 15,
        Canceled = 16,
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
        public string DisplayName { get; internal set; }
    }

    public class GoogleSignIn
    {
        public class SignInException : Exception
        {
            public GoogleSignInStatusCode Status { get; private set; }
            public SignInException(GoogleSignInStatusCode status, string message) : base(message) { Status = status; }
        }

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
            if (GoogleSignInTestIdentity.Fail)
                return Task.FromException<GoogleSignInUser>(new SignInException(GoogleSignInStatusCode.Error, "Sign-in failed (stand-in switch)"));
            var user = new GoogleSignInUser
            {
                UserId = GoogleSignInTestIdentity.UserId,
                Email = Configuration == null || Configuration.RequestEmail ? GoogleSignInTestIdentity.Email : null,
                IdToken = Configuration == null || Configuration.RequestIdToken ? GoogleSignInTestIdentity.IdToken : null,
                DisplayName = GoogleSignInTestIdentity.DisplayName,
            };
            return Task.FromResult(user);
        }

        public void SignOut() { }
    }
}
