using System;
using System.Net.Mail;
using System.Security.Cryptography;
using System.Text;
using Blazored.LocalStorage;
using Grpc.Core;
using Pelratia.Client.Services;
using Pelratia.Shared;
using Pelratia.Shared.Auth;
using Microsoft.AspNetCore.Components.Authorization;

namespace Pelratia.Client.Security;

/// <summary>
/// Security methods including account registration, login, logout and password updates.
/// </summary>
public class SecurityService
{
    /// <summary>
    /// Typed as the concrete AuthenticationProvider because this class sets AuthToken and calls
    /// Notify, which the base AuthenticationStateProvider does not expose.
    /// </summary>
    private readonly AccountManager accountManager;
    private readonly AuthenticationProvider authenticationStateProvider;
    private readonly AuthService.AuthServiceClient authServiceClient;
    private readonly AccountService.AccountServiceClient accountClient;
    private readonly ILocalStorageService localStorage;

    /// <summary>
    /// Initialize security service.
    /// </summary>
    /// <param name="accountManager">Account manager instance used to call account related methods.</param>
    /// <param name="authenticationStateProvider">Instance to authenticate user and retrieve user.</param>
    /// <param name="authServiceClient">Grpc client for account authentication requests.</param>
    /// <param name="accountClient">Grpc client for account requests.</param>
    /// <param name="localStorage">Client local and session storage access.</param>
    public SecurityService(
        AccountManager accountManager,
        AuthenticationStateProvider authenticationStateProvider,
        AuthService.AuthServiceClient authServiceClient,
        AccountService.AccountServiceClient accountClient,
        ILocalStorageService localStorage)
    {
        this.accountManager = accountManager ?? throw new ArgumentNullException(nameof(accountManager));
        // The cast yields null for any other provider type, so a wrong registration fails here
        // with ArgumentNullException rather than later with a null reference.
        this.authenticationStateProvider = authenticationStateProvider as AuthenticationProvider ?? throw new ArgumentNullException(nameof(authenticationStateProvider));
        this.authServiceClient = authServiceClient ?? throw new ArgumentNullException(nameof(authServiceClient));
        this.accountClient = accountClient ?? throw new ArgumentNullException(nameof(accountClient));
        this.localStorage = localStorage ?? throw new ArgumentNullException(nameof(localStorage));

        // Retrieve when starting up to prevent delays later on.
        Started = FetchAuthTokenAsync();
    }

    /// <summary>
    /// The token refresh started at construction. The app awaits it before its first render, so the
    /// pages of a user who stays signed in across a reload call the server with a token.
    /// </summary>
    public Task<AuthToken?> Started { get; }


    /// <summary>
    /// Register a new user account.
    /// </summary>
    /// <param name="username">Requested username.</param>
    /// <param name="password">Chosen password.</param>
    /// <param name="email">Optional email.</param>
    /// <returns>Reply for account creation.</returns>
    /// <exception cref="RpcException">Password is too short.</exception>
    public async Task<AccountCreateReply> RegisterAccount(string username, string password, string? email = null)
    {
        // Trimm spacing to normalize username.
        username = username.Trim();

        // Validate user input.
        if (password.Length < 8)
        {
            // Thrown locally as an RpcException so callers handle client-side validation and
            // server errors with the same catch.
            throw new RpcException(new Status(StatusCode.InvalidArgument, "Password must be at least 8 characters long"));
        }
        // Email is set only when one is given, so a null email leaves the field at its message
        // default.
        AccountCreateRequest? request;
        if (email == null)
        {
            request = new AccountCreateRequest
            {
                Username = username,
                Password = Hash(password),
            };
        }
        else
        {
            // An email that is present but fails IsValidEmail rejects the whole registration
            // instead of being dropped.
            if (IsValidEmail(email))
            {
                request = new AccountCreateRequest
                {
                    Username = username,
                    Password = Hash(password),
                    Email = email,
                };
            }
            else
            {
                throw new RpcException(new Status(StatusCode.InvalidArgument, "Email address does not appear to be valid"));
                
            }
        }

        // Create account.
        AccountCreateReply reply = await this.accountClient.CreateAsync(request);
        return reply;
    }

    /// <summary>
    /// Change the password of an authorized account.
    /// </summary>
    /// <param name="oldPassword">Old password.</param>
    /// <param name="newPassword">New requested password.</param>
    /// <exception cref="RpcException">New password is too short.</exception>
    public async Task UpdatePassword(string oldPassword, string newPassword)
    {
        // Validate user input.
        if (oldPassword.Length < 8)
        {
            // Both passwords are checked before either is hashed, since after hashing every value
            // is 64 characters and the length rule could no longer be applied.
            throw new RpcException(new Status(StatusCode.InvalidArgument, "Current password is at least 8 characters long"));
        }
        if (newPassword.Length < 8)
        {
            throw new RpcException(new Status(StatusCode.InvalidArgument, "New password must be at least 8 characters long"));
        }

        // Create request and update.
        UpdatePasswordRequest request = new UpdatePasswordRequest
        {
            OldPassword = Hash(oldPassword),
            NewPassword = Hash(newPassword),
        };

        // The old and new passwords travel only as hashes, so the server must compare against
        // hashes made by the same Hash method.
        await this.accountClient.UpdatePasswordAsync(request);
    }

