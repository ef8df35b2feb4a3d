using System;
using System.Data.Common;
using System.Collections.Generic;
using System.Text;
using System.Data;
using ValreVex.RemoteControls.ObjectModel;
using ValreVex.Core;
using System.Diagnostics.CodeAnalysis;
using ValreVex.AutoPilot.Charts;
using ValreVex.AutoPilot.Framework;
namespace ValreVex.AutoPilot.Logging
{
    /// <summary>
    /// A base class for SQL databases.
    /// </summary>
    /// <typeparam name="TConnection">The *Connection type.</typeparam>
    /// <typeparam name="TCommand">The *Command type.</typeparam>
    /// <typeparam name="TDataAdaptor">The *DataAdaptor type.</typeparam>
    /// <typeparam name="TParameter">The *Parameter type.</typeparam>
    public abstract partial class SqlDatabaseBase<TConnection, TCommand, TDataAdaptor, TParameter> : LoggingDatabaseBase, IUpdatable
        where TConnection : DbConnection, IDisposable, new()
        where TCommand : DbCommand, IDisposable, new()
        where TDataAdaptor : DbDataAdapter, new()
        where TParameter : DbParameter, new()
    {
        #region Protected Methods

        /// <summary>
        /// Creates the alter command used to add columns to tables.
        /// </summary>
        /// <param name="table">The table.</param>
        /// <param name="definition">The definition.</param>
        /// <returns>The alter command.</returns>
        protected abstract String CreateAlterCommand(String table, ColumnDefinition definition);

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the user id.
        /// </summary>
        /// <value>The user id.</value>
        public virtual String UserId { get; set; }

        /// <summary>
        /// Gets or sets the password.
        /// </summary>
        /// <value>The password.</value>
        public String Password { get; set; }

        #endregion

        #region Public Instance Methods

        /// <summary>
        /// Creates a connection to the database.
        /// </summary>
        /// <returns>The connection.</returns>
        public abstract IDatabaseConnectionManager<TConnection> CreateConnection();

        #endregion

        /// <summary>
        /// Gets the connection string.
        /// </summary>
        /// <value>The connection string.</value>
        public virtual String ConnectionString
        {
            get
            {
                // The base class has no connection string; derived databases override this.
                return String.Empty;
            }
        }

        /// <summary>
        /// Gets the data type names.
        /// </summary>
        /// <value>The data type names.</value>
        protected IDictionary<Type, String> DataTypeNames { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="SqlDatabaseBase&lt;V, W, X, Y&gt;"/> class.
        /// </summary>
        protected SqlDatabaseBase()
        {
            // These are the SQL type names used when building column definitions. Only these four
            // CLR types have entries, and a lookup for any other type throws KeyNotFoundException.
            this.DataTypeNames = new Dictionary<Type, String>();
            this.DataTypeNames.Add(typeof(String), "VARCHAR");
            this.DataTypeNames.Add(typeof(Int32), "INTEGER");
            this.DataTypeNames.Add(typeof(DateTime), "DATETIME");
            this.DataTypeNames.Add(typeof(Boolean), "BIT");
        }

        #region Public Overridden Methods

        /// <summary>
        /// Any failure during the upgrade is rethrown as a DatabaseUpgradeException that carries
        /// the inner message.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2201")]
        public override void ApplyUpgrades()
        {
            try
            {
                using (IDatabaseConnectionManager<TConnection> connection = this.CreateConnection())
                {
                    // Each upgrade checks the current schema before changing it, so running
                    // ApplyUpgrades again on an already upgraded database adds nothing.
                    IList<String> tableNames = this.GetTableNames(connection);
                    if (!tableNames.Contains("VirtualTelemetry"))
                    {
                        this.AddTableVirtualTelemetry(connection);
                    }
                    if (!tableNames.Contains("VirtualStatusChanges"))
                    {
                        this.AddTableVirtualStatusChanges(connection);
                    }
                    this.UpgradeAddAlarmColumns(connection);
                    this.UpgradeAddEventColumns(connection);
                }
            }
            catch(Exception ex)
            {
                throw new DatabaseUpgradeException("Database upgrade failed. " + ex.Message, ex);
            }
        }

        /// <summary>
        /// Upgrades the add alarm columns.
        /// </summary>
        /// <param name="connection">The connection.</param>
        private void UpgradeAddAlarmColumns(IDatabaseConnectionManager<TConnection> connection)
        {
            // Column names are matched with an exact, case-sensitive Contains. A column whose case
            // differs from these names would be added again.
            List<String> columnNames = new List<String>(this.GetColumnNames(connection, "Alarms"));
            List<UpdateColumnDefinition> columnDefinitions = new List<UpdateColumnDefinition>();
            columnDefinitions.Add(new UpdateColumnDefinition("AlarmClass", this.DataTypeNames[typeof(Int32)], "0"));
            columnDefinitions.Add(new UpdateColumnDefinition("SourceIndex", this.DataTypeNames[typeof(Int32)], "0"));
            // Existing alarm rows get this date literal in the new column through AddColumn's
            // UPDATE.
            columnDefinitions.Add(new UpdateColumnDefinition("UTCInactiveTime", this.DataTypeNames[typeof(DateTime)], "#1/1/1970#"));
            columnDefinitions.Add(new UpdateColumnDefinition("Disposition", this.DataTypeNames[typeof(Int32)], "0"));
            columnDefinitions.Add(new UpdateColumnDefinition("Priority", this.DataTypeNames[typeof(Byte)], "0"));
            foreach (UpdateColumnDefinition columnDefinition in columnDefinitions)
            {
                if (!columnNames.Contains(columnDefinition.Name))
                {
                    this.AddColumn(connection, "Alarms", columnDefinition);
                }
            }
        }

        /// <summary>
        /// Upgrades the add event columns.
        /// </summary>
        /// <param name="connection">The connection.</param>
        private void UpgradeAddEventColumns(IDatabaseConnectionManager<TConnection> connection)
        {
            List<String> columnNames = new List<String>(this.GetColumnNames(connection, "Events"));
            // Event categories are back-filled only in the same run that adds the column. Later
            // runs never change them.
            if (!columnNames.Contains("EventCategoryID"))
            {
                this.AddColumn(connection, "Events", new UpdateColumnDefinition("EventCategoryID", this.DataTypeNames[typeof(Int32)], "0"));

                List<String> commands = new List<String>();
                String baseCommand =
                    String.Format(
                        "UPDATE {0} SET {1} = ",
                        "Events",
                        "EventCategoryID");

                // The statements split EventTypeID into ranges. Type 0 gets category 3, types 1 to
                // 21844 get 0, types 21845 to 43689 get 1, and types 43690 and above get 2. Each
                // upper bound is exclusive.
                commands.Add(String.Format(
                    "{0}{1} WHERE {2} >= {3} AND {2} < {4};",
                    baseCommand, 3,
                    "EventTypeID",
                    (UInt16)0,
                    (UInt16)1));

                commands.Add(String.Format(
                    "{0}{1} WHERE {2} >= {3} AND {2} < {4};",
                    baseCommand, 0,
                    "EventTypeID",
                    (UInt16)1,
                    (UInt16)21845));

                commands.Add(String.Format(
                    "{0}{1} WHERE {2} >= {3} AND {2} < {4};",
                    baseCommand, 1,
                    "EventTypeID",
                    (UInt16)21845,
                    (UInt16)43690));

                commands.Add(String.Format(
                    "{0}{1} WHERE {2} >= {3};",
                    baseCommand, 2,
                    "EventTypeID",
                    (UInt16)43690));

                foreach (String command in commands)
                {
                    this.ExecuteNonQuery(connection, command);
                }
            }
        }

        /// <summary>
        /// Adds the table virtual telemetry.
        /// </summary>
        /// <param name="connection">The connection.</param>
        private void AddTableVirtualTelemetry(IDatabaseConnectionManager<TConnection> connection)
        {
            List<ColumnDefinition> columns = new List<ColumnDefinition>();
            columns.Add(new ColumnDefinition("UTCDateTime", this.DataTypeNames[typeof(DateTime)], false));
            columns.Add(new ColumnDefinition("ChannelName", this.DataTypeNames[typeof(String)], 255, false));
            columns.Add(new ColumnDefinition("MeterValue", this.DataTypeNames[typeof(Single)], false));
            columns.Add(new ColumnDefinition("StatusValue", this.DataTypeNames[typeof(Boolean)], false));
            columns.Add(new ColumnDefinition("StatusMessage", this.DataTypeNames[typeof(String)], 255, false));
            columns.Add(new ColumnDefinition("TimeZoneOffset", this.DataTypeNames[typeof(Int32)], false));
            this.AddTable(connection, "VirtualTelemetry", columns);
        }

        /// <summary>
        /// Adds the table virtual status changes.
        /// </summary>
        /// <param name="connection">The connection.</param>
        private void AddTableVirtualStatusChanges(IDatabaseConnectionManager<TConnection> connection)
        {
            List<ColumnDefinition> columns = new List<ColumnDefinition>();
            columns.Add(new ColumnDefinition("UTCDateTime", this.DataTypeNames[typeof(DateTime)], false));
            columns.Add(new ColumnDefinition("ChannelName", this.DataTypeNames[typeof(String)], 255, false));
            columns.Add(new ColumnDefinition("StatusValue", this.DataTypeNames[typeof(Boolean)], false));
            columns.Add(new ColumnDefinition("StatusMessage", this.DataTypeNames[typeof(String)], 255, false));
            columns.Add(new ColumnDefinition("TimeZoneOffset", this.DataTypeNames[typeof(Int32)], false));
            this.AddTable(connection, "VirtualStatusChanges", columns);
        }

        /// <summary>
        /// Logs the specified items.
        /// </summary>
        /// <param name="items">The items to log.</param>
        public override void Log(LogItemCollection items)
        {
            // A null collection throws before any connection is opened. An empty collection opens
            // a connection and writes nothing.
            if (items == null) { throw new ArgumentNullException("items"); }
            try
            {
                using (IDatabaseConnectionManager<TConnection> connection = this.CreateConnection())
                {
                    // All items share one connection, but each insert runs on its own. A failure
                    // part-way through leaves the earlier items written.
                    foreach (ILogItem item in items)
                    {
                        using (TCommand command = item.CreateInsertCommand<TCommand, TParameter>())
                        {
                            this.ExecuteNonQuery(connection, command);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Every failure, including ArgumentNullException from inside the loop, surfaces as
                // a LoggingException.
                throw new LoggingException("Error logging to database.", e);
            }
        }

        /// <summary>
        /// Finds the most recent entry date.
        /// </summary>
        /// <param name="tableName">Name of the table.</param>
        /// <param name="unit">The unit.</param>
        /// <returns>The most recent entry date.</returns>
        public override DateTime FindMostRecentEntryDate(String tableName, IUnit unit)
        {
            try
            {
                using (IDatabaseConnectionManager<TConnection> connection = this.CreateConnection())
                {
                    using (TCommand command = DatabaseCommandFactory.GetNewestDateCommand<TCommand, TParameter>(tableName, unit))
                    using (DataSet dataSet = this.CreateDataSet(connection, command))
                    {
                        DataTable dataTable = dataSet.Tables[0];
                        // When there are no rows, the method returns DateTime.MinValue, so callers
                        // must treat MinValue as "no entries yet".
                        if (dataTable.Rows.Count > 0)
                        {
                            // This assumes the command from DatabaseCommandFactory returns the
                            // newest row first and includes a UTCDateTime column.
                            return (DateTime)dataTable.Rows[0]["UTCDateTime"];
                        }
                        return DateTime.MinValue;
                    }
                }
            }
            catch (Exception e)
            {
                throw new LoggingException("Error reading from database.", e);
            }
        }

        /// <summary>
        /// Gets the network update command.
        /// </summary>
        /// <param name="fieldName">Name of the field.</param>
        /// <param name="tableName">Name of the table.</param>
        /// <returns>The network update command.</returns>
        protected static String GetNetworkUpdateCommand(String fieldName, String tableName)
        {
            // Table and field names are concatenated into the SQL text. Only the names are passed
            // as parameters.
            return "UPDATE " + tableName + " SET " + fieldName + " = @NewName WHERE " + fieldName + " = @OldName";
        }

        /// <summary>
        /// Renames the specified network.
        /// </summary>
        /// <param name="oldName">The old name.</param>
        /// <param name="newName">The new name.</param>
        public override void RenameNetwork(String oldName, String newName)
        {
            if (oldName == null) { throw new ArgumentNullException("oldName"); }
            if (newName == null) { throw new ArgumentNullException("newName"); }
            // Renaming a network to the same name does nothing. The comparison is
            // culture-sensitive and case-sensitive.
            if (oldName.Equals(newName, StringComparison.CurrentCulture)) { return; }
            List<String> commands = new List<String>();
            commands.Add(SqlDatabaseBase<TConnection, TCommand, TDataAdaptor, TParameter>.GetNetworkUpdateCommand("NetworkName", "Alarms"));
            commands.Add(SqlDatabaseBase<TConnection, TCommand, TDataAdaptor, TParameter>.GetNetworkUpdateCommand("NetworkName", "Events"));
            commands.Add(SqlDatabaseBase<TConnection, TCommand, TDataAdaptor, TParameter>.GetNetworkUpdateCommand("NetworkName", "StatusChanges"));
            commands.Add(SqlDatabaseBase<TConnection, TCommand, TDataAdaptor, TParameter>.GetNetworkUpdateCommand("NetworkName", "Telemetry"));

            // Parameters are added in the order they appear in the command, for positional providers.
            List<TParameter> parameters = new List<TParameter>();
            // @NewName is added before @OldName because it comes first in the SET ... WHERE text.
            TParameter parameter = new TParameter();
            parameter.ParameterName = "@NewName";
            parameter.Value = newName;
            parameters.Add(parameter);
            parameter = new TParameter();
            parameter.ParameterName = "@OldName";
            parameter.Value = oldName;
            parameters.Add(parameter);
            try
            {
                using (IDatabaseConnectionManager<TConnection> connection = this.CreateConnection())
                {
                    foreach (String command in commands)
                    {
                        // The same parameter objects are reused for each table. ExecuteNonQuery
                        // clears them from each command after it runs, so they can be added to the
                        // next command.
                        this.ExecuteNonQuery(connection, command, parameters);
                    }
                }
            }
            catch (Exception e)
            {
                throw new LoggingException("Error renaming network.", e);
            }
        }

        #endregion

        #region Protected Instance Methods

        /// <summary>
        /// Gets the name of the table.
        /// </summary>
        /// <param name="connection">The connection.</param>
        /// <returns>The list of table names.</returns>
        protected IList<String> GetTableNames(IDatabaseConnectionManager<TConnection> connection)
        {
            // This reads the provider's "Tables" schema collection. The TABLE_NAME values are
            // compared case-sensitively by the callers.
            TConnection cn = connection.Connection;

            // Get the list of table names for the current database.
            DataTable dt = cn.GetSchema("Tables");

            List<String> tableNames = new List<String>();

            foreach (DataRow row in dt.Rows)
            {
                tableNames.Add((String)row["TABLE_NAME"]);
            }
            return tableNames;
        }

        /// <summary>
        /// Gets the name of the column.
        /// </summary>
        /// <param name="connection">The connection.</param>
        /// <param name="table">The table.</param>
        /// <returns>The list of column names.</returns>
        protected IList<String> GetColumnNames(IDatabaseConnectionManager<TConnection> connection, String table)
        {
            // WHERE 1 = 0 returns no rows but still produces the table's column layout, which
            // gives the column names cheaply.
            String commandText = String.Format("SELECT * FROM {0} WHERE 1 = 0", table);
            using (DataSet dataSet = this.CreateDataSet(connection, commandText))
            {
                // Return a list of the column names.
                List<String> list = new List<String>();
                foreach (DataColumn dataColumn in dataSet.Tables[0].Columns)
                {
                    list.Add(dataColumn.ColumnName);
                }
                return list;
            }
        }

        private void AddColumn(IDatabaseConnectionManager<TConnection> connection, String table, UpdateColumnDefinition definition)
        {
            // The derived class supplies the ALTER syntax, because it differs between providers.
            String commandText = CreateAlterCommand(table, definition);
            this.ExecuteNonQuery(connection, commandText);

            // Now that we have added the column, update each row to contain the default value.
            commandText = String.Format("UPDATE {0} SET {1} = @Value", table, definition.Name);
            TParameter[] parameters =
                new TParameter[] { 
                DatabaseCommandFactory.CreateParameter<TParameter>("@Value", definition.DefaultValue) 
            };
            this.ExecuteNonQuery(connection, commandText, parameters);
        }

        private void AddTable(IDatabaseConnectionManager<TConnection> connection, String table, ICollection<ColumnDefinition> columns)
        {
            // With no columns, this issues a bare CREATE TABLE statement.
            StringBuilder commandText = new StringBuilder(String.Format("CREATE TABLE {0}", table));

            if (columns != null && columns.Count > 0)
            {
                commandText.Append(" (");
                Boolean first = true;
                foreach (ColumnDefinition column in columns)
                {
                    if (!first) { commandText.Append(", "); }

                    commandText.AppendFormat("{0} {1}", column.Name, column.Type);
                    // A size is appended only when it is present, for example VARCHAR (255).
                    if (!String.IsNullOrEmpty(column.Size)) { commandText.AppendFormat(" ({0})", column.Size); }
                    if (!column.AllowNull) { commandText.Append(" NOT NULL"); }
                    // The constraint name is fixed, so a table built here can only have one column
                    // marked as the primary key.
                    if (column.IsPrimaryKey) { commandText.Append(" CONSTRAINT PrimaryKeyConstraint PRIMARY KEY"); }

                    first = false;
                }
                commandText.Append(")");
            }

            this.ExecuteNonQuery(connection, commandText.ToString());
        }

        #endregion

        #region Protected Instance Methods

        /// <summary>
        /// Creates a command using the specified command text.
        /// </summary>
        /// <param name="commandText">The command text.</param>
        /// <returns>The command.</returns>
        public TCommand CreateCommand(String commandText)
        {
            TCommand command = new TCommand();
            command.CommandText = commandText;
            return command;
        }

        /// <summary>
        /// Creates a command using the specified connection and command text.
        /// </summary>
        /// <param name="connection">The connection to use to execute the command.</param>
        /// <param name="commandText">The command text.</param>
        /// <returns>The command.</returns>
        public TCommand CreateCommand(IDatabaseConnectionManager<TConnection> connection, String commandText)
        {
            TCommand command = this.CreateCommand(commandText);
            command.Connection = connection.Connection;
            return command;
        }

        /// <summary>
        /// Creates an adaptor using the specified connection and command text.
        /// </summary>
        /// <param name="connection">The connection to use to execute the command.</param>
        /// <param name="commandText">The command text.</param>
        /// <returns>The command.</returns>
        public TDataAdaptor CreateAdaptor(IDatabaseConnectionManager<TConnection> connection, String commandText)
        {
            TDataAdaptor adaptor = new TDataAdaptor();
            adaptor.SelectCommand = this.CreateCommand(connection, commandText);
            return adaptor;
        }

        /// <summary>
        /// Creates the adaptor using the specified selection command.
        /// </summary>
        /// <param name="command">The select command.</param>
        /// <returns>The data adaptor.</returns>
        public TDataAdaptor CreateAdaptor(TCommand command)
        {
            TDataAdaptor adaptor = new TDataAdaptor();
            adaptor.SelectCommand = command;
            return adaptor;
        }

        /// <summary>
        /// Executes the non query.
        /// </summary>
        /// <param name="connection">The connection.</param>
        /// <param name="commandText">The command text.</param>
        /// <returns>The number of records affected.</returns>
        [SuppressMessage("Microsoft.Globalization", "CA1303")]
        public Int32 ExecuteNonQuery(IDatabaseConnectionManager<TConnection> connection, String commandText)
        {
            using(TCommand command = this.CreateCommand(commandText))
            {
                return this.ExecuteNonQuery(connection, command);
            }
        }

        /// <summary>
        /// Executes the non query.
        /// </summary>
        /// <param name="commandText">The command text.</param>
        /// <returns>The number of records affected.</returns>
        public Int32 ExecuteNonQuery(String commandText)
        {
            using (IDatabaseConnectionManager<TConnection> connection = this.CreateConnection())
            {
                return this.ExecuteNonQuery(connection, commandText);
            }
        }

        /// <summary>
        /// Executes the non query.
        /// </summary>
        /// <param name="connection">The connection.</param>
        /// <param name="command">The command.</param>
        /// <returns>The number of records affected.</returns>
        public Int32 ExecuteNonQuery(IDatabaseConnectionManager<TConnection> connection, TCommand command)
        {
            // An empty array rather than null is passed, so the parameter loop simply runs zero
            // times.
            return this.ExecuteNonQuery(connection, command, new TParameter[0]);
        }

        /// <summary>
        /// Executes the non query.
        /// </summary>
        /// <param name="connection">The connection.</param>
        /// <param name="commandText">The command text.</param>
        /// <param name="parameters">The parameters to add to the command before execution.</param>
        /// <returns>The number of records affected.</returns>
        public Int32 ExecuteNonQuery(IDatabaseConnectionManager<TConnection> connection, String commandText, IEnumerable<TParameter> parameters)
        {
            using (TCommand command = this.CreateCommand(connection, commandText))
            {
                return this.ExecuteNonQuery(connection, command, parameters);
            }
        }

        /// <summary>
        /// Executes the non query.
        /// </summary>
        /// <param name="connection">The connection.</param>
        /// <param name="command">The command.</param>
        /// <param name="parameters">The parameters to add to the command before execution.</param>
        /// <returns>The number of records affected.</returns>
        public Int32 ExecuteNonQuery(IDatabaseConnectionManager<TConnection> connection, TCommand command, IEnumerable<TParameter> parameters)
        {
            // The writer lock serialises all writes made through this instance, including those on
            // shared connections.
            using (this.CreateWriterLock())
            {
                // The connection is always reassigned, so a command built without a connection can
                // still be executed here.
                command.Connection = connection.Connection;
                if (parameters != null)
                {
                    foreach (TParameter parameter in parameters)
                    {
                        command.Parameters.Add(parameter);
                    }
                }
                Int32 returnValue = command.ExecuteNonQuery();
                // Parameters are detached after execution so the same parameter objects can be
                // attached to another command. An exception thrown by ExecuteNonQuery skips this
                // step.
                command.Parameters.Clear();
                return returnValue;
            }
        }

        /// <summary>
        /// Executes the non query.
        /// </summary>
        /// <param name="command">The command.</param>
        /// <returns>The number of records affected.</returns>
        public Int32 ExecuteNonQuery(TCommand command)
        {
            using (IDatabaseConnectionManager<TConnection> connection = this.CreateConnection())
            {
                return this.ExecuteNonQuery(connection, command);
            }
        }

        /// <summary>
        /// Fills the data set.
        /// </summary>
        /// <param name="dataSet">The data set.</param>
        /// <param name="connection">The connection.</param>
        /// <param name="commandText">The command text.</param>
        /// <param name="tableName">Name of the optional table.</param>
        public void FillDataSet(DataSet dataSet, IDatabaseConnectionManager<TConnection> connection, String commandText, String tableName)
        {
            // Reads take the reader lock, so they wait while a write holds the writer lock.
            using (this.CreateReaderLock())
            {
			    using (TDataAdaptor adaptor = this.CreateAdaptor(connection, commandText))
			    {
				    // Fill without a table name if the table name is empty.
				    if (String.IsNullOrEmpty(tableName))
				    {
					    adaptor.Fill(dataSet);
				    }
				    else
				    {
					    adaptor.Fill(dataSet, tableName);
				    }
			    }
            }
        }

        /// <summary>
        /// Fills the data set.
        /// </summary>
        /// <param name="dataSet">The data set.</param>
        /// <param name="connection">The connection.</param>
        /// <param name="commandText">The command text.</param>
        public void FillDataSet(DataSet dataSet, IDatabaseConnectionManager<TConnection> connection, String commandText)
        {
            FillDataSet(dataSet, connection, commandText, String.Empty);
        }

        /// <summary>
        /// Fills the data set.
        /// </summary>
        /// <param name="dataSet">The data set to fill.</param>
        /// <param name="commandText">The command text.</param>
        public void FillDataSet(DataSet dataSet, String commandText)
        {
            FillDataSet(dataSet, commandText, String.Empty);
        }

        /// <summary>
        /// Fills the provided data table.
        /// </summary>
        /// <param name="dt">The table to fill.</param>
        /// <param name="connection">The connection.</param>
        /// <param name="commandText">The command text.</param>
        public void FillDataTable(DataTable dt, IDatabaseConnectionManager<TConnection> connection, String commandText)
        {
            using (this.CreateReaderLock())
            {
                using (TDataAdaptor adaptor = this.CreateAdaptor(connection, commandText))
                {
                    adaptor.Fill(dt);
                }
            }
        }

        /// <summary>
        /// Fills the data set.
        /// </summary>
        /// <param name="dataSet">The data set.</param>
        /// <param name="commandText">The command text.</param>
        /// <param name="tableName">Name of the optional table.</param>
        public void FillDataSet(DataSet dataSet, String commandText, String tableName)
        {
            using (IDatabaseConnectionManager<TConnection> connection = this.CreateConnection())
            {
                this.FillDataSet(dataSet, connection, commandText, tableName);
            }
        }

        /// <summary>
        /// Creates the data set.
        /// </summary>
        /// <param name="connection">The connection.</param>
        /// <param name="commandText">The command text.</param>
        /// <param name="tableName">Name of the optional table.</param>
        /// <returns>The data set.</returns>
        public DataSet CreateDataSet(IDatabaseConnectionManager<TConnection> connection, String commandText, String tableName)
        {
            DataSet dataSet = new DataSet();
            this.FillDataSet(dataSet, connection, commandText, tableName);
            return dataSet;
        }

        /// <summary>
        /// Creates the data set.
        /// </summary>
        /// <param name="connection">The connection.</param>
        /// <param name="commandText">The command text.</param>
        /// <returns>The data set.</returns>
        public DataSet CreateDataSet(IDatabaseConnectionManager<TConnection> connection, String commandText)
        {
            return CreateDataSet(connection, commandText, String.Empty);
        }

        /// <summary>
        /// Creates the data set.
        /// </summary>
        /// <param name="commandText">The command text.</param>
        /// <param name="tableName">Name of the optional table.</param>
        /// <returns>The data set.</returns>
        public DataSet CreateDataSet(String commandText, String tableName)
        {
            using (IDatabaseConnectionManager<TConnection> connection = this.CreateConnection())
            {
                // The data set is returned after the connection is disposed. It holds data that
                // has already been filled, so it stays usable.
                return this.CreateDataSet(connection, commandText, tableName);
            }
        }

        /// <summary>
        /// Creates the data set.
        /// </summary>
        /// <param name="commandText">The command text.</param>
        /// <returns>The data set.</returns>
        public DataSet CreateDataSet(String commandText)
        {
            return this.CreateDataSet(commandText, String.Empty);
        }

        /// <summary>
        /// Creates a data set using the specified data adaptor.
        /// </summary>
        /// <param name="adaptor">The adaptor.</param>
        /// <param name="tableName">Name of the optional table.</param>
        /// <returns>The data set.</returns>
        public DataSet CreateDataSet(TDataAdaptor adaptor, String tableName)
        {
            DataSet dataSet = new DataSet();
            using (this.CreateReaderLock())
            {
                // Fill without a table name if the table name is empty.
                if (String.IsNullOrEmpty(tableName))
                {
                    adaptor.Fill(dataSet);
                }
                else
                {
                    adaptor.Fill(dataSet, tableName);
                }
            }
            return dataSet;
        }

        /// <summary>
        /// Creates a data set from the specified command.
        /// </summary>
        /// <param name="connection">The connection.</param>
        /// <param name="command">The command.</param>
        /// <returns>The data set.</returns>
        public DataSet CreateDataSet(IDatabaseConnectionManager<TConnection> connection, TCommand command)
        {
            return CreateDataSet(connection, command, String.Empty);
        }

        /// <summary>
        /// Creates a data set from the specified command.
        /// </summary>
        /// <param name="adaptor">The adaptor.</param>
        /// <returns>The data set.</returns>
        public DataSet CreateDataSet(TDataAdaptor adaptor)
        {
            return CreateDataSet(adaptor, String.Empty);
        }

        /// <summary>
        /// Updates the records.
        /// </summary>
        /// <param name="definitions">The definitions.</param>
        public void UpdateRecords(ICollection<IRecordUpdateDefinition> definitions)
        {
            if (definitions == null) { throw new ArgumentNullException("definitions"); }
            // An empty collection returns before a connection is opened.
            if (definitions.Count == 0) { return; }

            try
            {
                using (IDatabaseConnectionManager<TConnection> connection = this.CreateConnection())
                {
                    foreach (IRecordUpdateDefinition definition in definitions)
                    {
                        using (TCommand updateCommand = GetUpdateCommand(definition))
                        {
                            this.ExecuteNonQuery(connection, updateCommand);
                        }
                    }
                }
            }
            catch (System.Threading.ThreadAbortException)
            {
                return;
            }
            catch (Exception e)
            {
                throw new LoggingException("Unable to update the database.", e);
            }
        }

        /// <summary>
        /// Gets the update command.
        /// </summary>
        /// <param name="definition">The definition.</param>
        /// <returns></returns>
        private static TCommand GetUpdateCommand(IRecordUpdateDefinition definition)
        {
            StringBuilder sb = new StringBuilder("UPDATE " + definition.Table + " SET ");
            List<TParameter> parameters = new List<TParameter>();
            // UpdateValues must be at least as long as UpdateFields, matched by index. For
            // example, fields A and B give "A = @Set0, B = @Set1".
            for (Int32 i = 0; i < definition.UpdateFields.Count; i++)
            {
                String parameterName = "@Set" + i;
                sb.Append(definition.UpdateFields[i] + " = " + parameterName);
                if (i < (definition.UpdateFields.Count - 1)) { sb.Append(", "); }
                parameters.Add(DatabaseCommandFactory.CreateParameter<TParameter>(parameterName, definition.UpdateValues[i]));
            }

            sb.Append(" WHERE ");
            // SearchValues must be at least as long as SearchFields, matched by index. The
            // conditions are joined with AND, and @Where0 follows the @Set parameters in the
            // parameter order.
            for (Int32 i = 0; i < definition.SearchFields.Count; i++)
            {
                String parameterName = "@Where" + i;
                sb.Append(definition.SearchFields[i] + " = " + parameterName);
                if (i < (definition.SearchFields.Count - 1)) { sb.Append(" AND "); }
                parameters.Add(DatabaseCommandFactory.CreateParameter<TParameter>(parameterName, definition.SearchValues[i]));
            }

            TCommand updateCommand = new TCommand();
            updateCommand.CommandText = sb.ToString();
            updateCommand.Parameters.AddRange(parameters.ToArray());
            return updateCommand;
        }
        #endregion
    }
}
