/*
 * Declares one call that returns an item's Image given imgCon and the item's barcode, article
 * code, six categories, six descriptions and item id.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Data;
using VeldeBex.Core;

namespace NPOS.Types.ItemImageReader
{
    /// <summary>
    /// Implemented by HOAPIImageReader.
    /// </summary>
    public interface IItemImageReader
    {
        Image GetItemImage(string imgCon, string barCode, string articlecode, string cat1, string cat2, string cat3, string cat4, string cat5, string cat6, string desc1, string desc2, string desc3, string desc4, string desc5, string desc6, string ItemId);
    }
}
