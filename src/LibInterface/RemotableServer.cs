using System;
using System.Collections.Generic;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Runtime.Remoting.Channels.Tcp;
using System.Collections;
using System.Runtime.Serialization.Formatters;

namespace LibInterface
{
    public class RemotableServer
    {
        public static String SetSessionInterface(object SetToMakeAvailable)
        {
            return SetSessionInterface(SetToMakeAvailable, Server.GetCurrentSessionID());
        }

        /// <summary>
        /// Sets a remoting object to make it available on the var server network
        /// </summary>
        /// <param name="SetToMakeAvailable">The object to make available</param>
        /// <returns>Empty string if successful - otherwise it returns the error message.</returns>
        public static String SetSessionInterface(object SetToMakeAvailable, int SessionID)
        {
            //Note that it's CRUCIAL that this method is not changed ANYHOW, since it's exact call string has been hardcoded in many programs ...
            //It's sufficient to change version number of IDataset interface

            String returnString = "";

            //Setup Server, find free port between 8000 and 8499
            if (SessionID < 0)
            {
                // A taken port throws on registration, and the catch moves to the next one. If all
                // 500 fail, SessionID ends at 8500 and the last error is returned. A non-negative
                // SessionID skips channel setup and is used as given.
                SessionID = 8000;
                while (SessionID < 8500)
                {
                    try
                    {
                        if (Server.ServerTCP)
                        {
                            //Create Binary Channel to use for object sending
                            IDictionary props = new Hashtable();
                            props["port"] = SessionID;
                            // Only connections from this machine are accepted.
                            props["bindTo"] = "127.0.0.1";
                            props["typeFilterLevel"] = TypeFilterLevel.Full;

                            //Set serializer to full
                            var serverSinkProvider = new BinaryServerFormatterSinkProvider();
                            // Full is needed to receive a MarshalByRefObject as an argument, as
                            // when content is set below. Low rejects it.
                            serverSinkProvider.TypeFilterLevel = TypeFilterLevel.Full;

                            var channel = new TcpChannel(props, new BinaryClientFormatterSinkProvider(), serverSinkProvider);
                            ChannelServices.RegisterChannel(channel, false);
                        }

                        if (Server.ServerIPC)
                        {
                            string portName = Server.localhost + SessionID.ToString();
                            IDictionary props = new Hashtable();
                            // Channel names must be unique within a process, so the port is part
                            // of the name.
                            props["name"] = "SollaVexIPC_" + portName;
                            props["portName"] = portName;
                            props["typeFilterLevel"] = TypeFilterLevel.Full;

                            //Set serializer to full
                            var serverSinkProvider = new BinaryServerFormatterSinkProvider();
                            serverSinkProvider.TypeFilterLevel = TypeFilterLevel.Full;

                            var channel = new System.Runtime.Remoting.Channels.Ipc.IpcChannel(props, new BinaryClientFormatterSinkProvider(), serverSinkProvider);
                            ChannelServices.RegisterChannel(channel, false);

                            var urls = channel.GetUrlsForUri(Server.ConnectionID);
                        }
                    }
                    catch (Exception exc)
                    {
                        returnString = exc.ToString();
                        SessionID++;
                        continue;
                    }

                    //Success if this line is reached
                    returnString = "";
                    break;
                }
            }

            //register well known type for remote calls
            try
            {
                // Singleton mode sends every client to one ObjectPasser instance, so the content
                // set below is what the clients read. A failure here is returned as text, and the
                // method still goes on.
                RemotingConfiguration.RegisterWellKnownServiceType(typeof(LibInterface.ObjectPasser),
            Server.ConnectionID, WellKnownObjectMode.Singleton);
            }
            catch (Exception exc)
            {
                returnString = exc.ToString();
            }

         

            //Get Variable and pass variable
            var passer = (ObjectPasser)Activator.GetObject(typeof(LibInterface.ObjectPasser), Server.GetUrl(SessionID));
            // The value is set through the proxy, so it lands in the served singleton. The cast
            // throws outside any try, so an object that is not an IDataset raises an exception
            // instead of returning a message.
            passer.content = (IDataset)SetToMakeAvailable;

            return returnString;
        }
    }
}
