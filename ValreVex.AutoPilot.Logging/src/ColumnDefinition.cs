using System;

namespace ValreVex.AutoPilot.Logging
{
    #region ColumnDefinition class //
    /// <summary>
    /// Contains definition information for a database table's column.
    /// </summary>
    public class ColumnDefinition
    {
        #region Constructors 

        /// <summary>
        /// The order of the parameters is allowNull, then isPrimaryKey.
        /// </summary>
        public ColumnDefinition(string name, string type, bool allowNull, bool isPrimaryKey)
        {
            Name = name;
            Type = type;
            IsPrimaryKey = isPrimaryKey;
            AllowNull = allowNull;
        }

        /// <summary>
        /// Fully defines a column.
        /// </summary>
        /// <param name="name">Column's Name</param>
        /// <param name="type">Column's Type</param>
        /// <param name="size">Column's Size</param>
        /// <param name="allowNull">True if null values are allowed, false if not.</param>
        /// <param name="isPrimaryKey">True if this is a primary key, false if not.</param>
        public ColumnDefinition(string name, string type, int size, bool allowNull, bool isPrimaryKey) : this(name, type, allowNull, isPrimaryKey)
        {
            // The size is stored as text, and Size stays null when this constructor is not used.
            Size = size.ToString();
        }

        /// <summary>
        /// Defines a column that is not the primary key.
        /// </summary>
        /// <param name="name">Column's Name</param>
        /// <param name="type">Column's Type</param>
        /// <param name="allowNull">True if null values are allowed, false if not.</param>
        public ColumnDefinition(string name, string type, bool allowNull) : this(name, type, allowNull, false) { }
    
        /// <summary>
        /// Defines a column that is not the primary key.
        /// </summary>
        /// <param name="name">Column's Name</param>
        /// <param name="type">Column's Type</param>
        /// <param name="size">Column's Size</param>
        /// <param name="allowNull">True if null values are allowed, false if not.</param>
        public ColumnDefinition(string name, string type, int size, bool allowNull) : this(name, type, size, allowNull, false) { } 
        
        /// <summary>
        /// Defines a column that is not the primary key and does not allow null values.
        /// </summary>
        /// <param name="name">Column's Name</param>
        /// <param name="type">Column's Type</param>
        public ColumnDefinition(string name, string type) : this(name, type, false) { }

        #endregion

        public string Name { get; set; }
        public string Type { get; set; }
        public bool IsPrimaryKey { get; set; }
        public bool AllowNull { get; set; }
        public string Size { get; set; }
    }
    #endregion 
}
