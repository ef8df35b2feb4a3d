namespace TorroVia.Debug
{
	/// <summary>
	/// This base class implements the very basic of a trace consumer.
	/// </summary>
	public abstract class TraceConsumerBase : ITraceConsumer
	{
		private TraceEventHandler _handler;
		private bool _started = false;
		private ITraceSupplier _supplier;

		public TraceConsumerBase(ITraceSupplier supplier)
		{
			if(supplier != null)
			{
				_supplier = supplier;
				_handler = new TraceEventHandler(TraceEvent);
				_supplier.Trace += _handler;
				_started = true;
			}
		}

		#region ITraceConsumer Members

		public void Start()
		{
			if(!_started && _supplier != null)
			{
				_supplier.Trace += _handler;
				_started = true;
			}
		}

		public void Stop()
		{
			if(_started && _supplier != null)
			{
				_supplier.Trace -= _handler;
				_started = false;
			}
		}

		public abstract string SendPrompt{set; get;}
		public abstract string ReceivePrompt{set; get;}
		public abstract string NeutralPrompt{set; get;}

		/// <summary>
		/// This should be overridden in child classes for specific
		/// implementations.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public virtual void TraceEvent(object sender, TraceEventArgs e)
		{
		}

		#endregion
	}
}
