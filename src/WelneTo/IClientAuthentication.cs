using System.ServiceModel;
using System.Threading.Tasks;

namespace WelneTo
{
	/// <summary>
	/// The SOAP service that gives a subscriber's SIP credentials. Its one operation is named as
	/// ClientAuthenticationClient calls it; the contract namespace and actions are the defaults.
	/// </summary>
	[ServiceContract]
	public interface IClientAuthentication
	{
		[OperationContract]
		Task<SubscriberInformation> processRequestAsync(string subPhoneNumber, string password);
	}
}
