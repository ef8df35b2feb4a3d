/*
 * Lets an object produce a byte array representation of itself through GetBytes.
 */
namespace ValreVex.Core
{
    public interface IWritable
    {
        byte[] GetBytes();
    }
}