    /// <summary>
    /// Log in a user and set it as the active user.
    /// </summary>
    /// <param name="username">Account username.</param>
    /// <param name="password">Account password.</param>
    public async Task LoginAsync(string username, string password)
    {
        // Trimm spacing to normalize username.
        username = username.Trim();

        // Create authentication request and evaluate reply.
        AuthRequest request = new AuthRequest
        {
            Username = username,
            Password = Hash(password),
        };
        // Any RpcException from the server, such as wrong credentials, propagates to the caller,
        // and no local state has changed yet.
        AuthReply reply = await this.authServiceClient.AuthenticateAsync(request);

        // Extract user with ref and abilities.
        AuthUser user = reply.User;
        // The token is set before Notify so the state change that follows already carries it.
        this.authenticationStateProvider.AuthToken = reply.Token;
        
        // Save to local storage and mark as authenticated.
        await this.localStorage.SetItemAsync("user", user);

        // Notify account manager about login.
        await this.accountManager.Notify();
        // The user is written to local storage and loaded before Notify, so the pages that render
        // again with the new state find the cached user and the current user.
        await this.authenticationStateProvider.Notify();
    }

    /// <summary>
    /// Logout the currently active user.
    /// </summary>
    public async Task LogoutAsync()
    {
        // Remove all account specific values.
        AppState.GlobalState.CurrentUser = null;
        // The provider's AuthToken goes too, so the channel sends no bearer token after logout.
        this.authenticationStateProvider.AuthToken = null;
        await this.localStorage.RemoveItemAsync("user");

        // Log out, removing access.
        await this.authenticationStateProvider.Notify();
    }

    /// <summary>
    /// Delete the selected account. If deleting the current user, logs out.
    /// </summary>
    /// <param name="username">Account username.</param>
    /// <param name="password">Account password.</param>
    public async Task DeleteAccountAsync(string username, string password)
    {
        // The username is sent as given, without the trimming applied at registration and login.
        DeleteAccountRequest deleteRequest = new DeleteAccountRequest
        {
            Username = username,
            Password = Hash(password),
        };
        // Deleting may target another account; the reply's Ref tells which account was removed.
        DeleteAccountReply deleteReply = await this.accountClient.DeleteAccountAsync(deleteRequest);

        // Logout user if they deleted their own account.
        if (deleteReply.Ref == AppState.GlobalState.CurrentUser?.Ref)
        {
            await this.LogoutAsync();
        }
    }

    /// <summary>
    /// Retrieve the current authentication object and tests that it is valid.
    /// </summary>
    /// <returns>Saved authentication token or null if none is available.</returns>
    internal async Task<AuthToken?> FetchAuthTokenAsync()
    {
        // Load the currently cached user.
        AuthUser? user = await this.authenticationStateProvider.LoadCachedAuthUser();

        // Return immediately if nothing is cached.
        if (user == null)
        {
            // With no cached user there is nothing to refresh, so no server call is made.
            return null;
        }

        // Attempt to refresh
        try
        {
            // The refresh uses the token stored with the cached user, not the provider's current
            // AuthToken.
            RefreshTokenRequest request = new RefreshTokenRequest
            {
                Token = user.Token,
            };

            // Update active user.
            RefreshTokenReply reply = await this.authServiceClient.RefreshTokenAsync(request);
            // The account manager is notified before the provider, as in LoginAsync.
            this.authenticationStateProvider.AuthToken = reply.Token;

            // Notify authentication manager.
            await this.accountManager.Notify();
            await this.authenticationStateProvider.Notify();

            // Return fresh token.
            return this.authenticationStateProvider.AuthToken;
        }
        catch (RpcException error)
        {
            // Only these codes mean the stored token is rejected; other failures, such as an
            // unreachable server, keep the user logged in with the existing token.
            if (error.StatusCode == StatusCode.InvalidArgument ||
                error.StatusCode == StatusCode.NotFound ||
                error.StatusCode == StatusCode.PermissionDenied)
            {
                // Delete invalid authentication information.
                await this.LogoutAsync();
            }

            // Return whatever token is saved.
            return this.authenticationStateProvider.AuthToken;
        }
    }

    /// <summary>
    /// Hash a string using the SHA-256 algorithm.
    /// </summary>
    /// <param name="value">String value.</param>
    /// <returns>Hash value of string.</returns>
    private static string Hash(string value)
    {
        StringBuilder builder = new StringBuilder();

        // Produces lowercase hex, two characters per byte, so a SHA-256 digest of 32 bytes becomes
        // a 64-character string.
        using (SHA256? hash = SHA256.Create())
        {
            byte[] bytes = hash.ComputeHash(Encoding.UTF8.GetBytes(value));

            // Convert hash value to string.
            foreach (byte hashByte in bytes)
            {
                // The "x2" format pads each byte, so 0x0A becomes "0a" and every hash has a fixed
                // length.
                builder.Append(hashByte.ToString("x2"));
            }
        }

        return builder.ToString();
    }

    /// <summary>
    /// Test if an email is valid.
    /// </summary>
    /// <param name="email">Possibly valid email address.</param>
    /// <returns>True if the email address appears to be valid, otherwise false.</returns>
    private static bool IsValidEmail(string email)
    {
        try
        {
            MailAddress? address = new MailAddress(email);
            // MailAddress also accepts forms like a display name with an address, so only input
            // that equals the parsed address exactly counts as valid.
            return address.Address == email;
        }
        catch
        {
            // Any parse exception, including on an empty string, is treated as an invalid address.
            return false;
        }
    }
}
