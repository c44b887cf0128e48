/*
 * Stores a device fingerprint's raw bytes with a hash and update and sync times, and its defaults
 * keep the hash and byte array from starting null.
 */
using System;

namespace Ralvorix.Service.Domain.IT.Device;

public class DeviceFingerprint
{
    public Guid Id { get; set; }
    public string Hash { get; set; } = string.Empty;
    public DateTimeOffset LastUpdated { get; set; } = DateTimeOffset.MinValue;
    public DateTimeOffset LastSynced { get; set; } = DateTimeOffset.MinValue;
    public byte[] FingerprintBytes { get; set; } = Array.Empty<byte>();
}
