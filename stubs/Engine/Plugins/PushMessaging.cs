// Stand-in for the push-messaging plug-in (Firebase Cloud Messaging, namespace Firebase.Messaging) that the game's
// PFCM uses. Adding a TokenReceived handler gives that handler a local registration token on a later frame.
// No network, no messages are ever received.
using System;
using UnityEngine;

namespace Firebase.Messaging
{
    public static class FirebaseMessaging
    {
        // the local token the stand-in hands out
        const string LocalToken = "standin-push-token";

        static EventHandler<TokenReceivedEventArgs> tokenReceived;

        public static event EventHandler<TokenReceivedEventArgs> TokenReceived
        {
            add
            {
                tokenReceived += value;
                PluginFrames.Later(() =>
                {
                    if (tokenReceived != null && Array.IndexOf(tokenReceived.GetInvocationList(), value) >= 0)
                        value(null, new TokenReceivedEventArgs(LocalToken));
                });
            }
            remove { tokenReceived -= value; }
        }
    }

    public sealed class TokenReceivedEventArgs : EventArgs
    {
        public string Token { get; private set; }
        public TokenReceivedEventArgs(string token) { Token = token; }
    }
}
