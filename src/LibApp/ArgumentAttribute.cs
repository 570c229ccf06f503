using System;
using System.Runtime.CompilerServices;

namespace LibApp
{
    /// <summary>
    /// Attribute for .NET and Python compatibility of DeMatSii Addins.
    /// Functions of AddIns identified by this attribute are then exposed.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public class ArgumentAttribute : Attribute
    {
        Type typeField;

        /// <summary>
        /// Gets or sets the type expected for the argument.
        /// </summary>
        public Type argType { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        string nameField;

        /// <summary>
        /// Gets or sets the name of the argument.
        /// </summary>
        public string argName { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        string descriptionField;

        /// <summary>
        /// Gets or sets the description of the argument.
        /// </summary>
        public string argDescription { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        /// <summary>
        /// Constructs a 'SollaVexArgument' Attribute, used as call-arguments in methods of a DeMatSii Addin.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ArgumentAttribute(string Name, string Description, Type type)
        {
            // The arguments come in the order name, description, type, as every [Argument(...)]
            // use passes them. AllowMultiple lets a method carry one of these per parameter.
            argName = Name;
            argDescription = Description;
            argType = type;
        }
    }
}
