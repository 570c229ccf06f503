/*
 * Gives two outside callers, one for .NET and one for Python, read access to a SollaVexData set,
 * each through its own ProgId class. Each class keeps the dataset passed to its constructor and
 * forwards point and time queries unchanged to origin.InterfaceToDataset. Neither class adds
 * checks or state, so index ranges and failure behavior come entirely from the dataset interface.
 * The Category, Description and Argument attributes describe each method and its int parameters to
 * any caller that reads them.
 */
#pragma warning disable CA1050
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace LibApp
{
    #region classes included for .NET compatibility
    [ProgId("LibApp.DOTNetCompatibility")]
    public class DOTNetCompatibility
    {
        /// <summary>
        /// Set only by the constructor; a null dataSet is accepted here and fails only when a
        /// getter reaches through it.
        /// </summary>
        private SollaVexData origin;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DOTNetCompatibility(SollaVexData dataSet)
        {
            origin = dataSet;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Category("General"), Description("Get the double value array of all variables in a defined point at the specified timestep")]
        [Argument("PointID", "ID of the data point. Ranges between [0 :NumberOfDataPoints[", typeof(int))]
        [Argument("TimeIndex", "index of time. Ranges between [0 :NumberOfTimeSteps[", typeof(int))]
        public double[] GetAllVariables(int PointID, int TimeIndex)
        {
            // PointID and TimeIndex go through in this order, so out-of-range indices are handled,
            // or not, by GetValues.
            return origin.InterfaceToDataset.GetValues(PointID, TimeIndex);
        }

        /// <summary>
        /// The second index selects a variable, not a time step, and both indices go through to
        /// GetTimeHistory in this order.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Category("General"), Description("Get the double value array of all variables in a defined point at the specified timestep")]
        [Argument("PointID", "ID of the data point. Ranges between [0 :NumberOfDataPoints[", typeof(int))]
        [Argument("VarIndex", "index of the non-constant variable. Ranges between [0 :NumberOfVariables[", typeof(int))]
        public double[] GetTimeHistory(int PointID, int VarIndex)
        {
            return origin.InterfaceToDataset.GetTimeHistory(PointID, VarIndex);
        }
    }
    #endregion

    #region classes included for Python compatibility
    /// <summary>
    /// Exposes the same two queries as DOTNetCompatibility under a separate ProgId, so a change to
    /// one class must be repeated in the other for both callers to get the same results.
    /// </summary>
    [ProgId("LibApp.PythonCompatibility")]
    public class PythonCompatibility
    {
        private SollaVexData origin;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PythonCompatibility(SollaVexData dataSet)
        {
            origin = dataSet;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Category("General"), Description("Get the double value array of all variables in a defined point at the specified timestep")]
        [Argument("PointID", "ID of the data point. Ranges between [0 :NumberOfDataPoints[", typeof(int))]
        [Argument("TimeIndex", "index of time. Ranges between [0 :NumberOfTimeSteps[", typeof(int))]
        public double[] GetAllVariables(int PointID, int TimeIndex)
        {
            return origin.InterfaceToDataset.GetValues(PointID, TimeIndex);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Category("General"), Description("Get the double value array of all variables in a defined point at the specified timestep")]
        [Argument("PointID", "ID of the data point. Ranges between [0 :NumberOfDataPoints[", typeof(int))]
        [Argument("VarIndex", "index of the non-constant variable. Ranges between [0 :NumberOfVariables[", typeof(int))]
        public double[] GetTimeHistory(int PointID, int VarIndex)
        {
            return origin.InterfaceToDataset.GetTimeHistory(PointID, VarIndex);
        }
    }
    #endregion
}
