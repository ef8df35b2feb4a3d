using System.Text;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.RemoteControls.ArcPlus
{
    /// <summary>
    /// Represents the user enforcement settings.
    /// </summary>
    /// <seealso cref="ValreVex.RemoteControls.ArcPlus.ArcPlusSettings" />
    public class User : ArcPlusSettings
    {
        /// <summary>
        /// Version 3 firmware allows fewer users but longer names and passwords than version 2. The
        /// Get* methods below choose between these pairs.
        /// </summary>
        private const int V2MaxUsers = 256;
        private const int V3MaxUsers = 128;
        private const int V3UsernameLength = 32;
        private const int V2UsernameLength = 8;
        private const int V3PasswordLength = 32;
        private const int V2PasswordLength = 8;

        /// <summary>
        /// Gets the length of the permissions field.
        /// </summary>
        /// <value>
        /// The permissions length.
        /// </value>
        public const int PermissionsLength = 8;

        /// <summary>
        /// UserNumber is narrowed to ushort, so it must stay within 0 to 65535.
        /// </summary>
        public override ushort PidChannelNumber
        {
            get { return (ushort)this.UserNumber; }
        }

        /// <summary>
        /// Gets or sets the number of this user in the list.
        /// </summary>
        /// <value>
        /// The user number.
        /// </value>
        public int UserNumber { get; set; }

        /// <summary>
        /// Gets or sets the user name.
        /// </summary>
        /// <value>
        /// The user name.
        /// </value>
        [PidProperty(PidParameter.SiteUserName, 1)]
        public string UserName
        {
            get { return this.ArcData[PidParameter.SiteUserName, this].ToString(); }
            set { this.ArcData[PidParameter.SiteUserName, this].SetData(value); }
        }

        /// <summary>
        /// Gets or sets the password.
        /// </summary>
        /// <value>
        /// The password.
        /// </value>
        [PidProperty(PidParameter.SiteUserPassword, 1)]
        public string Password
        {
            // Stored bytes are widened one per char. The setter pads or cuts the value to the
            // firmware's password length, either 8 or 32 bytes.
            get { return UserPassword.FromArray(this.ArcData[PidParameter.SiteUserPassword, this].Data); }
            set { this.ArcData[PidParameter.SiteUserPassword, this].SetData(UserPassword.ToArray(value, this.MyArcPlus.FirmwareVersion)); }
        }

        /// <summary>
        /// Gets or sets the permissions.
        /// </summary>
        /// <value>
        /// The permissions.
        /// </value>
        [PidProperty(PidParameter.SiteUserPermissions, 8)]
        public byte[] Permissions
        {
            get { return this.ArcData[PidParameter.SiteUserPermissions, this].Data; }
            set { this.ArcData[PidParameter.SiteUserPermissions, this].SetData(value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [user channel bank restriction].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [user channel bank restriction]; otherwise, <c>false</c>.
        /// </value>
        [PidProperty(PidParameter.SiteUserChannelBankRestriction, 4, "5.0.17.0")]
        public bool UserChannelBankRestriction
        {
            get { return this.ArcData[PidParameter.SiteUserChannelBankRestriction, this].ToBool(); }
            set { this.ArcData[PidParameter.SiteUserChannelBankRestriction, this].SetData(value); }
        }

        /// <summary>
        /// Gets or sets the user channel bank access.
        /// </summary>
        /// <value>
        /// The user channel bank access.
        /// </value>
        [PidProperty(PidParameter.SiteUserChannelBankAccess, 4, "5.0.17.0")]
        public byte[] UserChannelBankAccess
        {
            get { return this.ArcData[PidParameter.SiteUserChannelBankAccess, this].Data; }
            set { this.ArcData[PidParameter.SiteUserChannelBankAccess, this].SetData(value); }
        }

        /// <summary>
        /// Gets the channel banks that the user has access to.
        /// </summary>
        public string GetChannelBanks()
        {
            // first becomes true once text has been written, so every later name is preceded by ",
            // ".
            bool first = false;
            StringBuilder s = new StringBuilder();
            if (!this.UserChannelBankRestriction)
            {
                s.Append("All Channels");
                first = true;
            }
            byte[] flags = this.UserChannelBankAccess;
            foreach (ChannelBank cb in this.MyArcPlus.ChannelBanks)
            {
                int index = cb.Index;
                // Each bank owns one bit: byte index/8, bit index%8. For example, bank 10 is bit 2
                // of byte 1, so flags must reach byte index/8.
                if ((flags[index / 8] & (1 << (index % 8))) != 0)
                {
                    var name = cb.ToString();
                    if (!first)
                    {
                        first = true;
                    }
                    else
                    {
                        s.Append(", ");
                    }
                    s.Append(name);
                }
            }
            return s.ToString();
        }

        public User(ArcPlusUnit myArcPlus)
            : base(myArcPlus)
        {
        }

        /// <summary>
        /// Clears this instance.
        /// </summary>
        public void Clear()
        {
            // Password goes through its setter, so it becomes a zero-filled array of the
            // firmware's password length.
            UserName = "";
            Password = "";
            Permissions = new byte[PermissionsLength];
        }

        public static int GetMaxUsernameLength(System.Version version)
        {
            // Versions from ArcSite.Version3 upward get 32 characters, and earlier ones get 8.
            return version >= ArcSite.Version3 ? V3UsernameLength : V2UsernameLength;
        }

        public static int GetMaxPasswordLength(System.Version version)
        {
            return version >= ArcSite.Version3 ? V3PasswordLength : V2PasswordLength;
        }

        public static int GetMaxUsers(System.Version version)
        {
            // 128 users from ArcSite.Version3 upward, and 256 before it.
            return version >= ArcSite.Version3 ? V3MaxUsers : V2MaxUsers;
        }

        public bool IsPasswordTooWeak()
        {
            // The stored value is XORed with the key before being measured.
            var clearPassword = UserPassword.DecryptPassword(this.Password);
            var terminatorIndex = clearPassword.IndexOf('\0');
            if (terminatorIndex < 0)
            {
                return false;
            }
            // Drops the NUL padding so only the entered characters are counted.
            clearPassword = clearPassword.Substring(0, terminatorIndex);
            return IsPasswordTooWeak(clearPassword);
        }

        public static bool IsPasswordTooWeak(string plainText)
        {
            // Under six characters, or "password" in any letter case, counts as too weak. For
            // example, "abc12" and "PassWord" both fail.
            if (plainText.Length < 6)
            {
                return true;
            }
            if (string.Compare(plainText, "password", true) == 0)
            {
                return true;
            }
            return false;
        }
    }
}
