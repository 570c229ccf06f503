using System;
using System.ComponentModel;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using System.Diagnostics;
namespace LibApp
{
    /// <summary>
    /// This is the interface to the <i><b>SollaVexDataSet</b></i> in the API.
    /// </summary>
    [ProgId("LibApp.SollaVexData")]
    public class SollaVexData
    {
        /// <summary>
        /// Internal so the compatibility classes in LibApp can reach the dataset interface
        /// directly. It stays null until a constructor assigns it, and every member dereferences
        /// it.
        /// </summary>
        internal LibInterface.IDataset InterfaceToDataset = null;


        /// <summary>
        /// Throws InvalidCastException when the session's application interface is not an IDataset.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        LibInterface.IDataset InterfaceToApplication(SollaVexDataSession session)
        {
            return (LibInterface.IDataset)session.InterfaceToApplication;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [Obsolete("This method is deprecated, please use SollaVexDataSession instead.")]
        public SollaVexData(string SessionID)
        {
            // Connects through the remoting client by session ID, not through a
            // SollaVexDataSession.
            InterfaceToDataset = LibInterface.RemotableClient.GetSessionInterface(SessionID);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public SollaVexData(
                        SollaVexDataSession Parent,
                        SollaVexDataSelection Files
            )
        {
            InterfaceToDataset = InterfaceToApplication(Parent).LoadFromArray(Files.DataName, Files.GetSelection());
        }

        /// <summary>
        /// Construct a SollaVexData instance
        /// </summary>
        /// <param name="Parent">The SollaVexSession that is the parent of this instance</param>
        /// <param name="DataSetID">The ID of the dataset in the session</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public SollaVexData(
                        SollaVexDataSession Parent,
                        string DataSetID
            )
        {
            // A string argument selects the tree set by ID, while the int overload below selects
            // it by index. A number passed as text therefore lands here.
            InterfaceToDataset = InterfaceToApplication(Parent).LoadTreeSet(DataSetID);
        }


        /// <summary>
        /// Construct a SollaVexData instance
        /// </summary>
        /// <param name="Parent">The SollaVexSession that is the parent of this instance</param>
        /// <param name="DataSetIndex">The index of the dataset in the session</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public SollaVexData(
                        SollaVexDataSession Parent,
                        int DataSetIndex
            )
        {
            InterfaceToDataset = InterfaceToApplication(Parent).LoadTreeSet(DataSetIndex);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public SollaVexData(object InterfaceToDataset)
        {
            // Wraps an existing interface object without loading anything. An object that is not
            // an IDataset throws InvalidCastException here; null is accepted and fails on the
            // first member call.
            this.InterfaceToDataset = (LibInterface.IDataset)InterfaceToDataset;
        }

        /// <summary>
        /// Construct a new SollaVexData instance, based on the parent.
        /// </summary>
        /// <param name="Parent">The parent of the new instance</param>
        /// <param name="Name">The name of the session</param>
        /// <param name="CopyConstantVars">Should the constant variables be copied, use this when making 'virtual headers'</param>
        /// <param name="CopyProgressVars">Should the progress be copied, use this when making 'virtual headers'</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public SollaVexData(
                        SollaVexData Parent,
                        string Name,
                        bool CopyConstantVars,
                        bool CopyProgressVars
            )
        {
            // Creates a new, empty set derived from Parent under Name. The two flags decide
            // whether Parent's constant and progress variables come along.
            InterfaceToDataset = Parent.InterfaceToDataset.GenerateEmptySet(Name, CopyConstantVars, CopyProgressVars);
        }

        /// <summary>
        /// Lets the user select datasetsvariables in the filepicker seen when doing Import->Dataset and selecting either components or all to load.
        /// It returns a string of indexes of which variables should be kept, seperated by a ':' symbol. For easy parsing useing the Split-command
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string UI_SelectDatasetVariables()
        {
            return InterfaceToDataset.UI_SelectDatasetVariables();
        }


        /// <summary>
        /// Visualise the dataset using a SollaVex 2D View.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [Description("Visualise the dataset using a SollaVex 2D View.")]
        [Category("General")]
        public void Visualise()
        {
            InterfaceToDataset.VisualiseData();
        }


        /// <summary>
        /// Send this data to SollaVex, an import data window will be shown by the SollaVex Application.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [Description("Send this data to SollaVex, an import data window will be shown by the SollaVex Application.")]
        [Category("General")]
        public void SendToSollaVex()
        {
            // Program calls this once per optimisation iteration, after all stress values are set.
            InterfaceToDataset.ImportInSollaVex();
        }


