/*
 * Exposes a read-only key of type T supplied by the implementing object.
 */
namespace ValreVex.Core
{
    public interface IDefinesConstructorDictionaryKey<T>
    {
        T DictionaryKey { get; }
    }
}
