using System;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;

namespace LibInterface
{
    public class Server
    {
        //Server name
        static public string TcpLocation { get; } = "tcp://";
        static public string IpcLocation { get; } = "ipc://";
        static public string localhost { get; } = "localhost:";
        static public string ConnectionID { get; } = "SollaVexSession";
        public enum CommunicationProtocol { TCP, IPC }
        public const CommunicationProtocol protocol = CommunicationProtocol.TCP;
        static public bool ServerTCP { get { return true; } }
        static public bool ServerIPC { get { return false; } }

        static public String GetUrl(Int32 port)
        {
            if (ServerIPC)
            {
                return IpcLocation + localhost + port.ToString() + @"/" + ConnectionID;
            }
            else if (ServerTCP)
            {
                return TcpLocation + localhost + port.ToString() + @"/" + ConnectionID;
            }
            else
            {
                return "";
            }
        }

        static public int GetCurrentSessionID()
        {
            // The value stays -1 when no channel is registered, and RemotableServer treats a
            // negative session as a request to search for a free port.
            int port = -1;
            IChannel[] channels = ChannelServices.RegisteredChannels;

            if (channels.Length != 0)
            {
                if (ServerTCP)
                {
                    // Only the first registered channel is read, and it must be a TcpChannel whose
                    // data store lists at least one URI; the port of that URI becomes the session.
                    TcpChannel BTchannel = (TcpChannel)ChannelServices.RegisteredChannels[0];
                    ChannelDataStore BTdataStore = (ChannelDataStore)BTchannel.ChannelData;
                    Uri BTuri = new Uri(BTdataStore.ChannelUris[0]);
                    port = BTuri.Port;
                }
                if (ServerIPC)
                {
                    System.Runtime.Remoting.Channels.Ipc.IpcChannel BTchannel = (System.Runtime.Remoting.Channels.Ipc.IpcChannel)ChannelServices.RegisteredChannels[0];
                    ChannelDataStore BTdataStore = (ChannelDataStore)BTchannel.ChannelData;
                    Uri BTuri = new Uri(BTdataStore.ChannelUris[0]);
                    port = BTuri.Port;
                }
            }
            return port;
        }

        /// <summary>
        /// Walks the app's components from left to right: the first larger session part returns
        /// true, the first larger app part returns false, and all equal returns true. E.g. app 1.2
        /// with session 1.3 gives true, and with session 1.1 gives false. A session with fewer
        /// parts throws out of range once the shared parts are equal, and a non-number throws a
        /// format error.
        /// </summary>
        public static bool CorrectLibInterfaceVersions(string versionInApp, string versionInSession)
        {
            string[] appVersions = versionInApp.Split('.');
            string[] sessionVersions = versionInSession.Split('.');
            for (int i = 0; i < appVersions.Length; i++)
            {
                if (int.Parse(sessionVersions[i]) > int.Parse(appVersions[i]))
                {
                    return true;
                }
                if (int.Parse(appVersions[i]) > int.Parse(sessionVersions[i]))
                {
                    return false;
                }
            }
            return true;
        }
    }
}
