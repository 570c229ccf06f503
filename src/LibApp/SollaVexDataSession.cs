using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using LibInterface;

namespace LibApp
{
    /// <summary>
    /// Registered under this ProgId so COM clients can create the class by name. Each member casts
    /// the remote session object to IDataset and forwards the call.
    /// </summary>
    [ProgId("LibApp.SollaVexDataSession")]
    public class SollaVexDataSession
    {
        /// <summary>
        /// Held as object and cast to IDataset at each use. Every call through it is a remoting
        /// call to the application.
        /// </summary>
        internal object InterfaceToApplication;

        #pragma warning disable CS0169
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SollaVexDataSession(string SessionID)
        {
            // SessionID is used only when the SollaVexCallerID variable cannot be read. A value
            // that is not a number connects on port 8000.
            InterfaceToApplication = RemotableClient.GetSessionInterface(SessionID);
        }
        #pragma warning restore CS0169

        /// <summary>
        /// Returns the session interface version number (just for using when manually matching the session integrity of the code - not usually required)
        /// </summary>
        /// <returns>version number</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetSessionInterfaceVersion()
        {
            // This is the version of the LibInterface assembly loaded in this process. Compare it
            // with GetAppInterfaceVersion to see whether both sides use the same interface.
            return typeof(IDataset).Assembly.GetName().Version.ToString();
        }

        /// <summary>
        /// Returns the application interface version number (just for using when manually matching the session integrity of the code - not usually required)
        /// </summary>
        /// <returns>version number</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetAppInterfaceVersion()
        {
            return ((IDataset)InterfaceToApplication).GetInterfaceVersion();
        }

        /// <summary>
        /// returns the path of the folder containing the sollaVex.exe application
        /// </summary>
        /// <returns>
        /// a folder path
        /// </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetWorkingDir()
        {
            return ((IDataset)InterfaceToApplication).GetWorkingDir();
        }

        /// <summary>
        /// returns the names of the data files available for use from the file 'AvailableData.txt', which is in the application folder.
        /// </summary>
        /// <returns>
        /// the names of the available data files, seperatered by the ';' character.
        /// </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetAccessibleDatasets()
        {
            return ((IDataset)InterfaceToApplication).ListDatasets();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int TreeDatasetCount()
        {
            return ((IDataset)InterfaceToApplication).TreeDatasetCount;
        }

        /// <summary>
        /// Ask the operator to select a dataset via the XML doc tree view
        /// </summary>
        /// <param name="Question"> Something to display, e.g. "Please select a dataset" </param>
        /// <returns> The name of the dataset selected </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string UI_SelectDataset(string Question)
        {
            return ((IDataset)InterfaceToApplication).SelectDataset(Question);
        }

        /// <summary>
        /// Blocks the thread until a flag is set that is dependant on how quickly the image has been processed 
        /// </summary>
        /// <returns>
        /// Continue - True, or False if a state change has been made (e.g. updates for the ID processing state, ready for the next iteration)
        /// </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Optimisation_WaitForNextIteration()
        {
            // The wait must come before the status read. Otherwise the status could belong to the
            // iteration still in progress.
            IDataset application = (IDataset)InterfaceToApplication;
            application.WaitWhileSollaVexOptimising();
            // Only PerformNextIteration gives true, so any other status ends a loop such as while
            // (Optimisation_WaitForNextIteration()) { ... }.
            return application.GetIterativeStatus() == (int)OptimisationHandler.OptimisationStatus.PerformNextIteration;
        }
    }
}
