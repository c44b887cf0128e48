/*
 * Stores a proxy host, port and optional credentials and turns them into a WebProxy; equality and
 * the hash code cover all three values.
 */
using System;
using System.Collections.Generic;
using System.Net;
using Ralvorix.Service.Utilities.URI;

namespace Ralvorix.Service.Utilities.HttpClient;

public class ClientProxySettings(string url, int port, ICredentials? credential = null) {
    public string Url { get; set; } = url;
    public int Port { get; set; } = port;
    public ICredentials? Credential { get; set; } = credential;

    public WebProxy GenerateWebProxy() {
        var proxy = new WebProxy();
        // The address is the helper-normalized Url followed by ":" and the port, so Port 8080
        // appends ":8080".
        proxy.Address = new Uri($"{UriHelper.SetValidProtocolToUrl(Url, true)}:{Port}");
        proxy.Credentials = Credential;

        return proxy;
    }

    public override bool Equals(object? obj) {
        // Url is compared case-sensitively, and Credential is compared with its own Equals, which
        // is reference equality unless its type overrides it.
        return obj is ClientProxySettings other &&
               Url == other.Url &&
               Port == other.Port &&
               EqualityComparer<ICredentials?>.Default.Equals(Credential, other.Credential);
    }

    public override int GetHashCode() {
        return HashCode.Combine(Url, Port, Credential);
    }
}
