/*
 * Loads an item's picture from an ItemImage folder beside the application executable. GetItemImage
 * resolves the image name with the same convention rules as HOAPIImageReader, adds a .jpg
 * extension and passes the name to GetItemImageByName. GetItemImageByName creates the folder if it
 * is missing and falls back to NoImageAvailable.jpg when the item's file is absent. The result is
 * null when the convention yields no name or when neither file exists. No settings or network
 * access are involved.
 */
using System;
using System.Drawing;
using System.IO;
using System.Net.Http;
using VeldeBex;
using IXLEDEX.SharedBusiness.Business;
using NPOS.Types.ItemImageReader;
using VeldeBex.Validators;


namespace IXLEDEX.SharedUI.ItemImageReader
{
    /// <summary>
    /// Holds no state; each call reads the file system again and may create the image folder as a
    /// side effect.
    /// </summary>
    public class LocalImageReader: IItemImageReader
    {
        /// <summary>
        /// Returns an Image or null. For example, imgCon "CAT2" with cat2 "TOYS" loads
        /// ItemImage\TOYS.jpg, or the placeholder if that file is missing.
        /// </summary>
        public Image GetItemImage(string imgCon, string barCode, string articlecode, string cat1, string cat2, string cat3, string cat4, string cat5, string cat6, string desc1, string desc2, string desc3, string desc4, string desc5, string desc6, string ItemId)
        {
            Image imgItemImage = null;
            string imageName = "";

            bool flag = GetImageNameBasedOnConvention(imgCon, out imageName,  barCode,  articlecode,  cat1,  cat2,  cat3,  cat4,  cat5,  cat6,  desc1,  desc2,  desc3,  desc4,  desc5,  desc6, ItemId);
            bool itemImage = true;
            int imgLength = 80;
            int imgWidth = 80;
            // A null or empty name skips the lookup entirely, so no placeholder is returned in
            // that case. Such a name comes from "N", an unknown code, a missing field or a null
            // barcode.
            if (!string.IsNullOrEmpty(imageName))
            {
                // The extension is added here because GetItemImageByName expects a complete file
                // name.
                imageName +=".jpg";
                // The object result is cast back to Image; it is either an Image or null.
                imgItemImage = (Image)GetItemImageByName(imageName, false, imgLength, imgWidth);
            }

            return imgItemImage;
        }

