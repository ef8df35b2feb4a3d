/*
 * Tags a class with a toolbox category and the products allowed to use it; the one-argument
 * constructor allows every product.
 */
using System;

namespace ValreVex.Core.UI.Design
{
  [AttributeUsage(AttributeTargets.Class)]
  public sealed class CategorizedToolboxItemAttribute : Attribute
  {
    public string Category { get; private set; }
    public AllowedProduct Product { get; private set; }

    /// <summary>
    /// Flags lets products combine, e.g. AutoPilot | ArcSolo gives 0b_0000_1001, which is 9.
    /// </summary>
    [Flags]
    public enum AllowedProduct
    {
      None = 0,
      AutoPilot = 0b_0000_0001,
      AutoPilotForArcher = 0b_0000_0010,
      Deprecated = 0b_0000_0100,
      ArcSolo = 0b_0000_1000,
      HyperPilot = 0b_0001_0000,
      WebDesktop = 0b_0010_0000,
      // The desktop program is AutoPilot: view files name it Desktop.
      Desktop = AutoPilot,
      /// <summary>
      /// All sets all eight low bits, so it also covers bits that no named member uses.
      /// </summary>
      All = 0b_1111_1111
    }

    public CategorizedToolboxItemAttribute(string category)
    {
      Category = category;
      Product = AllowedProduct.All;
    }

    public CategorizedToolboxItemAttribute(string category, AllowedProduct product)
    {
      Category = category;
      Product = product;
    }
  }
}
