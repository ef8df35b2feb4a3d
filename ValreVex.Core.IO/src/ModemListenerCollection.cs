/*
 * Keys modem listeners by ModemName in a thread-safe keyed collection; a null item throws
 * ArgumentNullException instead of yielding a key.
 */
using System;

namespace ValreVex.Core.IO
{
    class ModemListenerCollection : ThreadSafeKeyedCollection<String, IModemListener>
    {
        protected override string GetKeyForItem(IModemListener item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }

            return item.ModemName;
        }
    }
}
