/*
 * Adapts a common Call to XSI data. Each update copies the provider's call id and external
 * tracking id into custom data and records whether answering is allowed. Actions then trims the
 * base actions in a fixed order.
 */
using System.Collections.Generic;
using System.Linq;

using UC.Common;
using UC.Common.Branding;
using UC.Common.Device;
using UC.Common.Device.Features;
using UC.Common.Misc;

using static UC.Common.Device.Contracts.ContractStrings.PlayerDataKeys.Exchange;

namespace Device.Xsi
{
    internal class XsiCall : Call
    {
        bool _allowAnswer = true;

        protected internal XsiCall(ITelephonyFeature feature, CallUpdateInfo info, bool xsiIsState9Expected) : base(feature, info)
        {
            _xsiIsState9Expected = xsiIsState9Expected;
        }

        public override bool AnswerRequiresPrimary => false;

        public override UpdateResult Update(CallUpdateInfo info)
        {
            if (info.Data is Client.Call call)
            {
                // Answer stays allowed only while the XSI call carries a non-null allowAnswer
                // entry.
                _allowAnswer = call.allowAnswer != null;

                info.CustomDataAddOrUpdate = new Dictionary<string, string>
                {
                    { ProviderCallIdKey, call.callId },
                    { ProviderExternalTrackingKey, call.extTrackingId }
                };
            }

            return base.Update(info);
        }

        public override CallAction Actions
        {
            get
            {
                // Each check below only narrows or extends this set, and later checks see the
                // result of earlier ones.
                var actions = base.Actions;

                if (!_allowAnswer)
                {
                    actions &= ~CallAction.Answer;
                }

                // Call.AllowedActions.allowRemoteDeviceConsult refers to remote device we don't controll, therefore
                // we limit actions only if we don't allow remote device controll (which is enabled when user is paired with desk phone via cti)
                if (!Branding.Xsi.AllowRemoteDeviceConsult.Value)
                {
                    // The match is case-sensitive, so only an AOR containing lowercase "yealink"
                    // loses Consult.
                    if (Aors.Any(c => c.Contains("yealink")))
                    {
                        actions &= ~CallAction.Consult;
                    }
                }

                // XSI don't provide possibility to park
                if (!_xsiIsState9Expected)
                {
                    // Park stays available only when state 9 is expected.
                    actions &= ~CallAction.Park;
                }

                // Because Consult may already have been removed above, AnswerGlobal is added only
                // when Consult survives those checks.
                if (actions.HasFlag(CallAction.Consult))
                {
                    actions |= CallAction.AnswerGlobal;
                }

                // This runs last, so a diverted call loses AnswerGlobal even if the step above
                // added it.
                if (CallState == CallState.Diverted)
                {
                    actions &= ~CallAction.AnswerGlobal;
                }

                return actions;
            }
        }

        private readonly bool _xsiIsState9Expected;
    }
}
