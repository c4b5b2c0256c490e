/*
 * Builds outgoing numbers for a call center from DNIS records, and only records that carry a phone
 * number produce an instance.
 */
using Device.Xsi.Client;
using UC.Common.Device;



namespace Device.Xsi
{
	public class XsiOutgoingNumber: OutgoingNumber
	{
		private readonly ACDDNISInfo dto;


		public ACDDNISInfo Dto
		{
			get
			{
				return this.dto;
			}
		}


		/// <summary>
		/// The id joins the call center id, the separator from dg.gd.v() and the cleaned name, so
		/// the id and the display name share the same cleaned name.
		/// </summary>
		public static string CreateId(string callCenterId, string name)
		{
			return callCenterId + dg.gd.v() + FixName(name);
		}


		public static string FixName(string name)
		{
			return name.Replace(dg.gd.W(), string.Empty);
		}


		public static bool TryParse(XsiCallCenter callCenter, string name, ACDDNISInfo dto, out XsiOutgoingNumber res)
		{
			string phoneNumber= dto.phoneNumber;
			res= null;
			// With no phone number, res stays null and the call returns false.
			if (phoneNumber== null) return false;
			res= new XsiOutgoingNumber(callCenter, name, dto);
			return true;
		}


		private XsiOutgoingNumber(XsiCallCenter callCenter, string name, ACDDNISInfo dto): base(callCenter, CreateId(callCenter.Id, name), FixName(name), dto.phoneNumber)
		{
			this.dto= dto;
		}
	}
}