        /// <summary>
        /// Maps imgCon to one item field and returns that field through fileName. Matching is exact
        /// and case-sensitive; a null or unrecognised code falls through every branch and leaves an
        /// empty name with false.
        /// </summary>
        private bool GetImageNameBasedOnConvention(string imgCon, out string fileName, string barCode, string articlecode, string cat1, string cat2, string cat3, string cat4, string cat5, string cat6, string desc1, string desc2, string desc3, string desc4, string desc5, string desc6, string ItemId)
        {
            string returnString = null;
            string message = "";
            fileName = "";

            bool Return = false;
            // The "no convention" case: it is logged, returns true and leaves the name empty.
            if (imgCon == "N" || imgCon == "")
            {
                message = "No image convention is given.";
                VeldeBex.Logger.LogToFile(message);
                fileName = "";
                Return = true;
            }
            else if (imgCon == "BARCODE")
            {

                // Compares with "" only, so a null barcode takes the else branch and becomes a
                // null name.
                if (barCode == "")
                {
                    message = "";
                    fileName = "BARCODE";
                    Return = true;
                }
                else
                {
                    message = "";
                    fileName = "BARCODEYes";
                    Return = true;
                }
                // Swaps each marker for its value: "BARCODE" becomes ItemId and "BARCODEYes"
                // becomes barCode. For example, an empty barcode with ItemId "7" gives 7.
                fileName = (fileName == "BARCODE") ? ItemId : ((fileName == "BARCODEYes") ? barCode : fileName);

            }
            else if (imgCon == "ARTICLE")
            {
                // This branch and the CAT and DES branches below all work the same way: an empty
                // field is logged and gives an empty name and false, and a present field is used
                // verbatim as the name.
                if (articlecode == null || articlecode == "")
                {
                    message = "Article not selected. Please select Article.";
                    VeldeBex.Logger.LogToFile(message);
                    fileName = "";
                    Return = false;
                }
                else
                {
                    message = "";
                    fileName = articlecode;
                    Return = true;
                }
            }
            else if (imgCon == "CAT1")
            {
                if (cat1 == null || cat1 == "")
                {
                    message = "Category1 not selected. Please select Category1.";
                    VeldeBex.Logger.LogToFile(message);
                    fileName = "";
                    Return = false;
                }
                else
                {
                    message = "";
                    fileName = cat1;
                    Return = true;
                }
            }
            else if (imgCon == "CAT2")
            {
                if (cat2 == null || cat2 == "")
                {
                    message = "Category2 not selected. Please select Category2.";
                    VeldeBex.Logger.LogToFile(message);
                    fileName = "";
                    Return = false;
                }
                else
                {
                    message = "";
                    fileName = cat2;
                    Return = true;
                }
            }
            else if (imgCon == "CAT3")
            {
                if (cat3 == null || cat3 == "")
                {
                    message = "Category3 not selected. Please select Category3.";
                    VeldeBex.Logger.LogToFile(message);
                    fileName = "";
                    Return = false;
                }
                else
                {
                    message = "";
                    fileName = cat3;
                    Return = true;
                }
            }
            else if (imgCon == "CAT4")
            {
                if (cat4 == null || cat4 == "")
                {
                    message = "Category4 not selected. Please select Category4.";
                    VeldeBex.Logger.LogToFile(message);
                    fileName = "";
                    Return = false;
                }
                else
                {
                    message = "";
                    fileName = cat4;
                    Return = true;
                }
            }
            else if (imgCon == "CAT5")
            {
                if (cat5 == null || cat5 == "")
                {
                    message = "Category5 not selected. Please select Category5.";
                    VeldeBex.Logger.LogToFile(message);
                    fileName = "";
                    Return = false;
                }
                else
                {
                    message = "";
                    fileName = cat5;
                    Return = true;
                }
            }
            else if (imgCon == "CAT6")
            {
                if (cat6 == null || cat6 == "")
                {
                    message = "Category6 not selected. Please select Category6.";
                    VeldeBex.Logger.LogToFile(message);
                    fileName = "";
                    Return = false;
                }
                else
                {
                    message = "";
                    fileName = cat6;
                    Return = true;
                }
            }
            else if (imgCon == "DES1")
            {
                if (desc1 == null || desc1 == "")
                {
                    message = "Description1 not selected. Please select Description1.";
                    VeldeBex.Logger.LogToFile(message);
                    fileName = "";
                    Return = false;
                }
                else
                {
                    message = "";
                    fileName = desc1;
                    return true;
                }
            }
            else if (imgCon == "DES2")
            {
                if (desc2 == null || desc2 == "")
                {
                    message = "Description2 not selected. Please select Description2.";
                    VeldeBex.Logger.LogToFile(message);
                    fileName = "";
                    Return = false;
                }
                else
                {
                    message = "";
                    fileName = desc2;
                    return true;
                }
            }
            else if (imgCon == "DES3")
            {
                if (desc3 == null || desc3 == "")
                {
                    message = "Description3 not selected. Please select Description3.";
                    VeldeBex.Logger.LogToFile(message);
                    fileName = "";
                    Return = false;
                }
                else
                {
                    message = "";
                    fileName = desc3;
                    Return = true;
                }
            }
            else if (imgCon == "DES4")
            {
                if (desc4 == null || desc4 == "")
                {
                    message = "Description4 not selected. Please select Description4.";
                    VeldeBex.Logger.LogToFile(message);
                    fileName = "";
                    Return = false;
                }
                else
                {
                    message = "";
                    fileName = desc4;
                    Return = true;
                }
            }
            else if (imgCon == "DES5")
            {
                if (desc5 == null || desc5 == "")
                {
                    message = "Description5 not selected. Please select Description5.";
                    VeldeBex.Logger.LogToFile(message);
                    fileName = "";
                    Return = false;
                }
                else
                {
                    message = "";
                    fileName = desc5;
                    Return = true;
                }
            }
            else if (imgCon == "DES6")
            {
                if (desc6 == null || desc6 == "")
                {
                    message = "Description6 not selected. Please select Description6.";
                    VeldeBex.Logger.LogToFile(message);
                    fileName = "";
                    Return = false;
                }
                else
                {
                    message = "";
                    fileName = desc6;
                    Return = true;
                }
            }

            return Return;
        }

        /// <summary>
        /// Public lookup that takes a full file name, extension included. It resolves the file
        /// under StartupPath\ItemImage, substitutes NoImageAvailable.jpg when the item file is
        /// absent, and returns null only when the placeholder is absent too.
        /// </summary>
        public object GetItemImageByName(string itemImageName, bool itemImage, int thumbWidth, int thumbHeight)
        {
            // StartupPath is the executable's folder, not the working directory, so the location
            // does not depend on how the process was started.
            string currentDirectory = System.Windows.Forms.Application.StartupPath;
            string imageFolder = Path.Combine(currentDirectory, "ItemImage");
            if (!Directory.Exists(imageFolder))
            {
                // On a first run this leaves an empty folder, and the lookups below then return
                // null.
                Directory.CreateDirectory(imageFolder);
            }

            // Joined with a literal backslash; for example, A100.jpg resolves to
            // StartupPath\ItemImage\A100.jpg.
            string thumb_fqn = imageFolder + @"\" + itemImageName;
            if (!File.Exists(thumb_fqn))
            {
                // The placeholder must sit in the same folder under exactly this name.
                thumb_fqn = imageFolder + @"\" + "NoImageAvailable.jpg";
            }


            // Checked again because the placeholder may be missing as well.
            if (File.Exists(thumb_fqn))
            {
                string suffix = Path.GetExtension(thumb_fqn).Replace(".", "");
                if (!itemImage)
                {
                    // Image.FromFile keeps the file open until the returned Image is disposed, so
                    // the file cannot be replaced while the image is in use. A file that is not a
                    // valid image throws OutOfMemoryException, which is not caught here.
                    return Image.FromFile(thumb_fqn);
                }
                else
                {
                    //this is used for image preview
                    return Image.FromFile(thumb_fqn);
                }
            }
            else
            {
                // Neither the item file nor the placeholder exists.
                return null;
            }
        }
    }
}
