/*
 * Navigator node whose payload is an IUnit and whose label is the unit's ToString text. The
 * capability flags default to false, except CanAddEvent, which holds when the unit implements
 * ISupportsEvents, and CanConfigureLogging, which defaults to true. Subclasses override these
 * flags and must supply the tool tip and the icon.
 */
using System.Drawing.Printing;
using ValreVex.Core;
using ValreVex.Core.ApplicationEvents;
using ValreVex.Core.IO;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.AutoPilot.Framework.Navigator
{
    public abstract class UnitNodeBase : DataNodeBase<IUnit>, INodeSupportsToolTip, INodeSupportsLogging
    {
        #region Public Properties

        public virtual bool CanAddAlarm
        {
            get { return false; }
        }

        public virtual bool CanAddEvent
        {
            get { return NodeData is ISupportsEvents; }
        }

        public virtual bool CanRunMacro
        {
            get { return false; }
        }

        public virtual bool CanMute
        {
            get { return false; }
        }

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// unit.ToString() is evaluated for the base call, so a null unit throws before NodeData is
        /// set.
        /// </summary>
        public UnitNodeBase(IUnit unit)
            : base(unit.ToString(), unit)
        {
        }

        #endregion

        #region Public Methods and Operators

        public abstract string GetToolTip();

        #endregion

        #region Implemented Interfaces

        #region INodeSupportsLogging

        public virtual bool CanConfigureLogging
        {
            get { return true; }
        }

        /// <summary>
        /// Returns null when the unit is not ILoggable, so callers must check the result.
        /// </summary>
        public ILoggable GetTarget()
        {
            return NodeData as ILoggable;
        }

        #endregion

        #endregion
    }
}
