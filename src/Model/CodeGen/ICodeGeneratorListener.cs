/*
 * A listener with a single ExtendHandle hook that takes no arguments and returns nothing.
 */
namespace VALRELIO.Runtime.Metadata.CodeGen
{
    public interface ICodeGeneratorListener
    {
        void ExtendHandle();
    }
}
