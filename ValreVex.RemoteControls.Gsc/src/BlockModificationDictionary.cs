/*
 * Indexes BlockModification items by BlockName, so lookups go by block name and adding a second
 * item with the same name throws.
 */
using System;
using System.Collections.ObjectModel;
using ValreVex.RemoteControls.Gsc.Protocol;

namespace ValreVex.RemoteControls.Gsc
{
    internal class BlockModificationDictionary : KeyedCollection<string, BlockModification>
    {
        protected override string GetKeyForItem(BlockModification item)
        {
            if (item == null)
                throw new ArgumentNullException("item");

            return item.BlockName;
        }
    }
}
