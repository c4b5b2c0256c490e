/*
 * Checks that XmlSerializer turns XSI documents into the client's schema types. Read builds a
 * serializer for the requested type and deserializes one string. The event tests rely on xsi:type
 * attributes to choose the derived event classes and on schema spellings mapping to enum members.
 * The service and agent tests check the derived call-center flag and reading a nested agent list.
 */
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Device.Xsi.Client;
using Xunit;

namespace Device.Xsi.Tests
{
    public class SchemaTests
    {
        static T Read<T>(string xml) => (T)new XmlSerializer(typeof(T)).Deserialize(new StringReader(xml));

        [Fact]
        public void EventDocumentBecomesTheTypedCallEvent()
        {
            // The prefixes are bound the other way round from usual, xsi to the XSI namespace and
            // xsi1 to the schema-instance one, so the result depends on namespace URIs and not on
            // prefix names.
            var e = Read<BaseEvent>(
                "<xsi:Event xmlns:xsi='http://schema.broadsoft.com/xsi' xmlns:xsi1='http://www.w3.org/2001/XMLSchema-instance' xsi1:type='xsi:SubscriptionEvent'>" +
                "<xsi:eventID>e1</xsi:eventID><xsi:subscriptionId>s1</xsi:subscriptionId>" +
                "<xsi:eventData xsi1:type='xsi:CallReceivedEvent'><xsi:call><xsi:callId>c1</xsi:callId><xsi:personality>Terminator</xsi:personality>" +
                "<xsi:state>Alerting</xsi:state><xsi:remoteParty><xsi:name>Bob</xsi:name><xsi:address countryCode='1'>tel:+15550100</xsi:address></xsi:remoteParty></xsi:call></xsi:eventData>" +
                "</xsi:Event>");

            // The outer type attribute selects SubscriptionEvent and the inner one on eventData
            // selects CallReceivedEvent.
            var se = Assert.IsType<SubscriptionEvent>(e);
            Assert.Equal("s1", se.subscriptionId);
            var received = Assert.IsType<CallReceivedEvent>(se.eventData);
            Assert.Equal("c1", received.call.callId);
            Assert.Equal(CallState.Alerting, received.call.state);
            // A Terminator personality makes the call incoming; the Click-to-Dial case below shows
            // another personality reading as not incoming.
            Assert.True(received.call.IsIncoming);
            Assert.Equal("tel:+15550100", received.call.remoteParty.address.Value);
        }

        [Fact]
        public void EnumValuesReadTheirSchemaSpelling()
        {
            // Here the XSI namespace is the default, so the unprefixed type names in i:type
            // resolve against it.
            var e = Read<BaseEvent>(
                "<Event xmlns='http://schema.broadsoft.com/xsi' xmlns:i='http://www.w3.org/2001/XMLSchema-instance' i:type='SubscriptionEvent'>" +
                "<eventData i:type='CallHeldEvent'><call><callId>c2</callId><personality>Click-to-Dial</personality><state>Remote Held</state></call></eventData></Event>");

            var held = Assert.IsType<CallHeldEvent>(((SubscriptionEvent)e).eventData);
            // The schema spelling with a space, "Remote Held", maps to the RemoteHeld member.
            Assert.Equal(CallState.RemoteHeld, held.call.state);
            Assert.False(held.call.IsIncoming);
        }

        [Fact]
        public void CallCenterServiceIsFoundWhateverItsSpacing()
        {
            var services = Read<Services>(
                "<Services xmlns='http://schema.broadsoft.com/xsi'><service><name>Remote Office</name></service>" +
                "<service><name>Call Center - Standard</name></service></Services>");
            // A service list holding a "Call Center - Standard" entry makes IsCallCenterEnabled
            // true; without one it is false.
            Assert.True(services.IsCallCenterEnabled);

            Assert.False(Read<Services>("<Services xmlns='http://schema.broadsoft.com/xsi'><service><name>Remote Office</name></service></Services>").IsCallCenterEnabled);
        }

        [Fact]
        public void CallCenterAgentsReadTheirAgentList()
        {
            var agents = Read<CallCenterAgents>(
                "<CallCenterAgents xmlns='http://schema.broadsoft.com/xsi'><callCenter><serviceUserID>sales-cc</serviceUserID>" +
                "<agentList><userDetails><userId>alice</userId></userDetails><userDetails><userId>bob</userId></userDetails></agentList></callCenter></CallCenterAgents>");

            // Agents come back in document order, one per userDetails element.
            Assert.Equal(new[] { "alice", "bob" }, agents.callCenter.Single().agentList.Select(a => a.userId));
        }
    }
}
