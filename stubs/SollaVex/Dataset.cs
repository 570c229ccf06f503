// Stand-in for the SollaVex application (the host DIC program, not part of this kit): a set as the add-ins see it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using LibInterface;

namespace SollaVex
{
    /// <summary>
    /// A set of the stand-in application, served to the add-ins over LibInterface.
    /// The application-wide members answer from the application whichever set is asked.
    /// </summary>
    public class Dataset : MarshalByRefObject, IDataset
    {
        class Variable
        {
            public string Name, Tag, Unit;

            // [point, time]; a constant variable has one point, a process variable none (its value is the application's)
            public double[,] Values;
        }

        readonly Application application;
        readonly string[] files;
        readonly int dataCount;
        readonly List<Variable> vars = new List<Variable>();
        readonly List<Variable> datasetVars = new List<Variable>();
        readonly List<Variable> globalVars = new List<Variable>();

        /// <summary>
        /// A set read from its step files: a header line of variable tags, then one line a data point.
        /// </summary>
        public Dataset(Application application, string name, string[] files)
        {
            this.application = application;
            this.files = files;
            VisualName = name;

            string[][][] steps = files.Select(Application.ReadCsv).ToArray();
            dataCount = steps[0].Length - 1;
            string[] tags = steps[0][0];
            for (int var = 0; var < tags.Length; var++)
            {
                AddVariable(tags[var], tags[var], "");
                for (int time = 0; time < files.Length; time++)
                {
                    for (int point = 0; point < dataCount; point++)
                    {
                        vars[var].Values[point, time] = Application.ParseValue(steps[time][point + 1][var]);
                    }
                }
            }
            foreach (string tag in application.ProcessTags)
            {
                AddGlobalVariable(tag, tag, "");
            }
        }

        Dataset(Dataset parent, string name, bool CopyDatasetVars, bool CopyGlobalVars)
        {
            application = parent.application;
            files = parent.files;
            dataCount = parent.dataCount;
            VisualName = name;
            if (CopyDatasetVars)
            {
                datasetVars.AddRange(parent.datasetVars.Select(v => new Variable { Name = v.Name, Tag = v.Tag, Unit = v.Unit, Values = (double[,])v.Values.Clone() }));
            }
            if (CopyGlobalVars)
            {
                globalVars.AddRange(parent.globalVars);
            }
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }

        static NotSupportedException NotServed()
        {
            return new NotSupportedException("The SollaVex stand-in does not serve this member.");
        }

        #region application-wide members
        public string GetInterfaceVersion()
        {
            return typeof(IDataset).Assembly.GetName().Version.ToString();
        }

        public string GetWorkingDir()
        {
            return application.Folder;
        }

        public string ListDatasets()
        {
            string path = Path.Combine(application.Folder, "AvailableData.txt");
            return File.Exists(path) ? string.Join(";", File.ReadAllLines(path)) : "";
        }

        public int TreeDatasetCount
        {
            get { return application.Tree.Count; }
        }

        public string SelectDataset(string Question)
        {
            Console.WriteLine(Question);
            foreach (Dataset set in application.Tree)
            {
                Console.WriteLine(" - " + set.VisualName);
            }
            string answer = Console.ReadLine();
            return string.IsNullOrEmpty(answer) ? application.Tree[0].VisualName : answer;
        }

        public IDataset LoadTreeSet(string IDName)
        {
            Dataset set = application.Tree.Find(s => s.VisualName == IDName);
            if (set == null)
            {
                throw new SollaVexException("No set named " + IDName + " in the tree");
            }
            return set;
        }

        public IDataset LoadTreeSet(int index)
        {
            if (index < 0 || index >= application.Tree.Count)
            {
                throw new SollaVexException("No set with index " + index + " in the tree");
            }
            return application.Tree[index];
        }

        public IDataset LoadFromArray(string name, string[] sourceArray)
        {
            return new Dataset(application, name, sourceArray);
        }

        public IDataset LoadFromFolder(string name, string sourceFolder)
        {
            return LoadFromArray(name, Application.StepFiles(sourceFolder));
        }

        public IDataset GenerateEmptySet(string name, bool CopyDatasetVars, bool CopyGlobalVars)
        {
            return new Dataset(this, name, CopyDatasetVars, CopyGlobalVars);
        }

