using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.AutoPilot.Logging
{
    /// <summary>
    /// A row of a logging table: the derived class names its table and its fields, and gives the
    /// values in the same order; the insert command is built from the two.
    /// </summary>
    public abstract class LogItemBase : Fields, ILogItem
    {
        private int? m_siteId;
        private string m_networkName;
        private string m_siteName;

        protected LogItemBase()
        {
            FieldNames = new List<string>();
        }

        public DateTime Timestamp { get; set; }

        /// <summary>The unit's offset from UTC when the item was taken.</summary>
        public int TimeZoneOffset { get; set; }

        public IUnit Unit { get; set; }

        public string TableName { get; protected set; }

        /// <summary>The columns written, in the order of <see cref="GetValues"/>.</summary>
        protected IList<string> FieldNames { get; private set; }

        public string NetworkName
        {
            get { return m_networkName ?? (Unit != null ? Unit.NetworkName : ""); }
            set { m_networkName = value; }
        }

        public string SiteName
        {
            get { return m_siteName ?? (Unit != null ? Unit.UnitName : ""); }
            set { m_siteName = value; }
        }

        public int SiteId
        {
            get { return m_siteId ?? (Unit != null ? Unit.UnitId : 0); }
            set { m_siteId = value; }
        }

        public string FieldList
        {
            get { return string.Join(", ", FieldNames); }
        }

        public string ParameterList
        {
            get { return string.Join(", ", FieldNames.Select(f => "@" + f)); }
        }

        /// <summary>The values of the fields, in the order of <see cref="FieldNames"/>.</summary>
        protected abstract IList<object> GetValues();

        public abstract string ToCsvString();

        public abstract string ToLogString();

        private string InsertCommandText
        {
            get { return string.Format("INSERT INTO {0} ({1}) VALUES ({2})", TableName, FieldList, ParameterList); }
        }

        public TCommand CreateInsertCommand<TCommand, TParameter>()
            where TCommand : DbCommand, new()
            where TParameter : DbParameter, new()
        {
            TCommand command = new TCommand();
            command.CommandText = InsertCommandText;
            command.Parameters.AddRange(DatabaseCommandFactory.CreateParameters<TParameter>(FieldNames.Select(f => "@" + f).ToList(), GetValues()).ToArray());
            return command;
        }

        public DbCommand CreateInsertCommand(DbConnection conn)
        {
            DbCommand command = conn.CreateCommand();
            command.CommandText = InsertCommandText;
            command.Parameters.AddRange(DatabaseCommandFactory.CreateParameters(command, FieldNames.Select(f => "@" + f).ToList(), GetValues()).ToArray());
            return command;
        }

        /// <summary>Items sort by time.</summary>
        public int CompareTo(ILogItem other)
        {
            return other == null ? 1 : Timestamp.CompareTo(other.Timestamp);
        }
    }
}
