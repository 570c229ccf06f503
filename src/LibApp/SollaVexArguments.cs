#pragma warning disable CA1050, CA1060, IDE0060, IDE1006, CA1822, CA2200
using System;
using System.Diagnostics.CodeAnalysis;
using LibInterface;
using System.Runtime.CompilerServices;

namespace LibApp
{
    /// <summary>
    /// Object that reads, stores and makes available arguments passed from SollaVex to the AddIn.
    /// </summary>
    public class SollaVexArguments
    {
        /// <summary>
        /// Names and descriptions are kept as ';'-joined strings. Neither may contain ';', or the
        /// lists fall out of step with the answers.
        /// </summary>
        IDataset InterfaceToApplication;
        string ArgumentNames = "";
        string ArgumentDescriptions = "";
        string[] ArgumentValues;

        [MethodImpl(MethodImplOptions.NoInlining)]
        private IDataset GetInterfaceToApplication(SollaVexDataSession session)
        {
            return (IDataset)session.InterfaceToApplication;
        }

        /// <summary>
        /// Constructor for object storing ordered arguments given to the AddIn.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SuppressMessage("Gendarme.Rules.BadPractice", "PreferUnsingMarshaledMethodsRule")]
        public SollaVexArguments(SollaVexDataSession SollaVexSession)
        {
            InterfaceToApplication = GetInterfaceToApplication(SollaVexSession);
        }

        /// <summary>
        /// Method to add an argument name and description to the list of arguments that need to be filled.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddArgument(string ArgumentName, string ArgumentDescription)
        {
            // The separator goes in only once a name is present, giving "a;b;c" with no leading
            // ';'.
            if (ArgumentNames != "")
            {
                ArgumentNames += ";";
                ArgumentDescriptions += ";";
            }
            ArgumentNames += ArgumentName;
            ArgumentDescriptions += ArgumentDescription;
        }

        /// <summary>
        /// Shows a form for the user to fill out the arguments. Makes the object able to return user-filled-out arguments.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UI_AskArguments(string MainDescription)
        {
            // Answer i belongs to the i-th AddArgument call. Calling GetArgument before this
            // leaves ArgumentValues null and throws NullReferenceException; an index past the
            // answers throws IndexOutOfRangeException.
            ArgumentValues = InterfaceToApplication.UI_AskArguments(ArgumentNames, ArgumentDescriptions, MainDescription).Split(';');
        }

        /// <summary>
        /// Returns the argument in string format indexed by argument number.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetArgument(int indexArgument)
        {
            return ArgumentValues[indexArgument];
        }

        /// <summary>
        /// Returns the argument in double format indexed by argument number.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public double GetArgument_AsDouble(int indexArgument)
        {
            return Convert.ToDouble(GetArgument(indexArgument));
        }
    }
}