        /// <summary>
        /// Save the dataset as a csv. This function is obsolete. You should use the SollaVexDataSession to save.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [Description("Obsolete")]
        [Category("Obsolete")]
        public void Save()
        {
            // The header is TimeIndex, PointID, then one tag per non-constant variable in index
            // order. Rows run time-major, so 2 time steps × 3 points give 6 data rows after the
            // header.
            System.Text.StringBuilder csv = new System.Text.StringBuilder("TimeIndex,PointID");
            for (int var = 0; var < NumberOfVariables; var++)
            {
                csv.Append("," + GetVariableTag(var));
            }
            csv.AppendLine();
            for (int time = 0; time < NumberOfTimeSteps; time++)
            {
                for (int point = 0; point < NumberOfDataPoints; point++)
                {
                    csv.Append(time + "," + point);
                    // Each row's values must come back in the same variable order as the header
                    // tags.
                    foreach (double value in InterfaceToDataset.GetValues(point, time))
                    {
                        // The invariant culture keeps '.' as the decimal mark, so a comma decimal
                        // separator cannot split one value into two columns.
                        csv.Append("," + value.ToString(System.Globalization.CultureInfo.InvariantCulture));
                    }
                    csv.AppendLine();
                }
            }
            // The whole file is built in memory first, so a read failure writes nothing. An
            // existing file of the same name in the working directory is overwritten.
            System.IO.File.WriteAllText(System.IO.Path.Combine(InterfaceToDataset.GetWorkingDir(), DatasetName + ".csv"), csv.ToString());
        }



        /// <summary>
        /// Get the double value of a variable at a certain time in a defined point
        /// </summary>
        /// <param name="PointID">ID of the data point. Ranges between [0 :NumberOfDataPoints[</param>
        /// <param name="TimeIndex">index of time. Ranges between [0 :NumberOfTimeSteps[</param>
        /// <param name="VarIndex">index of the non-constant variable. Ranges between [0 :NumberOfVariables[</param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [Description("Get the double value of a variable at a certain time in a defined point")]
        [Category("General")]
        [Argument("PointID", "ID of the data point. Ranges between [0 :NumberOfDataPoints[", typeof(int))]
        [Argument("TimeIndex", "index of time. Ranges between [0 :NumberOfTimeSteps[", typeof(int))]
        [Argument("VarIndex", "index of the non-constant variable. Ranges between [0 :NumberOfVariables[", typeof(int))]
        public double GetValue(int PointID, int TimeIndex, int VarIndex)
        {
            // VarIndex must come from the non-constant index range. An index belonging to a
            // constant variable goes with GetConstantValue instead.
            return InterfaceToDataset.GetValue(PointID, TimeIndex, VarIndex);
        }

        /// <summary>
        /// Set the double value of a variable at a certain time in a defined point
        /// </summary>
        /// <param name="PointID">ID of the data point. Ranges between [0 :NumberOfDataPoints[</param>
        /// <param name="TimeIndex">index of time. Ranges between [0 :NumberOfTimeSteps[</param>
        /// <param name="VarIndex">index of the non-constant variable. Ranges between [0 :NumberOfVariables[</param>
        /// <param name="Value">Double value to store</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [Description("Set the double value of a variable at a certain time in a defined point")]
        [Category("General")]
        [Argument("PointID", "ID of the data point. Ranges between [0 :NumberOfDataPoints[", typeof(int))]
        [Argument("TimeIndex", "index of time. Ranges between [0 :NumberOfTimeSteps[", typeof(int))]
        [Argument("VarIndex", "index of the non-constant variable. Ranges between [0 :NumberOfVariables[", typeof(int))]
        [Argument("Value", "Double value to store", typeof(double))]
        public void SetValue(int PointID, int TimeIndex, int VarIndex, double Value)
        {
            InterfaceToDataset.SetValue(PointID, TimeIndex, VarIndex, Value);
        }


        /// <summary>
        /// Set the double value of 3 variables at a certain time in a defined point
        /// </summary>
        /// <param name="PointID">ID of the data point. Ranges between [0 :NumberOfDataPoints[</param>
        /// <param name="TimeIndex">index of time. Ranges between [0 :NumberOfTimeSteps[</param>
        /// <param name="var1">index of the first non-constant variable. Ranges between [0 :NumberOfVariables[</param>
        /// <param name="Value1">Double value of the variable to store</param>
        /// <param name="var2">index of the second non-constant variable. Ranges between [0 :NumberOfVariables[</param>
        /// <param name="Value2">Double value of the variable to store</param>
        /// <param name="var3">index of the third non-constant variable. Ranges between [0 :NumberOfVariables[</param>
        /// <param name="Value3">Double value of the variable to store</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [Description("Set the double value of 3 variables at a certain time in a defined point")]
        [Category("General")]
        [Argument("PointID", "ID of the data point. Ranges between [0 :NumberOfDataPoints[", typeof(int))]
        [Argument("TimeIndex", "index of time. Ranges between [0 :NumberOfTimeSteps[", typeof(int))]
        [Argument("var1", "index of the first non-constant variable. Ranges between [0 :NumberOfVariables[", typeof(int))]
        [Argument("Value1", "Double value of the variable to store", typeof(double))]
        [Argument("var2", "index of the second non-constant variable. Ranges between [0 :NumberOfVariables[", typeof(int))]
        [Argument("Value2", "Double value of the variable to store", typeof(double))]
        [Argument("var3", "index of the third non-constant variable. Ranges between [0 :NumberOfVariables[", typeof(int))]
        [Argument("Value3", "Double value of the variable to store", typeof(double))]
        public void SetVector(int PointID, int time,
                    int var1, double Value1,
                    int var2, double Value2,
                    int var3, double Value3)
        {
            InterfaceToDataset.SetVector(PointID, time, var1, Value1, var2, Value2, var3, Value3);
        }

