using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.AutoPilot.Logging
{
	/// <summary>
	/// Base class for implementations of <see cref="IDatabase"/> that target and push data to a SQL database
	/// like SQL Server, Oracle, MySQL, etc.
	/// </summary>
	/// <exclude />
	public abstract class SqlDatabaseBase<TCommand, TDataAdaptor, TParameter> : ConnectionDatabaseBase, IUpdatable
		where TCommand : DbCommand, IDisposable, new()
		where TDataAdaptor : DbDataAdapter, new()
		where TParameter : DbParameter, new()
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="SqlDatabaseBase&lt;TCommand, TDataAdaptor, TParameter&gt;"/> class.
		/// </summary>
		protected SqlDatabaseBase()
		{
			// Subclasses can add more types to this map, such as float or byte, which are needed
			// by the table and column definitions.
			DataTypeNames = new Dictionary<Type, string>();
			DataTypeNames.Add(typeof(string), "VARCHAR");
			DataTypeNames.Add(typeof(int), "INTEGER");
			DataTypeNames.Add(typeof(DateTime), "DATETIME");
			DataTypeNames.Add(typeof(bool), "BIT");
		}

		/// <inheritdoc />
		public virtual string UserId { get; set; }

		/// <inheritdoc />
		public string Password { get; set; }

		/// <inheritdoc />
		public virtual string ConnectionString => "";
		protected IDictionary<Type, string> DataTypeNames { get; private set; }

		protected abstract string CreateAlterCommand(string table, ColumnDefinition definition);

		/// <inheritdoc />
		public override void ApplyUpgrades()
		{
			try
			{
				using (IDatabaseConnectionManager databaseConnectionManager = CreateConnection())
				{
					IList<string> tableNames = GetTableNames(databaseConnectionManager);
					// The table check is case-sensitive against the schema names returned by the
					// provider.
					if (!tableNames.Contains("VirtualTelemetry"))
					{
						AddTableVirtualTelemetry(databaseConnectionManager);
					}
					if (!tableNames.Contains("VirtualStatusChanges"))
					{
						AddTableVirtualStatusChanges(databaseConnectionManager);
					}

					// The Alarms and Events tables must already exist; GetColumnNames on a missing
					// table throws, and the throw is wrapped in DatabaseUpgradeException.
					UpgradeAddAlarmColumns(databaseConnectionManager);
					UpgradeAddEventColumns(databaseConnectionManager);
				}
			}
			catch (Exception exception)
			{
				// Every failure, including a missing type mapping, surfaces as
				// DatabaseUpgradeException with the inner message appended.
				throw new DatabaseUpgradeException("Database upgrade failed. " + exception.Message, exception);
			}
		}
		
		/// <summary>
		/// Upgrades the database to be able to hold new columns.
		/// </summary>
		/// <param name="connection"></param>
		private void UpgradeAddAlarmColumns(IDatabaseConnectionManager connection)
		{
			List<string> columnNames = new List<string>(GetColumnNames(connection, "Alarms"));

			List<UpdateColumnDefinition> columnsToAdd = new List<UpdateColumnDefinition>();
			columnsToAdd.Add(new UpdateColumnDefinition("AlarmClass", DataTypeNames[typeof(int)], "0"));
			columnsToAdd.Add(new UpdateColumnDefinition("SourceIndex", DataTypeNames[typeof(int)], "0"));
			// The default is passed as a bound parameter by AddColumn, so this literal is stored
			// as given and must be in a form the provider reads back as a date.
			columnsToAdd.Add(new UpdateColumnDefinition("UTCInactiveTime", DataTypeNames[typeof(DateTime)], "1970-01-01 00:00:00"));
			columnsToAdd.Add(new UpdateColumnDefinition("Disposition", DataTypeNames[typeof(int)], "0"));
			// DataTypeNames holds only string, int, DateTime and bool unless a subclass adds more,
			// so the byte lookup here throws KeyNotFoundException on the base map.
			columnsToAdd.Add(new UpdateColumnDefinition("Priority", DataTypeNames[typeof(byte)], "0"));

			// Only columns missing from the table are added, so running the upgrade again is a
			// no-op for existing columns.
			foreach (UpdateColumnDefinition column in columnsToAdd)
			{
				if (!columnNames.Contains(column.Name))
				{
					AddColumn(connection, "Alarms", column);

				}
			}			
		}

		/// <summary>
		/// Upgrades the database to be able to hold new columns in the Events table.
		/// </summary>
		/// <param name="connection"></param>
		private void UpgradeAddEventColumns(IDatabaseConnectionManager connection)
		{
			List<string> columnNames = new List<string>(GetColumnNames(connection, "Events"));

			// This backfill runs only the first time the column is added. Databases created with
			// the column already present keep whatever category was inserted.
			if (!columnNames.Contains("EventCategoryID"))
			{
				AddColumn(connection, "Events", new UpdateColumnDefinition("EventCategoryID", DataTypeNames[typeof(int)], "0"));

				List<string> commandTexts = new List<string>();
				// Fills the new column from EventTypeID ranges: IDs 0 become category 3, 1–21844
				// become 0, 21845–43689 become 1, and 43690 and above become 2. For example,
				// EventTypeID 30000 gets category 1.
				string updateString = string.Format("UPDATE {0} SET {1} = ", "Events", "EventCategoryID");
				commandTexts.Add(string.Format("{0}{1} WHERE {2} >= {3} AND {2} < {4};", updateString, 3, "EventTypeID", 0, 1));
				commandTexts.Add(string.Format("{0}{1} WHERE {2} >= {3} AND {2} < {4};", updateString, 0, "EventTypeID", 1, 21845));
				commandTexts.Add(string.Format("{0}{1} WHERE {2} >= {3} AND {2} < {4};", updateString, 1, "EventTypeID", 21845, 43690));
				commandTexts.Add(string.Format("{0}{1} WHERE {2} >= {3};", updateString, 2, "EventTypeID", 43690));
				foreach (string commandText in commandTexts)
				{
					ExecuteNonQuery(connection, commandText);
				}
			}
		}

		/// <summary>
		/// Adds the table that hold the types of alarms and their corresponding id.
		/// </summary>
		/// <param name="connection"></param>
		protected void AddTableAlarmTypes(IDatabaseConnectionManager connection)
		{
			List<ColumnDefinition> columns = new List<ColumnDefinition>();
			columns.Add(new ColumnDefinition("AlarmTypeID", DataTypeNames[typeof(int)], false, true));
			columns.Add(new ColumnDefinition("AlarmType", DataTypeNames[typeof(string)], 50, false));
			columns.Add(new ColumnDefinition("AlarmUserType", DataTypeNames[typeof(string)], 50, false));

			AddTable(connection, "AlarmTypes", columns);

			foreach (string item in AlarmTypesFields.GetDefaultValues())
			{
				ExecuteNonQuery(connection, "INSERT INTO AlarmTypes (" + AlarmTypesFields.GetCommaSeparatedList() + ") VALUES (" + item + ")");
			}
		}

		/// <summary>
		/// Adds the table that holds the alarm severity types and their id.
		/// </summary>
		/// <param name="connection"></param>
		protected void AddTableAlarmSeverities(IDatabaseConnectionManager connection)
		{
			List<ColumnDefinition> columns = new List<ColumnDefinition>();
			columns.Add(new ColumnDefinition("AlarmSeverityID", DataTypeNames[typeof(int)], false, true));
			columns.Add(new ColumnDefinition("AlarmSeverity", DataTypeNames[typeof(string)], 50, false));

			AddTable(connection, "AlarmSeverities", columns);

			foreach (object item in AlarmSeverityFields.GetDefaultValues())
			{
				ExecuteNonQuery(connection, "INSERT INTO AlarmSeverities (" + AlarmSeverityFields.GetCommaSeparatedList() + ") VALUES (" + item + ")");
			}
		}
		
		/// <summary>
		/// Adds the table that holds the event types and their corresponding id.
		/// </summary>
		/// <param name="connection"></param>
		protected void AddTableEventTypes(IDatabaseConnectionManager connection)
		{
			List<ColumnDefinition> columns = new List<ColumnDefinition>();
			columns.Add(new ColumnDefinition("EventTypeID", DataTypeNames[typeof(int)], false, true));
			columns.Add(new ColumnDefinition("EventType", DataTypeNames[typeof(string)], 50, false));
			columns.Add(new ColumnDefinition("EventUserType", DataTypeNames[typeof(string)], 50, false));

			AddTable(connection, "EventTypes", columns);

			foreach (string item in EventTypeFields.GetDefaultValues())
			{
				ExecuteNonQuery(connection, "INSERT INTO EventTypes (" + EventTypeFields.GetCommaSeparatedColumnList() + ") VALUES (" + item + ")");
			}
		}
		
		/// <summary>
		/// Adds the table that holds the analog status types and their id.
		/// </summary>
		/// <param name="connection"></param>
		protected void AddTableAnalogStatus(IDatabaseConnectionManager connection)
		{
			List<ColumnDefinition> columns = new List<ColumnDefinition>();
			columns.Add(new ColumnDefinition("AnalogStateID", DataTypeNames[typeof(int)], false, true));
			columns.Add(new ColumnDefinition("AnalogState", DataTypeNames[typeof(string)], 50, false));

			AddTable(connection, "AnalogStatus", columns);

			foreach (string item in AnalogStatusFields.GetDefaultValues())
			{
				ExecuteNonQuery(connection, "INSERT INTO AnalogStatus (" + AnalogStatusFields.GetCommaSeparatedColumnList() + ") VALUES (" + item + ")");
			}
		}
		
		/// <summary>
		/// Adds the table that holds the types of status updates and their id.
		/// </summary>
		/// <param name="connection"></param>
		protected void AddTableStatusStates(IDatabaseConnectionManager connection)
		{
			List<ColumnDefinition> columns = new List<ColumnDefinition>();
			columns.Add(new ColumnDefinition("StatusStateID", DataTypeNames[typeof(int)], false, true));
			columns.Add(new ColumnDefinition("StatusState", DataTypeNames[typeof(string)], 50, false));

			AddTable(connection, "StatusStates", columns);

			foreach (string item in StatusStateFields.GetDefaultValues())
			{
				ExecuteNonQuery(connection, "INSERT INTO StatusStates (" + StatusStateFields.GetCommaSeparatedColumnList() + ") VALUES (" + item + ")");
			}
		}

		/// <summary>
		/// Adds the table that holds the virtual telemetry data.
		/// </summary>
		/// <param name="connection">Database connection.</param>
		protected void AddTableVirtualTelemetry(IDatabaseConnectionManager connection)
		{
			List<ColumnDefinition> columns = new List<ColumnDefinition>();
			columns.Add(new ColumnDefinition("UTCDateTime", DataTypeNames[typeof(DateTime)], false));
			columns.Add(new ColumnDefinition("ChannelName", DataTypeNames[typeof(string)], 255, false));
			// The float lookup likewise needs a subclass to register typeof(float) in
			// DataTypeNames.
			columns.Add(new ColumnDefinition("MeterValue", DataTypeNames[typeof(float)], false));
			columns.Add(new ColumnDefinition("StatusValue", DataTypeNames[typeof(bool)], false));
			columns.Add(new ColumnDefinition("StatusMessage", DataTypeNames[typeof(string)], 255, false));
			columns.Add(new ColumnDefinition("TimeZoneOffset", DataTypeNames[typeof(int)], false));

			AddTable(connection, "VirtualTelemetry", columns);
		}

		/// <summary>
		/// Adds the table that holds the unit alarms.
		/// </summary>
		/// <param name="connection"></param>
		protected void AddTableAlarms(IDatabaseConnectionManager connection)
		{
			List<ColumnDefinition> columns = new List<ColumnDefinition>();
			columns.Add(new ColumnDefinition("UTCDateTime", DataTypeNames[typeof(DateTime)], true));
			columns.Add(new ColumnDefinition("NetworkName", DataTypeNames[typeof(string)], 255, true));
			columns.Add(new ColumnDefinition("UnitName", DataTypeNames[typeof(string)], 50, true));
			columns.Add(new ColumnDefinition("UnitID", DataTypeNames[typeof(int)], true));
			columns.Add(new ColumnDefinition("AlarmTypeID", DataTypeNames[typeof(int)], true));
			columns.Add(new ColumnDefinition("AlarmSeverityID", DataTypeNames[typeof(int)], true));
			columns.Add(new ColumnDefinition("ChannelNumber", DataTypeNames[typeof(int)], true));
			columns.Add(new ColumnDefinition("ChannelName", DataTypeNames[typeof(string)], 50, true));
			columns.Add(new ColumnDefinition("AlarmMessage", DataTypeNames[typeof(string)], 255, true));
			columns.Add(new ColumnDefinition("TimeZoneOffset", DataTypeNames[typeof(int)], true));
			columns.Add(new ColumnDefinition("AlarmClass", DataTypeNames[typeof(int)], true));
			columns.Add(new ColumnDefinition("SourceIndex", DataTypeNames[typeof(int)], true));
			columns.Add(new ColumnDefinition("Disposition", DataTypeNames[typeof(int)], true));
			columns.Add(new ColumnDefinition("Priority", DataTypeNames[typeof(byte)], true));
			columns.Add(new ColumnDefinition("UTCInactiveTime", DataTypeNames[typeof(DateTime)], true));

			AddTable(connection, "Alarms", columns);
		}

		/// <summary>
		/// Adds the table that holds the unit event logs.
		/// </summary>
		/// <param name="connection"></param>
		protected void AddTableEvents(IDatabaseConnectionManager connection)
		{
			List<ColumnDefinition> columns = new List<ColumnDefinition>();
			columns.Add(new ColumnDefinition("UTCDateTime", DataTypeNames[typeof(DateTime)], true));
			columns.Add(new ColumnDefinition("NetworkName", DataTypeNames[typeof(string)], 255, true));
			columns.Add(new ColumnDefinition("UnitName", DataTypeNames[typeof(string)], 50, true));
			columns.Add(new ColumnDefinition("UnitID", DataTypeNames[typeof(int)], true));			
			columns.Add(new ColumnDefinition("EventTypeID", DataTypeNames[typeof(int)], true));
			columns.Add(new ColumnDefinition("EventMessage", DataTypeNames[typeof(string)], 255, true));
			columns.Add(new ColumnDefinition("TimeZoneOffset", DataTypeNames[typeof(int)], true));
			columns.Add(new ColumnDefinition("EventCategoryID", DataTypeNames[typeof(int)], true));

			AddTable(connection, "Events", columns);
		}

		/// <summary>
		/// Adds the table that holds the unit state changes.
		/// </summary>
		/// <param name="connection"></param>
		protected void AddTableStatusChange(IDatabaseConnectionManager connection)
		{
			List<ColumnDefinition> columns = new List<ColumnDefinition>();
			columns.Add(new ColumnDefinition("UTCDateTime", DataTypeNames[typeof(DateTime)], true ));
			columns.Add(new ColumnDefinition("NetworkName", DataTypeNames[typeof(string)], 255, true));
			columns.Add(new ColumnDefinition("UnitName", DataTypeNames[typeof(string)], 50, true));
			columns.Add(new ColumnDefinition("UnitID", DataTypeNames[typeof(int)], true ));
			columns.Add(new ColumnDefinition("ChannelNumber", DataTypeNames[typeof(int)], true ));
			columns.Add(new ColumnDefinition("StatusValue", DataTypeNames[typeof(bool)], true ));
			columns.Add(new ColumnDefinition("StatusMessage", DataTypeNames[typeof(string)], 255, true ));
			columns.Add(new ColumnDefinition("StatusStateID", DataTypeNames[typeof(int)], true));
			columns.Add(new ColumnDefinition("TimeZoneOffset", DataTypeNames[typeof(int)], true));

			AddTable(connection, "StatusChanges", columns);
		}

		/// <summary>
		/// Adds the table that holds the telemetry data.
		/// </summary>
		/// <param name="connection">Database connection.</param>
		protected void AddTableTelemetry(IDatabaseConnectionManager connection)
		{
			List<ColumnDefinition> columns = new List<ColumnDefinition>();
			columns.Add(new ColumnDefinition("UTCDateTime", DataTypeNames[typeof(DateTime)], true));
			columns.Add(new ColumnDefinition("NetworkName", DataTypeNames[typeof(string)], 255, true));
			columns.Add(new ColumnDefinition("UnitName", DataTypeNames[typeof(string)], 50, true));
			columns.Add(new ColumnDefinition("UnitID", DataTypeNames[typeof(int)], true));
			columns.Add(new ColumnDefinition("ChannelNumber", DataTypeNames[typeof(int)], true));
			columns.Add(new ColumnDefinition("ChannelName", DataTypeNames[typeof(string)], 255, true));
			columns.Add(new ColumnDefinition("MeterValue", DataTypeNames[typeof(float)], true));
			columns.Add(new ColumnDefinition("Units", DataTypeNames[typeof(string)], 50, true));
			columns.Add(new ColumnDefinition("AnalogStateID", DataTypeNames[typeof(int)], true));
			columns.Add(new ColumnDefinition("StatusValue", DataTypeNames[typeof(bool)], true));
			columns.Add(new ColumnDefinition("StatusMessage", DataTypeNames[typeof(string)], 255, true));
			columns.Add(new ColumnDefinition("StatusStateID", DataTypeNames[typeof(int)], true));
			columns.Add(new ColumnDefinition("TimeZoneOffset", DataTypeNames[typeof(int)], true));

			AddTable(connection, "Telemetry", columns);
		}

		/// <summary>
		/// Adds the table that holds the virtual status changes.
		/// </summary>
		/// <param name="connection">Database connection.</param>
		protected void AddTableVirtualStatusChanges(IDatabaseConnectionManager connection)
		{
			List<ColumnDefinition> columns = new List<ColumnDefinition>();
			columns.Add(new ColumnDefinition("UTCDateTime", DataTypeNames[typeof(DateTime)], false));
			columns.Add(new ColumnDefinition("ChannelName", DataTypeNames[typeof(string)], 255, false));
			columns.Add(new ColumnDefinition("StatusValue", DataTypeNames[typeof(bool)], false));
			columns.Add(new ColumnDefinition("StatusMessage", DataTypeNames[typeof(string)], 255, false));
			columns.Add(new ColumnDefinition("TimeZoneOffset", DataTypeNames[typeof(int)], false));

			AddTable(connection, "VirtualStatusChanges", columns);
		}

		/// <inheritdoc />
		public override void Log(LogItemCollection items)
		{
			if (items == null)
			{
				throw new ArgumentNullException("items");
			}

			try
			{
				using (IDatabaseConnectionManager connection = CreateConnection())
				{
					using (DbTransaction transaction = connection.Connection.BeginTransaction())
					{
						foreach (ILogItem item in items)
						{							
							// The item builds its own insert command against this connection. The
							// cast assumes the item returns the backend's TCommand type; any other
							// type throws InvalidCastException, which is wrapped as a
							// LoggingException.
							using (TCommand command = (TCommand)item.CreateInsertCommand(connection.Connection))
							{
								try
								{
									// The transaction must be set before execution, or the command
									// runs outside the batch and cannot be rolled back.
									command.Transaction = transaction;
									ExecuteNonQuery(connection, command);
								}
								catch (Exception e)
								{
									Core.ApplicationEvents.ApplicationLog.WriteEntry(e, "Error in command: " + command.CommandText);
									// If any item fails, the using block disposes the transaction
									// without Commit, so none of the batch is kept. The inner
									// LoggingException is then wrapped again by the outer catch.
									throw new LoggingException("Error logging to database.", e);
								}
							}
						}
						// Commit is reached only after every item succeeded, so a batch is stored
						// all or nothing. An empty collection commits an empty transaction.
						transaction.Commit();
					}
				}
			}
			catch (Exception e)
			{
				throw new LoggingException("Error logging to database.", e);
			}
		}

		/// <inheritdoc />
		public override DateTime FindMostRecentEntryDate(string tableName, IUnit unit)
		{
			try
			{
				using (IDatabaseConnectionManager connection = CreateConnection())
				{
					using (TCommand command = GetNewestDateCommand(tableName, unit))
					{
						using (DataSet dataSet = CreateDataSet(connection, command))
						{
							DataTable table = dataSet.Tables[0];
							if (table.Rows.Count > 0)
							{
								// The stored value is read as UTC by column name but marked Local
								// here. Callers comparing it must account for that kind; the ticks
								// are not converted.
								return DateTime.SpecifyKind((DateTime)table.Rows[0]["UTCDateTime"], DateTimeKind.Local);
							}

							// When the unit has no rows, DateTime.MinValue stands for "no previous
							// entry".
							return DateTime.MinValue;
						}
					}
				}
			}
			catch (Exception e)
			{
				throw new LoggingException("Error reading from database.", e);
			}
		}

		/// <summary>
		/// Gets a command to search for the newest date for the provided unit.
		/// </summary>
		/// <param name="tableName">Name of the table to search in.</param>
		/// <param name="unit">Unit interface to search for.</param>
		/// <returns>Database command.</returns>
		public virtual TCommand GetNewestDateCommand(string tableName, IUnit unit)
		{
			if (unit == null)
			{
				throw new ArgumentNullException("unit");
			}
			if (tableName == null)
			{
				throw new ArgumentNullException("tableName");
			}

			List<TParameter> parameters = new List<TParameter>();
			parameters.Add(DatabaseCommandFactory.CreateParameter<TParameter>("@NetworkName", unit.NetworkName));
			parameters.Add(DatabaseCommandFactory.CreateParameter<TParameter>("@UnitID", unit.UnitId));

			// The LIMIT clause is not accepted by every SQL dialect, so backends that lack it must
			// override this method. The table name is concatenated, not parameterized, so it must
			// be a known table name.
			string commandText = "SELECT UTCDateTime FROM " + tableName + " WHERE NetworkName = @NetworkName AND UnitID = @UnitID ORDER BY UTCDateTime DESC LIMIT 1";
			TCommand command = new TCommand();
			command.CommandText = commandText;
			foreach (TParameter item in parameters)
			{
				command.Parameters.Add(item);
			}
			return command;
		}

		protected static string GetNetworkUpdateCommand(string fieldName, string tableName)
		{
			return "UPDATE " + tableName + " SET " + fieldName + " = @NewName WHERE " + fieldName + " = @OldName";
		}

		/// <inheritdoc />
		public override void RenameNetwork(string oldName, string newName)
		{
			if (oldName == null)
			{
				throw new ArgumentNullException("oldName");
			}
			if (newName == null)
			{
				throw new ArgumentNullException("newName");
			}
			// A case-sensitive culture comparison means names differing only in case are still
			// renamed.
			if (oldName.Equals(newName, StringComparison.CurrentCulture))
			{
				return;
			}

			List<string> commandTexts = new List<string>();
			commandTexts.Add(GetNetworkUpdateCommand("NetworkName", "Alarms"));
			commandTexts.Add(GetNetworkUpdateCommand("NetworkName", "Events"));
			commandTexts.Add(GetNetworkUpdateCommand("NetworkName", "StatusChanges"));
			commandTexts.Add(GetNetworkUpdateCommand("NetworkName", "Telemetry"));

			// The same two parameter objects are reused for all four updates. This works only
			// because ExecuteNonQuery clears them from each command after it runs.
			List<TParameter> parameters = new List<TParameter>();
			TParameter parameter = new TParameter();
			parameter.ParameterName = "@OldName";
			parameter.Value = oldName;
			parameters.Add(parameter);
			parameter = new TParameter();
			parameter.ParameterName = "@NewName";
			parameter.Value = newName;
			parameters.Add(parameter);

			try
			{
				// The four updates run without a transaction. A failure part way leaves the
				// earlier tables already renamed.
				using (IDatabaseConnectionManager connection = CreateConnection())
				{
					foreach (string commandText in commandTexts)
					{						
						ExecuteNonQuery(connection, commandText, parameters);
					}
				}
			}
			catch (Exception e)
			{
				throw new LoggingException("Error renaming network.", e);
			}
		}

		/// <summary>
		/// Gets the table names in the database.
		/// </summary>
		/// <param name="connection">Database connection.</param>
		/// <returns>List of table names.</returns>
		protected IList<string> GetTableNames(IDatabaseConnectionManager connection)
		{
			DataTable dataTable = connection.Connection.GetSchema("Tables");

			List<string> result = new List<string>();
			foreach (DataRow row in dataTable.Rows)
			{
				result.Add(((string)row["TABLE_NAME"]));
			}
			return result;
		}

		/// <summary>
		/// Gets the column names for the provided table.
		/// </summary>
		/// <param name="connection">Database connection.</param>
		/// <param name="table">Table to inspect.</param>
		/// <returns>List of column names.</returns>
		protected IList<string> GetColumnNames(IDatabaseConnectionManager connection, string table)
		{
			// The WHERE 1 = 0 clause returns no rows but still fills the column schema, which is
			// how column names are read without scanning data.
			string commandText = string.Format("SELECT * FROM {0} WHERE 1 = 0", table);
			using (DataSet dataSet = CreateDataSet(connection, commandText))
			{
				List<string> result = new List<string>();

				foreach (DataColumn column in dataSet.Tables[0].Columns)
				{
					result.Add(column.ColumnName);
				}

				return result;
			}
		}

		/// <summary>
		/// Adds the requested collumn to the selected table.
		/// </summary>
		/// <param name="connection">Database connection.</param>
		/// <param name="table">Table to modify.</param>
		/// <param name="definition">Definition of the column to modify.</param>
		private void AddColumn(IDatabaseConnectionManager connection, string table, UpdateColumnDefinition definition)
		{
			// The new column is added first and then every existing row is set to the default
			// through a parameter. The UPDATE has no WHERE clause, so it touches the whole table.
			string commandText = CreateAlterCommand(table, definition);
			ExecuteNonQuery(connection, commandText);
			commandText = string.Format("UPDATE {0} SET {1} = @Value", table, definition.Name);
			TParameter[] parameters = new TParameter[]
			{
				DatabaseCommandFactory.CreateParameter<TParameter>("@Value", definition.DefaultValue)
			};
			ExecuteNonQuery(connection, commandText, parameters);

		}
		
		/// <summary>
		/// A new index on a table of a database.
		/// </summary>
		/// <param name="connection">Database connection</param>
		/// <param name="IndexName">Name for the index to be added.</param>
		/// <param name="Table">Table in which to be added.</param>
		/// <param name="Column">Column to index.</param>
		protected void CreateIndex(IDatabaseConnectionManager connection, string IndexName, string Table, string Column)
		{
			StringBuilder commandText = new StringBuilder(String.Format("CREATE INDEX IF NOT EXISTS {0} ON {1} ({2});", IndexName, Table, Column));

			try
			{
				ExecuteNonQuery(connection, commandText.ToString());
			}
			catch (System.Data.SQLite.SQLiteException)
			{
			}
		}
		/// <summary>
		/// Creates the specified table in the database with the specified columns.
		/// </summary>
		/// <param name="connection">Database connection.</param>
		/// <param name="table">Name of the table to create.</param>
		/// <param name="columns">Columns to add to the table.</param>
		protected void AddTable(IDatabaseConnectionManager connection, string table, ICollection<ColumnDefinition> columns)
		{
			StringBuilder commandText = new StringBuilder(String.Format("CREATE TABLE {0}", table));

			// When there are no columns, the bare CREATE TABLE statement is sent as is and is
			// rejected by SQL engines.
			if (columns != null && columns.Count > 0)
			{
				commandText.Append(" (");

				bool first = true;
				foreach (ColumnDefinition column in columns)
				{
					if (!first)
					{
						commandText.Append(", ");
					}

					commandText.AppendFormat("{0} {1}", column.Name, column.Type);

					if (!string.IsNullOrEmpty(column.Size))
					{
						commandText.AppendFormat(" ({0})", column.Size);
					}

					if (!column.AllowNull)
					{
						commandText.Append(" NOT NULL");
					}

					if (column.IsPrimaryKey)
					{
						// Every primary key uses the same constraint name. Engines that need
						// unique constraint names per database will reject a second table built
						// this way.
						commandText.Append(" CONSTRAINT PrimaryKeyConstraint PRIMARY KEY");
					}

					first = false;
				}

				commandText.Append(")");
			}

			ExecuteNonQuery(connection, commandText.ToString());
		}

		/// <summary>
		/// Creates a new instance of the database backend's command.
		/// </summary>
		/// <param name="commandText">Command text.</param>
		/// <returns>Database command.</returns>
		public TCommand CreateCommand(string commandText)
		{
			TCommand command = new TCommand();
			command.CommandText = commandText;
			return command;
		}

		/// <summary>
		/// Creates a new instance of the database backend's command.
		/// </summary>
		/// <param name="connection">Database connection.</param>
		/// <param name="commandText">Command text.</param>
		/// <returns>Database command.</returns>
		public TCommand CreateCommand(IDatabaseConnectionManager connection, string commandText)
		{
			TCommand result = CreateCommand(commandText);
			result.Connection = connection.Connection;
			return result;
		}

		/// <summary>
		/// Creates a new instance of the database backend's data adaptor set up with the provided command.
		/// </summary>
		/// <param name="connection">Database connection.</param>
		/// <param name="commandText">Command text.</param>
		/// <returns>Database adaptor.</returns>
		public TDataAdaptor CreateAdaptor(IDatabaseConnectionManager connection, string commandText)
		{
			TDataAdaptor result = new TDataAdaptor();
			result.SelectCommand = CreateCommand(connection, commandText);
			return result;
		}

		/// <summary>
		/// Creates a new instance of the database backend's data adaptor set up with the provided command.
		/// </summary>
		/// <param name="command">The database command.</param>
		/// <returns>Database adaptor.</returns>
		public TDataAdaptor CreateAdaptor(TCommand command)
		{
			TDataAdaptor result = new TDataAdaptor();
			result.SelectCommand = command;
			return result;
		}

		/// <summary>
		/// Executes the specified command text as a nonquery.
		/// </summary>
		/// <param name="connection">Database connection.</param>
		/// <param name="commandText">Command text to execute.</param>
		/// <returns>Number of rows affected by the query.</returns>
		public int ExecuteNonQuery(IDatabaseConnectionManager connection, string commandText)
		{
			using (TCommand command = CreateCommand(commandText))
			{
				return ExecuteNonQuery(connection, command);
			}
		}
		
		/// <summary>
		/// Executes the specified command text as a nonquery. This method automatically opens a connection to the database.
		/// </summary>
		/// <param name="commandText">Command text to execute.</param>
		/// <returns>
		/// Number of rows affected by the query.
		/// </returns>
		public int ExecuteNonQuery(string commandText)
		{
			using (IDatabaseConnectionManager connection = CreateConnection())
			{
				return ExecuteNonQuery(connection, commandText);
			}
		}
		
		/// <summary>
		/// Executes the specified command as a nonquery.
		/// </summary>
		/// <param name="connection">Database connection.</param>
		/// <param name="command">Command to execute.</param>
		/// <returns>
		/// Number of rows affected by the query.
		/// </returns>
		public int ExecuteNonQuery(IDatabaseConnectionManager connection, TCommand command)
		{
			return ExecuteNonQuery(connection, command, new TParameter[0]);
		}

		/// <summary>
		/// Executes the specified command text as a nonquery using the specified collection of parameters.
		/// </summary>
		/// <param name="connection">Database connection.</param>
		/// <param name="commandText">Command text to execute.</param>
		/// <param name="parameters">Parameters to use with the command.</param>
		/// <returns>Number of rows affected by the query.</returns>
		public int ExecuteNonQuery(IDatabaseConnectionManager connection, string commandText, IEnumerable<TParameter> parameters)
		{
			using (TCommand command = CreateCommand(connection, commandText))
			{
				return ExecuteNonQuery(connection, command, parameters);
			}
		}

		/// <summary>
		/// Executes the specified command as a nonquery using the collection of parameters.
		/// </summary>
		/// <param name="connection">Database connection.</param>
		/// <param name="command">Command to execute.</param>
		/// <param name="parameters">Parameters to use with the command.</param>
		/// <returns>
		/// Number of rows affected by the query.
		/// </returns>
		public int ExecuteNonQuery(IDatabaseConnectionManager connection, TCommand command, IEnumerable<TParameter> parameters)
		{
			// The writer lock is held across the parameter setup and every retry, so no
			// reader-locked fill runs between attempts.
			using (CreateWriterLock())
			{
				// The command is always rebound to the supplied connection, even if it was built
				// against another one.
				command.Connection = connection.Connection;
				if (parameters != null)
				{
					foreach (TParameter parameter in parameters)
					{
						command.Parameters.Add(parameter);
					}
				}
				// Each statement gets up to three attempts in total; the first two failures are
				// swallowed and only the third is rethrown. Any exception counts as a retry, not
				// just lock or busy errors.
				int retriesLeft = 3;
				int result = 0;
				while (retriesLeft > 0)
				{
					try
					{
						result = command.ExecuteNonQuery();
						retriesLeft = 0;
					}
					catch (Exception)
					{
						retriesLeft--;
						if (retriesLeft == 0)
						{
							throw;
						}
					}
				}
				// Parameters are removed after a successful run so a caller's command can be
				// executed again with fresh parameters. On failure the throw skips this, so the
				// parameters stay attached to the command.
				command.Parameters.Clear();
				return result;
			}
		}

		/// <summary>
		/// Executes the specified command as a nonquery.
		/// </summary>
		/// <param name="command">Command to execute.</param>
		/// <returns>
		/// Number of rows affected by the query.
		/// </returns>
		public int ExecuteNonQuery(TCommand command)
		{
			using (IDatabaseConnectionManager connection = CreateConnection())
			{
				return ExecuteNonQuery(connection, command);
			}
		}

		/// <summary>
		/// Fills the provided <see cref="DataSet" /> with the data represented by the given command.
		/// </summary>
		/// <param name="dataSet">Dataset to fill.</param>
		/// <param name="connection">Database connection.</param>
		/// <param name="commandText">SQL command text to execute as a query.</param>
		/// <param name="tableName">Name of the table.</param>
		public void FillDataSet(DataSet dataSet, IDatabaseConnectionManager connection, string commandText, string tableName)
		{
			using (CreateReaderLock())
			{
				using (TDataAdaptor dataAdaptor = CreateAdaptor(connection, commandText))
				{
					if (string.IsNullOrEmpty(tableName))
					{
						dataAdaptor.Fill(dataSet);
					}
					else
					{
						dataAdaptor.Fill(dataSet, tableName);
					}
				}
			}
		}

		/// <summary>
		/// Fills the provided <see cref="DataTable" /> with the data represented by the given command.
		/// </summary>
		/// <param name="dt">Datatable to fill.</param>
		/// <param name="connection">Database connection.</param>
		/// <param name="commandText">SQL command text to execute as a query.</param>
		public void FillDataTable(DataTable dt, IDatabaseConnectionManager connection, string commandText)
		{
			using (CreateReaderLock())
			{
				using (TDataAdaptor dataAdaptor = CreateAdaptor(connection, commandText))
				{
					dataAdaptor.Fill(dt);
				}
			}
		}

		/// <summary>
		/// Fills the provided <see cref="DataSet" /> with the data represented by the given command using the specified <see cref="IDatabaseConnectionManager" />.
		/// </summary>
		/// <param name="dataSet">Dataset to fill.</param>
		/// <param name="commandText">SQL command text.</param>
		/// <param name="tableName">Name of the table.</param>
		public void FillDataSet(DataSet dataSet, string commandText, string tableName)
		{
			using (IDatabaseConnectionManager connection = CreateConnection())
			{
				FillDataSet(dataSet, connection, commandText, tableName);
			}
		}
		
		/// <summary>
		/// Fills the provided <see cref="DataSet" /> with the data represented by the given command using the specified <see cref="IDatabaseConnectionManager" />.
		/// </summary>
		/// <param name="dataSet">Dataset to fill.</param>
		/// <param name="connection">Database connection.</param>
		/// <param name="commandText">SQL command text.</param>
		public void FillDataSet(DataSet dataSet, IDatabaseConnectionManager connection, string commandText)
		{
			FillDataSet(dataSet, connection, commandText, "");
		}

		/// <summary>
		/// Fills the provided <see cref="DataSet" /> with the data represented by the given command using a connection automatically opened with <see cref="CreateConnection" />.
		/// </summary>
		/// <param name="dataSet">Dataset to fill.</param>
		/// <param name="commandText">SQL command text.</param>
		public void FillDataSet(DataSet dataSet, string commandText)
		{
			FillDataSet(dataSet, commandText, "");
		}
		
		/// <summary>
		/// Gets a <see cref="DataSet" /> representing the data returned by the specified command text.
		/// </summary>
		/// <param name="connection">Database connection.</param>
		/// <param name="commandText">SQL command text.</param>
		/// <param name="tableName">Name of the table.</param>
		/// <returns><see cref="DataSet" /> containing the requested information.</returns>
		public DataSet CreateDataSet(IDatabaseConnectionManager connection, string commandText, string tableName)
		{
			DataSet dataSet = new DataSet();
			FillDataSet(dataSet, connection, commandText, tableName);
			return dataSet;
		}

		/// <summary>
		/// Gets a <see cref="DataSet" /> representing the data returned by the specified command text.
		/// </summary>
		/// <param name="connection">Database connection.</param>
		/// <param name="commandText">SQL command text.</param>
		/// <returns><see cref="DataSet" /> containing the requested information.</returns>
		public override DataSet CreateDataSet(IDatabaseConnectionManager connection, string commandText)
		{
			return CreateDataSet(connection, commandText, "");
		}
		
		/// <summary>
		/// Gets a <see cref="DataSet" /> representing the data returned by the specified command text using a connection automatically opened with <see cref="CreateConnection" />.
		/// </summary>
		/// <param name="commandText">SQL command text.</param>
		/// <param name="tableName">Name of the table.</param>
		/// <returns><see cref="DataSet" /> containing the requested information.</returns>
		public DataSet CreateDataSet(string commandText, string tableName)
		{
			using (IDatabaseConnectionManager connection = CreateConnection())
			{
				return CreateDataSet(connection, commandText, tableName);
			}
		}
		
		/// <summary>
		/// Gets a <see cref="DataSet" /> representing the data returned by the specified command text using a connection automatically opened with <see cref="CreateConnection" />.
		/// </summary>
		/// <param name="commandText">SQL command text.</param>
		/// <returns><see cref="DataSet" /> containing the requested information.</returns>
		public DataSet CreateDataSet(string commandText)
		{
			return CreateDataSet(commandText, "");
		}

		/// <summary>
		/// Gets a <see cref="DataSet" /> representing the data returned by the specified data adaptor.
		/// </summary>
		/// <param name="adaptor">Adaptor to use.</param>
		/// <param name="tableName">Name of the table.</param>
		/// <returns><see cref="DataSet" /> containing the requested information.</returns>
		public DataSet CreateDataSet(TDataAdaptor adaptor, string tableName)
		{
			DataSet dataSet = new DataSet();
			using (CreateReaderLock())
			{
				if (string.IsNullOrEmpty(tableName))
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
		/// Gets a <see cref="DataSet" /> representing the data returned by the specified command.
		/// </summary>
		/// <param name="connection">Database connection.</param>
		/// <param name="command">SQL command to use.</param>
		/// <param name="tableName">Name of the table.</param>
		/// <returns><see cref="DataSet" /> containing the requested information.</returns>
		public DataSet CreateDataSet(IDatabaseConnectionManager connection, TCommand command, string tableName)
		{
			command.Connection = connection.Connection;
			// The adaptor is disposed here, but the command it wraps is not; the caller still owns
			// the command.
			using (TDataAdaptor adaptor = CreateAdaptor(command))
			{
				return CreateDataSet(adaptor, tableName);
			}
		}
		
		/// <summary>
		/// Gets a <see cref="DataSet" /> representing the data returned by the specified command.
		/// </summary>
		/// <param name="connection">Database connection.</param>
		/// <param name="command">SQL command to use.</param>
		/// <returns><see cref="DataSet" /> containing the requested information.</returns>
		public DataSet CreateDataSet(IDatabaseConnectionManager connection, TCommand command)
		{
			return CreateDataSet(connection, command, "");
		}

		/// <summary>
		/// Gets a <see cref="DataSet" /> representing the data returned by the specified data adaptor.
		/// </summary>
		/// <param name="adaptor">Adaptor to use.</param>
		/// <returns><see cref="DataSet" /> containing the requested information.</returns>
		public DataSet CreateDataSet(TDataAdaptor adaptor)
		{
			return CreateDataSet(adaptor, "");
		}

		/// <summary>
		/// When overridden, deletes the database. The base implementation does nothing.
		/// </summary>
		public virtual void Delete()
		{
		}

		/// <inheritdoc />
		public void UpdateRecords(ICollection<IRecordUpdateDefinition> definitions)
		{
			if (definitions == null)
			{
				throw new ArgumentNullException("definitions");
			}
			if (definitions.Count == 0)
			{
				return;
			}

			try
			{
				using (IDatabaseConnectionManager connection = CreateConnection())
				{
					using (DbTransaction transaction = connection.Connection.BeginTransaction())
					{
						foreach (IRecordUpdateDefinition definition in definitions)
						{
							// Each update command is disposed in finally so it is released even
							// when execution throws and the transaction is abandoned.
							TCommand updateCommand = GetUpdateCommand(definition);
							try
							{
								updateCommand.Transaction = transaction;
								ExecuteNonQuery(connection, updateCommand);
							}
							finally
							{
								updateCommand.Dispose();
							}
						}
						// All definitions commit together; a failure disposes the transaction
						// uncommitted, so no update is kept.
						transaction.Commit();
					}
				}
			}
			catch (System.Threading.ThreadAbortException)
			{
				//don't want to try to re-throw this
			}
			catch (Exception e)
			{
				throw new LoggingException("Unable to update the database.", e);
			}
		}

		private static TCommand GetUpdateCommand(IRecordUpdateDefinition definition)
		{
			// Table and field names are concatenated into the SQL, while values go through @SetN
			// and @WhereN parameters. UpdateValues and SearchValues must be at least as long as
			// their field lists, or indexing throws.
			StringBuilder sb = new StringBuilder("UPDATE " + definition.Table + " SET ");
			List<TParameter> parameters = new List<TParameter>();

			// set conditions
			for (int i = 0; i < definition.UpdateFields.Count; i++)
			{
				string parameterName = "@Set" + i;
				sb.Append(definition.UpdateFields[i] + " = " + parameterName);
				if (i < (definition.UpdateFields.Count - 1))
				{
					sb.Append(", ");
				}

				parameters.Add(DatabaseCommandFactory.CreateParameter<TParameter>(parameterName, definition.UpdateValues[i]));
			}
			// With no search fields the statement ends in a bare WHERE, which the SQL engine
			// rejects.
			sb.Append(" WHERE ");

			// where conditions
			for (int i = 0; i < definition.SearchFields.Count; i++)
			{
				string parameterName = "@Where" + i;
				sb.Append(definition.SearchFields[i] + " = " + parameterName);
				if (i < (definition.SearchFields.Count - 1))
				{
					sb.Append(" AND ");
				}

				parameters.Add(DatabaseCommandFactory.CreateParameter<TParameter>(parameterName, definition.SearchValues[i]));
			}

			TCommand command = new TCommand();
			command.CommandText = sb.ToString();
			// Parameter order follows the order of the names, so positional providers bind @Set0..
			// before @Where0...
			command.Parameters.AddRange(parameters.ToArray());
			return command;
		}
	}
}
