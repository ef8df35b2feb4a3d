/*
 * Typed list of AsnObjectBase items backed by an ArrayList; AsnApplication uses it to hold decoded
 * or to-be-encoded objects in order. Null and duplicate entries are accepted.
 */
using System;
using System.Collections;

namespace TorroVia.Encoding.Asn
{
    public class AsnObjectCollection
    {
        private ArrayList _objects = new ArrayList();

        public AsnObjectCollection()
        {
        }

        public int Count
        {
            get
            {
                return _objects.Count;
            }
        }

        public bool IsSynchronized
        {
            get
            {
                return _objects.IsSynchronized;
            }
        }

        public object SyncRoot
        {
            get
            {
                return _objects.SyncRoot;
            }
        }

        public void CopyTo(Array array, int index)
        {
            _objects.CopyTo(array, index);
        }

        /// <summary>
        /// Lets foreach walk the items in insertion order; changing the collection during that walk
        /// invalidates the enumerator.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return _objects.GetEnumerator();
        }

        public AsnObjectBase this[int index]
        {
            get
            {
                // A bad index throws IndexOutOfRangeException here rather than the
                // ArgumentOutOfRangeException that ArrayList would raise.
                if( index > -1 && index < _objects.Count ) {
                    return (AsnObjectBase) _objects[index];
                }

                throw new IndexOutOfRangeException();
            }
        }

        public void Add( AsnObjectBase asnobject )
        {
            _objects.Add(asnobject);
        }

        public void Clear()
        {
            _objects.Clear();
        }

        public void Remove( int index )
        {
            if( index > -1 && index < _objects.Count ) {
                _objects.RemoveAt(index);
                return;
            }

            throw new IndexOutOfRangeException();
        }

        /// <summary>
        /// Removes the first matching entry and does nothing if the entry is absent.
        /// </summary>
        public void Remove( AsnObjectBase asnobject )
        {
            _objects.Remove(asnobject);
        }
    }
}
