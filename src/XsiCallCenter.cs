/*
 * Holds one XSI call center along with its raw details, disposition codes and DNIS DTOs. It also
 * keeps its supervisors. At construction, disposition codes become Outcomes and DNIS entries
 * become OutgoingNumbers, each converted with this center as owner.
 */
using System;
using System.Collections.Generic;

using Device.Xsi.Client;

using UC.Common;
using UC.Common.Device;
using UC.Common.Device.Features;
using UC.Common.Misc;
using CallCenter = UC.Common.Device.CallCenter;

namespace Device.Xsi
{
    public class XsiCallCenter : CallCenter
    {
        const string BasicPack = "Basic";
        const string PremiumPack = "Premium";

        /// <summary>
        /// Raw disposition codes, exposed unchanged through DispostionCodesDto.
        /// </summary>
        private readonly ACDCallDispostionCodes _dto;
        private readonly ACDDNIS _dnisDto;
        private readonly CallCenterDetails _ccDto;

        /// <summary>
        /// The call center with its disposition codes as outcomes and its DNIS as outgoing numbers.
        /// </summary>
        public XsiCallCenter(IAgentFeature owner, string id, string name, CallCenterDetails dto, UserDetailInfo[] supervisors, ACDCallDispostionCodes codes, ACDDNIS dnis)
            : base(owner, id, name)
        {
            _ccDto = dto;
            _dto = codes;
            _dnisDto = dnis;
            Supervisors = supervisors;
            // A null codes or dnis argument yields an empty array, so Outcomes and OutgoingNumbers
            // are never null.
            Outcomes = codes?.ToOutcomes(this) ?? new Outcome[0];
            OutgoingNumbers = dnis?.ToDnisInfos(this) ?? new OutgoingNumber[0];
        }

        public UserDetailInfo[] Supervisors { get; }

        public ACDCallDispostionCodes DispostionCodesDto
        {
            get
            {
                return _dto;
            }
        }

        public ACDDNIS DnisDto
        {
            get
            {
                return _dnisDto;
            }
        }

        public CallCenterDetails CallCenterDetailsDto
        {
            get
            {
                return _ccDto;
            }
        }

        /// <summary>
        /// The set compares without regard to case, so "customer left" counts as the same entry as
        /// "Customer Left".
        /// </summary>
        private static readonly HashSet<string> _basicCodes = new HashSet<string>(new [] { "Customer Left", "Account Closed", "Refused to Deal" }, StringComparer.OrdinalIgnoreCase);
    }
}
