using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using LibInterface;
using Xunit;

namespace AddInKit.Tests
{
    public class LibInterfaceTests
    {
        [Fact]
        public void GetUrlNamesTheTcpSessionOnThePort()
        {
            Assert.Equal("tcp://localhost:8003/SollaVexSession", Server.GetUrl(8003));
        }

        [Theory]
        [InlineData("1.2.3.4", "2.0.0.0", true)]
        [InlineData("1.2.3.4", "1.2.2.9", false)]
        [InlineData("1.2.3.4", "1.2.3.4", true)]
        [InlineData("1.2.3.4", "1.2.3.3", false)]
        public void CorrectLibInterfaceVersionsAcceptsASessionNotOlderThanTheApplication(string app, string session, bool correct)
        {
            Assert.Equal(correct, Server.CorrectLibInterfaceVersions(app, session));
        }

        [Fact]
        public void SollaVexExceptionKeepsItsMessageThroughSerialization()
        {
            var stream = new MemoryStream();
            // The round trip through BinaryFormatter is the serialization an exception goes
            // through when it crosses the remoting channel, which the last test relies on.
            new BinaryFormatter().Serialize(stream, new SollaVexException("Unknown set: Specimen9"));
            stream.Position = 0;

            var received = (SollaVexException)new BinaryFormatter().Deserialize(stream);

            Assert.Equal("Unknown set: Specimen9", received.Message);
        }

        [Fact]
        public void APublishedSetGivesItsValuesAndTakesNewOnesAcrossTheChannel()
        {
            using (var application = new StandInApplication())
            {
                IDataset set = RemotableClient.GetSessionInterface(application.Port);
                int exx = set.GetVariableIndex("exx");

                Assert.Equal("Specimen1", set.VisualName);
                Assert.Equal(0.00091, set.GetValue(1, 2, exx));
                set.SetValue(1, 2, exx, 0.5);
                // A second, fresh proxy reads 0.5, so the write changed the set held by the
                // application, not a local copy.
                Assert.Equal(0.5, RemotableClient.GetSessionInterface(application.Port).GetValue(1, 2, exx));
            }
        }

        [Fact]
        public void PublishingOnTheNextFreePortReportsNoError()
        {
            using (var application = new StandInApplication())
            {
                // The channels of another domain, as in an application of its own: the port of the stand-in is taken.
                AppDomain domain = AppDomain.CreateDomain("SollaVex", null, AppDomain.CurrentDomain.SetupInformation);
                // The callback captures nothing and hands its result back through the new domain's
                // data, which GetData reads here.
                domain.DoCallBack(() => AppDomain.CurrentDomain.SetData("returned", RemotableServer.SetSessionInterface(null, -1)));

                Assert.Equal("", domain.GetData("returned"));
            }
        }

        [Fact]
        public void ASollaVexExceptionOfTheApplicationReachesTheCallerWithItsMessage()
        {
            using (var application = new StandInApplication())
            {
                IDataset set = RemotableClient.GetSessionInterface(application.Port);

                var error = Assert.Throws<SollaVexException>(() => set.GetVariableUnit("nope"));
                Assert.Contains("nope", error.Message);
            }
        }
    }
}
