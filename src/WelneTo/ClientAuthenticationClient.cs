using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Threading.Tasks;
using System.Xml;
namespace WelneTo
{
	[DebuggerStepThrough]
	[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
	[DataContract(Name = "SubscriberInformation", Namespace = "http://schemas.datacontract.org/2004/07/")]
	public class SubscriberInformation
	{
		[DataMember]
		public string licenseType
		{
			get;
			set;
		}

		[DataMember]
		public string sipPassword
		{
			get;
			set;
		}

		[DataMember]
		public string subscriberId
		{
			get;
			set;
		}
	}
	[DebuggerStepThrough]
	[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
	public class ClientAuthenticationClient : ClientBase<IClientAuthentication>, IClientAuthentication
	{
		public enum EndpointConfiguration
		{
			BasicHttpBinding_IClientAuthentication
		}
		public ClientAuthenticationClient() : base(ClientAuthenticationClient.GetDefaultBinding(), GetDefaultEndpointAddress())
		{
			base.Endpoint.Name = EndpointConfiguration.BasicHttpBinding_IClientAuthentication.ToString();
		}

		public ClientAuthenticationClient(EndpointConfiguration endpointConfiguration) : base(ClientAuthenticationClient.GetBindingForEndpoint(endpointConfiguration), GetEndpointAddress(endpointConfiguration))
		{
			base.Endpoint.Name = endpointConfiguration.ToString();
		}

		public ClientAuthenticationClient(EndpointConfiguration endpointConfiguration, EndpointAddress remoteAddress) : base(ClientAuthenticationClient.GetBindingForEndpoint(endpointConfiguration), remoteAddress)
		{
			base.Endpoint.Name = endpointConfiguration.ToString();
		}

		public ClientAuthenticationClient(EndpointConfiguration endpointConfiguration, string remoteAddress) : base(ClientAuthenticationClient.GetBindingForEndpoint(endpointConfiguration), new EndpointAddress(remoteAddress))
		{
			base.Endpoint.Name = endpointConfiguration.ToString();
		}

		public ClientAuthenticationClient(Binding binding, EndpointAddress remoteAddress) : base(binding, remoteAddress)
		{
		}

		public Task<SubscriberInformation> processRequestAsync(string subPhoneNumber, string password)
		{
			return base.Channel.processRequestAsync(subPhoneNumber, password);
		}

		public virtual Task OpenAsync()
		{
			return Task.Factory.FromAsync(((ICommunicationObject)this).BeginOpen(null, null), new Action<IAsyncResult>(((ICommunicationObject)this).EndOpen));
		}

		public virtual Task CloseAsync()
		{
			return Task.Factory.FromAsync(((ICommunicationObject)this).BeginClose(null, null), new Action<IAsyncResult>(((ICommunicationObject)this).EndClose));
		}

		private static Binding GetBindingForEndpoint(EndpointConfiguration endpointConfiguration)
		{
			if (endpointConfiguration == EndpointConfiguration.BasicHttpBinding_IClientAuthentication)
			{
				BasicHttpBinding basicHttpBinding = new BasicHttpBinding();
				basicHttpBinding.MaxBufferSize = 2147483647;
				basicHttpBinding.ReaderQuotas = XmlDictionaryReaderQuotas.Max;
				basicHttpBinding.MaxReceivedMessageSize = 2147483647L;
				basicHttpBinding.AllowCookies = true;
				return basicHttpBinding;
			}

			throw new InvalidOperationException(string.Format(dg.gd.CF(), endpointConfiguration));
		}

		private static EndpointAddress GetEndpointAddress(EndpointConfiguration endpointConfiguration)
		{
			if (endpointConfiguration == EndpointConfiguration.BasicHttpBinding_IClientAuthentication)
			{
				return new EndpointAddress(dg.gd.Cf());
			}

			throw new InvalidOperationException(string.Format(dg.gd.CF(), endpointConfiguration));
		}

		private static Binding GetDefaultBinding()
		{
			return ClientAuthenticationClient.GetBindingForEndpoint(EndpointConfiguration.BasicHttpBinding_IClientAuthentication);
		}

		private static EndpointAddress GetDefaultEndpointAddress()
		{
			return GetEndpointAddress(EndpointConfiguration.BasicHttpBinding_IClientAuthentication);
		}
	}
}
