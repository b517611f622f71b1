/*
 * Declares an internal class in the FP33 namespace that has no members.
 */
namespace JalbeTix.Gadjets.FP33
{
    class DataStorageReader
    {

    }
}
