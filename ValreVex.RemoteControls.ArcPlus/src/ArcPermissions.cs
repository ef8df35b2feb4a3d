/*
 * Keeps user permissions as a bit set in a byte array, one bit per UserPermissions value, and maps
 * a set to a preset role. The factory methods build the presets: system sets every bit of eight
 * bytes, observer is all zero, and operator is observer plus three bits. Role checks go through
 * Equals, which compares the first eight bytes.
 */
using System;
using ValreVex.Core;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.RemoteControls.ArcPlus
{
	public class ArcPermissions : ICloneable
	{
		public const int MaxPermissions=64;

		public byte[] ByteValue { get; set; } 

		public ArcPermissions( byte[] permissions)
		{
			ByteValue=permissions;
		}

		public ArcPermission ToArcPermission()
		{
			ArcPermission permission=ArcPermission.Other;

			// System is checked first, then operator, then observer. Any set matching none of them
			// is Other.
			if(IsSystem==true)
			    permission=ArcPermission.System;
			else if(IsOperator==true)
				permission=ArcPermission.Operator;
			else if(IsObserver==true)
				permission=ArcPermission.Observer;

			return permission;
		}

		public bool GetPermission( UserPermissions permission)
		{

			if((int)permission> MaxPermissions)
				throw new ArgumentOutOfRangeException("permission");

			// Example: a permission value of 10 gives byte 1, bit 2, so the mask is 0x04.
			int arrayIndex=(int)permission / 8;
			int bitIndex=(int)permission % 8;

			return ((ByteValue[arrayIndex]>>bitIndex) & 0x01)==0x01;
		}

		public void SetPermission( UserPermissions permission, bool allow)
		{

			if((int)permission> MaxPermissions)
				throw new ArgumentOutOfRangeException("permission");
	
			int arrayIndex=(int)permission / 8;
			int bitIndex=(int)permission % 8;

			// OR turns on only this bit and AND with the inverted mask turns off only this bit, so
			// the other permissions are unchanged.
			if(allow)
				ByteValue[arrayIndex] |= (byte)(0x01 << bitIndex );
			else
				ByteValue[arrayIndex] &= (byte)(~(0x01 << bitIndex ));
		}

		public override bool Equals(object obj)
		{

			ArcPermissions comparison=obj as ArcPermissions;

			bool retVal=false;

			if(comparison!=null)
				{
				retVal=true;

				// Only bytes 0 to 7 are compared, so both arrays need at least eight bytes.
				for(int i=0; i<8; i++)
					{
					if (ByteValue[i]!=comparison.ByteValue[i])
						{
						retVal=false;
						break;
						}
					}				

				}
			else
				retVal=false;

			return retVal;
		}

		public bool IsObserver
		{
			get
			{
				return this.Equals(CreateObserverPermissions());
			}
		}

		public bool IsOperator
		{
			get
			{
				return this.Equals(CreateOperatorPermissions());
			}
		}

		public bool IsSystem
		{
			get
			{
				return this.Equals(CreateSystemPermissions());
			}
		}

		public override int GetHashCode()
		{
			return ByteValue.GetHashCode();
		}

		public static ArcPermissions CreateSystemPermissions()
		{
			byte[] data=new byte[8];

			for(int i=0; i<data.Length; i++)
				data[i]=0xff;

			return new ArcPermissions(data);
		}

		public static ArcPermissions CreateOperatorPermissions()
		{
			// Starts from the all-clear observer set, so an operator has only these three bits on.
			ArcPermissions result=ArcPermissions.CreateObserverPermissions();

			result.SetPermission( UserPermissions.IssueCommands, true);
			result.SetPermission( UserPermissions.ClearLocalAlarms, true);
			result.SetPermission( UserPermissions.RunMacros, true);

			return result;
		}

		public static ArcPermissions CreateObserverPermissions()
		{
			return new ArcPermissions( new byte[MaxPermissions]);
		}

		#region ICloneable Members

		public object Clone()
		{
			ArcPermissions clone=new ArcPermissions(FastArray.CloneBuffer(ByteValue));

			return clone;
		}

		#endregion
	} //class



}//namespace
