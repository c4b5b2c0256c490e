/*
 * Exception carrying an integer status code; the base message stays default.
 */
using System;

namespace Device.Xsi.Client.Cti.Exceptions
{
	public class BadStatusCodeException : Exception
	{
		public BadStatusCodeException(int sc) 
		{
			StatusCode = sc;
		}
		public int StatusCode { get; set;  }
	}
}
