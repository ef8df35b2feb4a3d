namespace ValreVex.RemoteControls.ArcPlus
{
	///<summary>
	///Base class for all Peripheral classes.
	///</summary>
	public abstract class Peripheral : ArcPlusSettings
	{
		public const int MaxIntegratedInputUnits = 16;
		public const int MaxIntegratedCommandRelays = 32;
		public const int MaxStatusDisplayUnits = 16;
		public const int InputChannelsPerUnit = 16;
		public const int CommandChannelsPerUnit = 8;		
		public const int StatusLedsPerUnit = 32;

		public byte Id { get; set; }

		/// <summary>Returns a the first channel number based on the Id.</summary>
		public int FirstChannel
		{
			// Ids start at 0 and channel numbers start at 1. For example, Id 2 with 16 channels
			// gives a first channel of 2*16+1 = 33.
			get { return ((int)Id * this.ChannelCount) + 1; }
		} //property

		/// <summary>Returns the last channel number number based on the Id.</summary>
		public int LastChannel
		{
			// Continuing the example, Id 2 with 16 channels ends at (2+1)*16 = 48, so this unit
			// covers channels 33 to 48.
			get { return ((int)(Id + 1) * this.ChannelCount); }
		} //property

		/// <summary>Gets or sets the current peripheral state.</summary>
		public abstract PeripheralCurrentState CurrentState { get; set; }

		/// <summary>Returns the number of channels for this peripheral.</summary>
		/// <remarks>Override in subclasses.</remarks>
		public abstract int ChannelCount { get; }

		/// <summary>Constructs a peripheral object.</summary>
		/// <param name="myArcPlus">The parent ARC+ for this object.</param>
		protected Peripheral(ArcPlusUnit myArcPlus)
			: base(myArcPlus)
		{
		} //constructor

	} //class
} //namespace
