// Stand-in for the SollaVex application (the host DIC program, not part of this kit): what it holds for every set.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using LibInterface;

namespace SollaVex
{
    /// <summary>
    /// The application's own state: the tree of sets, the process (identification) settings,
    /// the cameras and the optimisation status, read from the data folder.
    /// </summary>
    public class Application
    {
        public readonly string Folder;
        public readonly List<Dataset> Tree = new List<Dataset>();
        public readonly OptimisationHandler Optimisation = new OptimisationHandler();

        // Process settings: one row for each optimisation iteration, every set reads the current one.
        public readonly string[] ProcessTags;
        public readonly List<Dictionary<string, string>> Process;
        public int ProcessRow;

        readonly string[] cameraTags;
        readonly List<double[]> cameras;

        public Application(string folder)
        {
            Folder = folder;

            string[][] process = ReadCsv(Path.Combine(folder, "process.csv"));
            ProcessTags = process.Length > 0 ? process[0] : new string[0];
            Process = process.Skip(1).Select(row => Enumerable.Range(0, ProcessTags.Length).ToDictionary(i => ProcessTags[i], i => row[i])).ToList();
            if (Process.Count == 0)
            {
                Process.Add(new Dictionary<string, string>());
            }

            string[][] camera = ReadCsv(Path.Combine(folder, "camera.csv"));
            cameraTags = camera.Length > 0 ? camera[0] : new string[0];
            cameras = camera.Skip(1).Select(row => row.Select(ParseValue).ToArray()).ToList();

            foreach (string setFolder in Directory.GetDirectories(folder).OrderBy(f => f, StringComparer.Ordinal))
            {
                Tree.Add(new Dataset(this, Path.GetFileName(setFolder), StepFiles(setFolder)));
            }
        }

        public int NumberOfCameras
        {
            get { return cameras.Count; }
        }

        public double GetCameraParameter(int Camera, string PropertyTag)
        {
            int index = Array.IndexOf(cameraTags, PropertyTag);
            if (index < 0)
            {
                throw new SollaVexException("Unknown camera parameter: " + PropertyTag);
            }
            return cameras[Camera][index];
        }

        /// <summary>
        /// The csv files of a set's folder, sorted by name: one a time step.
        /// </summary>
        public static string[] StepFiles(string folder)
        {
            return Directory.GetFiles(folder, "*.csv").OrderBy(f => f, StringComparer.Ordinal).ToArray();
        }

        /// <summary>
        /// The non-empty lines of a csv file split at ','; none when the file is missing.
        /// </summary>
        public static string[][] ReadCsv(string path)
        {
            if (!File.Exists(path))
            {
                return new string[0][];
            }
            return File.ReadAllLines(path).Where(line => line.Trim() != "").Select(line => line.Split(',')).ToArray();
        }

        public static double ParseValue(string value)
        {
            return double.Parse(value, CultureInfo.InvariantCulture);
        }
    }
}
