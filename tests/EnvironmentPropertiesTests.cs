/*
 * Tests EnvironmentProperties against a local HTTP address. One test serves a single status JSON
 * reply and checks the fields taken from it alongside process-derived values. The other test uses
 * a port nobody listens on, so the status call fails. It checks that preset values survive and
 * that a missing country is left out of the tracking-server export.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using MixpanelAdvanced.PropertyGroups;
using MixpanelAdvanced.TrackingFramework.PropertyGroups;
using Xunit;

namespace MixpanelAdvanced.Tests
{
    /// <summary>
    /// EnvironmentProperties.ApiServer is static, so all environment tests stay in this class.
    /// </summary>
    public class EnvironmentPropertiesTests
    {
        /// <summary>
        /// Port 0 makes the system pick a free port, which is read and released. Another process
        /// could still take the port before the test binds it.
        /// </summary>
        private static string FreeAddress()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return $"http://127.0.0.1:{port}/";
        }

        [Fact]
        public async Task UpdatesFromProcessAndStatusCall()
        {
            string address = FreeAddress();
            var server = new HttpListener();
            server.Prefixes.Add(address);
            server.Start();
            // Answers exactly one request on a background thread, so the update is expected to
            // make a single call.
            _ = Task.Run(() =>
            {
                HttpListenerContext context = server.GetContext();
                byte[] body = Encoding.UTF8.GetBytes(
                    "{\"phpapi\": \"2.4.1\", \"location\": {\"countrycode\": \"DE\", \"city\": \"Paris\", \"region\": \"\"}}");
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }, TestContext.Current.CancellationToken);

            var environment = new EnvironmentProperties(address);
            Assert.True(await environment.UpdateGroup(true));
            server.Close();

            Assert.Equal("2.4.1", environment.ApiVersion);
            Assert.Equal("DE", environment.CountryCode);
            Assert.Equal("Paris", environment.City);
            Assert.Equal("UNKNOWN", environment.Region);
            Assert.Equal(Assembly.GetEntryAssembly().GetName().Version.ToString(), environment.AppVersion);
            Assert.Equal("Windows", environment.Os);
        }

        [Fact]
        public async Task KeepsApiVersionAndLocationWhenStatusCallFails()
        {
            // Nothing listens on this port, yet UpdateGroup is still expected to report success.
            var environment = new EnvironmentProperties(FreeAddress()) { ApiVersion = "2.3.0" };
            Assert.True(await environment.UpdateGroup(true));

            Assert.Equal("2.3.0", environment.ApiVersion);
            Assert.Null(environment.CountryCode);
            Assert.Equal("Windows", environment.Os);
            var properties = await environment.GetPropertyDictionary(PropertyNamingType.TrackingServer);
            Assert.False(properties.ContainsKey("country"));
            // The "ui" key is present with a null value, so that property is sent even when null,
            // unlike "country".
            Assert.Null(properties["ui"]);
        }
    }
}
