/*
 * A ColumnDefinition that adds a DefaultValue string and is built through the base name-and-type
 * constructor, so it is never a primary key and does not allow nulls.
 */
namespace ValreVex.AutoPilot.Logging
    {
    #region ColumnDefinition class //
    /// <summary>
    /// Contains definition information for a database table's column.
    /// </summary>
    public class UpdateColumnDefinition : ColumnDefinition
        {
        #region Constructors 
        public UpdateColumnDefinition(string name, string type, string defaultValue) : base(name, type)
            {
            DefaultValue = defaultValue;
            }

        #endregion
        public string DefaultValue { get; set; }
        }

    #endregion 
    }
