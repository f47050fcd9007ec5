// Stand-in for the QFramework library: RedPacket.cs only names its namespace, which a referenced
// assembly holds only with a type in it.
namespace QFramework
{
    internal class Placeholder
    {
    }
}
