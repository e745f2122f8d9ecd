// STAND-IN for the sign-in service (the ADAL library Microsoft.IdentityModel.Clients.ActiveDirectory
// and Microsoft's sign-in pages), which can't be reached from these machines. Only the members that
// Form1 calls. The interactive sign-in takes the account named by the environment variable
// STANDIN_SIGNIN_ACCOUNT; unset or empty, it acts as a user who closes the sign-in window.
// The access token is unsigned: base64 of "resource|user|tenant".
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;

namespace Microsoft.IdentityModel.Clients.ActiveDirectory
{
    public enum PromptBehavior { Auto }

    public enum UserIdentifierType { RequiredDisplayableId }

    public class PlatformParameters
    {
        public PlatformParameters(PromptBehavior promptBehavior) { }
    }

    public class UserIdentifier
    {
        /// <summary>Any account: the one in the cache, or the one the user signs in with.</summary>
        public static readonly UserIdentifier AnyUser = new UserIdentifier(null, UserIdentifierType.RequiredDisplayableId);

        internal readonly string Id;

        public UserIdentifier(string id, UserIdentifierType type)
        {
            Id = id;
        }
    }

    public class UserInfo
    {
        public string DisplayableId { get; internal set; }
    }

    public class AuthenticationResult
    {
        internal AuthenticationResult(string resource, string user)
        {
            // The tenant is the same for every account of one domain.
            string sDomain = user.Substring(user.IndexOf('@') + 1).ToLowerInvariant();
            using (MD5 md5 = MD5.Create())
            {
                TenantId = new Guid(md5.ComputeHash(Encoding.UTF8.GetBytes(sDomain))).ToString();
            }
            UserInfo = new UserInfo { DisplayableId = user };
            AccessToken = Convert.ToBase64String(Encoding.UTF8.GetBytes(resource + "|" + user + "|" + TenantId));
        }

        public string AccessToken { get; }
        public string TenantId { get; }
        public UserInfo UserInfo { get; }
    }

    public class TokenCacheItem
    {
        public string Authority { get; internal set; }
        internal string DisplayableId;
    }

    public class TokenCache
    {
        internal static readonly TokenCache DefaultShared = new TokenCache();
        private readonly List<TokenCacheItem> items = new List<TokenCacheItem>();

        public IEnumerable<TokenCacheItem> ReadItems()
        {
            lock (items) return items.ToList();
        }

        internal void Store(string authority, string user)
        {
            lock (items)
            {
                items.RemoveAll(i => i.Authority == authority && string.Equals(i.DisplayableId, user, StringComparison.OrdinalIgnoreCase));
                items.Add(new TokenCacheItem { Authority = authority, DisplayableId = user });
            }
        }
    }

    public class AuthenticationContext
    {
        private readonly string authority;

        public AuthenticationContext(string authority) : this(authority, TokenCache.DefaultShared) { }

        public AuthenticationContext(string authority, TokenCache tokenCache)
        {
            this.authority = authority;
            TokenCache = tokenCache;
        }

        public TokenCache TokenCache { get; }

        public Task<AuthenticationResult> AcquireTokenSilentAsync(string resource, string clientId)
        {
            return AcquireTokenSilentAsync(resource, clientId, UserIdentifier.AnyUser);
        }

        /// <summary>Gives a token, for any resource, to a user already signed in through this cache.</summary>
        public Task<AuthenticationResult> AcquireTokenSilentAsync(string resource, string clientId, UserIdentifier userId)
        {
            TokenCacheItem item = TokenCache.ReadItems().FirstOrDefault(i => i.Authority == authority &&
                (userId.Id == null || string.Equals(i.DisplayableId, userId.Id, StringComparison.OrdinalIgnoreCase)));
            if (item == null)
            {
                throw new InvalidOperationException("failed_to_acquire_token_silently: no token for this user was found in the cache.");
            }
            return Task.FromResult(new AuthenticationResult(resource, item.DisplayableId));
        }

        /// <summary>The sign-in window: signs in STANDIN_SIGNIN_ACCOUNT, or is cancelled when it is unset.</summary>
        public Task<AuthenticationResult> AcquireTokenAsync(string resource, string clientId, Uri redirectUri,
            PlatformParameters parameters, UserIdentifier userId, string extraQueryParameters)
        {
            string sAccount = Environment.GetEnvironmentVariable("STANDIN_SIGNIN_ACCOUNT");
            if (string.IsNullOrEmpty(sAccount))
            {
                throw new OperationCanceledException("User canceled authentication");
            }
            TokenCache.Store(authority, sAccount);
            return Task.FromResult(new AuthenticationResult(resource, sAccount));
        }
    }
}
