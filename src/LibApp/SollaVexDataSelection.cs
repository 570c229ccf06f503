/*
 * Builds a named list of data file paths: single paths are appended as given, a folder's files are
 * appended in ordinal-sorted order, and GetSelection returns a copy of everything added so far, in
 * insertion order and with duplicates kept.
 */
using System;
using System.Collections.Generic;
using System.IO;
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
            this.DataName = DataName;
            collection = new List<string>();
        }
        #pragma warning restore CS0169

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddDataFile(string PathToFile)
        {
            // The path is stored unchecked, so a missing file is only noticed by whoever reads the
            // selection.
            collection.Add(PathToFile);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddFolder(string PathTofolder)
        {
            // Only files directly in the folder are listed; subfolders are not searched.
            string[] files = Directory.GetFiles(PathTofolder);
            // Ordinal sorting gives the same order on every machine and culture, as GetFiles
            // itself guarantees no order.
            Array.Sort(files, StringComparer.Ordinal);
            collection.AddRange(files);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string[] GetSelection()
        {
            // Callers get a new array, so changing it leaves the stored list untouched.
            return collection.ToArray();
        }
    }
}
