using System;

namespace ValreVex.Core.IO
{
	/// <summary>
	/// Contains settings used by a connection.
	/// </summary>
	public abstract class ConnectionSettingsBase : IConnectionSettings
	{
		#region Properties (2)

		/// <summary>
		/// Gets or sets the encrypted password.
		/// </summary>
		public string EncryptedPassword { get; set; }

		/// <summary>
		/// Gets a value indicating whether a password is saved.
		/// </summary>
		public bool PasswordSaved { get { return !string.IsNullOrEmpty(EncryptedPassword); } }
		
		#endregion Properties

		#region Methods (1)

		// Public Methods (1) 

		/// <summary>
		/// Sets the password.
		/// </summary>
		/// <param name="password">The password.</param>
		public abstract void SetPassword(String password);
		#endregion Methods 
	}
}