        /// <summary>
        /// Set the double value of 3 variables for all timesteps in a defined point
        /// </summary>
        /// <param name="PointID">ID of the data point. Ranges between [0 :NumberOfDataPoints[</param>
        /// <param name="TimeIndex">index of time. Ranges between [0 :NumberOfTimeSteps[</param>
        /// <param name="var1">index of the first non-constant variable. Ranges between [0 :NumberOfVariables[</param>
        /// <param name="var2">index of the second non-constant variable. Ranges between [0 :NumberOfVariables[</param>
        /// <param name="var3">index of the third non-constant variable. Ranges between [0 :NumberOfVariables[</param>
        /// <param name="Values">Double values of the variables to store. [var1_t0, var2_t0, var3_t0, ..., var1_tn, var2_tn, var3_tn</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [Description("Set the double value of 3 variables for all timesteps in a defined point")]
        [Argument("PointID", "ID of the data point. Ranges between [0 :NumberOfDataPoints[", typeof(int))]
        [Argument("TimeIndex", "index of time. Ranges between [0 :NumberOfTimeSteps[", typeof(int))]
        [Argument("var1", "index of the first non-constant variable. Ranges between [0 :NumberOfVariables[", typeof(int))]
        [Argument("var2", "index of the second non-constant variable. Ranges between [0 :NumberOfVariables[", typeof(int))]
        [Argument("var3", "index of the third non-constant variable. Ranges between [0 :NumberOfVariables[", typeof(int))]
        [Argument("Values", "Double values of the variables to store. [var1_t0, var2_t0, var3_t0, ..., var1_tn, var2_tn, var3_tn", typeof(double[]))]
        public void SetVector_byArray(int PointID,
                    int var1, int var2, int var3, double[] Values)
        {
            // Values holds the three variables interleaved per time step, so its length is 3 ×
            // NumberOfTimeSteps. With 4 steps, var3 at step 2 sits at 2·3 + 2 = 8 of 12 entries.
            // There is no time argument, because the array covers every step.
            InterfaceToDataset.SetVector_byArray(PointID, var1, var2, var3, Values);
        }

        /// <summary>
        /// Set the value of a contant variable at a certain time.
        /// </summary>
        /// <param name="TimeIndex">index of time. Ranges between [0 :NumberOfTimeSteps[</param>
        /// <param name="VarIndex">index of the non-constant variable. Ranges between [0 :NumberOfVariables[</param>
        /// <param name="Value">Double value to store</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [Description("Set the value of a contant variable at a certain time.")]
        [Category("General")]
        [Argument("TimeIndex", "index of time. Ranges between [0 :NumberOfTimeSteps[", typeof(int))]
        [Argument("VarIndex", "index of the non-constant variable. Ranges between [0 :NumberOfVariables[", typeof(int))]
        [Argument("Value", "Double value to store", typeof(double))]
        public void SetConstantValue(int TimeIndex, int VarIndex, double Value)
        {
            // Constant variables map to the interface's Dataset members, and process variables map
            // to its Global members.
            InterfaceToDataset.SetDatasetValue(TimeIndex, VarIndex, Value);
        }

        /// <summary>
        /// Get the value of a contant variable at a certain time.
        /// </summary>
        /// <param name="TimeIndex">index of time. Ranges between [0 :NumberOfTimeSteps[</param>
        /// <param name="VarIndex">index of the non-constant variable. Ranges between [0 :NumberOfVariables[</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [Description("Get the value of a contant variable at a certain time.")]
        [Category("General")]
        [Argument("TimeIndex", "index of time. Ranges between [0 :NumberOfTimeSteps[", typeof(int))]
        [Argument("VarIndex", "index of the non-constant variable. Ranges between [0 :NumberOfVariables[", typeof(int))]
        public double GetConstantValue(int TimeIndex, int VarIndex)
        {
            return InterfaceToDataset.GetDatasetValue(TimeIndex, VarIndex);
        }

