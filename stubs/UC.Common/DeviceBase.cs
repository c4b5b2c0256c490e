// Stand-in for the host application's SDK (UC.Common.Device): the device base and its
// keep-alive loop; not the host's own code.
using System;
using System.Threading;
using System.Threading.Tasks;
using UC.Common.Contacts;
using UC.Common.Core;
using UC.Common.Device.Features;
using UC.Common.Localization;
using UC.Common.Logging;

namespace UC.Common.Device
{
    /// <summary>What the host hands a device when it loads it.</summary>
    public class DeviceLoadInfo
    {
        public string Host { get; set; }

        public string Username { get; set; }

        public string Password { get; set; }

        public AccessToken AccessToken { get; set; }

        public string Domain { get; set; }

        public string OwnerName { get; set; }

        public string InternalTel { get; set; }

        public string ExternalTel { get; set; }

        public string Email { get; set; }

        public string Department { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class DeviceDescriptionAttribute : Attribute
    {
        public DeviceDescriptionAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public DeviceType DeviceType { get; set; }

        public string Author { get; set; }
    }

    /// <summary>Thrown by a keep-alive pass to end the device's keep-alive loop for good.</summary>
    public class TerminateKeepAliveException : Exception
    {
        public TerminateKeepAliveException(string message) : base(message)
        {
        }

        public TerminateKeepAliveException(string message, Exception inner) : base(message, inner)
        {
        }
    }

    /// <summary>
    /// A device the host loads: <see cref="Load"/> runs <see cref="InnerLoad"/>, then the
    /// keep-alive loop calls <see cref="KeepAliveProc"/> again and again, waiting the delays the
    /// pass leaves in its <see cref="KeepAliveState"/>, until a pass throws
    /// <see cref="TerminateKeepAliveException"/> or the device is unloaded.
    /// </summary>
    public abstract class DeviceBase
    {
        public class KeepAliveState
        {
            public KeepAliveState(object initialState, CancellationToken cancellationToken)
            {
                InitialState = initialState;
                CancellationToken = cancellationToken;
            }

            public object InitialState { get; }

            public int NextIterationDelay { get; set; }

            public int NextIterationDelayOnException { get; set; }

            public CancellationToken CancellationToken { get; }
        }

        readonly SemaphoreSlim _wakeUp = new SemaphoreSlim(0);
        CancellationTokenSource _loopCancellation;
        Task _loop;

        protected DeviceBase(DeviceType type)
        {
            DeviceType = type;
        }

        public DeviceType DeviceType { get; }

        public bool IsReady { get; protected set; }

        public Contact OwnerContactInt { get; protected set; }

        public Contact OwnerContactExt { get; protected set; }

        /// <summary>The calls of the device: the hub of its telephony feature.</summary>
        public CallHub CallHub => this.TelephonyFeature()?.CallHub;

        public Area Area { get; } = new Area();

        public string DeviceDisconnectionReason => "The server refused the device";

        /// <summary>Why the keep-alive loop ended for good; null while it runs.</summary>
        public string TerminationReason { get; private set; }

        public virtual IFeature GetFeature(FeatureType type) => null;

        public Contact CreateContact(ContactInfo info) => new Contact(info);

        protected abstract Task<object> InnerLoad(DeviceLoadInfo info);

        protected abstract Task InnerUnload(bool reset);

        protected abstract Task KeepAliveProc(KeepAliveState state);

        protected void ReadyState(bool ready, HookState hookState = HookState.Registered)
        {
            IsReady = ready;
            var telephony = this.TelephonyFeature();
            if (telephony != null)
            {
                telephony.HookState = hookState;
            }
        }

        /// <summary>Makes the loop run its next pass now instead of after the current delay.</summary>
        protected void ForceKeepAlive() => _wakeUp.Release();

        public async Task Load(DeviceLoadInfo info)
        {
            var initialState = await InnerLoad(info);
            TerminationReason = null;
            _loopCancellation = new CancellationTokenSource();
            var state = new KeepAliveState(initialState, _loopCancellation.Token);
            _loop = Task.Run(() => KeepAliveLoop(state));
        }

        public async Task Unload(bool reset = false)
        {
            _loopCancellation?.Cancel();
            if (_loop != null)
            {
                await _loop;
            }
            await InnerUnload(reset);
        }

        async Task KeepAliveLoop(KeepAliveState state)
        {
            var token = state.CancellationToken;
            while (!token.IsCancellationRequested)
            {
                int delay;
                try
                {
                    await KeepAliveProc(state);
                    delay = state.NextIterationDelay;
                }
                catch (TerminateKeepAliveException e)
                {
                    TerminationReason = e.Message;
                    return;
                }
                catch (Exception e)
                {
                    Logger.Exception(e, DeviceType.ToString());
                    delay = state.NextIterationDelayOnException;
                }
                try
                {
                    await _wakeUp.WaitAsync(Math.Max(delay, 0), token);
                }
                catch (OperationCanceledException)
                {
                    return;
                }
            }
        }
    }
}
