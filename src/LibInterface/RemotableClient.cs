/*
 * Connects to a dataset that RemotableServer published. It picks a port, builds the URL with
 * Server.GetUrl, takes a proxy to the well-known ObjectPasser and casts that proxy's content to
 * IDataset. If the first read fails, it hooks an assembly resolver and reads once more; the
 * resolver loads by name and otherwise falls back to a DLL beside this library.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Runtime.Remoting.Channels.Tcp;
using System.Reflection;

namespace LibInterface
{
    public class RemotableClient
    {
        public static IDataset GetSessionInterface(string identifier)
        {
            var sessionID = "";
            try
            {
                // Reads the SollaVexCallerID environment variable; if that throws, for example
                // because the key is absent, the identifier argument is used instead.
                sessionID = System.Diagnostics.Process.GetCurrentProcess().StartInfo.Environment["SollaVexCallerID"];
            }
            catch
            {
                sessionID = identifier;
            }

            int port = 0;

            // A numeric session becomes the port, e.g. "8003" gives 8003, while "abc" gives 8000.
            if(int.TryParse(sessionID, out port))
            {
                port = int.Parse(sessionID);
            }
            else
            {
                port = 8000;
            }

            return GetSessionInterface(port);
        }

        public static IDataset GetSessionInterface(int SessionID)
        {
            // Any registration failure, such as a channel name already taken by an earlier call,
            // is swallowed so the lookup below still runs.
            try
            {
                if (Server.ServerTCP)
                {
                    //Create Binary Channel to use for object reveiving 
                    TcpChannel channelObject = new TcpChannel();
                    ChannelServices.RegisterChannel(channelObject, false);
                }
                if (Server.ServerTCP)
                {
                    //Create Binary Channel to use for object reveiving 
                    IpcChannel channelR = new IpcChannel();
                    ChannelServices.RegisterChannel(channelR, false);
                }
            }
            catch (Exception e)
            {

            }


            // GetObject only builds a proxy; the server is first contacted when content is read,
            // which is why that read sits in a try.
            var passer = (ObjectPasser)Activator.GetObject(typeof(LibInterface.ObjectPasser), Server.GetUrl(SessionID));

            IDataset SetRecieved = null;
            bool IsSetAvailable = false;

            // Get SollaVex Dataset
            try
            {
                SetRecieved = (IDataset)passer.content;
                IsSetAvailable = true;
            }
            catch (Exception eD)
            {
            }

            if (!IsSetAvailable)
            {
                //Sometimes an assembly cannot be found in VB.NET - so therefore this hack
                try
                {
                    AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve);
                    SetRecieved = (IDataset)passer.content;
                    IsSetAvailable = true;
                }
                catch (Exception e)
                {
                    throw new Exception("Conversion Error: " + e.Message + e.ToString());
                }
            }

            // A successful read still gives null when the server stored nothing in content.
            if (SetRecieved == null)
            {
                throw new Exception("No SollaVex Dataset available.");
            }

            return SetRecieved;
        }

        //Assembly.Load raises the event again for a name it cannot find: that call is answered with null
        [ThreadStatic]
        static bool resolving;

        public static System.Reflection.Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            if (resolving)
            {
                return null;
            }
            try
            {
                resolving = true;
                return Assembly.Load(args.Name);
            }
            catch
            {
                string[] parts = args.Name.Split(',');
                string file = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + "\\" + parts[0].Trim() + ".dll";
                // This runs while resolving is still true, so dependencies requested during the
                // load get null from the handler. For example, the name "Abc, Culture=neutral"
                // loads Abc.dll from this library's folder, and a missing file throws out of the
                // handler.
                return System.Reflection.Assembly.LoadFrom(file);
            }
            finally
            {
                resolving = false;
            }

        }
    }
}
