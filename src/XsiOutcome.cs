/*
 * Wraps a call-center disposition code record as an Outcome, passing its code and description to
 * the base and keeping the record available through Dto.
 */
using Device.Xsi.Client;
using UC.Common.Device;



namespace Device.Xsi
{
	public class XsiOutcome: Outcome
	{
		private readonly ACDCallDispositionCodeDetail dto;


		public ACDCallDispositionCodeDetail Dto
		{
			get
			{
				return this.dto;
			}
		}


		public XsiOutcome(XsiCallCenter xsiCallCenter, ACDCallDispositionCodeDetail dto): base(xsiCallCenter, dto.code, dto.description)
		{
			this.dto= dto;
		}
	}
}
