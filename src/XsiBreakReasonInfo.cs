using UC.Common.Device;

namespace Device.Xsi
{
    /// <summary>
    /// Builds a break reason from an XSI unavailable-code DTO's code and description, and keeps the
    /// DTO itself.
    /// </summary>
    public class XsiBreakReasonInfo : BreakReasonInfo
    {
        private readonly Client.ACDAgentUnavailableCodeDetail _dto;

        public XsiBreakReasonInfo(Client.ACDAgentUnavailableCodeDetail dto) : base(dto.code, dto.description)
        {
            _dto = dto;
        }

        public Client.ACDAgentUnavailableCodeDetail Dto { get { return _dto; } }
    }
}
