/*
 * Pairs reader and writer lock calls on a lockable object with disposable helpers that acquire in
 * their constructor and release in Dispose, so a using block around CreateReaderLock or
 * CreateWriterLock holds the lock for exactly that block.
 */
using System;

namespace ValreVex.Core;

public interface ILockableObject
{
	void AcquireReaderLock();
	void AcquireWriterLock();
	void ReleaseReaderLock();
	void ReleaseWriterLock();

	ILockHelper CreateReaderLock();
	ILockHelper CreateWriterLock();
}

public interface ILockHelper : IDisposable
{
	ILockableObject Parent { get; }
}

public sealed class ReaderLockHelper : ILockHelper
{
	public ReaderLockHelper(ILockableObject parent)
	{
		if (parent == null)
		{
			throw new ArgumentNullException("parent");
		}

		this.Parent = parent;

		// The lock is taken only after Parent is set, so Dispose releases on the object that was
		// locked; each Dispose call releases once more.
		parent.AcquireReaderLock();

		m_startTime = DateTime.Now;
	}

	#region IDisposable Members

	public void Dispose()
	{
		this.Parent.ReleaseReaderLock();
	}

	#endregion

	#region ILockHelper Members

	public ILockableObject Parent { get; private set; }

	#endregion

	private DateTime m_startTime;
}

public sealed class WriterLockHelper : ILockHelper
{
	public WriterLockHelper(ILockableObject parent)
	{
		if (parent == null)
		{
			throw new ArgumentNullException("parent");
		}

		this.Parent = parent;

		parent.AcquireWriterLock();
	}

	#region IDisposable Members

	public void Dispose()
	{
		this.Parent.ReleaseWriterLock();
	}

	#endregion

	#region ILockHelper Members

	public ILockableObject Parent { get; private set; }

	#endregion
}
