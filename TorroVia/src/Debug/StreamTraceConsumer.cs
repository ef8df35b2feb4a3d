/*
 * Writes trace events to a stream as raw bytes. For each event it writes an optional prompt chosen
 * by the event's direction, then the event's payload, then an optional two-byte trailer. Prompts
 * are kept as byte arrays encoded with the default text encoding, so the conversion happens once
 * when a prompt is set rather than on every event. Every write is flushed at once, and nothing is
 * written while the stream is null.
 */
using System;
using System.IO;
using System.Text;

namespace TorroVia.Debug
{
    public class StreamTraceConsumer : TraceConsumerBase
    {
        private Stream _stream;
        /// <summary>
        /// Null means no prompt is written for that direction; each setter stores null for a null
        /// or empty string.
        /// </summary>
        private byte[] _sendprompt;
        private byte[] _receiveprompt;
        private byte[] _neutralprompt;
        private byte[] _crlf = {0x13,0x10};

        /// <summary>
        /// When true, TraceEvent writes the _crlf bytes after each payload.
        /// </summary>
        private bool _postCRLF;

        public StreamTraceConsumer( Stream stream, ITraceSupplier supplier ) : base(supplier)
        {
            _stream = stream;
        }

        public override string SendPrompt
        {
            get {
                string result = "";

                if( _sendprompt != null && _sendprompt.Length > 0 ) {
                    // The name is fully qualified because, inside TorroVia.Debug, a bare Encoding
                    // would resolve to the TorroVia.Encoding namespace.
                    result = System.Text.Encoding.Default.GetString(_sendprompt);
                }

                return result;
            }

            set {
                if( value != null && value.Length > 0 ) {
                    _sendprompt = System.Text.Encoding.Default.GetBytes(value);
                }
                else {
                    _sendprompt = null;
                }
            }
        }

        public override string ReceivePrompt
        {
            get {
                string result = "";

                if( _receiveprompt != null && _receiveprompt.Length > 0 ) {
                    result = System.Text.Encoding.Default.GetString(_receiveprompt);
                }

                return result;
            }

            set {
                if( value != null && value.Length > 0 ) {
                    _receiveprompt = System.Text.Encoding.Default.GetBytes(value);
                }
                else {
                    _receiveprompt = null;
                }
            }
        }

        public override string NeutralPrompt
        {
            get {
                string result = "";

                if( _neutralprompt != null && _neutralprompt.Length > 0 ) {
                    result = System.Text.Encoding.Default.GetString(_neutralprompt);
                }

                return result;
            }

            set {
                if( value != null && value.Length > 0 ) {
                    _neutralprompt = System.Text.Encoding.Default.GetBytes(value);
                }
                else {
                    _neutralprompt = null;
                }
            }
        }

        private bool AddCarriageReturnLineFeed
        {
            get {
                return _postCRLF;
            }

            set {
                _postCRLF = value;
            }
        }

        /// <summary>
        /// Writes the prompt first and then the slice of e.Buffer starting at e.Offset for e.Size
        /// bytes, so prompt and data always appear in that order. A direction outside the three
        /// cases gets no prompt, but its payload is still written.
        /// </summary>
        public override void TraceEvent( object sender, TraceEventArgs e )
        {
            switch( e.Direction ) {
                case TraceDirection.Sending:
                    if( _sendprompt != null ) {
                        WriteStream(_sendprompt,0,_sendprompt.Length);
                    }
                    break;

                case TraceDirection.Receiving:
                    if( _receiveprompt != null ) {
                        WriteStream(_receiveprompt,0,_receiveprompt.Length);
                    }
                    break;

                case TraceDirection.Neutral:
                    if( _neutralprompt != null ) {
                        WriteStream(_neutralprompt,0,_neutralprompt.Length);
                    }
                    break;
            }

            WriteStream(e.Buffer,e.Offset,e.Size);

            if( _postCRLF ) {
                WriteStream(_crlf,0,_crlf.Length);
            }
        }

        /// <summary>
        /// Flushing after each write pushes the output through at once, even if the stream is never
        /// closed.
        /// </summary>
        private void WriteStream( byte[] buffer, int offset, int size )
        {
            if( _stream != null ) {
                _stream.Write(buffer,offset,size);
                _stream.Flush();
            }
        }
    }
}
