using System;
using System.IO;
using System.Text;

namespace TorroVia.Debug
{
	/// <summary>
	/// This implementation of the ITraceConsumer interface writes data
	/// to a file. When constructed, a filename must be given and a
	/// TraceEventsupplier object.
	/// </summary>
	public class FileTraceConsumer : TraceConsumerBase
	{
		private string _filename;
		private byte[] _sendprompt;
		private byte[] _receiveprompt;
		private byte[] _neutralprompt;
		private bool _postCRLF;
		private byte[] _crlf = new byte[]{13,10}; 
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="filename">The file to write trace events to.</param>
		/// <param name="overwrite">Whether or not to overwrite current file.</param>
		/// <param name="supplier">The object to recieve trace events from.</param>
		public FileTraceConsumer(string filename, bool overwrite, ITraceSupplier supplier) : base(supplier)
		{
			_filename = filename;
			if(overwrite)
			{
				// delete the file's contents before we begin
				FileStream fs = new FileStream(_filename, FileMode.Create, FileAccess.Write);
				fs.Close();
			}
		}
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="filename">The file to write trace events to.</param>
		/// <param name="supplier">The object to recieve trace events from.</param>
		public FileTraceConsumer(string filename, ITraceSupplier supplier):this(filename, true, supplier)
		{
		}

		#region ITraceConsumer
		public override string SendPrompt
		{
			set
			{
				if(value != null && value.Length > 0)
				{
					_sendprompt = System.Text.Encoding.Default.GetBytes(value);
				}
				else
				{
					_sendprompt = null;
				}
			}
			get
			{
				string ret = "";
				if(_sendprompt != null && _sendprompt.Length > 0)
				{
					ret = System.Text.Encoding.Default.GetString(_sendprompt);
				}
				return ret;
			}
		}
		public override string ReceivePrompt
		{
			set
			{
				if(value != null && value.Length > 0)
				{
					_receiveprompt = System.Text.Encoding.Default.GetBytes(value);
				}
				else
				{
					_receiveprompt = null;
				}
			}
			get
			{
				string ret = "";
				if(_receiveprompt != null && _receiveprompt.Length > 0)
				{
					ret = System.Text.Encoding.Default.GetString(_receiveprompt);
				}
				return ret;
			}
		}
		public override string NeutralPrompt
		{
			set
			{
				if(value != null && value.Length > 0)
				{
					_neutralprompt = System.Text.Encoding.Default.GetBytes(value);
				}
				else
				{
					_neutralprompt = null;
				}
			}
			get
			{
				string ret = "";
				if(_neutralprompt != null && _neutralprompt.Length > 0)
				{
					ret = System.Text.Encoding.Default.GetString(_neutralprompt);
				}
				return ret;
			}
		}
		/// <summary>
		/// This boolean value controls whether or not a CR LF pair
		/// will be added after each trace event. This is useful
		/// when the trace events are text based.
		/// </summary>
		private bool AddCarriageReturnLineFeed
		{
			set
			{
				_postCRLF = value;
			}
			get
			{
				return _postCRLF;
			}
		}

		/// <summary>
		/// This method recieves and processes trace events.
		/// </summary>
		/// <param name="sender">Object that called this method.</param>
		/// <param name="e">The argument to this method.</param>
		public override void TraceEvent(object sender, TraceEventArgs e)
		{
			// open the file and go to the end
			FileStream fsobj = new FileStream(_filename, FileMode.OpenOrCreate, FileAccess.Write);
			fsobj.Position = fsobj.Length;
			switch(e.Direction)
			{
				case TraceDirection.Sending:
					if(_sendprompt != null)
					{
						fsobj.Write(_sendprompt, 0, _sendprompt.Length);
					}
					break;
				case TraceDirection.Receiving:
					if(_receiveprompt != null)
					{
						fsobj.Write(_receiveprompt, 0, _receiveprompt.Length);
					}
					break;
				case TraceDirection.Neutral:
					if(_neutralprompt != null)
					{
						fsobj.Write(_neutralprompt, 0, _neutralprompt.Length);
					}
					break;
			}
			fsobj.Write(e.Buffer, e.Offset, e.Size);
			if(_postCRLF)
			{
				fsobj.Write(_crlf, 0, _crlf.Length);
			}
			fsobj.Close();
		}
		#endregion
	}
}
