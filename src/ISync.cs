/*
 * Declares one contract, a parameterless Sync method that returns a bool.
 */
namespace StandalonePOS
{
    public interface ISync
    {
        bool Sync();
    }
}
