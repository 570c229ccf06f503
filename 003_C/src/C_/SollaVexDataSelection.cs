using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace LibApp
{
    [ProgId("LibApp.SollaVexDataSelection")]
    public class SollaVexDataSelection
    {
        public string DataName;

        private List<string> collection;

        #pragma warning disable CS0169
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SollaVexDataSelection(string DataName)
        {
        }
        #pragma warning restore CS0169

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddDataFile(string PathToFile)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddFolder(string PathTofolder)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string[] GetSelection()
        {
            return default(string[]);
        }
    }
}