        /// <summary>
        /// Takes the set into the tree, then moves the optimisation on to the next process row, if there is one.
        /// </summary>
        public void ImportInSollaVex()
        {
            application.Optimisation.status = OptimisationHandler.OptimisationStatus.SollaVexEvaluation;
            int index = application.Tree.FindIndex(s => s.VisualName == VisualName);
            if (index < 0)
            {
                application.Tree.Add(this);
            }
            else
            {
                application.Tree[index] = this;
            }

            Console.WriteLine("Received set " + VisualName);
            Console.WriteLine("TimeIndex,PointID," + string.Join(",", vars.Select(v => v.Tag)));
            for (int time = 0; time < files.Length; time++)
            {
                for (int point = 0; point < dataCount; point++)
                {
                    Console.WriteLine(time + "," + point + "," + string.Join(",", GetValues(point, time).Select(v => v.ToString(CultureInfo.InvariantCulture))));
                }
            }

            if (application.ProcessRow + 1 < application.Process.Count)
            {
                application.ProcessRow++;
                application.Optimisation.status = OptimisationHandler.OptimisationStatus.PerformNextIteration;
            }
            else
            {
                application.Optimisation.status = OptimisationHandler.OptimisationStatus.LoopCompleted;
            }
        }

        public void WaitWhileSollaVexOptimising()
        {
            application.Optimisation.WaitWhileSollaVexOptimising();
        }

        public int GetIterativeStatus()
        {
            return application.Optimisation.GetIterativeStatus();
        }

        public void VisualiseData()
        {
            Console.WriteLine("Set " + VisualName + ": " + dataCount + " points, " + files.Length + " time steps");
            Console.WriteLine("Variables: " + ListVariables());
        }

        public string UI_SelectDatasetVariables()
        {
            for (int var = 0; var < vars.Count; var++)
            {
                Console.WriteLine(var + ": " + vars[var].Tag);
            }
            Console.WriteLine("Variables to keep (indices joined by ':')");
            return Console.ReadLine() ?? string.Join(":", Enumerable.Range(0, vars.Count));
        }

        public string UI_AskArguments(string names, string descriptions, string mainDescription)
        {
            Console.WriteLine(mainDescription);
            string[] nameList = names.Split(';');
            string[] descriptionList = descriptions.Split(';');
            string[] values = new string[nameList.Length];
            for (int i = 0; i < nameList.Length; i++)
            {
                Console.WriteLine(nameList[i] + ": " + descriptionList[i]);
                values[i] = Console.ReadLine() ?? "";
            }
            return string.Join(";", values);
        }

        public string GetGlobalValue(string Tag)
        {
            string value;
            if (!application.Process[application.ProcessRow].TryGetValue(Tag, out value))
            {
                throw new SollaVexException("Unknown process setting: " + Tag);
            }
            return value;
        }

        public void SetGlobalValue(string Tag, string Value)
        {
            application.Process[application.ProcessRow][Tag] = Value;
        }

        public double GetCameraParameter(int Camera, string PropertyTag)
        {
            return application.GetCameraParameter(Camera, PropertyTag);
        }

        public double GetStereoParameter(int Camera0, int Camera1, string PropertyTag)
        {
            return GetCameraParameter(Camera1, PropertyTag) - GetCameraParameter(Camera0, PropertyTag);
        }

        public int NumberOfCameras
        {
            get { return application.NumberOfCameras; }
        }

        public int GetImageWidth()
        {
            return (int)GetCameraParameter(0, "width");
        }

        public int GetImageHeight()
        {
            return (int)GetCameraParameter(0, "height");
        }

        public int GetLDSFPointID(int PointID)
        {
            return PointID;
        }
        #endregion

        #region the set
        public string VisualName { get; set; }

        public void SetName(string name)
        {
            VisualName = name;
        }

        public int DataCount
        {
            get { return dataCount; }
        }

        public int SourceCount
        {
            get { return files.Length; }
        }

        public int VarsCount
        {
            get { return vars.Count; }
        }

        public int DatasetVarsCount
        {
            get { return datasetVars.Count; }
        }

        public int GlobalVarsCount
        {
            get { return globalVars.Count; }
        }

        public string GetTimeDescription(int time)
        {
            return Path.GetFileName(files[time]);
        }

        public double GetValue(int index, int time, int var)
        {
            return vars[var].Values[index, time];
        }

        public void SetValue(int index, int time, int var, double Value)
        {
            vars[var].Values[index, time] = Value;
        }

        public void SetVector(int index, int time, int var1, double Value1, int var2, double Value2, int var3, double Value3)
        {
            SetValue(index, time, var1, Value1);
            SetValue(index, time, var2, Value2);
            SetValue(index, time, var3, Value3);
        }

        public void SetVector_byArray(int index, int var1, int var2, int var3, double[] Values)
        {
            for (int time = 0; time < files.Length; time++)
            {
                SetVector(index, time, var1, Values[time * 3], var2, Values[time * 3 + 1], var3, Values[time * 3 + 2]);
            }
        }

        public double GetDatasetValue(int time, int var)
        {
            return datasetVars[var].Values[0, time];
        }

        public void SetDatasetValue(int time, int var, double Value)
        {
            datasetVars[var].Values[0, time] = Value;
        }

        public double[] GetValues(int pointID, int time)
        {
            return vars.Select(v => v.Values[pointID, time]).ToArray();
        }

