/*
 * Declares Structs, a public class that has no members at all.
 */
namespace StandalonePOS
{
    public class Structs
    {
    }
}
