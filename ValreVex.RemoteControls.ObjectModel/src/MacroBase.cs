using System;


namespace ValreVex.RemoteControls.ObjectModel
{
    /// <summary>
    /// A class that holds state information on a macro on a remote controlled
    /// site or unit. Note that not all remote control sites and units will
    /// use macros.
    /// </summary>
    public abstract class MacroBase : UnitValueProviderBase, IMacro
    {
        #region Properties

        public int MacroNumber { get; set; }
        public virtual string Name { get; set; }
        public abstract bool Running { get; }
        /// <summary>
        /// This is two-state by default. Subclasses may override it to report more states.
        /// </summary>
        public virtual SimpleMacroStatus SimpleStatus
        {
            get
            {
                if (!this.Running)
                    return SimpleMacroStatus.Off;
                else
                    return SimpleMacroStatus.Running;
            }
        }


        /// <summary>
        /// This indicates whether the unit, which owns this macro, is online.
        /// It defaults to whatever the status of the conneciton to the remote
        /// site is, but can be determined by each individual type of unit
        /// and/or type of remote control site.
        /// </summary>
        public bool Online
        {
            get
            {
                // PollConnected counts as online for macros, so macro state is reported during
                // polling too.
                return (this.MyUnit.MySite.SiteConnectionState == SiteConnectionState.Connected ||
                        this.MyUnit.MySite.SiteConnectionState == SiteConnectionState.PollConnected
                        );
            }
        }


        #endregion


        #region Methods

        public abstract void Run();
        public abstract void Stop();

        public override string ToString()
        {
            return this.Name;
        }
        #endregion


        #region Events

        public event EventHandler<StatusChangedEventArgs> StatusChanged;
        protected void OnStatusChanged(StatusChangedEventArgs e)
        {
            if (StatusChanged != null)
                StatusChanged(this, e);
        }

        #endregion


    }

}
