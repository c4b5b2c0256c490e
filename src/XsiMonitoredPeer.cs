/*
 * Keeps a monitored peer's Info bundle and its CallHub's hook state in step both ways. Hook-state
 * changes raised by the hub are written into Info along with the hub's other party and direction.
 * Info updates that touch the key from dg.gd.U() are pushed back into the hub.
 */
using System;
using System.Collections.Generic;
using UC.Common;
using UC.Common.Device;
using UC.Common.EventArgs;
using UC.Common.Device.Features;
using UC.Common.Misc;



namespace Device.Xsi
{
	public sealed class XsiMonitoredPeer: MonitoredPeer
	{
		private readonly CallHub callHub;


		public XsiMonitoredPeer(ITelephonyFeature parent, Peer peer): base(peer)
		{
			this.callHub= new CallHub(parent, peer.Id);
			this.CallHub.HookStateChanged+= this.OnHookStateChanged;
			Info.Updated+= this.OnInfoUpdated;
		}


		private void OnHookStateChanged(object sender, HookStateChangedEventArgs e)
		{
			Info.UpdateFrom(new Dictionary<string, object>
			{
				{dg.gd.U(), e.NewState},
				{dg.gd.u(), this.CallHub.OtherParty},
				{dg.gd.V(), this.CallHub.DirectionState}
			});
		}


		public CallHub CallHub
		{
			get
			{
				return this.callHub;
			}
		}


		private void OnInfoUpdated(object sender, UpdatedEventArgs e)
		{
			Bundle bundle=(Bundle)sender;
			HookState state;

			// A stored value that can't be read as a HookState falls back to Idle.
			if (e.UpdateResult.Contains(dg.gd.U())) this.CallHub.HookState= bundle.GetAs(dg.gd.U(), out state)? state: HookState.Idle;
		}


		public override void MakeInvalid(string message= null)
		{
			base.MakeInvalid(message);
			Info.UpdateFrom(new Dictionary<string, object> {{dg.gd.U(), HookState.Invalid}});
		}


		public override void Detach()
		{
			base.Detach();
			// An invalid peer keeps the Invalid state that MakeInvalid wrote, rather than being
			// reset to Idle.
			if (this.IsInvalid) return;
			Info.UpdateFrom(new Dictionary<string, object> {{dg.gd.U(), HookState.Idle}});
		}
	}
}
