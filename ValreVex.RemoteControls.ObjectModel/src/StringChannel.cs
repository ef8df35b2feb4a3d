using System;
using ValreVex.Core;

namespace ValreVex.RemoteControls.ObjectModel
{
  /// <summary>
  /// Defines a basic StringChannel.
  /// </summary>
  /// <remarks>
  /// StringChannels are optional, and aren't supported by all devices.
  /// </remarks>
  public abstract class StringChannel<T> : Channel<T>, IStringChannel where T : IUnit
  {
    /// <summary>
    /// Creates a new instance of StringChannel.
    /// </summary>
    protected StringChannel(T myUnit) : base(myUnit)
    {
    }
	  #region IStringChannel Members
    /// <summary>
    /// Gets or sets the text label for this channel.
    /// </summary>
    /// <remarks>
    /// The label should not be changed at runtime.
    /// </remarks>
    /// <value>Channel label.</value>
    public string Label
    {
      get;
      set;
    }

		/// <summary>
    /// Gets or sets a value indicating whether the current channel is online.
    /// </summary>
    /// <value>The channel status.</value>
    public override bool Online
		{
			get;
			set;
		}

    /// <summary>
    /// Gets or sets the string value of the measurement channel.
    /// </summary>
    /// <value>Channel value.</value>
  	public virtual string Value
		{
			get
			{
				return m_value;
			}
			set
			{
				// String equality compares content. Setting an equal value, or null over null,
				// raises nothing, while null to "" does raise the event.
				if (value != m_value)
				{
					// The field is stored before the event is raised, so handlers that read Value
					// see the new string.
					m_value = value;
					OnNewValue(new NewStringValueEventArgs(value));
				}
			}
		}
		private string m_value;

    /// <summary>
    /// Raised when a new value is received.
    /// </summary>
    public event EventHandler<NewStringValueEventArgs> NewValue;
		/// <summary>
		/// Raises the NewValue event.
		/// </summary>
    protected void OnNewValue(NewStringValueEventArgs e)
    {
      if (NewValue != null) NewValue(this, e);
    }

		#endregion

    /// <summary>
    /// Returns a <see cref="T:System.String"/> that 
    /// represents this instance of IStringChannel.
    /// </summary>
    /// <returns>
    /// A <see cref="T:System.String"/> that 
    /// represents this instance of IStringChannel.
    /// </returns>
    public override string ToString()
    {
      // This returns null if Label was never set.
      return Label;
    }
  }

  /// <summary>
  /// Contains data for the NewValue event.
  /// </summary>
  public class NewStringValueEventArgs : EventArgs
  {
    /// <summary>
    /// Gets or sets the new value.
    /// </summary>
    /// <value>New value.</value>
  	public string Value { get; set; }

    /// <summary>
    /// Creates a new instance of NewStringValueEventArgs.
    /// </summary>
    /// <param name="value">New value.</param>
    public NewStringValueEventArgs(string value)
    {
      Value = value;
    }
  }

}
