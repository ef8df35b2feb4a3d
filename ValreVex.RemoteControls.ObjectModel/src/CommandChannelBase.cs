namespace ValreVex.RemoteControls.ObjectModel
{
    /// <summary>
    /// This is classed for command channels, which is a channel that allows 
    /// commands to be sent to a remote contrrolled unit.
    /// </summary>
    public abstract class CommandChannelBase<T>
        : Channel<T>, ICommandChannel
        where T : IUnit
    {
        #region ICommandChannel Members


        /// <summary>
        /// This is the label for the raise button.
        /// </summary>
        public virtual string RaiseLabel { get; set; }


        /// <summary>
        /// This is the label for the lower button.
        /// </summary>
        public virtual string LowerLabel { get; set; }

        /// <summary>
        /// This is the mode for the relay.
        /// </summary>
        public virtual CommandMode Mode { get; set; }

        /// <summary>
        /// Raises or turns on a relay.
        /// </summary>
        public abstract void Raise();

        /// <summary>
        /// Lowers or turns off a relay.
        /// </summary>
        public abstract void Lower();

        /// <summary>
        /// This is the state of the relay.
        /// </summary>
        public virtual CommandRelayState RelayState { get; set; }

        #endregion

        /// <summary>
        /// This is a less-generic constructor that also sets the MyUnit property.
        /// </summary>
        /// <param name="myUnit"></param>
        protected CommandChannelBase(T myUnit)
            : base(myUnit)
        {
        }


        /// <summary>
        /// If both labels are present they are joined, as in "Raise / Lower". Otherwise whichever
        /// label is present is used, or an empty string if neither is.
        /// </summary>
        public override string ToString()
        {
            string label = "";
            bool hasRaiseLabel = !string.IsNullOrEmpty(RaiseLabel);
            bool hasLowerLabel = !string.IsNullOrEmpty(LowerLabel);
            if (hasRaiseLabel && hasLowerLabel)
            {
                label = RaiseLabel + " / " + LowerLabel;
            }
            else
            {
                if (hasRaiseLabel)
                    label = RaiseLabel;
                else
                    if (hasLowerLabel)
                    label = LowerLabel;
            }

            return label;
        }

        #region Events ****************************************************
        public event System.EventHandler<RelayStateChangedEventArgs> RelayStateChanged;


        protected void OnRelayStateChanged(RelayStateChangedEventArgs e)
        {
            if (RelayStateChanged != null)
                RelayStateChanged(this, e);
        }
        #endregion
    }

}
