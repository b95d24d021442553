// Stand-in for XNA 3.1's Microsoft.Xna.Framework.GamerServices, which MonoGame 3.8 does not have.
// There is no system guide, no sign-in service and no store here: nobody is signed in, the guide
// is never visible and the game stays in trial (unpaid). Only the members the game calls.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.Xna.Framework.Storage;

namespace Microsoft.Xna.Framework.GamerServices
{
    public static class Guide
    {
        public static bool IsVisible
        {
            get { return false; }
        }

        /// <summary>
        /// The purchase check: true (trial, unpaid) unless a test sets it.
        /// </summary>
        public static bool IsTrialMode { get; internal set; } = true;

        /// <summary>
        /// The selector completes at once with this machine's storage device.
        /// </summary>
        public static IAsyncResult BeginShowStorageDeviceSelector(AsyncCallback callback, object state)
        {
            Task<StorageDevice> result = Task.FromResult(new StorageDevice());
            callback?.Invoke(result);
            return result;
        }

        public static StorageDevice EndShowStorageDeviceSelector(IAsyncResult result)
        {
            return ((Task<StorageDevice>)result).Result;
        }

        /// <summary>
        /// No sign-in service: nobody signs in.
        /// </summary>
        public static void ShowSignIn(int paneCount, bool onlineOnly)
        {
        }

        /// <summary>
        /// No store: nothing is bought, so trial stays on.
        /// </summary>
        public static void ShowMarketplace(PlayerIndex player)
        {
        }
    }

    public class SignedInGamer
    {
        public PlayerIndex PlayerIndex { get; }
        public string Gamertag { get; }
    }

    public static class Gamer
    {
        public static IReadOnlyList<SignedInGamer> SignedInGamers { get; } = new SignedInGamer[0];
    }
}
