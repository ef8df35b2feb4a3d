/*
 * Typed view of a macro's owning unit over MacroBase.MyUnit, so derived macros get their unit as T
 * without casting.
 */
using ValreVex.RemoteControls.ObjectModel;


namespace ValreVex.RemoteControls.ObjectModel
{
    public abstract class Macro<T> : MacroBase where T : IUnit
    {
        #region Properties *************************************************

        public T MyUnit
        {
            get
            {
                // The cast throws if the base holds a unit of another type.
                return (T)base.MyUnit;
            }
            set
            {
                base.MyUnit = value;
            }
        }
        #endregion


        protected Macro(T myUnit)
        {
            this.MyUnit = myUnit;
        }
    }
}
