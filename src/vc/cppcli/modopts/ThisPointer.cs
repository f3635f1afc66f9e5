/*
 * Declares an empty internal class with no members.
 */
namespace vc.cppcli.modopts
{
    class ThisPointer
    {
    }
}