        /// <summary>
        /// Get the value of a specific identification Setting.
        /// </summary>
        /// <param name="Tag">Tag of the variable</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [Description("Get the value of a specific identification Setting.")]
        [Category("General")]
        [Argument("Tag", "Tag of the variable", typeof(string))]
        public string GetProcessValue(string Tag)
        {
            // Values come back as strings, so numeric settings such as Ec and vc must be converted
            // by the caller.
            return InterfaceToDataset.GetGlobalValue(Tag);
        }

        /// <summary>
        /// Set the value of a specific identification Setting.
        /// </summary>
        /// <param name="Tag">Tag of the variable</param>
        /// <param name="Value">Value to store in the setting.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [Description("Set the value of a specific identification Setting.")]
        [Category("General")]
        [Argument("Tag", "Tag of the variable", typeof(string))]
        [Argument("Value", "Value to store in the setting.", typeof(string))]
        public void SetProcessValue(string Tag, string Value)
        {
            InterfaceToDataset.SetGlobalValue(Tag, Value);
        }


        /// <summary>
        /// Get the tag of a indentification setting.
        /// </summary>
        /// <param name="index">Index of the setting. Index of the setting will be [0 : NumberOfIdentificationSettings[</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [Description("Get the tag of a indentification setting.")]
        [Category("General")]
        [Argument("index", "Index of the setting. Index of the setting will be [0 : NumberOfIdentificationSettings[", typeof(int))]
        public string GetProcessVariableTag(int index)
        {
            // index runs over [0, NumberOfProcessVariables[.
            return InterfaceToDataset.GetGlobalVarTag(index);
        }



