using System;

namespace MixpanelAdvanced.Annotations
{
  /// <summary>
  /// Specify what is considered to be used implicitly
  /// when marked with an implicit-use attribute
  /// </summary>
  [Flags]
  public enum ImplicitUseTargetFlags
  {
    /// <summary>Only entity marked with attribute considered used</summary>
    Default = Itself,
    /// <summary>Only entity marked with attribute considered used</summary>
    Itself = 1,
    /// <summary>Only members of entity marked with attribute considered used</summary>
    Members = 2,
    /// <summary>Entity marked with attribute and all its members considered used</summary>
    WithMembers = Itself | Members
  }
}
