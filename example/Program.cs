// Plays the host application's part: creates the XSI provider for the user on the command line
// and prints what it reads from the server, then loads the user's XSI device, waits until it has
// signed in, and unloads it again.
// Usage: dotnet run --project example -- http://localhost:5080/com.broadsoft.xsi-actions alice alice-pass-1
using System;
using System.Threading.Tasks;
using Device.Xsi;
using UC.Common.Core;
using UC.Common.Device;
using UC.Common.Device.Features;

static class Program
{
    static async Task<int> Main(string[] args)
    {
        if (args.Length != 3)
        {
            Console.Error.WriteLine("usage: Example <server url> <user> <password>");
            return 2;
        }

        var credentials = new LoginCredentials { Server = args[0], Username = args[1], Password = args[2] };
        var provider = new HttpXsiProvider();

        var profile = await provider.GetUserProfile(credentials);
        Console.WriteLine($"Profile: {profile.Name}, {profile.Department}, {profile.Email}, user id {profile.UserId}, " +
                          $"internal {profile.InternalTel}, external {profile.ExternalTel}, password expires {profile.PasswordExpiresUtc:u}");

        foreach (var policy in await provider.GetPolicies(credentials, null))
        {
            Console.WriteLine($"Policy: {policy.PolicyFeature} {(policy.IsActive ? "active" : "inactive")} ({policy.Id})");
        }

        foreach (var deviceProfile in await provider.GetDeviceProfiles(credentials))
        {
            Console.WriteLine($"Device profile: {deviceProfile.Id} {deviceProfile.DeviceClass} {deviceProfile.DeviceType} server {deviceProfile.Server} platform {deviceProfile.PlatformVersion}");
            foreach (var endpoint in deviceProfile.DialingEndpoints ?? Array.Empty<UC.Common.Device.DialingEndpointInfo>())
            {
                Console.WriteLine($"  Dialing endpoint {endpoint.Ordinal}: {endpoint.Name} ({endpoint.Id})");
            }
        }

        var device = new HttpXsiDevice();
        await device.Load(new DeviceLoadInfo { Host = args[0], Username = args[1], Password = args[2] });
        for (var i = 0; i < 100 && !device.IsReady && device.TerminationReason == null; i++)
        {
            await Task.Delay(100);
        }
        Console.WriteLine($"Device signed in: ready {device.IsReady}, hook state {device.TelephonyFeature().HookState}");

        await device.Unload();
        Console.WriteLine($"Device signed out: ready {device.IsReady}, hook state {device.TelephonyFeature().HookState}");
        return 0;
    }
}