        /// <summary>
        /// The visual name of the dataset used in SollaVex.
        /// </summary>
        [Description("The visual name of the dataset used in SollaVex.")]
        [Category("General")]
        public string DatasetName
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return InterfaceToDataset.VisualName;
            }
        }


        /// <summary>
        /// The number of datapoints in the set. The ID's of the points will be [0 : NumberOfDataPoints[
        /// </summary>
        [Description("The number of datapoints in the set. The ID's of the points will be [0 : NumberOfDataPoints[")]
        [Category("General")]
        public int NumberOfDataPoints
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return InterfaceToDataset.DataCount;
            }
        }

        /// <summary>
        /// The number of timsteps in the set. The indices of the timesteps will be [0 : NumberOfTimeSteps[
        /// </summary>
        [Description(" The number of timsteps in the set. The indices of the timesteps will be [0 : NumberOfTimeSteps[")]
        [Category("General")]
        public int NumberOfTimeSteps
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                // In the interface, time steps are SourceCount and points are DataCount.
                return InterfaceToDataset.SourceCount;
            }
        }

        /// <summary>
        /// The number of variables in the set. The indices of the variables will be [0 : NumberOfVariables[
        /// </summary>
        [Description("The number of variables in the set. The indices of the variables will be [0 : NumberOfVariables[")]
        [Category("General")]
        public int NumberOfVariables
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return InterfaceToDataset.VarsCount;
            }
        }

        /// <summary>
        /// The number of constant variables in the set. The indices of the constant variables will be [0 : NumberOfConstantVariables[
        /// </summary>
        [Description(" The number of constant variables in the set. The indices of the constant variables will be [0 : NumberOfConstantVariables[")]
        [Category("General")]
        public int NumberOfConstantVariables
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                // Constant variables have their own index range, separate from NumberOfVariables.
                return InterfaceToDataset.DatasetVarsCount;
            }
        }

        /// <summary>
        /// The number of identification settings known in the set
        /// </summary>
        [Description("The number of identification settings known in the set")]
        [Category("General")]
        public int NumberOfProcessVariables
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return InterfaceToDataset.GlobalVarsCount;
            }
        }


        /// <summary>
        /// Get the unit of a specific variable. The variable can be consant or non-constant.
        /// </summary>
        /// <param name="Tag">Tag of the variable</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [Description("Get the unit of a specific variable. The variable can be consant or non-constant.")]
        [Category("General")]
        [Argument("Tag", "Tag of the variable", typeof(string))]
        public string GetVariableUnit(string VarTag)
        {
            return InterfaceToDataset.GetVariableUnit(VarTag);
        }



        /// <summary>
        /// Get the description of a specific variable. The variable can be consant or non-constant.
        /// </summary>
        /// <param name="Tag">Tag of the variable</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [Description("Get the description of a specific variable. The variable can be consant or non-constant.")]
        [Category("General")]
        [Argument("Tag", "Tag of the variable", typeof(string))]
        public string GetVariableDescription(string VarTag)
        {
            return InterfaceToDataset.GetVariableDescription(VarTag);
        }

        /// <summary>
        /// Get the tag of a variable. This is only for non-constant variables!
        /// </summary>
        /// <param name="VarIndex">Index of the non-constant variable. Index ranges between [0 : NumberOfVariables[</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [Description("Get the tag of a variable. This is only for non-constant variables!")]
        [Category("General")]
        [Argument("VarIndex", "Index of the non-constant variable. Index ranges between [0 : NumberOfVariables[", typeof(int))]
        public string GetVariableTag(int VarIndex)
        {
            return InterfaceToDataset.GetVariableTag(VarIndex);
        }


        /// <summary>
        /// Get the tag of a variable. This is only for constant variables!
        /// </summary>
        /// <param name="VarIndex">Index of the constant variable. Index ranges between [0 : NumberOfConstantVariables[</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [Description("Get the tag of a variable. This is only for constant variables!")]
        [Category("General")]
        [Argument("VarIndex", "Index of the constant variable. Index ranges between [0 : NumberOfConstantVariables[", typeof(int))]
        public string GetConstantVariableTag(int VarIndex)
        {
            return InterfaceToDataset.GetDatasetVariableTag(VarIndex);
        }


        /// <summary>
        /// Get the index of a variable.  The variable can be consant or non-constant.
        /// </summary>
        /// <param name="VarTag">Tag of the variable</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [Description("Get the index of a variable.  The variable can be consant or non-constant.")]
        [Category("General")]
        [Argument("VarTag", "Tag of the variable", typeof(string))]
        public int GetVariableIndex(string VarTag)
        {
            // Accepts constant and non-constant tags alike, but the two kinds index separate
            // ranges. Pass the result to GetValue/SetValue for a non-constant tag and to
            // GetConstantValue/SetConstantValue for a constant one.
            return InterfaceToDataset.GetVariableIndex(VarTag);
        }


        /// <summary>
        /// Get the time description at a specific timestep.
        /// </summary>
        /// <param name="time">timestep  ranges between [0 :  NumberOfTimeSteps[ </param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [Description("Get the time description at a specific timestep.")]
        [Category("General")]
        [Argument("time", "timestep  ranges between [0 :  NumberOfTimeSteps[", typeof(int))]
        public string GetTimeDescription(int time)
        {
            return InterfaceToDataset.GetTimeDescription(time);
        }

        /// <summary>
        /// Get an overview of all variables.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [Description("Get an overview of all variables.")]
        [Category("General")]
        public string ListVariables()
        {
            return InterfaceToDataset.ListVariables();
        }

        /// <summary>
        /// Check if a variable exists in this set. Returns True if the variable is available.
        /// </summary>
        /// <param name="VarTag">Tag of the variable</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [Description("Check if a variable exists in this set. Returns True if the variable is available.")]
        [Argument("VarTag", "Tag of the variable", typeof(string))]
        public bool VariableExists(string VarTag)
        {
            // CMATCompatibility uses this to add sxx, syy and sxy only when they are absent.
            return InterfaceToDataset.VariableExists(VarTag);
        }


        /// <summary>
        /// Check if a variable is of the Values type. Returns True if the variable is a Value.
        /// </summary>
        /// <param name="VarTag">Tag of the variable</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [Description("Check if a variable is of the Values type. Returns True if the variable is a Value.")]
        [Category("General")]
        [Argument("VarTag", "Tag of the variable", typeof(string))]
        public bool isValuesVariable(string VarTag)
        {
            return InterfaceToDataset.IsVar(VarTag);
        }


        /// <summary>
        /// Check if a variable is of the Constant Values type. Returns True if the variable is a Constant Value.
        /// </summary>
        /// <param name="VarTag">Tag of the variable</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [Description("Check if a variable is of the Constant Values type. Returns True if the variable is a Constant Value.")]
        [Category("General")]
        [Argument("VarTag", "Tag of the variable", typeof(string))]
        public bool isConstantValuesVariable(string VarTag)
        {
            return InterfaceToDataset.IsDatasetVar(VarTag);
        }


        /// <summary>
        /// Check if a variable is of the Process Values type. Returns True if the variable is a Process Value.
        /// </summary>
        /// <param name="VarTag">Tag of the variable</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [Description("Check if a variable is of the Process Values type. Returns True if the variable is a Process Value.")]
        [Category("General")]
        [Argument("VarTag", "Tag of the variable", typeof(string))]
        public bool isProcessValuesVariable(string VarTag)
        {
            return InterfaceToDataset.IsGlobalVar(VarTag);
        }

        /// <summary>
        /// Get the variable type of a variable. Variable, constant or process variable. 
        /// </summary>
        /// <param name="VarTag">Tag of the variable</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [Description("Get the variable type of a variable. Variable, constant or process variable.")]
        [Category("General")]
        [Argument("VarTag", "Tag of the variable", typeof(string))]
        public string GetVariableType(string VarTag)
        {
            return InterfaceToDataset.GetVariableType(VarTag);
        }


        /// <summary>
        /// Change the name of a set.
        /// </summary>
        /// <param name="Name">New name of the dataset</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [Description("Change the name of a set.")]
        [Category("General")]
        [Argument("Name", "New name of the dataset", typeof(string))]
        public void SetName(string Name)
        {
            InterfaceToDataset.SetName(Name);
        }


        /// <summary>
        /// Add a non-constant variable to the dataset.
        /// </summary>
        /// <param name="name">Description of the variable</param>
        /// <param name="Tag">Tag of a variable that is unique</param>
        /// <param name="Unit">Unit of the variable</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [Description("Add a non-constant variable to the dataset.")]
        [Category("General")]
        [Argument("Name", "Description of the variable", typeof(string))]
        [Argument("Tag", "Tag of a variable that is unique", typeof(string))]
        [Argument("Unit", "Unit of the variable", typeof(string))]
        public void AddVariable(string name, string Tag, string Unit)
        {
            // Tag must be unique in the set. CMATCompatibility passes the VarTags member name as
            // Tag and its Description as name.
            InterfaceToDataset.AddVariable(name, Tag, Unit);
        }


        /// <summary>
        /// Add a constant variable to the dataset.
        /// </summary>
        /// <param name="name">Description of the variable</param>
        /// <param name="Tag">Tag of a variable that is unique</param>
        /// <param name="Unit">Unit of the variable</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [Description("Add a constant variable to the dataset.")]
        [Category("General")]
        [Argument("Name", "Description of the variable", typeof(string))]
        [Argument("Tag", "Tag of a variable that is unique", typeof(string))]
        [Argument("Unit", "Unit of the variable", typeof(string))]
        public void AddConstantVariable(string name, string Tag, string Unit)
        {
            InterfaceToDataset.AddDatasetVariable(name, Tag, Unit);
        }


        /// <summary>
        /// Add a Process variable to the dataset.
        /// </summary>
        /// <param name="Tag">Tag of a variable that is unique</param>
        /// <param name="name">Description of the variable</param>
        /// <param name="Unit">Unit of the variable</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [Description("Add a Process variable to the dataset.")]
        [Category("General")]
        [Argument("Name", "Description of the variable", typeof(string))]
        [Argument("Tag", "Tag of a variable that is unique", typeof(string))]
        [Argument("Unit", "Unit of the variable", typeof(string))]
        public void AddProcessVariable(string name, string Tag, string Unit)
        {
            InterfaceToDataset.AddGlobalVariable(name, Tag, Unit);
        }


        /// <summary>
        /// The width of the reference image in pixels
        /// </summary>
        [Description("The width of the reference image in pixels")]
        [Category("General")]
        public int ImageWidth
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return InterfaceToDataset.GetImageWidth();
            }
        }

        /// <summary>
        /// Get the width of the reference image in pixels
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [Description("Get the width of the reference image in pixels")]
        [Category("General")]
        public int GetImageWidth()
        {
            return InterfaceToDataset.GetImageWidth();
        }

        /// <summary>
        /// The height of the reference image in pixels
        /// </summary>
        [Description("The height of the reference image in pixels")]
        [Category("General")]
        public int ImageHeight
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return InterfaceToDataset.GetImageHeight();
            }
        }

        /// <summary>
        /// Get the height of the reference image in pixels
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [Category("General")]
        [Description("Get the height of the reference image in pixels")]
        public int GetImageHeight()
        {
            return InterfaceToDataset.GetImageHeight();
        }

        /// <summary>
        /// Get the image coordinate of a point
        /// </summary>
        /// <param name="PointID">ID of the data point. Ranges between [0 :NumberOfDataPoints[</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [Description("Get the image coordinate of a point")]
        [Category("General")]
        [Argument("PointID", "ID of the data point. Ranges between [0 :NumberOfDataPoints[", typeof(int))]
        public int GetImageCoordinateX(int PointID)
        {
            // GetPicCoordinate returns [x, y]. X and Y each make their own call, so reading both
            // costs two interface calls.
            return InterfaceToDataset.GetPicCoordinate(PointID)[0];
        }

        /// <summary>
        /// Get the image coordinate of a point
        /// </summary>
        /// <param name="PointID">ID of the data point. Ranges between [0 :NumberOfDataPoints[</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [Description("Get the image coordinate of a point")]
        [Category("General")]
        [Argument("PointID", "ID of the data point. Ranges between [0 :NumberOfDataPoints[", typeof(int))]
        public int GetImageCoordinateY(int PointID)
        {
            return InterfaceToDataset.GetPicCoordinate(PointID)[1];
        }


        /// <summary>
        /// Check if the dataset contains displacement data
        /// </summary>
        [Description("Check if the dataset contains displacement data")]
        [Category("General")]
        public bool SetContainsDisplacements
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return InterfaceToDataset.SetContainsDisplacements();
            }
        }


        /// <summary>
        /// Check if the dataset contains strain data
        /// </summary>
        [Description("Check if the dataset contains strain data")]
        [Category("General")]
        public bool SetContainsStrains
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return InterfaceToDataset.SetContainsStrains();
            }
        }


        /// <summary>
        /// Check if the dataset contains stress data
        /// </summary>
        [Description("Check if the dataset contains stress data")]
        [Category("General")]
        public bool SetContainsStresses
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return InterfaceToDataset.SetContainsStresses();
            }
        }


        /// <summary>
        /// Check if the dataset contains time data
        /// </summary>
        [Description("Check if the dataset contains time data")]
        [Category("General")]
        public bool SetContainsTimeData
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return InterfaceToDataset.SetContainsTimeData();
            }
        }


        /// <summary>
        /// Check if the dataset contains force data
        /// </summary>
        [Description("Check if the dataset contains force data")]
        [Category("General")]
        public bool SetContainsForceData
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return InterfaceToDataset.SetContainsForceData();
            }
        }

        /// <summary>
        /// Get extrinsic and internal parameters from a camera
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [Description("Get extrinsic and internal parameters from a camera")]
        [Category("General")]
        public double GetCameraParameter(int Camera,string PropertyTag)
        {
            return InterfaceToDataset.GetCameraParameter(Camera, PropertyTag);
        }

        /// <summary>
        /// Get the stereo configuration between two cameras
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [Description("Get the stereo configuration between two cameras")]
        public double GetStereoParameter(int Camera0,int Camera1, string PropertyTag)
        {
            return InterfaceToDataset.GetStereoParameter(Camera0, Camera1, PropertyTag);
        }

        /// <summary>
        /// Get the number cameras in the current setup
        /// </summary>
        [Description("Get the number cameras in the current setup")]
        [Category("General")]
        public int NumberOfCameras
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return InterfaceToDataset.NumberOfCameras;
            }
        }

        /// <summary>
        /// Get the ID of a stereo DIC point coupled to a linear DIC point.
        /// </summary>
        /// <param name="PointID">ID of the linear data point. Ranges between [0 :NumberOfDataPoints[</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int GetLDSFPointID(int PointID)
        {
            return InterfaceToDataset.GetLDSFPointID(PointID);
        }

        /// <summary>
        /// Get a destination dataset based on a CMAT setID
		/// Function for creating a compatibility object
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public SollaVexData GetDestinationDataSet_CMAT(SollaVexDataSession dataSession, string SetID)
        {
            // A new CMATCompatibility is made on each call. The returned set is loaded from the
            // session by SetID and is a separate object from this instance.
            return new CMATCompatibility(this).GetDestinationDataSet_CMAT(dataSession, SetID);
        }

        /// <summary>
        /// Member names are the literal variable tags, since ToString() supplies "sxx", "exx" and
        /// so on. Renaming a member therefore changes the tag it matches. Each member needs its
        /// Description attribute, because CMATCompatibility reads element [0] of it and a missing
        /// one throws IndexOutOfRangeException.
        /// </summary>
        public enum VarTags
        {
            [Description("Subset size")] ssDIC,
            [Description("Step size between subsets")] stepDIC,
            [Description("Correlation Criterion")] CriterionDIC,
            [Description("Interpolation scheme")] InterpolationDIC,
            [Description("Subset Shape function")] TransformationDIC,
            [Description("Timestep")] img_no,
            [Description("Picture Location X")] x_pic,
            [Description("Picture Location Y")] y_pic,
            [Description("Horizontal displacement U")] u,
            [Description("Horizontal displacement V")] v,
            [Description("Correlation factor")] r,
            [Description("Sigma value")] sigma,
            [Description("World Coordinate X")] x,
            [Description("World Coordinate Y")] y,
            [Description("World Coordinate Z")] z,
            [Description("Out-of-plane displacement")] w,
            [Description("Correlation factor 2D")] r_2D,
            [Description("Correlation factor 3D")] r_3D,
            [Description("Epipolar distance")] epi_dist,
            [Description("Horizontal displacement 2D")] u_2d,
            [Description("Vertical displacement 2D")] v_2d,
            [Description("Horizontal displacement 3D")] u_3d,
            [Description("Vertical displacement 3D")] v_3d,
            /// <summary>
            /// sxx, syy and sxy are the tags CMATCompatibility guarantees on a destination set.
            /// </summary>
            [Description("Stress Component X")] sxx,
            [Description("Stress Component Y")] syy,
            [Description("Stress Component XY")] sxy,
            [Description("Major Stress")] s1,
            [Description("Minor Stress")] s2,
            [Description("Von Mises Stress")] svm,
            [Description("Material Model")] matmodel,
            [Description("Elastic model")] elasttype,
            /// <summary>
            /// exx, eyy and exy are the tags Program's strain loader reads.
            /// </summary>
            [Description("Strain Component X")] exx,
            [Description("Strain Component Y")] eyy,
            [Description("Strain Component XY")] exy,
            [Description("Major Strain")] e1,
            [Description("Minor Strain")] e2,
            [Description("Shear Angle")] gamma,
            [Description("Von Mises strain")] evm,
            [Description("Velocity X")] vuu,
            [Description("Velocity Y")] vvv,
            [Description("Velocity Z")] vww,
            [Description("Strain rate X")] vexx,
            [Description("Strain rate Y")] veyy,
            [Description("Strain rate XY")] vexy,
            [Description("Acceleration X")] auu,
            [Description("Acceleration Y")] avv,
            [Description("Acceleration Z")] aww,
            [Description("RBM Corrected X")] corrX,
            [Description("RBM Corrected Y")] corrY,
            [Description("RBM Corrected Z")] corrZ,
            [Description("RBM Corrected U")] corrU,
            [Description("RBM Corrected V")] corrV,
            [Description("RBM Corrected W")] corrW,
            [Description("RBM U")] rbmU,
            [Description("RBM V")] rbmV,
            [Description("RBM W")] rbmW,
            [Description("Yield Criterion")] yield,
            [Description("Hardening Law")] hardening,
            [Description("potential")] potential,
            [Description("Visco model")] viscomodel,
            [Description("Tempeature")] temperature,
            [Description("Strain window size")] SW_size,
            [Description("Time Window size")] TW_size,
            [Description("Interpolation Time window")] timeinterp,
            [Description("Virtual Strain Gauge")] vsg,
            [Description("Interpolation Strain Window")] straininterp,
            [Description("Tensor Strain Window")] straintensor,
            [Description("Image Prefiltering")] prefiltering,
            [Description("History algorithm")] history,
            [Description("Shape function stereo DIC")] stereotransformation,
            /// <summary>
            /// The nine fRC tags give row R, column C of the deformation gradient.
            /// </summary>
            [Description("Deformation Gradient Component")] f00,
            [Description("Deformation Gradient Component")] f01,
            [Description("Deformation Gradient Component")] f02,
            [Description("Deformation Gradient Component")] f10,
            [Description("Deformation Gradient Component")] f11,
            [Description("Deformation Gradient Component")] f12,
            [Description("Deformation Gradient Component")] f20,
            [Description("Deformation Gradient Component")] f21,
            [Description("Deformation Gradient Component")] f22,
            [Description("Translation allong X-Axis")] tx,
            [Description("Translation allong Y-Axis")] ty,
            [Description("Translation allong Z-Axis")] tz,
            [Description("Rotation around X-Axis")] rx,
            [Description("Rotation around Y-Axis")] ry,
            [Description("Rotation around Z-Axis")] rz,
            [Description("Optical Center of the Camera")] cx,
            [Description("Optical Center of the Camera")] cy,
            [Description("Focal length of the Camera")] fx,
            [Description("Focal length of the Camera")] fy,
            [Description("Radial Distortion of the lens")] Kr1,
            [Description("Tangential Distortion of the lens")] Kt1,
            /// <summary>
            /// Program reads time as a constant variable, with one value per time step.
            /// </summary>
            [Description("Time")] time,
            [Description("Force")] force
        };
    }
    /// <summary>
    /// Turns a CMAT set ID into a destination set that is guaranteed to hold sxx, syy and sxy.
    /// </summary>
    [ProgId("LibApp.CMATCompatibility")]
    public class CMATCompatibility
    {
        private SollaVexData origin;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CMATCompatibility(SollaVexData dataSet)
        {
            origin = dataSet;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public SollaVexData GetDestinationDataSet_CMAT(SollaVexDataSession dataSession,string SetID)
        {
            // Loads the set from the session by SetID on every call.
            SollaVexData destination = new SollaVexData(dataSession, SetID);
            foreach (SollaVexData.VarTags stress in new[] { SollaVexData.VarTags.sxx, SollaVexData.VarTags.syy, SollaVexData.VarTags.sxy })
            {
                // Only missing tags are added, so repeated calls leave an existing set unchanged
                // and never add a duplicate.
                if (!destination.VariableExists(stress.ToString()))
                {
                    // GetField on the member name finds the enum's static field, where the
                    // Description attribute lives. Its text becomes the variable description, and
                    // the unit is left empty.
                    DescriptionAttribute description = (DescriptionAttribute)typeof(SollaVexData.VarTags).GetField(stress.ToString()).GetCustomAttributes(typeof(DescriptionAttribute), false)[0];
                    destination.AddVariable(description.Description, stress.ToString(), "");
                }
            }
            return destination;
        }
    }
}
