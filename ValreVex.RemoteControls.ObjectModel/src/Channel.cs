namespace ValreVex.RemoteControls.ObjectModel
{
    /// <summary>
    /// This is an implmementation of the channel base class that allows 
    /// the specification of the parent unit type.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public abstract class Channel<T>
        : ChannelBase
        where T : IUnit
    {
        /// <summary>
        /// This hides the base MyUnit with a typed view; the cast throws if the base holds a unit
        /// that is not a T.
        /// </summary>
        public T MyUnit 
        {
            get
            {
                return (T)base.MyUnit;
            }
            private set
            {
                base.MyUnit = value;
            }
        }


        public void SetMyUnit(T t)
        {
            this.MyUnit = t;
        }


        /// <summary>
        /// Channels are always reported online by default. The setter discards the value unless a
        /// subclass overrides it.
        /// </summary>
        public override bool Online
        {
            get
            {
                return true;
            }

            set { }
        }


        protected Channel(T myUnit)
        {
            this.MyUnit = myUnit;
        }
    }

}
