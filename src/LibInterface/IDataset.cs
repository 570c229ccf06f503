/*
 * Declares what a dataset object offers to other processes: RemotableServer casts the published
 * object to it, and RemotableClient casts the received proxy content back to it. Values sit in
 * three scopes, and each scope has its own add, tag lookup and membership test. Per-point values
 * are doubles addressed by point index, time and variable index; dataset values are addressed by
 * time and variable; global values are strings keyed by tag. Alongside these it groups set
 * metadata, camera and stereo parameters, loading or generating other sets, and calls that drive a
 * user interface or wait on SollaVex.
 */
namespace LibInterface
{    
    public interface IDataset
    {
        string GetInterfaceVersion();

        int IDNumber { get; }
        string VisualName { get; set; }
        int nr_cameras { get; set; }
        int step_size   { get; set; }
        string extension { get; set; }
        string[] Source { get; set; }
        string[][] RefImage { get; set; }
        string[][] DefImage { get; set; }
        double[][] DataSetVarValues { get; set; }

        int DataCount { get; }
        int VarsCount { get; }
        int DatasetVarsCount { get; }
        int GlobalVarsCount { get; }
        int SourceCount { get; }

        bool SetContainsDisplacements();
        bool SetContainsStrains();
        bool SetContainsStresses();
        bool SetContainsTimeData();
        bool SetContainsForceData();

        double GetCameraParameter(int Camera, string PropertyTag);
        double GetStereoParameter(int Camera0, int Camera1, string PropertyTag);
        int NumberOfCameras { get;  }

        int GetLDSFPointID(int PointID);
        int GetImageWidth();
        int GetImageHeight();

        string ListVariables();
        string ListDatasets();

        IDataset GenerateEmptySet(string name, bool CopyDatasetVars, bool CopyGlobalVars);
        IDataset LoadFromFolder(string name, string sourceFolder);
        IDataset LoadFromArray(string name, string[] sourceArray);
        IDataset LoadTreeSet(string IDName);
        IDataset LoadTreeSet(int index);
        int TreeDatasetCount { get; }

        string SelectDataset(string Question);
        string GetWorkingDir();
        void ImportInSollaVex();
        /// <summary>
        /// These two have the same signatures as OptimisationHandler's methods, where the status
        /// comes back as the number of its enum and the wait polls while the state is
        /// SollaVexEvaluation.
        /// </summary>
        void WaitWhileSollaVexOptimising();
        int GetIterativeStatus();
        void VisualiseData();
        string UI_SelectDatasetVariables();
        string UI_AskArguments(string names, string descriptions, string mainDescription);

        void SetName(string name);

        //Internal coinsiding pixel
        int iGetCoinsidingPointID(int cam, int x, int y);

        /// <summary>
        /// Point values use the order index, time, variable in the getter and in both setters;
        /// SetVector writes three variables of one point and time in a single call.
        /// </summary>
        double GetValue(int index, int time, int var);
        void SetValue(int index, int time, int var, double Value);
        void SetVector(int index, int time, int var1, double Value1, int var2, double Value2, int var3, double Value3);
        /// <summary>
        /// Unlike SetVector this takes no time argument, so the implementation decides how Values
        /// maps onto times and the three variables.
        /// </summary>
        void SetVector_byArray(int index, int var1, int var2, int var3, double[] Values);

        // Dataset
        double GetDatasetValue(int time, int var);
        void SetDatasetValue(int time, int var, double Value);

        // Overall properties
        string GetGlobalValue(string Tag);
        /// <summary>
        /// Global values are strings addressed by tag, unlike the numeric point and dataset values;
        /// GetGlobalVarTag gives the tag for a global variable index.
        /// </summary>
        void SetGlobalValue(string Tag, string Value);
        string GetGlobalVarTag(int VarIndex);

        // Variable utilities
        void AddVariable(string name, string tag, string unit);
        void AddDatasetVariable(string name, string tag, string unit);
        void AddGlobalVariable(string name, string tag, string unit);

        string GetDatasetVariableTag(int VarIndex);
        string GetVariableTag(int VarIndex);
        string GetVariableUnit(string VarTag);
        string GetVariableDescription(string VarTag);
        string GetVariableCategory(string VarTag);
        string GetCategoryDescription(string VarTag);
        string GetVariableType(string VarTag);
        int GetVariableIndex(string VarTag);
        bool VariableExists(string VarTag);
        bool IsVar(string VarTag);
        bool IsDatasetVar(string VarTag);
        bool IsGlobalVar(string VarTag);

        string GetTimeDescription(int time);

        // Complex things
        int[] GetPicCoordinate(int pointID);
        double[] GetWorldCoordinate(int pointID);
        double[] GetValues(int pointID, int time);
        double[] GetTimeHistory(int pointID, int VarIndex);
        double[] GetDisplacements(int pointID, int time);
        double[] GetPictureDisplacements(int pointID, int time);
    }
}
