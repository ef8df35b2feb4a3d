/*
 * Disposable handle that exposes, through Parent, the ILockableObject it relates to.
 */
using System;

namespace ValreVex.Core
{
    public interface ILockHelper : IDisposable
    {
        ILockableObject Parent
        {
            get;
        }
    }
}
