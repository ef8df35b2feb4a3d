/*
 * Signals a failed undo or redo step. UndoableActionBase throws it with the original error as the
 * inner exception, and UndoableActionCollection catches it so the remaining actions still run.
 */
using System;
using System.Runtime.Serialization;

namespace ValreVex.Core.UI.Design.Undo
{
    [Serializable]
    public class UndoRedoException : Exception
    {
        public UndoRedoException()
            : base("Undo or redo operation failed.")
        {
        }

        public UndoRedoException(String message)
            : base(message)
        {
        }

        public UndoRedoException(String message, Exception innerException)
            : base(message, innerException)
        {
        }

        protected UndoRedoException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
