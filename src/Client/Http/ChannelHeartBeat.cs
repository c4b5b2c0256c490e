/*
 * Maps the XSI ChannelHeartBeat element for XmlSerializer, holding only a string bound to an
 * attribute named xmlns.
 */
using System.Xml.Serialization;

namespace Device.Xsi.Client.Http
{
    [XmlRootAttribute(ElementName = "ChannelHeartBeat", Namespace = "http://schema.broadsoft.com/xsi")]
    public class ChannelHeartBeat
    {
        private string xmlns;

        /// <summary>
        /// XmlSerializer needs this public parameterless constructor to create instances.
        /// </summary>
        public ChannelHeartBeat()
        {
        }

        [XmlAttributeAttribute(AttributeName = "xmlns")]
        public string Xmlns
        {
            get
            {
                return this.xmlns;
            }
            set
            {
                this.xmlns = value;
            }
        }
    }
}
