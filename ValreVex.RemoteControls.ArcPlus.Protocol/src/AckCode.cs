namespace ValreVex.RemoteControls.ArcPlus.Protocol {
  /// <summary>
  /// Codes step by 4, with 0x30 not used.
  /// </summary>
  public enum AckCode {
    NoError = 0,
    BadPid = 0x04,
    BadSecurityToken = 0x08,
    BadMessageType = 0x0C,
    BadDataValue = 0x10,
    BadCrc = 0x14,
    ImageLengthMismatch = 0x18,
    BurnFlashError = 0x1c,
    BadFirmwareNotVerified = 0x20,
    BadMultipleUploads = 0x24,
    BadTooManySubscriptions = 0x28,
    BadUserPermissions = 0x2c,
      MaintMode = 0x34,
    // Another version's name: the unit refused the image it was asked to verify.
    FwUploadSigError = BadFirmwareNotVerified
  }
}
