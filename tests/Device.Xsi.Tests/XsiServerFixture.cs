using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Device.Xsi.Tests
{
    /// <summary>
    /// Runs the stand-in XSI server (stubs/XsiServer) on a free loopback port with a copy of its
    /// data file, which <see cref="Edit"/> may change before the server starts.
    /// </summary>
    public class XsiServerFixture : IDisposable
    {
        readonly StandInProcess _server;
        readonly string _dataFile;

        public XsiServerFixture()
        {
            var data = XDocument.Load(Path.Combine(StandInProcess.Root, "stubs", "XsiServer", "users.xml"));
            Edit(data);
            _dataFile = Path.Combine(Path.GetTempPath(), "xsi-" + Guid.NewGuid().ToString("N") + ".xml");
            data.Save(_dataFile);
            _server = new StandInProcess("XsiServer", port => $"--urls http://localhost:{port} --data \"{_dataFile}\" {Arguments}", "Now listening");
        }

        /// <summary>The server URL a host gives the plug-in.</summary>
        public string Url => $"http://localhost:{_server.Port}/com.broadsoft.xsi-actions";

        /// <summary>Whether the server logs a line containing <paramref name="text"/>, such as a request with its query, within 30 s.</summary>
        public bool Printed(string text) => _server.Printed(text);

        /// <summary>More options for the server's command line.</summary>
        protected virtual string Arguments => string.Empty;

        /// <summary>Changes the data the server loads; the base class leaves it as shipped.</summary>
        protected virtual void Edit(XDocument data)
        {
        }

        protected static XElement User(XDocument data, string id) => data.Root.Elements("user").Single(u => (string)u.Attribute("id") == id);

        public void Dispose()
        {
            _server.Dispose();
            File.Delete(_dataFile);
        }
    }
}
