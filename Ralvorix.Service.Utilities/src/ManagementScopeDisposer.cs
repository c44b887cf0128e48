/*
 * Wraps a ManagementScope built from a path, from credentials or from an existing scope, and
 * disposes objects registered with it. Of the constructors, only the one that derives a path from
 * an existing scope calls Connect. That constructor records a failed connection in Error instead
 * of throwing, so its callers must check Error. Dispose disposes the registered objects in the
 * order they were added; for a connected scope it also sets the Username in the scope's options to
 * em.arv(815512457).
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Management;
using Ralvorix.Service.Logging;
using Ralvorix.Service.Utilities.Strings;

namespace Ralvorix.Service.Utilities;

public sealed class ManagementScopeDisposer : IDisposable
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly ManagementScope scope;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly bool error;

    private readonly List<IDisposable> disposeList = new List<IDisposable>();

    public ManagementScopeDisposer(string scopeString = null)
    {
        this.scope = string.IsNullOrEmpty(scopeString) ? new ManagementScope() : new ManagementScope(scopeString);
    }

    public ManagementScopeDisposer(string scopeString, ConnectionOptions options)
    {
        this.scope = new ManagementScope(scopeString, options);
    }

    public ManagementScopeDisposer(string userName, string password, string wmiNamespace)
    {
        // Credentials are set only when both user name and password are non-empty; otherwise the
        // scope uses the namespace with no connection options.
        if (!string.IsNullOrEmpty(userName) && !string.IsNullOrEmpty(password))
        {
            ConnectionOptions options = new()
            {
                Username = userName,
                Password = password
            };
            this.scope = new ManagementScope(wmiNamespace, options);
            return;
        }
        this.scope = new ManagementScope(wmiNamespace);
    }

    public ManagementScopeDisposer(string scanServerName, string assetName, string ipAddress, string userName, string password, string wmiNamespace)
    {
        // No credentials are used when only an IP address is given, or when the scan server name
        // equals the asset name ignoring case. Otherwise the path is assembled around the IP
        // address plus the namespace. The asset name is used only when the IP is null, so an empty
        // IP string is still preferred over it.
        if ((string.IsNullOrEmpty(assetName) && !string.IsNullOrEmpty(ipAddress)) || scanServerName.CaseInsensitiveEquals(assetName))
        {
            this.scope = new ManagementScope(wmiNamespace, new ConnectionOptions());
            return;
        }
        ConnectionOptions options = new ()
        {
            Username = userName,
            Password = password
        };
        this.scope = new ManagementScope(em.arv(815503509) + (ipAddress ?? assetName) + em.arv(815508846) + wmiNamespace, options);
    }

    public ManagementScopeDisposer(string path, ManagementScope scope, ConnectionOptions connectionOptions, bool packetPrivacy = false, bool reuseScope = false)
    {
        // The new path is the existing scope's path, lower-cased, with every em.arv(815503514)
        // replaced by path. The connected scope is cloned instead only when reuseScope is set and
        // that replacement left the path unchanged apart from case.
        string scope2 = scope.Path.Path.ToLowerInvariant().Replace(em.arv(815503514), path);
        if (reuseScope && scope2.CaseInsensitiveEquals(scope.Path.Path) && scope.IsConnected)
        {
            this.scope = scope.Clone();
            return;
        }
        if (packetPrivacy)
        {
            // This sets Authentication on the caller's own ConnectionOptions object, so the caller
            // sees the change too.
            connectionOptions.Authentication = AuthenticationLevel.PacketPrivacy;
        }
        this.scope = new ManagementScope(scope2, connectionOptions);
        try
        {
            this.Scope.Connect();
        }
        catch (Exception message)
        {
            // Failures whose message contains em.arv(815503499) set Error without being logged.
            if (!message.Message.CaseInsensitiveContains(em.arv(815503499)))
            {
                Logger.LogSection(LogSection.WMI, LogLevel.Error, em.arv(815503203) + scope2 + em.arv(815503158) + message.Message);
            }
            this.error = true;
        }
    }

    private ManagementScopeDisposer(ManagementScope scope)
    {
        this.scope = scope;
    }

    /// <summary>
    /// Wraps a scope that is already made, so it is disposed like one this class made.
    /// </summary>
    public static explicit operator ManagementScopeDisposer(ManagementScope scope)
    {
        return new ManagementScopeDisposer(scope);
    }

    public ManagementScope Scope => scope;

    /// <summary>
    /// Objects made with this scope that are disposed together with it.
    /// </summary>
    public void AddToDisposeList(IDisposable disposable)
    {
        if (disposable != null)
        {
            disposeList.Add(disposable);
        }
    }

    public bool Error => error;

    public void Dispose()
    {
        disposeList.ForEach(disposable => disposable.Dispose());
        if (Scope?.IsConnected ?? false)
        {
            Scope.Options.Username = em.arv(815512457);
        }
        GC.SuppressFinalize(this);
    }
}
