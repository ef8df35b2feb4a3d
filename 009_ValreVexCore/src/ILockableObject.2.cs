namespace ValreVex.Core
{
    public interface ILockableObject
    {
        void AcquireReaderLock();
        void AcquireWriterLock();
        void ReleaseReaderLock();
        void ReleaseWriterLock();

        ILockHelper CreateReaderLock();
        ILockHelper CreateWriterLock();
    }
}