        public double[] GetTimeHistory(int pointID, int VarIndex)
        {
            return Enumerable.Range(0, files.Length).Select(time => vars[VarIndex].Values[pointID, time]).ToArray();
        }

        public int[] GetPicCoordinate(int pointID)
        {
            return new[] { (int)Find("x_pic").Values[pointID, 0], (int)Find("y_pic").Values[pointID, 0] };
        }

        public void AddVariable(string name, string tag, string unit)
        {
            vars.Add(new Variable { Name = name, Tag = tag, Unit = unit, Values = new double[dataCount, files.Length] });
        }

        public void AddDatasetVariable(string name, string tag, string unit)
        {
            datasetVars.Add(new Variable { Name = name, Tag = tag, Unit = unit, Values = new double[1, files.Length] });
        }

        public void AddGlobalVariable(string name, string tag, string unit)
        {
            globalVars.Add(new Variable { Name = name, Tag = tag, Unit = unit });
            foreach (Dictionary<string, string> row in application.Process.Where(r => !r.ContainsKey(tag)))
            {
                row[tag] = "";
            }
        }

        public string GetVariableTag(int VarIndex)
        {
            return vars[VarIndex].Tag;
        }

        public string GetDatasetVariableTag(int VarIndex)
        {
            return datasetVars[VarIndex].Tag;
        }

        public string GetGlobalVarTag(int VarIndex)
        {
            return globalVars[VarIndex].Tag;
        }

        public string ListVariables()
        {
            return string.Join(";", vars.Concat(datasetVars).Concat(globalVars).Select(v => v.Tag));
        }

        Variable Find(string VarTag)
        {
            Variable variable = vars.Concat(datasetVars).Concat(globalVars).FirstOrDefault(v => v.Tag == VarTag);
            if (variable == null)
            {
                throw new SollaVexException("Unknown variable: " + VarTag);
            }
            return variable;
        }

        public string GetVariableUnit(string VarTag)
        {
            return Find(VarTag).Unit;
        }

        public string GetVariableDescription(string VarTag)
        {
            return Find(VarTag).Name;
        }

        public string GetVariableType(string VarTag)
        {
            Variable variable = Find(VarTag);
            return vars.Contains(variable) ? "Variable" : datasetVars.Contains(variable) ? "Constant" : "Process";
        }

        public int GetVariableIndex(string VarTag)
        {
            foreach (List<Variable> kind in new[] { vars, datasetVars, globalVars })
            {
                int index = kind.FindIndex(v => v.Tag == VarTag);
                if (index >= 0)
                {
                    return index;
                }
            }
            return -1;
        }

        public bool VariableExists(string VarTag)
        {
            return IsVar(VarTag) || IsDatasetVar(VarTag) || IsGlobalVar(VarTag);
        }

        public bool IsVar(string VarTag)
        {
            return vars.Exists(v => v.Tag == VarTag);
        }

        public bool IsDatasetVar(string VarTag)
        {
            return datasetVars.Exists(v => v.Tag == VarTag);
        }

        public bool IsGlobalVar(string VarTag)
        {
            return globalVars.Exists(v => v.Tag == VarTag);
        }

        public bool SetContainsDisplacements()
        {
            return IsVar("u") && IsVar("v");
        }

        public bool SetContainsStrains()
        {
            return IsVar("exx") && IsVar("eyy") && IsVar("exy");
        }

        public bool SetContainsStresses()
        {
            return IsVar("sxx") && IsVar("syy") && IsVar("sxy");
        }

        public bool SetContainsTimeData()
        {
            return IsDatasetVar("time");
        }

        public bool SetContainsForceData()
        {
            return IsDatasetVar("force");
        }
        #endregion

        #region members that no add-in calls
        public int IDNumber { get { throw NotServed(); } }
        public int nr_cameras { get { throw NotServed(); } set { throw NotServed(); } }
        public int step_size { get { throw NotServed(); } set { throw NotServed(); } }
        public string extension { get { throw NotServed(); } set { throw NotServed(); } }
        public string[] Source { get { throw NotServed(); } set { throw NotServed(); } }
        public string[][] RefImage { get { throw NotServed(); } set { throw NotServed(); } }
        public string[][] DefImage { get { throw NotServed(); } set { throw NotServed(); } }
        public double[][] DataSetVarValues { get { throw NotServed(); } set { throw NotServed(); } }
        public int iGetCoinsidingPointID(int cam, int x, int y) { throw NotServed(); }
        public string GetVariableCategory(string VarTag) { throw NotServed(); }
        public string GetCategoryDescription(string VarTag) { throw NotServed(); }
        public double[] GetWorldCoordinate(int pointID) { throw NotServed(); }
        public double[] GetDisplacements(int pointID, int time) { throw NotServed(); }
        public double[] GetPictureDisplacements(int pointID, int time) { throw NotServed(); }
        #endregion
    }
}
