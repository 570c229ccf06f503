using System.Runtime.CompilerServices;
namespace LibApp
{
    /// <summary>
    /// This namespace brings together all of the objects that are used by SollaVex applications.
    /// </summary>
    internal class NamespaceDoc
    {
        /// <summary>
        /// The JIT never inlines this empty constructor, so calls keep their own frame.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public NamespaceDoc()
        {
        }
    }
}
