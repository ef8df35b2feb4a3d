/*
 * Writes a PDF interactive form dictionary whose Fields array holds a reference to a single
 * signature field built from the given signature, with SigFlags set to 3. AddNotify adds that
 * field to the document so it is written as its own object the reference can point to.
 */
using System;
using System.Collections.Generic;
using Infragistics.Documents.Reports.PDF.Atoms;
namespace Infragistics.Documents.Reports.PDF
{
    class AcroForm : Object
    {
        private SignatureField _sf;

        public AcroForm(Signature signature)
        {
            _sf = new SignatureField(signature);
        }

        public override void AddNotify()
        {
            _document.Add(_sf);
        }

        public override void Write(Writer writer)
        {
            writer.Write(_id);
            writer.Write(" 0 obj");
            writer.Write((byte)0x0a);
            Dictionary dictionary = new Dictionary();
            dictionary.WrapBound = 1;
            Atoms.Array fields = new Atoms.Array();
            fields.Add(new Reference(_sf));
            dictionary.Add(new Name("Fields"), fields);
            dictionary.Add(new Name("SigFlags"), new Integer(3));
            dictionary.Write(writer);
            writer.Write((byte)0x0a);
            writer.Write("endobj");
            writer.Write((byte)0x0a);
        } // Write

    } // class AcroForm
} // namespace
