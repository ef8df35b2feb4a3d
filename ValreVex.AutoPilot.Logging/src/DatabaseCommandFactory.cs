/*
 * Builds named DbParameter objects for any ADO.NET provider, either by creating a new instance of
 * a given parameter type or by filling one that a DbCommand created. Names must be non-empty and
 * values non-null. The list builders pair names and values by index and report a null value
 * together with its position. Provider-specific adjustments are applied while filling: OLE DB
 * parameters get the Date type for DateTime values, and SQL Server parameters get NULL for NaN
 * doubles.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Data.Common;
using System.Data.SQLite;

namespace ValreVex.AutoPilot.Logging
    {
    #region static class DatabaseCommandFactory //
    /// <summary>
    /// Provides methods to create DbCommand objects.
    /// </summary>
    public static class DatabaseCommandFactory
        {
        //************************************************************
        #region Public Methods

        public static T CreateParameter<T>(string parameterName, object value) where T : DbParameter, new()
            {
            if (string.IsNullOrEmpty(parameterName))
                {
                throw new ArgumentException("parameterName cannot be null or empty.", "parameterName");
                }
            if (value == null)
                {
                throw new ArgumentNullException("value");
                }
            T parameter = new T();
            parameter.ParameterName = parameterName;
            parameter.Value = value;
            // Exact type checks, so a DateTime value on an OleDbParameter is sent as
            // OleDbType.Date instead of the type inferred from the value.
            if (typeof(T).Equals(typeof(OleDbParameter)) && value.GetType().Equals(typeof(DateTime)))
                {
                (parameter as OleDbParameter).OleDbType = OleDbType.Date;
                }
            return parameter;
            }

        public static DbParameter CreateParameter(DbParameter parameter, string parameterName, object value)
            {
            if (string.IsNullOrEmpty(parameterName))
                {
                throw new ArgumentException("parameterName cannot be null or empty.", "parameterName");
                }
            if (value == null)
                {
                throw new ArgumentNullException("value");
                }
            parameter.ParameterName = parameterName;
            parameter.Value = value;
            if (parameter.GetType().Equals(typeof(OleDbParameter)) && value.GetType().Equals(typeof(DateTime)))
                {
                (parameter as OleDbParameter).OleDbType = OleDbType.Date;
                }
            // NaN is sent as NULL because SQL Server float columns cannot store NaN; only this
            // overload does that, not the generic one.
            if (parameter.GetType().Equals(typeof(SqlParameter)) && value.GetType().Equals(typeof(double)) && double.IsNaN((double)value))
                {
                parameter.Value = DBNull.Value;
                }
            return parameter;
            }

        public static IList<T> CreateParameters<T>(IList<string> parameterNames, IList<object> values) where T : DbParameter, new()
            {
            if (parameterNames == null)
                {
                throw new ArgumentNullException("parameterNames");
                }
            if (values == null)
                {
                throw new ArgumentNullException("values");
                }
            if (parameterNames.Count != values.Count)
                {
                // Example: three names and two values throw here before any parameter is built.
                throw new DataMisalignedException();
                }
            List<T> parameters = new List<T>();
            for (int i = 0; i < parameterNames.Count; i++)
                {
                try
                    {
                    parameters.Add(CreateParameter<T>(parameterNames[i], values[i]));
                    }
                catch (ArgumentNullException)
                    {
                    // A null at values[2] becomes an ArgumentException with the message Null value
                    // at index 2.; an empty name is not caught and propagates unchanged.
                    throw new ArgumentException(string.Format("Null value at index {0}.", i), "values");
                    }
                }
            return parameters;
            }

        public static IList<DbParameter> CreateParameters(DbCommand command, IList<string> parameterNames, IList<object> values) 
            {
            if (parameterNames == null)
                {
                throw new ArgumentNullException("parameterNames");
                }
            if (values == null)
                {
                throw new ArgumentNullException("values");
                }
            if (parameterNames.Count != values.Count)
                {
                throw new DataMisalignedException();
                }
            List<DbParameter> parameters = new List<DbParameter>();
            for (int i = 0; i < parameterNames.Count; i++)
                {
                try
                    {
                    // The command only supplies a parameter object that matches its provider; the
                    // parameters are returned, not added to command.Parameters.
                    DbParameter parameter = command.CreateParameter();
                    parameters.Add(CreateParameter(parameter, parameterNames[i], values[i]));
                    }
                catch (ArgumentNullException)
                    {
                    throw new ArgumentException(string.Format("Null value at index {0}.", i), "values");
                    }
                }
            return parameters;
            }
        #endregion
        }
    #endregion static class DatabaseCommandFactory //
    }
