using System;
using System.Text;
using Infragistics.Shared;

namespace Infragistics.Documents.Reports
{
	/// <summary>
	/// Provides a default implementation of an <see cref="ISealable"/> interface.
	/// </summary>
	public class SealableBase : ISealable
	{
		/// <summary>
		/// Once set there is no way to unseal; Seal only ever sets this true.
		/// </summary>
		bool isSealed;

		#region ISealable Members

		/// <summary>
		/// Seals the instance so that no further changes are allowed.
		/// </summary>
		public virtual void Seal()
		{
			this.isSealed = true;
		}

		/// <summary>
		/// Indicates if the instance is currently sealed.
		/// </summary>
		public bool IsSealed
		{
			get
			{
				return this.isSealed;
			}
		}

		#endregion

		#region Methods

		internal virtual bool VerifyMembersSealed()
		{
			return true;
		}

		/// <summary>
		/// Utility method.  Verifies the given instance is not sealed
		/// </summary>
		/// <param name="instance">The instance to check sealed on</param>
		public static void VerifyNotSealed(ISealable instance)
		{
			// Throws InvalidOperationException when sealed, so setters should call this before
			// changing any field.
			if (instance == null)
			{
				throw new ArgumentNullException("instance");
			}

			if (instance.IsSealed == true)
				throw new InvalidOperationException(SR.GetString("LE_InvalidOperation_Sealed"));
		}

		#endregion // Methods
	}
}
